/*
 * Shows parameter details in a web browser pane inside a tool window. When the user closes the
 * window it is hidden rather than destroyed, so the same instance is reused. The owner calls
 * UpdateDialog to set the title, position and size, and SetParamURL to load content. GetHideState
 * reports the checkbox value read at close. The LocationChanged and SizeChanged handlers record
 * the user's moves and resizes, and the next UpdateDialog reapplies them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SCTLParamView.Properties;

namespace SCTLParamView
{
    public class FormParamDetails : System.Windows.Forms.Form
    {

        /// <summary>
        /// Window the form is first placed beside. UpdateDialog reads it whenever no position is
        /// stored, so it must not be null then.
        /// </summary>
        private Form m_WndParent = null;
        /// <summary>
        /// Copied from the checkbox on every close, whether by the button or the window frame.
        /// </summary>
        private bool m_bAlwaysHide = false;
        private string m_strParamURL = "";

        /// <summary>
        /// The Initial values hold the first automatic placement and size, and the Last values
        /// track the latest user change. A Last value that is zero in both parts counts as not yet
        /// set.
        /// </summary>
        private Point m_tInitialLocation;
        private Point m_tLastLocation;
        private Rectangle m_tInitialWndSize;
        private Rectangle m_tLastWndSize;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.WebBrowser webBrowserDetails;
        private System.Windows.Forms.CheckBox cbHideAlways;
        private System.Windows.Forms.Button btnClose;
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormParamDetails));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.webBrowserDetails = new System.Windows.Forms.WebBrowser();
            this.cbHideAlways = new System.Windows.Forms.CheckBox();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.Controls.Add(this.webBrowserDetails);
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.Controls.Add(this.cbHideAlways);
            this.splitContainer1.Panel2.Controls.Add(this.btnClose);
            // 
            // webBrowserDetails
            // 
            resources.ApplyResources(this.webBrowserDetails, "webBrowserDetails");
            this.webBrowserDetails.Name = "webBrowserDetails";
            // 
            // cbHideAlways
            // 
            resources.ApplyResources(this.cbHideAlways, "cbHideAlways");
            this.cbHideAlways.ImageKey = global::SCTLParamView.Properties.Strings.SetNewPasswored;
            this.cbHideAlways.Name = "cbHideAlways";
            this.cbHideAlways.UseVisualStyleBackColor = true;
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.ImageKey = global::SCTLParamView.Properties.Strings.SetNewPasswored;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FormParamDetails
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.splitContainer1);
            this.Name = "FormParamDetails";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormParamDetails_FormClosing);
            this.LocationChanged += new System.EventHandler(this.FormParamDetails_LocationChanged);
            this.SizeChanged += new System.EventHandler(this.FormParamDetails_SizeChanged);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public FormParamDetails(Form wndParent)
        {
            InitializeComponent();

            m_WndParent = wndParent;

            m_tInitialLocation.X = 0;
            m_tInitialLocation.Y = 0;
            m_tLastLocation.X = 0;
            m_tLastLocation.Y = 0;

            m_tInitialWndSize.Height = 0;
            m_tInitialWndSize.Width = 0;
            m_tLastWndSize.Height = 0;
            m_tLastWndSize.Width = 0;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            m_bAlwaysHide = cbHideAlways.Checked;
            Close();
        }

        private void FormParamDetails_FormClosing(object sender, FormClosingEventArgs e)
        {
            m_bAlwaysHide = cbHideAlways.Checked;

            // Only user closes become a hide, so the instance can be shown again. Other close
            // reasons, such as application shutdown, let the form close for real.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        public bool GetHideState()
        {
            return m_bAlwaysHide;
        }

        public void ShowHideState(bool bVisible)
        {
            cbHideAlways.Visible = bVisible;
            cbHideAlways.Enabled = bVisible;
        }

        public void SetParamURL(string strURL)
        {
            m_strParamURL = strURL;
            webBrowserDetails.Navigate(m_strParamURL);
        }

        public void UpdateDialog(string strDesc)
        {
            // A manual start position makes the Location assigned below take effect when the form
            // is shown.
            this.StartPosition = FormStartPosition.Manual;

            this.Text = string.Format(Strings.ParameterDetailsX0, strDesc);

            // set window position
            if ((m_tLastLocation.X == 0) && (m_tLastLocation.Y == 0))
            {
                // Example on a 1920-wide screen: a parent at X=100 with width 800 ends at 900,
                // which fits, so the form goes to X=900. A parent at X=1200 with width 800 ends at
                // 2000, which does not fit, so the form goes to X=1600, the parent's middle.
                Rectangle tScreenBounds = Screen.FromControl(this).Bounds;
                if (tScreenBounds.Width > (m_WndParent.Location.X + m_WndParent.Width))
                {
                    this.Location = new Point(m_WndParent.Location.X + m_WndParent.Width, m_WndParent.Location.Y);
                }
                else
                {
                    this.Location = new Point(m_WndParent.Location.X + (m_WndParent.Width/2), m_WndParent.Location.Y);
                }
                m_tInitialLocation = this.Location;
                m_tLastLocation = this.Location;
            }
            else
            { // old window position still available
                this.Location = m_tLastLocation;
            }

            // set window dimension
            if ((m_tLastWndSize.Width == 0) && (m_tLastWndSize.Height == 0))
            {
                m_tInitialWndSize.Height = this.Height;
                m_tInitialWndSize.Width = this.Width;
                m_tLastWndSize.Height = this.Height;
                m_tLastWndSize.Width = this.Width;
            }
            else
            {
                this.Height = m_tLastWndSize.Height;
                this.Width = m_tLastWndSize.Width;
            }
            this.Update();
        }

        private void FormParamDetails_LocationChanged(object sender, EventArgs e)
        {
            // A move back onto the initial spot is not recorded, so the automatic placement itself
            // never counts as a user move.
            if ((m_tInitialLocation.X != this.Location.X) || (m_tInitialLocation.Y != this.Location.Y))
            {
                m_tLastLocation = this.Location;
            }
        }

        private void FormParamDetails_SizeChanged(object sender, EventArgs e)
        {
            // A size equal to the initial one is not recorded, so the baseline taken in
            // UpdateDialog is not counted as a user resize.
            if ((m_tInitialWndSize.Height != this.Height) || (m_tInitialWndSize.Width != this.Width))
            {
                m_tLastWndSize.Height = this.Height;
                m_tLastWndSize.Width = this.Width;
            }
        }
    }
}
