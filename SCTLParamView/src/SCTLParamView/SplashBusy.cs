using System.Drawing;
using System.Windows.Forms;

namespace SCTLParamView
{
    /// <summary>
    /// A modeless busy window with a text and a progress bar; it repaints at once because the
    /// caller blocks the user interface thread while it is shown.
    /// </summary>
    public class SplashBusy : Form
    {
        private readonly Label m_lblInfo = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        private readonly ProgressBar m_pbProgress = new ProgressBar { Dock = DockStyle.Bottom, Maximum = 100 };

        public SplashBusy()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(320, 90);
            ShowInTaskbar = false;
            ControlBox = false;
            Controls.Add(m_lblInfo);
            Controls.Add(m_pbProgress);
        }

        public void SetInfoText(string strText)
        {
            m_lblInfo.Text = strText;
            Refresh();
        }

        public void SetProgress(int iPercent)
        {
            m_pbProgress.Value = System.Math.Max(0, System.Math.Min(100, iPercent));
            Refresh();
        }
    }
}
