namespace SCTLParamView
{
    partial class FormLogin
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLogin));
            this.labelUser = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.toolTipLogin = new System.Windows.Forms.ToolTip(this.components);
            this.textBoxConfirm = new System.Windows.Forms.TextBox();
            this.labelConfirm = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelUser
            // 
            resources.ApplyResources(this.labelUser, "labelUser");
            this.labelUser.ImageKey = global::SCTLParamView.Properties.Strings.SetNewPasswored;
            this.labelUser.Name = "labelUser";
            this.toolTipLogin.SetToolTip(this.labelUser, global::SCTLParamView.Properties.Strings.SetNewPasswored);
            // 
            // labelPassword
            // 
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.ImageKey = global::SCTLParamView.Properties.Strings.SetNewPasswored;
            this.labelPassword.Name = "labelPassword";
            this.toolTipLogin.SetToolTip(this.labelPassword, global::SCTLParamView.Properties.Strings.SetNewPasswored);
            // 
            // textBoxUserName
            // 
            resources.ApplyResources(this.textBoxUserName, "textBoxUserName");
            this.textBoxUserName.BackColor = System.Drawing.SystemColors.Info;
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.ReadOnly = true;
            this.toolTipLogin.SetToolTip(this.textBoxUserName, resources.GetString("textBoxUserName.ToolTip"));
            this.textBoxUserName.TextChanged += new System.EventHandler(this.textBoxUserName_TextChanged);
            // 
            // textBoxPassword
            // 
            resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
            this.textBoxPassword.Name = "textBoxPassword";
            this.toolTipLogin.SetToolTip(this.textBoxPassword, resources.GetString("textBoxPassword.ToolTip"));
            this.textBoxPassword.TextChanged += new System.EventHandler(this.textBoxPassword_TextChanged);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.ImageKey = global::SCTLParamView.Properties.Strings.SetNewPasswored;
            this.btnOK.Name = "btnOK";
            this.toolTipLogin.SetToolTip(this.btnOK, global::SCTLParamView.Properties.Strings.SetNewPasswored);
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.ImageKey = global::SCTLParamView.Properties.Strings.SetNewPasswored;
            this.btnCancel.Name = "btnCancel";
            this.toolTipLogin.SetToolTip(this.btnCancel, global::SCTLParamView.Properties.Strings.SetNewPasswored);
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // textBoxConfirm
            // 
            resources.ApplyResources(this.textBoxConfirm, "textBoxConfirm");
            this.textBoxConfirm.Name = "textBoxConfirm";
            this.toolTipLogin.SetToolTip(this.textBoxConfirm, resources.GetString("textBoxConfirm.ToolTip"));
            this.textBoxConfirm.TextChanged += new System.EventHandler(this.textBoxConfirm_TextChanged);
            // 
            // labelConfirm
            // 
            resources.ApplyResources(this.labelConfirm, "labelConfirm");
            this.labelConfirm.ImageKey = global::SCTLParamView.Properties.Strings.SetNewPasswored;
            this.labelConfirm.Name = "labelConfirm";
            this.toolTipLogin.SetToolTip(this.labelConfirm, global::SCTLParamView.Properties.Strings.SetNewPasswored);
            // 
            // FormLogin
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.textBoxConfirm);
            this.Controls.Add(this.labelConfirm);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.textBoxUserName);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.labelUser);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLogin";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.toolTipLogin.SetToolTip(this, global::SCTLParamView.Properties.Strings.SetNewPasswored);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormLogin_FormClosing);
            this.Shown += new System.EventHandler(this.FormLogin_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelUser;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ToolTip toolTipLogin;
        private System.Windows.Forms.TextBox textBoxUserName;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.TextBox textBoxConfirm;
        private System.Windows.Forms.Label labelConfirm;
    }
}
