/*
 * Drives the download and upload dialogs through PlugInHost events. A download sends an exported
 * container and checks the CRC the host mirrors, and an altered byte must give a mismatch. An
 * upload reads the container back only for the host's axis and saves it. Dialogs are found among
 * the open forms after pumping messages, and file and message dialogs get their answers through
 * MainWindow before the click that opens them.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SCTLParamView;
using Xunit;

public class DownloadUploadTests
{
    /// <summary>The main window with a host of axis 1 and an exported container c.bin.</summary>
    private static MainWindow WithHostAndContainer(out PlugInHost.PlugInHost tHost, out string strFile)
    {
        MainWindow tMain = new MainWindow();
        tHost = new PlugInHost.PlugInHost(tMain.Files.Config);
        tMain.Form.RegisterHost(tHost);
        strFile = tMain.ExportContainer();
        return tMain;
    }

    private static T OpenDialog<T>() where T : Form
    {
        MainWindow.Pump(100);
        // Single throws unless exactly one open form of type T exists, so a dialog left open by an
        // earlier step fails the test.
        return Application.OpenForms.OfType<T>().Single();
    }

    private static string Status(Form tDialog)
    {
        // Both dialogs are read through a status strip named statusStripDownload, whose first item
        // holds the status text.
        return ((StatusStrip)tDialog.Controls.Find("statusStripDownload", true)[0]).Items[0].Text;
    }

    private static void Download(MainWindow tMain, PlugInHost.PlugInHost tHost, string strFile)
    {
        tHost.StartDownloadRequest();
        FormDownloadPlugIn dlgDownload = OpenDialog<FormDownloadPlugIn>();
        // The file answer is set before the load click because that click opens the file dialog
        // that takes it.
        tMain.AnswerFile(strFile);
        ((Button)dlgDownload.Controls.Find("btnLoadSafeContainer", true)[0]).PerformClick();
        ((Button)dlgDownload.Controls.Find("btnSendBytestream", true)[0]).PerformClick();
    }

    [Fact]
    public void DownloadToTheHostMatchesTheCrc()
    {
        PlugInHost.PlugInHost tHost;
        string strFile;
        using (MainWindow tMain = WithHostAndContainer(out tHost, out strFile))
        {
            Download(tMain, tHost, strFile);
            FormDownloadPlugIn dlgDownload = OpenDialog<FormDownloadPlugIn>();
            Assert.Equal("CRC match. Data can be sent to host.", Status(dlgDownload));
            // The expected and received CRC boxes must hold identical text.
            Assert.Equal(dlgDownload.Controls.Find("txtExpectedCRC", true)[0].Text, dlgDownload.Controls.Find("txtReceivedCRC", true)[0].Text);
            dlgDownload.Close();
        }
    }

    [Fact]
    public void DownloadOfAContainerWithAnAlteredByteIsAMismatch()
    {
        PlugInHost.PlugInHost tHost;
        string strFile;
        using (MainWindow tMain = WithHostAndContainer(out tHost, out strFile))
        {
            byte[] abyFile = File.ReadAllBytes(strFile);
            // Flips the lowest bit of the fifth byte from the end, just before the last four
            // bytes, so the host's mirrored CRC no longer matches the expected one.
            abyFile[abyFile.Length - 5] ^= 1;
            File.WriteAllBytes(strFile, abyFile);
            Download(tMain, tHost, strFile);
            FormDownloadPlugIn dlgDownload = OpenDialog<FormDownloadPlugIn>();
            Assert.Equal("CRC mismatch detected! Unknown device axis.", Status(dlgDownload));
            tMain.Answer("OK");
            dlgDownload.Close();
        }
    }

    [Fact]
    public void UploadReadsTheDownloadedContainerBackOnlyForItsAxis()
    {
        PlugInHost.PlugInHost tHost;
        string strFile;
        using (MainWindow tMain = WithHostAndContainer(out tHost, out strFile))
        {
            Download(tMain, tHost, strFile);
            OpenDialog<FormDownloadPlugIn>().Close();
            tHost.StartUploadRequest();
            FormUploadPlugIn dlgUpload = OpenDialog<FormUploadPlugIn>();
            ((NumericUpDown)dlgUpload.Controls.Find("numericUpDownDeviceIdent", true)[0]).Value = 1;
            ((Button)dlgUpload.Controls.Find("btnReadFile", true)[0]).PerformClick();
            // Ident 1 matches the host's axis, so ReadFile hands back the container it last
            // received.
            Assert.Equal("Receive file finished.", Status(dlgUpload));
            // A folder that takes no new file: the error is shown and the save dialog stays open
            bool bStillOpen = false;
            // The callback records whether the save dialog is still visible after the error, and
            // then closes it.
            tMain.AnswerFile("/proc/RECEIVED.bin", f => { bStillOpen = f.Visible; f.Close(); });
            // OK answers the error message that the failed save raises.
            tMain.Answer("OK");
            ((Button)dlgUpload.Controls.Find("btnSaveReceivedFile", true)[0]).PerformClick();
            Assert.True(bStillOpen);
            Assert.Contains(tMain.DialogTexts, t => t.StartsWith("Error: ") && t.Contains("/proc/RECEIVED.bin"));
            string strReceived = Path.Combine(tMain.Files.Output, "RECEIVED.bin");
            tMain.AnswerFile(strReceived);
            ((Button)dlgUpload.Controls.Find("btnSaveReceivedFile", true)[0]).PerformClick();
            // The host keeps what it received without the last four bytes, so the upload equals
            // the exported file byte for byte.
            Assert.Equal(File.ReadAllBytes(strFile), File.ReadAllBytes(strReceived));

            ((NumericUpDown)dlgUpload.Controls.Find("numericUpDownDeviceIdent", true)[0]).Value = 2;
            // Ident 2 differs from axis 1, so the host answers eAxisMismatch; OK answers the
            // message that follows.
            tMain.Answer("OK");
            ((Button)dlgUpload.Controls.Find("btnReadFile", true)[0]).PerformClick();
            Assert.Equal("Receive file failed.", Status(dlgUpload));
            dlgUpload.Close();
        }
    }

    [Fact]
    public void HostOpensDownloadAndUploadWithoutAProject()
    {
        using (MainWindow tMain = new MainWindow())
        {
            PlugInHost.PlugInHost tHost = new PlugInHost.PlugInHost(tMain.Files.Config);
            tMain.Form.RegisterHost(tHost);
            // One OK answer is queued before the requests; the test only needs both dialogs to
            // open and close without a loaded project.
            tMain.Answer("OK");
            tHost.StartDownloadRequest();
            OpenDialog<FormDownloadPlugIn>().Close();
            tHost.StartUploadRequest();
            OpenDialog<FormUploadPlugIn>().Close();
        }
    }

    [Fact]
    public void SerialDownloadDialogLoadsAContainerAndSurvivesAFailedConnect()
    {
        PlugInHost.PlugInHost tHost;
        string strFile;
        using (MainWindow tMain = WithHostAndContainer(out tHost, out strFile))
        {
            string strExpected = null, strInfo = null;
            bool bConnected = true;
            // The download menu item opens the serial dialog modally, so its checks run in this
            // callback while the dialog is shown.
            tMain.Answer(f =>
            {
                tMain.AnswerFile(strFile);
                ((Button)f.Controls.Find("btnLoadSafeContainer", true)[0]).PerformClick();
                strExpected = f.Controls.Find("txtExpectedCRC", true)[0].Text;
                strInfo = f.Controls.Find("richTextBoxBinary", true)[0].Text;
                f.Controls.Find("txtIdentExpected", true)[0].Text = "";
                ((RadioButton)f.Controls.Find("rbHexIdent", true)[0]).Checked = true;
                f.Controls.Find("txtIdentExpected", true)[0].Text = "01";
                ((Button)f.Controls.Find("btnPortState", true)[0]).PerformClick();
                // The failed connect counts only if the port button's Tag reads "false" while the
                // dialog is still visible.
                bConnected = (string)f.Controls.Find("btnPortState", true)[0].Tag != "false" || !f.Visible;
                ((Button)f.Controls.Find("btnDone", true)[0]).PerformClick();
            });
            tMain.Click("downloadContainerMenuItem");
            // The expected CRC shows "0x" plus eight upper-case hex digits; for example, a CRC of
            // 255 shows as 0x000000FF.
            Assert.Equal("0x" + tMain.Project.m_CrcValues[0].ToString("X8"), strExpected);
            Assert.Contains(tMain.Project.m_UUID, strInfo);
            Assert.False(bConnected);
            // Choosing a hex ident must store IdentifierIsAscii=0 in [DOWNLOAD]; the default of 1
            // makes a missing key fail.
            Assert.Equal(0, new Utilities.IniFile(Path.Combine(tMain.Files.Config, "SCTL.INI")).GetInt32("DOWNLOAD", "IdentifierIsAscii", 1));
        }
    }
}
