namespace SCTLParamView
{
    partial class FormDigitView
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDigitView));
            this.tlpDigits = new System.Windows.Forms.TableLayoutPanel();
            this.textBoxParam = new System.Windows.Forms.TextBox();
            this.flpButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.tlpLeft = new System.Windows.Forms.TableLayoutPanel();
            this.tlpDigits.SuspendLayout();
            this.flpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpDigits
            // 
            this.tlpDigits.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.tlpDigits, "tlpDigits");
            this.tlpDigits.Controls.Add(this.textBoxParam, 0, 0);
            this.tlpDigits.Controls.Add(this.flpButtons, 1, 2);
            this.tlpDigits.Controls.Add(this.tlpLeft, 0, 1);
            this.tlpDigits.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tlpDigits.Name = "tlpDigits";
            // 
            // textBoxParam
            // 
            resources.ApplyResources(this.textBoxParam, "textBoxParam");
            this.tlpDigits.SetColumnSpan(this.textBoxParam, 2);
            this.textBoxParam.Name = "textBoxParam";
            this.textBoxParam.ReadOnly = true;
            // 
            // flpButtons
            // 
            this.flpButtons.Controls.Add(this.btnCancel);
            this.flpButtons.Controls.Add(this.btnOK);
            resources.ApplyResources(this.flpButtons, "flpButtons");
            this.flpButtons.Name = "flpButtons";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // tlpLeft
            // 
            resources.ApplyResources(this.tlpLeft, "tlpLeft");
            this.tlpDigits.SetColumnSpan(this.tlpLeft, 2);
            this.tlpLeft.Name = "tlpLeft";
            // 
            // FormDigitView
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tlpDigits);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDigitView";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormDigitView_FormClosed);
            this.tlpDigits.ResumeLayout(false);
            this.tlpDigits.PerformLayout();
            this.flpButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpDigits;
        private System.Windows.Forms.TextBox textBoxParam;
        private System.Windows.Forms.FlowLayoutPanel flpButtons;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.TableLayoutPanel tlpLeft;
    }
}
