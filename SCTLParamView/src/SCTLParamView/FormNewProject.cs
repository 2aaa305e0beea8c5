/*
 * Dialog that shows a device, module and module ID read-only, with an editable description. OK
 * copies the description text into m_strDescription, while Cancel leaves the value passed to the
 * constructor.
 */
using System;
using System.Windows.Forms;
using SCTLParamView.Properties;

namespace SCTLParamView
{
    public partial class FormNewProject : Form
    {
        public string m_strDescription = null;

        public FormNewProject(string strDevice, string strModule, string strModuleID, string strDescription)
        {
            InitializeComponent();
            this.textBoxDevice.Text = strDevice;
            this.textBoxModule.Text = strModule;
            this.textBoxModuleID.Text = strModuleID;
            this.textBoxDescription.Text = strDescription;
            m_strDescription = strDescription;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            m_strDescription = this.textBoxDescription.Text;
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Changes only the label's caption, not the stored description.
        /// </summary>
        public void SetDescriptionLabel(string strName)
        {
            this.lblDescription.Text = strName;
        }
    }
}
