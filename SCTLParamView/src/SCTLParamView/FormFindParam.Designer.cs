namespace SCTLParamView
{
    public partial class FormFindParam : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxFindPhrase;
        private System.Windows.Forms.GroupBox groupBoxOptions;
        private System.Windows.Forms.CheckBox cbCaseSensitive;
        private System.Windows.Forms.GroupBox groupBoxDirection;
        private System.Windows.Forms.RadioButton rbBackward;
        private System.Windows.Forms.RadioButton rbForward;
        private System.Windows.Forms.Button btnStartSearch;
        private System.Windows.Forms.Button btnCancel;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFindParam));
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxFindPhrase = new System.Windows.Forms.TextBox();
            this.groupBoxOptions = new System.Windows.Forms.GroupBox();
            this.cbCaseSensitive = new System.Windows.Forms.CheckBox();
            this.groupBoxDirection = new System.Windows.Forms.GroupBox();
            this.rbBackward = new System.Windows.Forms.RadioButton();
            this.rbForward = new System.Windows.Forms.RadioButton();
            this.btnStartSearch = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBoxOptions.SuspendLayout();
            this.groupBoxDirection.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ImageKey = global::SCTLParamView.Properties.Strings.SetNewPasswored;
            this.label1.Name = "label1";
            // 
            // textBoxFindPhrase
            // 
            resources.ApplyResources(this.textBoxFindPhrase, "textBoxFindPhrase");
            this.textBoxFindPhrase.Name = "textBoxFindPhrase";
            // 
            // groupBoxOptions
            // 
            resources.ApplyResources(this.groupBoxOptions, "groupBoxOptions");
            this.groupBoxOptions.Controls.Add(this.cbCaseSensitive);
            this.groupBoxOptions.Name = "groupBoxOptions";
            this.groupBoxOptions.TabStop = false;
            // 
            // cbCaseSensitive
            // 
            resources.ApplyResources(this.cbCaseSensitive, "cbCaseSensitive");
            this.cbCaseSensitive.ImageKey = global::SCTLParamView.Properties.Strings.SetNewPasswored;
            this.cbCaseSensitive.Name = "cbCaseSensitive";
            this.cbCaseSensitive.UseVisualStyleBackColor = true;
            // 
            // groupBoxDirection
            // 
            resources.ApplyResources(this.groupBoxDirection, "groupBoxDirection");
            this.groupBoxDirection.Controls.Add(this.rbBackward);
            this.groupBoxDirection.Controls.Add(this.rbForward);
            this.groupBoxDirection.Name = "groupBoxDirection";
            this.groupBoxDirection.TabStop = false;
            // 
            // rbBackward
            // 
            resources.ApplyResources(this.rbBackward, "rbBackward");
            this.rbBackward.ImageKey = global::SCTLParamView.Properties.Strings.SetNewPasswored;
            this.rbBackward.Name = "rbBackward";
            this.rbBackward.UseVisualStyleBackColor = true;
            // 
            // rbForward
            // 
            resources.ApplyResources(this.rbForward, "rbForward");
            this.rbForward.Checked = true;
            this.rbForward.ImageKey = global::SCTLParamView.Properties.Strings.SetNewPasswored;
            this.rbForward.Name = "rbForward";
            this.rbForward.TabStop = true;
            this.rbForward.UseVisualStyleBackColor = true;
            // 
            // btnStartSearch
            // 
            resources.ApplyResources(this.btnStartSearch, "btnStartSearch");
            this.btnStartSearch.ImageKey = global::SCTLParamView.Properties.Strings.SetNewPasswored;
            this.btnStartSearch.Name = "btnStartSearch";
            this.btnStartSearch.UseVisualStyleBackColor = true;
            this.btnStartSearch.Click += new System.EventHandler(this.btnFindText_Click);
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
            // FormFindParam
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnStartSearch);
            this.Controls.Add(this.groupBoxDirection);
            this.Controls.Add(this.groupBoxOptions);
            this.Controls.Add(this.textBoxFindPhrase);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormFindParam";
            this.groupBoxOptions.ResumeLayout(false);
            this.groupBoxOptions.PerformLayout();
            this.groupBoxDirection.ResumeLayout(false);
            this.groupBoxDirection.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        // Needs reference to parent's TableLayoutPanel
        private System.Windows.Forms.TableLayoutPanel m_tlpGroup = null;
        private System.Windows.Forms.Control m_tModifiedCtrl = null;
        private System.Drawing.Color m_BackColorCtrl = System.Drawing.Color.Empty;
        private int m_iFoundIndex = -1;
        public static string m_strFoundWord = "";

        // Constructor
        public FormFindParam(System.Windows.Forms.TableLayoutPanel tlpGroup)
        {
            InitializeComponent();
            m_tlpGroup = tlpGroup;
            // Now, set textbox with last string searched.
            textBoxFindPhrase.Text = "";
            if (m_strFoundWord.Length > 0)
            {
                textBoxFindPhrase.Text = m_strFoundWord;
            }
            else if (System.Windows.Forms.Clipboard.ContainsText())
            {
                textBoxFindPhrase.Text = System.Windows.Forms.Clipboard.GetText();
            }
            textBoxFindPhrase.Focus();
        }


        #region "Private Methods"

        // Find the text in the TabelLayoutPanel control

        private void btnFindText_Click(object sender, System.EventArgs e)
        {
            if (textBoxFindPhrase.Text.Length <= 0)
                return;

            // Cleanup first
            if (m_iFoundIndex >= 0 && m_BackColorCtrl != System.Drawing.Color.Empty)
            {
                if (m_tModifiedCtrl != null)
                    m_tModifiedCtrl.BackColor = m_BackColorCtrl;
                m_BackColorCtrl = System.Drawing.Color.Empty;
                m_tModifiedCtrl = null;
            }

            System.Windows.Forms.Control tCtrl;
            string strSearch = textBoxFindPhrase.Text;
            string strControlText = "";
            int iIndex = m_iFoundIndex;
            m_iFoundIndex = -1;

            System.Windows.Forms.Clipboard.SetText(textBoxFindPhrase.Text);

            if (this.rbBackward.Checked)
            {
                iIndex--;
                if (iIndex < 0)
                {
                    iIndex = m_tlpGroup.Controls.Count - 1;
                }
                // Search to the top
                for (; iIndex >= 0; iIndex--)
                {
                    tCtrl = m_tlpGroup.Controls[iIndex];
                    strControlText = "";
                    if (compareText(ref strSearch, ref strControlText, tCtrl))
                    {
                        m_iFoundIndex = iIndex;
                        break;
                    }
                }
            }
            else
            {
                iIndex++;
                // Search to bottom
                for (; iIndex < m_tlpGroup.Controls.Count; iIndex++)
                {
                    tCtrl = m_tlpGroup.Controls[iIndex];
                    strControlText = "";
                    if (compareText(ref strSearch, ref strControlText, tCtrl))
                    {
                        m_iFoundIndex = iIndex;
                        break;
                    }
                }
            }
            if (m_iFoundIndex >= 0)
            {
                tCtrl = m_tlpGroup.Controls[m_iFoundIndex];
                tCtrl.Select();
                m_tModifiedCtrl = tCtrl;
                m_BackColorCtrl = tCtrl.BackColor;
                tCtrl.BackColor = System.Drawing.Color.LightSkyBlue;
                // Make sure it moves to the control it found
                m_tlpGroup.ScrollControlIntoView(tCtrl);
                m_strFoundWord = textBoxFindPhrase.Text;
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(string.Format(Properties.Strings.EndOfTableSearchingX0, textBoxFindPhrase.Text),
                     Properties.Strings.FindParameter,
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
        }


        // Just check for control types are that are possible in the table
        private bool compareText(ref string strSearch, ref string strControlText, System.Windows.Forms.Control tCtrl)
        {
            bool bFound = false;
            if (tCtrl is System.Windows.Forms.Label)
            {
                strControlText =((System.Windows.Forms.Label)tCtrl).Text;
            }
            else if (tCtrl is System.Windows.Forms.TextBox)
            {
                strControlText = ((System.Windows.Forms.TextBox)tCtrl).Text;
            }
            else if (tCtrl is System.Windows.Forms.ComboBox)
            {
                strControlText = ((System.Windows.Forms.ComboBox)tCtrl).Text;
            }
            else if (tCtrl is System.Windows.Forms.CheckBox)
            {
                strControlText = ((System.Windows.Forms.CheckBox)tCtrl).Text;
            }
            if (strControlText.Length > 0)
            {
                // Do case insensitive comparison unless requested otherwise
                if (!cbCaseSensitive.Checked)
                {
                    strSearch = strSearch.ToLower();
                    strControlText = strControlText.ToLower();
                }
                if (strControlText.Contains(strSearch))
                {
                    bFound = true;
                }
            }

            return bFound;
        }

        // Restore original color.
        // Do not assume that the control always has the same color.
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            if (m_iFoundIndex >= 0 && m_BackColorCtrl != System.Drawing.Color.Empty)
            {
                m_tlpGroup.Controls[m_iFoundIndex].BackColor = m_BackColorCtrl;
                m_BackColorCtrl = System.Drawing.Color.Empty;
            }

            this.Close();
        }

        #endregion
    }
}
