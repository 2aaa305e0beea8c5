/*
 * Drives the SCTLParamView main window against the shipped configuration and checks what the user
 * sees: the device tree, the first-start password dialog, group selection, and the parameter rows
 * built for each type. The tests reach private fields and controls through Get and queue replies
 * to dialogs and message boxes through Answer and AnswerNext. Tests that type values check both
 * the row and the project item the row commits to.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using SCTLParamView;
using Xunit;

public class StartTests
{
    [Fact]
    public void DeviceTreeShowsTheShippedDefinitions()
    {
        using (MainWindow tMain = new MainWindow())
        {
            // The shipped definitions give exactly one manufacturer node, and its first device
            // lists both modules.
            TreeNode tManufacturer = tMain.Get<TreeView>("treeViewDevices").Nodes.Cast<TreeNode>().Single();
            Assert.Equal("TalveVio", tManufacturer.Text);
            Assert.Equal(new[] { "Safety Module S1", "Safety Module S2" }, tManufacturer.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Contains("Supported modules: Safety Module S2", tMain.Log);
        }
    }

    [Fact]
    public void FirstStartSetsTheSafetyPassword()
    {
        // Removing the stored password brings up the first-start dialog. The handler queued next
        // fills both fields and clicks OK.
        using (RegistryKey tKey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\TalveVio\SCTLParamViewDll"))
            tKey.DeleteValue("Safety Password", false);
        MainWindow.AnswerNext(f =>
        {
            f.Controls.Find("textBoxPassword", true)[0].Text = "secret1";
            f.Controls.Find("textBoxConfirm", true)[0].Text = "secret1";
            ((Button)f.Controls.Find("btnOK", true)[0]).PerformClick();
        });
        using (MainWindow tMain = new MainWindow(bNoLogin: false))
        {
            // The password is stored in the registry as ASCII hex and decrypts back to the typed
            // text.
            string strStored = (string)Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\TalveVio\SCTLParamViewDll", "Safety Password", "");
            Assert.Equal("secret1", new SCTL.iSCTL().SCTL_DecryptFromAsciiHex(strStored));
            Assert.Contains("Password verified", tMain.Log);
        }
    }

    [Fact]
    public void StartWithoutLoginTakesTheSafetyPasswordOfTheIni()
    {
        // Without the login window, the safety password comes from the INI switch and is read from
        // the private field.
        using (MainWindow tMain = new MainWindow("SafetyPassword=Other secret"))
        {
            Assert.Equal("Other secret", tMain.Get<string>("m_strSafetyPassword"));
        }
    }

    [Fact]
    public void CheckedModuleListsItsVisibleGroups()
    {
        using (MainWindow tMain = new MainWindow())
        {
            tMain.CheckModule("Safety Module S1");
            // Each visible group of the checked module gets a radio button named after the group.
            Assert.Equal(new[] { "01_Basic", "02_Monitoring" }, tMain.Get<FlowLayoutPanel>("groupBoxParam").Controls.OfType<RadioButton>().Select(r => r.Name));
        }
    }

    [Fact]
    public void NewProjectTableHasAControlForEveryType()
    {
        using (MainWindow tMain = new MainWindow())
        {
            tMain.NewProject();
            List<CGenericBaseControl> lstRows = tMain.Rows();
            // The first group has one row of each of these types, in this order. Bool shows its
            // item text together with the value, and the UInt default 0x0000FFFF shows as 0xFFFF.
            Assert.Equal(new[] { "Bool", "Int", "UInt", "Real", "String" }, lstRows.Select(r => r.getStrType()));
            Assert.Equal("off (0)", lstRows[0].getStrValueCtrlText());
            Assert.Equal("0xFFFF", lstRows[2].getStrValueCtrlText());
            tMain.ShowGroup("02_Monitoring");
            lstRows = tMain.Rows();
            Assert.Equal(new[] { "Digits", "Variant", "UInt" }, lstRows.Select(r => r.getStrType()));
            // The Digits row cannot be edited in place and is changed through its dialog. The
            // Variant row shows the variant's limits, and the enum row shows its item text and
            // value.
            Assert.True(lstRows[0].getTextBox().ReadOnly);
            Assert.Equal("0|10000", lstRows[1].getStrMin() + "|" + lstRows[1].getStrMax());
            Assert.Equal("SS1 (1)", lstRows[2].getStrValueCtrlText());
        }
    }

    [Fact]
    public void TypedValueIsAcceptedIntoTheProject()
    {
        using (MainWindow tMain = new MainWindow())
        {
            tMain.NewProject();
            CGenericBaseControl tRow = tMain.Rows()[1];
            // Typing a value and then ticking the row's check box commits it, so the project item
            // gets -250 and becomes accepted.
            Assert.True(tRow.setTextBoxValue("-250"));
            tRow.getCheckBox().Checked = true;
            Assert.Equal(-250, tMain.Project.m_Parameters[1].m_iSelectedValue);
            Assert.True(tMain.Project.m_Parameters[1].m_Accepted);
        }
    }

    /// <summary>
    /// Values are typed as they are shown, with a decimal point, also where the culture writes a
    /// comma; the rows of the confirm list restore their stored values in any culture.
    /// </summary>
    [Fact]
    public void DecimalCommaIsRefusedAndConfirmRowsRestore()
    {
        using (MainWindow tMain = new MainWindow())
        {
            tMain.NewProject();
            tMain.AcceptAll();
            tMain.ShowGroup("01_Basic");
            SCTL.ModuleDescription tModule = tMain.Get<SCTL.ModuleDescription>("m_tModuleDesc");
            // Confirm-list controls for parameter 3 (Real) and parameter 4 (String) are built in a
            // standalone panel.
            TableLayoutPanel tPanel = new CConfirmParamList().addSubPanel(new TableLayoutPanel(), "01_Basic", 0, 0);
            CGenericBaseControl tReal = CConfirmParamList.createParameterControl(tPanel, tMain.Project, tModule.Parameters[3], 3, 4);
            CGenericBaseControl tString = CConfirmParamList.createParameterControl(tPanel, tMain.Project, tModule.Parameters[4], 4, 5);
            CultureInfo tCulture = Thread.CurrentThread.CurrentCulture;
            // Under de-DE the comma is the culture's decimal sign, yet "1,5" is refused. Each
            // refusal shows a message box, which is answered by the OK queued just before it.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                tMain.Answer("OK");
                Assert.False(tMain.Rows()[3].setTextBoxValue("1,5"));
                tMain.Answer("OK");
                Assert.False(tReal.setTextBoxValue("1,5"));
                ((CConfirmRowControl<float>)tReal).Restore();
                ((CConfirmRowControl<CDummyString>)tString).Restore();
            }
            finally
            {
                // The culture is restored in finally so that later tests on this thread are not
                // affected.
                Thread.CurrentThread.CurrentCulture = tCulture;
            }
            // Neither refusal reached the project, and the restored rows show the stored values
            // written with a decimal point.
            Assert.Equal(1500.5f, tMain.Project.m_Parameters[3].m_fSelectedValue);
            Assert.StartsWith("1500.5", tReal.getStrActValue());
            Assert.Equal("Axis", tString.getStrActValue());
        }
    }

    [Fact]
    public void ShowingAnotherGroupDisposesTheControlsOfTheLastOne()
    {
        using (MainWindow tMain = new MainWindow())
        {
            tMain.NewProject();
            // The controls of the first group are recorded, and they must all be disposed once
            // another group is shown.
            List<Control> lstShown = MainWindow.Controls(tMain.Get<TableLayoutPanel>("tableLayoutPanelParameter")).ToList();
            tMain.ShowGroup("02_Monitoring");
            Assert.All(lstShown, c => Assert.True(c.IsDisposed, c.GetType().Name + " " + c.Text));
        }
    }

    [Fact]
    public void DigitsDialogStaysOpenOnAValueThatIsNoNumber()
    {
        using (MainWindow tMain = new MainWindow())
        {
            tMain.NewProject();
            tMain.ShowGroup("02_Monitoring");
            bool bStillOpen = false;
            // The dialog handler types "zz" into the fourth control of the left panel, clicks OK,
            // records whether the dialog is still visible, and then cancels. The OK queued next
            // dismisses the error message.
            tMain.Answer(f =>
            {
                f.Controls.Find("tlpLeft", true)[0].Controls[3].Text = "zz";
                ((Button)f.Controls.Find("btnOK", true)[0]).PerformClick();
                bStillOpen = f.Visible;
                ((Button)f.Controls.Find("btnCancel", true)[0]).PerformClick();
            });
            tMain.Answer("OK");
            // OnMouseClick is protected, so reflection is used to raise a left click on the Digits
            // text box, which opens its dialog.
            typeof(Control).GetMethod("OnMouseClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(tMain.Rows()[0].getTextBox(), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
            Assert.True(bStillOpen, string.Join("\n", tMain.DialogTexts));
            Assert.Contains(tMain.DialogTexts, t => t.Contains("Invalid input for Monitor flags"));
        }
    }

    [Fact]
    public void AcceptAllCommitsEveryVisibleParameter()
    {
        using (MainWindow tMain = new MainWindow())
        {
            tMain.NewProject();
            tMain.AcceptAll();
            // The last two items stay unaccepted; only visible parameters are committed.
            Assert.Equal(new[] { true, true, true, true, true, true, true, true, false, false }, tMain.Project.m_Parameters.Select(p => p.m_Accepted));
        }
    }
}
