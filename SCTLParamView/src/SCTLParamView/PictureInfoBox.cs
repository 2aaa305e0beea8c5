using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SCTLParamView
{
    /// <summary>
    /// Shows an image file, such as the picture help of a control.
    /// </summary>
    public class PictureInfoBox : Form
    {
        public PictureInfoBox(string strImagePath)
        {
            Image tImage = Image.FromFile(strImagePath);
            Text = Path.GetFileName(strImagePath);
            ClientSize = tImage.Size;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new PictureBox { Dock = DockStyle.Fill, Image = tImage, SizeMode = PictureBoxSizeMode.Zoom });
        }
    }
}
