using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SCTLParamView
{
    /// <summary>
    /// Shows a text file read-only, such as the licence text of the About box.
    /// </summary>
    public class TextInfoBox : Form
    {
        public TextInfoBox(string strFilePath)
        {
            Text = Path.GetFileName(strFilePath);
            ClientSize = new Size(600, 450);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = File.ReadAllText(strFilePath) });
        }
    }
}
