/*
 * Confirmation dialog that restores its saved size, window state and position from application
 * settings when built, and stores them back into those settings when closing. Callers fill the
 * panel returned by GetParameterPanel and can enable or disable the confirm button, which closes
 * the dialog with Yes while decline gives No.
 */
using System.Windows.Forms;
using System.Drawing;

namespace SCTLParamView
{
    public partial class FormConfirmList : Form
    {
        public FormConfirmList()
        {
            InitializeComponent();
            Size size = Properties.Settings.Default.GUI_FormConfirmSize;
            // Size.Empty means no size was saved yet, so the designer size stays.
            if (size != Size.Empty) Size = size;
            WindowState = Properties.Settings.Default.GUI_ConfirmState;
            // Location is restored only if both coordinates are nonzero, so a saved X of 0 with Y
            // of 120 keeps the default start position.
            if ((Properties.Settings.Default.GUI_ConfirmLocationX != 0) && (Properties.Settings.Default.GUI_ConfirmLocationY != 0))
            {
                // Manual is needed or the form ignores Location when shown.
                this.StartPosition = FormStartPosition.Manual;
                this.Location = new Point(Properties.Settings.Default.GUI_ConfirmLocationX, Properties.Settings.Default.GUI_ConfirmLocationY);
                this.Update();
            }
        }

        public TableLayoutPanel GetParameterPanel()
        {
            // Callers add their own controls to this panel.
            return this.tableLayoutPanelParameter;
        }

        public void enableConfirmButton(bool bEnabled)
        {
            btnConfirm.Enabled = bEnabled;
        }

        private void FormConfirmList_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A minimized window has no place to come back to: its last saved one stays.
            if (this.WindowState != FormWindowState.Minimized)
            {
                Properties.Settings.Default.GUI_FormConfirmSize = this.Size;
                Properties.Settings.Default.GUI_ConfirmState = this.WindowState;
                Properties.Settings.Default.GUI_ConfirmLocationX = this.Location.X;
                Properties.Settings.Default.GUI_ConfirmLocationY = this.Location.Y;
            }
        }

    }
}
