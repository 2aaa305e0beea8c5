using System;
using System.Windows.Forms;
using SCTLParamViewDll;

namespace SCTLParamView
{
    /// <summary>
    /// Starts the main window. Arguments: configuration folder, output folder, project file name.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMainDialog(Argument(args, 0), Argument(args, 1), Argument(args, 2)));
        }

        private static string Argument(string[] args, int iIndex)
        {
            return (args.Length > iIndex) ? args[iIndex] : "";
        }
    }
}
