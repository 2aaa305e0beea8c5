/*
 * Opens the program's dialogs one at a time and checks that each shows its expected caption and
 * control texts, and that the extended table layout panel reacts to Page Down. Texts shows a form,
 * collects its texts and disposes it. AssertTexts only requires the expected strings to be among
 * those texts, so extra texts never fail a check.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SCTL;
using SCTLParamView;
using Utilities;
using Xunit;

public class FormsTests
{
    /// <summary>
    /// Each expected string must equal one whole collected text. An expected string that contains
    /// '|' can never match, because the collected texts are split on that character.
    /// </summary>
    private static void AssertTexts(Form tForm, params string[] astrExpected)
    {
        string[] astrTexts = Texts(tForm).Split('|');
        Assert.Subset(new System.Collections.Generic.HashSet<string>(astrTexts), new System.Collections.Generic.HashSet<string>(astrExpected));
    }

    /// <summary>
    /// DoEvents after Show lets the form create and lay out its controls before they are read.
    /// ButtonBase also takes in check boxes and radio buttons. The form is closed and disposed
    /// here, so each form passed in serves a single call.
    /// </summary>
    private static string Texts(Form tForm)
    {
        tForm.Show();
        Application.DoEvents();
        string strTexts = tForm.Text + "|" + string.Join("|", MainWindow.Controls(tForm).Where(c => c is Label || c is ButtonBase || c is GroupBox || c is TextBoxBase).Select(c => c.Text));
        tForm.Close();
        tForm.Dispose();
        return strTexts;
    }

    [Fact]
    public void PageKeyScrollsTheConfirmPanelUnderTheMouse()
    {
        using (Form tForm = new Form { Size = new System.Drawing.Size(400, 400) })
        {
            // A 2000-pixel-high label inside a 200 by 200 auto-scrolling panel makes the content
            // overflow, so there is something to page through.
            ExTableLayoutPanel tPanel = new ExTableLayoutPanel { Location = new System.Drawing.Point(100, 100), Size = new System.Drawing.Size(200, 200), AutoScroll = true };
            tPanel.Controls.Add(new Label { Size = new System.Drawing.Size(150, 2000) });
            tForm.Controls.Add(tPanel);
            tForm.Show();
            Application.DoEvents();
            int iScrolled = 0;
            tPanel.PageScrolled += (s, e) => iScrolled++;
            // The cursor is placed 10 pixels inside the panel's top left corner, because the test
            // relies on the panel lying under the mouse.
            Cursor.Position = tPanel.PointToScreen(new System.Drawing.Point(10, 10));
            typeof(ExTableLayoutPanel).GetMethod("ProcessCmdKey", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(tPanel, new object[] { new Message(), Keys.PageDown });
            Assert.Equal(1, iScrolled);
        }
    }

    [Fact]
    public void EachDialogOpensWithItsTexts()
    {
        using (Shipped tShipped = new Shipped())
        {
            iSCTL tSctl = tShipped.Sctl;
            IniFile tIni = new IniFile(System.IO.Path.Combine(tShipped.Config, "SCTL.INI"));
            AssertTexts(new FormLogin(tSctl, "tester", "TalveVio", "Safety Password", 6, 16, false, 2), "User", "Password", "Confirm password");
            AssertTexts(new FormNewProject("Drive D1", "Safety Module S1", "S1", "New Project"), "New project", "Module ID", "Description", "Module", "Device");
            AssertTexts(new FormAbout("info"), "About", "Licences", "OK");
            AssertTexts(new FormFindParam(new TableLayoutPanel()), "Find what", "Options", "Match case", "Direction", "Up", "Down");
            AssertTexts(new FormConfirmList(), "Confirm parameters", "Accept all", "Revoke");
            AssertTexts(new FormParamDetails(new Form()), "Always hide", "Close");
            AssertTexts(new FormOpenNIC(tIni), "Select network adapter", "Cancel", "Open", "Network adapter");
            AssertTexts(new FormDownload(tShipped.Output, "", ref tSctl, ref tIni, 0, "TalveVio"), "Download safe container", "Connect", "Serial port");
            // The module description is read only after the accepted project is set up. Its
            // parameter at index 5 is then handed by reference to the digit view.
            tShipped.AcceptedProject();
            ModuleDescription tModule = null;
            tSctl.SCTL_GetModuleDescription("Drive D1", "Safety Module S1", ref tModule);
            ParameterType tDigits = tModule.Parameters[5];
            AssertTexts(new FormDigitView(false, ref tDigits, 0x11), "Digits", "Brake test", "Level", "Channel", "Cancel", "OK");
        }
    }
}
