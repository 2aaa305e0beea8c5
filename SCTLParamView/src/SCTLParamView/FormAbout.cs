/*
 * FormAbout shows the text it is given in a read-only box and closes with OK from the button or
 * from a key press; a second button opens TextInfoBox on OSS.txt. ExTableLayoutPanel is a
 * double-buffered panel that moves its scroll position by PageUp/PageDown while under the mouse
 * and then raises PageScrolled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using Utilities;

namespace SCTLParamView
{
    public partial class FormAbout : Form
    {
        public FormAbout(string strInfo)
        {
            InitializeComponent();

            // clear
            textBoxAbout.Clear();
            textBoxAbout.Text = strInfo;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void FormAbout_KeyPress(object sender, KeyPressEventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            // Any character key typed in the text box or the form ends the dialog, and ShowDialog
            // callers see OK.
            Close();
        }

        private void btnCopyrights_Click(object sender, EventArgs e)
        {
            try
            {
                // open dialog window
                String  strLoc = Assembly.GetExecutingAssembly().Location;
                String strPath = Path.GetDirectoryName(strLoc);
                // OSS.txt is looked for in the folder of the running assembly; a missing file or
                // any error from the dialog is shown in the message box below instead of being
                // thrown.
                strPath = Path.Combine(strPath, "OSS.txt");
                TextInfoBox form = new TextInfoBox(strPath);
                form.ShowDialog();
                form.Dispose();
                form = null;


             }
             catch (Exception ex)
             {
                 MessageBox.Show(this, ex.Message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
             }

        }

    }
    //
    // code in this class is used to resolve problems with trace window updating
    // creates lockup without double buffer set.

    public class ExTableLayoutPanel : TableLayoutPanel
    {
        public ExTableLayoutPanel()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint |
              ControlStyles.OptimizedDoubleBuffer, true);
        }
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // ORs one more extended style bit into the creation parameters; it only takes
                // effect when the window handle is created.
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Paging happens only while the mouse pointer is over the panel, and the key is still
            // passed on to base handling.
            if (this.ClientRectangle.Contains(this.PointToClient(Cursor.Position)))
            {
                switch (keyData)
                {
                    case Keys.PageDown:
                        // A page is a fixed 310 pixels, whatever the panel's height.
                        ScrollPageUpDown(310);
                        break;
                    case Keys.PageUp:
                        ScrollPageUpDown(-310);
                        break;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        public event EventHandler PageScrolled;
        protected void ScrollPageUpDown(int delta)
        {
            // AutoScrollPosition reads back negative offsets but is set with positive ones, hence
            // Math.Abs; for example, a read of (0,-620) plus PageDown sets (0,930).
            this.AutoScrollPosition = new Point(Math.Abs(this.AutoScrollPosition.X), Math.Abs(this.AutoScrollPosition.Y) + delta);
            if (PageScrolled != null)
            {
                // Raised with null EventArgs, so handlers must not read e.
                PageScrolled(this, null);
            }
        }
    }
}
