using System.Collections.Generic;
using System.Linq;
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
            TreeNode tManufacturer = tMain.Get<TreeView>("treeViewDevices").Nodes.Cast<TreeNode>().Single();
            Assert.Equal("TalveVio", tManufacturer.Text);
            Assert.Equal(new[] { "Safety Module S1", "Safety Module S2" }, tManufacturer.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Contains("Supported modules: Safety Module S2", tMain.Log);
        }
    }

    [Fact]
    public void FirstStartSetsTheSafetyPassword()
    {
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
            string strStored = (string)Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\TalveVio\SCTLParamViewDll", "Safety Password", "");
            Assert.Equal("secret1", new SCTL.iSCTL().SCTL_DecryptFromAsciiHex(strStored));
            Assert.Contains("Password verified", tMain.Log);
        }
    }

    [Fact]
    public void CheckedModuleListsItsVisibleGroups()
    {
        using (MainWindow tMain = new MainWindow())
        {
            tMain.CheckModule("Safety Module S1");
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
            Assert.Equal(new[] { "Bool", "Int", "UInt", "Real", "String" }, lstRows.Select(r => r.getStrType()));
            Assert.Equal("off (0)", lstRows[0].getStrValueCtrlText());
            Assert.Equal("0xFFFF", lstRows[2].getStrValueCtrlText());
            tMain.ShowGroup("02_Monitoring");
            lstRows = tMain.Rows();
            Assert.Equal(new[] { "Digits", "Variant", "UInt" }, lstRows.Select(r => r.getStrType()));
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
            Assert.True(tRow.setTextBoxValue("-250"));
            tRow.getCheckBox().Checked = true;
            Assert.Equal(-250, tMain.Project.m_Parameters[1].m_iSelectedValue);
            Assert.True(tMain.Project.m_Parameters[1].m_Accepted);
        }
    }

    [Fact]
    public void AcceptAllCommitsEveryVisibleParameter()
    {
        using (MainWindow tMain = new MainWindow())
        {
            tMain.NewProject();
            tMain.AcceptAll();
            Assert.Equal(new[] { true, true, true, true, true, true, true, true, false, false }, tMain.Project.m_Parameters.Select(p => p.m_Accepted));
        }
    }
}
