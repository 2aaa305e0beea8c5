/*
 * Drives the main dialog through the MainWindow helper, clicking menu items and answering the
 * modal dialogs they open. Each answer must be queued before the click that opens its dialog, and
 * answers are used in the order the dialogs appear. The log is read through MainWindow.Log, which
 * first pumps events so that queued messages reach the window. Each test works on its own
 * MainWindow.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class ProjectFileJobsTests
{
    [Fact]
    public void SaveAsCloseAndOpenRestoreTheProject()
    {
        using (MainWindow tMain = new MainWindow())
        {
            tMain.NewProject();
            tMain.AcceptAll();
            // The reopened project later shows this value at parameter index 1, so the test takes
            // Stop delay to be that entry.
            Assert.True(tMain.Form.CommitParamValue("Stop delay", "-42", ""));
            string strFile = Path.Combine(tMain.Files.Output, "p.sctl");
            // The file answer is queued first because Save As opens a modal file dialog, which the
            // helper's timer fills in.
            tMain.AnswerFile(strFile);
            tMain.Click("saveAsToolStripMenuItem");
            Assert.True(File.Exists(strFile));
            // No answer is queued here, so the project that was just saved is expected to close
            // without a question.
            tMain.Click("closeProjectMenuItem");
            Assert.Null(tMain.Project);
            tMain.AnswerFile(strFile);
            tMain.Click("openToolStripMenuItem");
            Assert.Equal(-42, tMain.Project.m_Parameters[1].m_iSelectedValue);
            // Opening the file also restores the checked module in the device tree.
            Assert.True(tMain.Get<TreeView>("treeViewDevices").Nodes.Find("Safety Module S1", true)[0].Checked);
        }
    }

    [Fact]
    public void CloseAsksToSaveAModifiedProject()
    {
        using (MainWindow tMain = new MainWindow())
        {
            tMain.NewProject();
            Assert.True(tMain.Form.CommitParamValue("Stop delay", "7", ""));
            // First attempt: Cancel on the save question keeps the modified project open.
            tMain.Answer("Cancel");
            tMain.Click("closeProjectMenuItem");
            Assert.NotNull(tMain.Project);
            tMain.Answer("Yes");
            // Second attempt: Yes is given, but the save dialog is closed without a file, so the
            // close is abandoned as well.
            tMain.Answer(f => f.Close());
            tMain.Click("closeProjectMenuItem");
            Assert.NotNull(tMain.Project);
            tMain.Answer("Yes");
            // Third attempt: Yes is given together with a file name, so the project is saved and
            // then closed.
            tMain.AnswerFile(Path.Combine(tMain.Files.Output, "closed.sctl"));
            tMain.Click("closeProjectMenuItem");
            Assert.Null(tMain.Project);
            // Each attempt asked once, which gives exactly three recorded dialogs whose caption
            // starts with Close Project.
            Assert.Equal(3, tMain.DialogTexts.Count(t => t.StartsWith("Close Project")));
            Assert.True(File.Exists(Path.Combine(tMain.Files.Output, "closed.sctl")));
        }
    }

    [Fact]
    public void DeleteProjectFile()
    {
        using (MainWindow tMain = new MainWindow())
        {
            string strFile = Path.Combine(tMain.Files.Output, "old.sctl");
            // An empty file is enough here, because the test only checks that the picked file is
            // gone afterwards.
            File.WriteAllText(strFile, "");
            tMain.AnswerFile(strFile);
            tMain.Click("deleteProjectMenuItem");
            Assert.False(File.Exists(strFile));
        }
    }

    [Fact]
    public void ExitSavesTheWindowLayout()
    {
        using (MainWindow tMain = new MainWindow())
        {
            // Settings.Default is read by reflection from the program assembly. The stored size is
            // reset to Empty, so the assertion passes only if Exit writes the window's current
            // size.
            System.Configuration.ApplicationSettingsBase tSettings = (System.Configuration.ApplicationSettingsBase)typeof(SCTLParamViewDll.FormMainDialog).Assembly
                .GetType("SCTLParamView.Properties.Settings").GetProperty("Default").GetValue(null);
            tSettings["GUI_FormSize"] = System.Drawing.Size.Empty;
            tMain.Click("exitToolStripMenuItem");
            Assert.Equal(tMain.Form.Size, tSettings["GUI_FormSize"]);
        }
    }

    [Fact]
    public void ChangeDescriptionAndSerialNumber()
    {
        using (MainWindow tMain = new MainWindow())
        {
            // Without a project, both menu items are clicked with no answer queued, and no project
            // comes into being.
            tMain.CheckModule("Safety Module S1");
            tMain.Get<ToolStripMenuItem>("changeDescriptionToolStripMenuItem").PerformClick();
            tMain.Get<ToolStripMenuItem>("setSerialNumberToolStripMenuItem").PerformClick();
            Assert.Null(tMain.Project);
            tMain.NewProject();
            tMain.AnswerDescription("Renamed");
            tMain.Get<ToolStripMenuItem>("changeDescriptionToolStripMenuItem").PerformClick();
            // The serial number dialog is filled through AnswerDescription too, so it is expected
            // to use the same textBoxDescription field.
            tMain.AnswerDescription("SN-0815");
            tMain.Get<ToolStripMenuItem>("setSerialNumberToolStripMenuItem").PerformClick();
            // About 200 ms of pumping, in 20 ms steps, lets pending updates reach the project and
            // its text box before they are read.
            MainWindow.Pump(200);
            Assert.Equal("Renamed|SN-0815", tMain.Project.m_Description + "|" + tMain.Project.m_SerialNumber);
            Assert.Contains("SN-0815", tMain.Get<RichTextBox>("richTextBoxProject").Text);
        }
    }

    [Fact]
    public void CloseAsksToSaveAChangedDescription()
    {
        using (MainWindow tMain = new MainWindow())
        {
            tMain.NewProject();
            tMain.AcceptAll();
            string strFile = Path.Combine(tMain.Files.Output, "d.sctl");
            tMain.AnswerFile(strFile);
            // The project is saved once under d.sctl and reopened from there, so its later save
            // has a known path.
            tMain.Click("saveAsToolStripMenuItem");
            tMain.Click("closeProjectMenuItem");
            tMain.AnswerFile(strFile);
            tMain.Click("openToolStripMenuItem");
            tMain.AnswerDescription("Renamed");
            tMain.Get<ToolStripMenuItem>("changeDescriptionToolStripMenuItem").PerformClick();
            // Changing the description marks the opened project modified, and Yes saves it. No
            // file dialog is answered, so the text must land in the file the project was opened
            // from.
            tMain.Answer("Yes");
            tMain.Click("closeProjectMenuItem");
            Assert.Null(tMain.Project);
            Assert.Contains(tMain.DialogTexts, t => t.StartsWith("Close Project"));
            Assert.Contains("Renamed", File.ReadAllText(strFile));
        }
    }
}

public class ContainerJobsTests
{
    [Fact]
    public void ValidateReportsTheChecksumOrTheUnacceptedParameter()
    {
        using (MainWindow tMain = new MainWindow())
        {
            tMain.NewProject();
            // Validating before anything is accepted must report the not-accepted error in the
            // log.
            tMain.Click("validateParameterMenuItem");
            Assert.Contains("Parameter plausibility check failed: E_PARAM_NOT_ACCEPTED", tMain.Log);
            tMain.AcceptAll();
            tMain.Click("validateParameterMenuItem");
            // X8 writes the CRC as eight upper-case hex digits, so 0x1A2B appears as 0x00001A2B.
            Assert.Contains("CRC calculation successful: 0x" + tMain.Project.m_CrcValues[0].ToString("X8"), tMain.Log);
            Assert.True(tMain.Project.m_Parameters.All(p => p.m_Accepted));
        }
    }

    [Fact]
    public void ExportRemoveAndImportASafeContainer()
    {
        using (MainWindow tMain = new MainWindow())
        {
            string strFile = tMain.ExportContainer();
            byte[] abyFile = File.ReadAllBytes(strFile);
            // The container ends with its CRC. The last four bytes, read by BitConverter in the
            // machine's byte order, must equal the project's first CRC value.
            Assert.Equal(tMain.Project.m_CrcValues[0], BitConverter.ToUInt32(abyFile, abyFile.Length - 4));
            string strLog = tMain.Log;
            Assert.Contains("SAFETY container (c.bin). Successfully written", strLog);

            // Stop delay is changed after the export so that the import has a value to overwrite.
            // The test expects 100 afterwards, the value the container holds, not the 9 committed
            // here.
            Assert.True(tMain.Form.CommitParamValue("Stop delay", "9", ""));
            tMain.AnswerFile(strFile);
            tMain.Answer("OK");
            Assert.True(tMain.Get<ToolStripMenuItem>("importSafeContainerExpertToolStripMenuItem").Available);
            tMain.Click("importSafeContainerExpertToolStripMenuItem");
            Assert.Equal(100, tMain.Project.m_Parameters[1].m_iSelectedValue);
            Assert.Equal("imported file c.bin", tMain.Project.m_Description);

            // A container from another folder, then one from the output folder again
            string strOther = Path.Combine(tMain.Files.Folder, "other", "d.bin");
            Directory.CreateDirectory(Path.GetDirectoryName(strOther));
            File.Copy(strFile, strOther);
            // Each import, whether from a foreign folder or from the output folder, sets the
            // description from the imported file's name.
            foreach (string strImport in new[] { strOther, strFile })
            {
                tMain.AnswerFile(strImport);
                tMain.Answer("OK");
                tMain.Click("importSafeContainerExpertToolStripMenuItem");
                Assert.Equal("imported file " + Path.GetFileName(strImport), tMain.Project.m_Description);
            }

            tMain.AnswerFile(strFile);
            tMain.Click("removeSafeContainerFileMenuItem");
            Assert.False(File.Exists(strFile));
        }
    }

    [Fact]
    public void PrintPreviewFromProjectAndFromContainer()
    {
        using (MainWindow tMain = new MainWindow())
        {
            string strFile = tMain.ExportContainer();
            // The first print run answers two questions with No. It expects the third dialog to be
            // the preview, which is counted and closed.
            tMain.Answer("No");
            tMain.Answer("No");
            int iPreviews = 0;
            tMain.Answer(f => { iPreviews += (f is PrintPreviewDialog) ? 1 : 0; f.Close(); });
            tMain.Click("printToolStripMenuItem");
            // The second run answers Yes, then picks the exported container in a file dialog
            // before its preview. A count of two previews shows that both paths reached one.
            tMain.Answer("Yes");
            tMain.AnswerFile(strFile);
            tMain.Answer(f => { iPreviews += (f is PrintPreviewDialog) ? 1 : 0; f.Close(); });
            tMain.Click("printToolStripMenuItem");
            Assert.Equal(2, iPreviews);
        }
    }
}

public class WindowJobsTests
{
    [Fact]
    public void FindHighlightsTheParameter()
    {
        using (MainWindow tMain = new MainWindow())
        {
            tMain.NewProject();
            Control tFound = null;
            // The find dialog stays open while the highlighted control is looked for. It is
            // cancelled only after the LightSkyBlue control has been read.
            tMain.Answer(f =>
            {
                f.Controls.Find("textBoxFindPhrase", true)[0].Text = "Axis tag";
                ((Button)f.Controls.Find("btnStartSearch", true)[0]).PerformClick();
                tFound = MainWindow.Controls(tMain.Get<TableLayoutPanel>("tableLayoutPanelParameter")).FirstOrDefault(c => c.BackColor == System.Drawing.Color.LightSkyBlue);
                ((Button)f.Controls.Find("btnCancel", true)[0]).PerformClick();
            });
            tMain.Click("findMenuItem");
            Assert.Equal("Axis tag", tFound.Text);
        }
    }

    [Fact]
    public void LoginAgainWithTheStoredPasswordAfterACancelledOne()
    {
        using (MainWindow tMain = new MainWindow())
        {
            // Cancelling the login leaves the container removal disabled.
            tMain.Answer("Cancel");
            tMain.Call("loginSafety");
            Assert.False(tMain.Get<ToolStripMenuItem>("removeSafeContainerFileMenuItem").Enabled);
            // A password is stored in the registry, encrypted with the library's own cipher.
            // Typing the same text in the second login must then succeed and enable both export
            // and removal.
            Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\SOFTWARE\TalveVio\SCTLParamViewDll", "Safety Password", new SCTL.iSCTL().SCTL_EncryptToAsciiHex("secret2"));
            tMain.Answer(f => { f.Controls.Find("textBoxPassword", true)[0].Text = "secret2"; ((Button)f.Controls.Find("btnOK", true)[0]).PerformClick(); });
            tMain.Call("loginSafety");
            Assert.Equal("secret2", tMain.Get<string>("m_strSafetyPassword"));
            Assert.True(tMain.Get<ToolStripMenuItem>("exportSafeContainerMenuItem").Enabled);
            Assert.True(tMain.Get<ToolStripMenuItem>("removeSafeContainerFileMenuItem").Enabled);
        }
    }

    [Fact]
    public void DefaultUserWithoutAStoredPasswordSetsOne()
    {
        // The user's stored value is removed first, without throwing if it is absent, so the
        // dialog starts as it does for a user with no password.
        using (Microsoft.Win32.RegistryKey tKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"SOFTWARE\TalveVio\SCTLParamViewDll\Users"))
            tKey.DeleteValue("tester7", false);
        using (SCTL.iSCTL tSctl = new SCTL.iSCTL())
        using (SCTLParamView.FormLogin dlgLogin = new SCTLParamView.FormLogin(tSctl, "tester7", "TalveVio", "EnterUserName", 6, 16, false, 2))
        {
            dlgLogin.Show();
            dlgLogin.Controls.Find("textBoxPassword", true)[0].Text = "secret7";
            // Password and confirmation match, which the dialog is expected to accept as the new
            // password.
            dlgLogin.Controls.Find("textBoxConfirm", true)[0].Text = "secret7";
            ((Button)dlgLogin.Controls.Find("btnOK", true)[0]).PerformClick();
            Assert.True(dlgLogin.IsPasswordValid());
        }
    }

    /// <summary>
    /// The language asks for a restart and holds in a main window created anew on the same
    /// configuration: its menu and its Strings messages follow it.
    /// </summary>
    [Fact]
    public void SwitchedLanguageHoldsAfterTheRestart()
    {
        using (MainWindow tMain = new MainWindow())
        {
            foreach (string[] astrLanguage in new[] { new[] { "german", "&Datei", "Hersteller" }, new[] { "english", "&File", "Manufacturer" } })
            {
                // OK answers the restart notice that switching the language brings up.
                tMain.Answer("OK");
                tMain.Click(astrLanguage[0] + "ToolStripMenuItem");
                // A fresh main dialog on the same configuration and output folders shows what a
                // restart reads: the checked language item, the File menu caption and the tree
                // root's tooltip.
                using (SCTLParamViewDll.FormMainDialog tRestarted = new SCTLParamViewDll.FormMainDialog(tMain.Files.Config, tMain.Files.Output, ""))
                {
                    Assert.True(MainWindow.Get<ToolStripMenuItem>(tRestarted, astrLanguage[0] + "ToolStripMenuItem").Checked);
                    Assert.Equal(astrLanguage[1], MainWindow.Get<ToolStripMenuItem>(tRestarted, "fileToolStripMenuItem").Text);
                    Assert.Equal(astrLanguage[2], MainWindow.Get<TreeView>(tRestarted, "treeViewDevices").Nodes[0].ToolTipText);
                }
            }
        }
    }

    /// <summary>
    /// The About box as the main window fills it; under the test host the entry assembly is the
    /// host's, so the box is opened with the text of the program's own assembly.
    /// </summary>
    [Fact]
    public void AboutShowsTheLicenceText()
    {
        using (MainWindow tMain = new MainWindow())
        {
            string strLicence = null;
            // The answer is queued before the About box exists. The licence dialog it opens is
            // modal, so the timer reads the dialog's single text box and then closes it.
            tMain.Answer(f => { strLicence = MainWindow.Controls(f).OfType<TextBox>().Single().Text; f.Close(); });
            using (SCTLParamView.FormAbout dlgAbout = new SCTLParamView.FormAbout("SCTL Parameter Viewer"))
            {
                dlgAbout.Show();
                ((Button)dlgAbout.Controls.Find("btnCopyrights", true)[0]).PerformClick();
            }
            Assert.True(strLicence != null && strLicence.Contains("no open source components"), string.Join("\n", tMain.DialogTexts));
        }
    }

    [Fact]
    public void ViewHelpShowsTheHelpFile()
    {
        using (MainWindow tMain = new MainWindow())
        {
            tMain.Click("viewHelpMenuItem");
            // The help form is a field of the main dialog, read through reflection. The log must
            // not report a missing file.
            Assert.True(tMain.Get<Form>("m_dlgOnlHelp").Visible);
            Assert.DoesNotContain("File not found", tMain.Log);
        }
    }

    [Fact]
    public void ControlHelpShowsItsTextItsPictureOrTheFallback()
    {
        using (MainWindow tMain = new MainWindow())
        {
            Form tPicture = null;
            // Three answers serve the three help calls in order: OK for the text message, capture
            // and close for the picture box, and OK for the fallback message.
            tMain.Answer("OK");
            tMain.Answer(f => { tPicture = f; f.Close(); });
            tMain.Answer("OK");
            SCTLParamViewDll.FormMainDialog.ShowParameterHelp("treeViewDevices");
            SCTLParamViewDll.FormMainDialog.ShowParameterHelp("richTextBoxProject");
            SCTLParamViewDll.FormMainDialog.ShowParameterHelp("noSuchControl");
            // The picture box is recorded as well, so the fallback message is entry 2, not entry
            // 1.
            Assert.Contains("Check a module of a device", tMain.DialogTexts[0]);
            Assert.IsType<SCTLParamView.PictureInfoBox>(tPicture);
            Assert.Contains("No help for control noSuchControl", tMain.DialogTexts[2]);
        }
    }

    [Fact]
    public void LogCopyClearAndSave()
    {
        using (MainWindow tMain = new MainWindow())
        {
            RichTextBox tLog = tMain.Get<RichTextBox>("txtErrorMessages");
            // Log pumps events first, so the text holds all queued messages before it is compared
            // with the saved file.
            string strText = tMain.Log;
            string strFile = Path.Combine(tMain.Files.Output, "session.log");
            tMain.AnswerFile(strFile);
            tMain.Click("saveLogfileToolStripMenuItem");
            Assert.Equal(strText.Trim(), File.ReadAllText(strFile).Trim());
            tLog.Select(0, tLog.TextLength);
            tMain.Get<ToolStripMenuItem>("copyLogToolStripMenuItem").PerformClick();
            Assert.Contains("Program started", Clipboard.GetText());
            tMain.Click("clearLogToolStripMenuItem");
            Assert.Equal("", tLog.Text);
        }
    }
}
