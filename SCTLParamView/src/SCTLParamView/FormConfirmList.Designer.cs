using System.Windows.Forms;
using SCTLParamView.Properties;


namespace SCTLParamView
{
    partial class FormConfirmList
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormConfirmList));
            this.tlpConfirm = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanelParameter = new System.Windows.Forms.TableLayoutPanel();
            this.tlbButtons = new System.Windows.Forms.TableLayoutPanel();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.btnDecline = new System.Windows.Forms.Button();
            this.statusStripConfirm = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelDownload = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolTipConfirm = new System.Windows.Forms.ToolTip(this.components);
            this.tlpConfirm.SuspendLayout();
            this.tlbButtons.SuspendLayout();
            this.statusStripConfirm.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpConfirm
            // 
            resources.ApplyResources(this.tlpConfirm, "tlpConfirm");
            this.tlpConfirm.Controls.Add(this.tableLayoutPanelParameter, 0, 0);
            this.tlpConfirm.Controls.Add(this.tlbButtons, 0, 1);
            this.tlpConfirm.Name = "tlpConfirm";
            this.toolTipConfirm.SetToolTip(this.tlpConfirm, global::SCTLParamView.Properties.Strings.SetNewPasswored);
            // 
            // tableLayoutPanelParameter
            // 
            resources.ApplyResources(this.tableLayoutPanelParameter, "tableLayoutPanelParameter");
            this.tableLayoutPanelParameter.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanelParameter.Name = "tableLayoutPanelParameter";
            this.toolTipConfirm.SetToolTip(this.tableLayoutPanelParameter, global::SCTLParamView.Properties.Strings.SetNewPasswored);
            // 
            // tlbButtons
            // 
            resources.ApplyResources(this.tlbButtons, "tlbButtons");
            this.tlbButtons.Controls.Add(this.btnConfirm, 1, 0);
            this.tlbButtons.Controls.Add(this.btnDecline, 2, 0);
            this.tlbButtons.Controls.Add(this.statusStripConfirm, 0, 1);
            this.tlbButtons.Name = "tlbButtons";
            this.toolTipConfirm.SetToolTip(this.tlbButtons, global::SCTLParamView.Properties.Strings.SetNewPasswored);
            // 
            // btnConfirm
            // 
            resources.ApplyResources(this.btnConfirm, "btnConfirm");
            this.btnConfirm.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnConfirm.ImageKey = global::SCTLParamView.Properties.Strings.SetNewPasswored;
            this.btnConfirm.Name = "btnConfirm";
            this.toolTipConfirm.SetToolTip(this.btnConfirm, resources.GetString("btnConfirm.ToolTip"));
            this.btnConfirm.UseVisualStyleBackColor = true;
            // 
            // btnDecline
            // 
            resources.ApplyResources(this.btnDecline, "btnDecline");
            this.btnDecline.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnDecline.ImageKey = global::SCTLParamView.Properties.Strings.SetNewPasswored;
            this.btnDecline.Name = "btnDecline";
            this.toolTipConfirm.SetToolTip(this.btnDecline, resources.GetString("btnDecline.ToolTip"));
            this.btnDecline.UseVisualStyleBackColor = true;
            // 
            // statusStripConfirm
            // 
            resources.ApplyResources(this.statusStripConfirm, "statusStripConfirm");
            this.tlbButtons.SetColumnSpan(this.statusStripConfirm, 3);
            this.statusStripConfirm.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelDownload});
            this.statusStripConfirm.Name = "statusStripConfirm";
            this.statusStripConfirm.SizingGrip = false;
            this.toolTipConfirm.SetToolTip(this.statusStripConfirm, global::SCTLParamView.Properties.Strings.SetNewPasswored);
            // 
            // toolStripStatusLabelDownload
            // 
            resources.ApplyResources(this.toolStripStatusLabelDownload, "toolStripStatusLabelDownload");
            this.toolStripStatusLabelDownload.Name = "toolStripStatusLabelDownload";
            this.toolStripStatusLabelDownload.Text = global::SCTLParamView.Properties.Strings.SetNewPasswored;
            // 
            // FormConfirmList
            // 
            this.AcceptButton = this.btnConfirm;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnDecline;
            this.Controls.Add(this.tlpConfirm);
            this.Name = "FormConfirmList";
            this.toolTipConfirm.SetToolTip(this, global::SCTLParamView.Properties.Strings.SetNewPasswored);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormConfirmList_FormClosing);
            this.tlpConfirm.ResumeLayout(false);
            this.tlbButtons.ResumeLayout(false);
            this.tlbButtons.PerformLayout();
            this.statusStripConfirm.ResumeLayout(false);
            this.statusStripConfirm.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private TableLayoutPanel tlpConfirm;
        private StatusStrip statusStripConfirm;
        private ToolStripStatusLabel toolStripStatusLabelDownload;
        private Button btnDecline;
        private Button btnConfirm;
        private TableLayoutPanel tlbButtons;
        private TableLayoutPanel tableLayoutPanelParameter;
        private ToolTip toolTipConfirm;
    }
}
