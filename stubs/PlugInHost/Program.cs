// Stand-in for the host program (see PlugInHost.cs): a small window with the drive's axis and two
// buttons that raise StartDownload and StartUpload of the plug-in, which it creates and registers.
// Arguments: configuration folder, output folder, [project file name], [--axis N],
// [--download | --upload] to raise that event once the plug-in is shown.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SCTLParamViewDll;

namespace PlugInHost
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            string[] astrPaths = args.Where((a, i) => !a.StartsWith("--") && (i == 0 || args[i - 1] != "--axis")).ToArray();
            int iAxisArgument = Array.IndexOf(args, "--axis");
            string strConfig = astrPaths.Length > 0 ? astrPaths[0] : "";
            PlugInHost tHost = new PlugInHost(strConfig);
            if (iAxisArgument >= 0)
                tHost.Axis = int.Parse(args[iAxisArgument + 1]);

            FormMainDialog tPlugIn = new FormMainDialog(strConfig, astrPaths.Length > 1 ? astrPaths[1] : "", astrPaths.Length > 2 ? astrPaths[2] : "");
            tPlugIn.RegisterHost(tHost);

            Form frmHost = new Form { Text = "Plug-in host (axis " + tHost.Axis + ")", ClientSize = new Size(260, 50), FormBorderStyle = FormBorderStyle.FixedToolWindow };
            Button btnDownload = new Button { Text = "Download", Location = new Point(10, 12), Size = new Size(110, 27) };
            Button btnUpload = new Button { Text = "Upload", Location = new Point(135, 12), Size = new Size(110, 27) };
            btnDownload.Click += (s, e) => tHost.StartDownloadRequest();
            btnUpload.Click += (s, e) => tHost.StartUploadRequest();
            frmHost.Controls.Add(btnDownload);
            frmHost.Controls.Add(btnUpload);
            tPlugIn.Shown += (s, e) =>
            {
                frmHost.Show(tPlugIn);
                if (args.Contains("--download"))
                    tHost.StartDownloadRequest();
                if (args.Contains("--upload"))
                    tHost.StartUploadRequest();
            };
            Application.Run(tPlugIn);
        }
    }
}
