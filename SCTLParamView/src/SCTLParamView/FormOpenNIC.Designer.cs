namespace SCTLParamView
{
    partial class FormOpenNIC
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cboNICs;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnOpenNIC;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxIpAddress;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxNIC;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormOpenNIC));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxNIC = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxIpAddress = new System.Windows.Forms.TextBox();
            this.cboNICs = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOpenNIC = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.textBoxNIC);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.textBoxIpAddress);
            this.groupBox1.Controls.Add(this.cboNICs);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ImageKey = global::SCTLParamView.Properties.Strings.SetNewPasswored;
            this.label3.Name = "label3";
            // 
            // textBoxNIC
            // 
            resources.ApplyResources(this.textBoxNIC, "textBoxNIC");
            this.textBoxNIC.BackColor = System.Drawing.SystemColors.Info;
            this.textBoxNIC.Name = "textBoxNIC";
            this.textBoxNIC.ReadOnly = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ImageKey = global::SCTLParamView.Properties.Strings.SetNewPasswored;
            this.label2.Name = "label2";
            // 
            // textBoxIpAddress
            // 
            resources.ApplyResources(this.textBoxIpAddress, "textBoxIpAddress");
            this.textBoxIpAddress.BackColor = System.Drawing.SystemColors.Info;
            this.textBoxIpAddress.Name = "textBoxIpAddress";
            this.textBoxIpAddress.ReadOnly = true;
            // 
            // cboNICs
            // 
            resources.ApplyResources(this.cboNICs, "cboNICs");
            this.cboNICs.BackColor = System.Drawing.SystemColors.Window;
            this.cboNICs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboNICs.FormattingEnabled = true;
            this.cboNICs.Name = "cboNICs";
            this.cboNICs.SelectedIndexChanged += new System.EventHandler(this.cboNICs_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ImageKey = global::SCTLParamView.Properties.Strings.SetNewPasswored;
            this.label1.Name = "label1";
            // 
            // btnOpenNIC
            // 
            resources.ApplyResources(this.btnOpenNIC, "btnOpenNIC");
            this.btnOpenNIC.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOpenNIC.ImageKey = global::SCTLParamView.Properties.Strings.SetNewPasswored;
            this.btnOpenNIC.Name = "btnOpenNIC";
            this.btnOpenNIC.UseVisualStyleBackColor = true;
            this.btnOpenNIC.Click += new System.EventHandler(this.btnOpenNIC_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.ImageKey = global::SCTLParamView.Properties.Strings.SetNewPasswored;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FormOpenNIC
            // 
            this.AcceptButton = this.btnOpenNIC;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOpenNIC);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormOpenNIC";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
