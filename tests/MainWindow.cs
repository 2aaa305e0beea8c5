using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;
using Microsoft.Win32;
using SCTLParamViewDll;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// FormMainDialog as the start program creates it, on a copy of the shipped configuration whose
/// SCTL.INI holds the MD5 of the GUI DLL as the build writes it. The login is skipped through the
/// registry value NoLogin. Dialogs opened by a call are answered by clicking the named buttons.
/// </summary>
public sealed class MainWindow : IDisposable
{
    public readonly Shipped Files;
    public readonly FormMainDialog Form;
    public readonly List<string> DialogTexts = new List<string>();
    private readonly Queue<Action<Form>> m_queAnswers = new Queue<Action<Form>>();
    private readonly HashSet<Form> m_setAnswered = new HashSet<Form>();
    private readonly Timer m_tTimer = new Timer { Interval = 50 };

    public MainWindow(string strSwitches = null, bool bNoLogin = true)
    {
        Registry.SetValue(@"HKEY_CURRENT_USER\SOFTWARE\TalveVio\SCTLParamViewDll", "NoLogin", bNoLogin ? 1 : 0);
        Files = new Shipped(strSwitches);
        string strIni = Path.Combine(Files.Config, "SCTL.INI");
        string strMd5 = BitConverter.ToString(MD5.Create().ComputeHash(File.ReadAllBytes(typeof(FormMainDialog).Assembly.Location))).Replace("-", "").ToLowerInvariant();
        File.WriteAllText(strIni, File.ReadAllText(strIni).Replace("MD5CheckSumGuiDll=", "MD5CheckSumGuiDll=" + strMd5));
        while (s_queStartAnswers.Count > 0)
            m_queAnswers.Enqueue(s_queStartAnswers.Dequeue());
        m_tTimer.Tick += AnswerDialogs;
        m_tTimer.Start();
        Form = new FormMainDialog(Files.Config, Files.Output, "");
        Form.Show();
        Application.DoEvents();
    }

    private static readonly Queue<Action<Form>> s_queStartAnswers = new Queue<Action<Form>>();

    /// <summary>Runs this on the next dialog the following new main window opens.</summary>
    public static void AnswerNext(Action<Form> tAction)
    {
        s_queStartAnswers.Enqueue(tAction);
    }

    /// <summary>The rows of the parameter table that is shown.</summary>
    public List<SCTLParamView.CGenericBaseControl> Rows()
    {
        return Get<SCTLParamView.CSafeParamViewer>("m_SafeParamViewer").getParamCtrlList();
    }

    /// <summary>Clicks the button with this text in the next dialog that opens.</summary>
    public void Answer(string strButton)
    {
        m_queAnswers.Enqueue(f => Controls(f).OfType<Button>().First(b => b.Text.Replace("&", "") == strButton).PerformClick());
    }

    /// <summary>Types this into the next project dialog (description or serial number) and presses OK.</summary>
    public void AnswerDescription(string strText)
    {
        Answer(f => { f.Controls.Find("textBoxDescription", true)[0].Text = strText; ((Button)f.Controls.Find("btnOK", true)[0]).PerformClick(); });
    }

    /// <summary>Picks this file in the next file dialog that opens, then runs tThen on that dialog.</summary>
    public void AnswerFile(string strPath, Action<Form> tThen = null)
    {
        Answer(f =>
        {
            Controls(f).Where(c => c.GetType() == typeof(ComboBox)).ElementAt(1).Text = strPath;
            Controls(f).OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
            tThen?.Invoke(f);
        });
    }

    /// <summary>Runs this on the next dialog that opens.</summary>
    public void Answer(Action<Form> tAction)
    {
        m_queAnswers.Enqueue(tAction);
    }

    private void AnswerDialogs(object sender, EventArgs e)
    {
        foreach (Form tDialog in Application.OpenForms.Cast<Form>().Where(f => f != Form && f.Modal && f.Visible && !m_setAnswered.Contains(f)).ToList())
        {
            if (m_queAnswers.Count == 0)
                return;
            m_setAnswered.Add(tDialog);
            // A file dialog shows the same form again: it is answered anew once it was hidden.
            tDialog.VisibleChanged += (s, a) => { if (!tDialog.Visible) m_setAnswered.Remove(tDialog); };
            // Mono's message box draws its text itself and keeps it in the field msgbox_text.
            object oMessage = tDialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(tDialog);
            DialogTexts.Add(tDialog.Text + ": " + string.Join(" | ", new[] { oMessage as string }.Concat(Controls(tDialog).Where(c => c is Label || c is TextBoxBase).Select(c => c.Text))));
            Action<Form> tAnswer = m_queAnswers.Dequeue();
            // Answered outside the timer's tick, so that a dialog the answer opens is answered too.
            tDialog.BeginInvoke((Action)(() =>
            {
                try
                {
                    tAnswer(tDialog);
                }
                catch (Exception ex)
                {
                    DialogTexts.Add("answer failed: " + ex.Message);
                    tDialog.Close();
                }
            }));
        }
    }

    public static IEnumerable<Control> Controls(Control tParent)
    {
        foreach (Control tChild in tParent.Controls)
        {
            yield return tChild;
            foreach (Control tGrandChild in Controls(tChild))
                yield return tGrandChild;
        }
    }

    public T Get<T>(string strField)
    {
        return Get<T>(Form, strField);
    }

    public static T Get<T>(FormMainDialog tForm, string strField)
    {
        return (T)typeof(FormMainDialog).GetField(strField, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(tForm);
    }

    public object Call(string strMethod, params object[] aArgs)
    {
        return typeof(FormMainDialog).GetMethod(strMethod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, aArgs);
    }

    /// <summary>Clicks a menu item of the main window by its name.</summary>
    public void Click(string strMenuItem)
    {
        Get<ToolStripMenuItem>(strMenuItem).PerformClick();
        Application.DoEvents();
    }

    /// <summary>The log window's text once its timer has shown the queued messages.</summary>
    public string Log
    {
        get
        {
            Pump(400);
            return Get<RichTextBox>("txtErrorMessages").Text;
        }
    }

    public static void Pump(int iMilliseconds)
    {
        for (int i = 0; i < iMilliseconds / 20; i++)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }
    }

    /// <summary>Checks the module in the device tree as the user does with the mouse.</summary>
    public void CheckModule(string strModule)
    {
        TreeView tTree = Get<TreeView>("treeViewDevices");
        TreeNode tNode = tTree.Nodes.Find(strModule, true).First();
        tNode.Checked = true;
        Call("treeViewDevices_AfterCheck", tTree, new TreeViewEventArgs(tNode, TreeViewAction.ByMouse));
        Application.DoEvents();
    }

    /// <summary>Checks the module, creates a new project and shows the first parameter group.</summary>
    public void NewProject(string strModule = "Safety Module S1", string strDescription = "Test project")
    {
        CheckModule(strModule);
        AnswerDescription(strDescription);
        Click("newToolStripMenuItem");
        ShowGroup("01_Basic");
    }

    /// <summary>Creates a project, accepts every parameter and exports its safe container c.bin.</summary>
    public string ExportContainer()
    {
        NewProject();
        AcceptAll();
        string strFile = Path.Combine(Files.Output, "c.bin");
        AnswerFile(strFile);
        Click("exportSafeContainerMenuItem");
        return strFile;
    }

    public void ShowGroup(string strGroup)
    {
        ((RadioButton)Get<FlowLayoutPanel>("groupBoxParam").Controls.Find(strGroup, false)[0]).Checked = true;
        Application.DoEvents();
    }

    /// <summary>Accepts every parameter of every visible group with "Accept all".</summary>
    public void AcceptAll()
    {
        foreach (RadioButton rbGroup in Get<FlowLayoutPanel>("groupBoxParam").Controls.OfType<RadioButton>().ToList())
        {
            rbGroup.Checked = true;
            Application.DoEvents();
            Get<Button>("m_btnAcceptAll").PerformClick();
            Application.DoEvents();
        }
    }

    public SCTL.ProjectDataSet Project
    {
        get { return Get<SCTL.ProjectDataSet>("m_tProject"); }
    }

    public void Dispose()
    {
        Answer("No");
        Answer("No");
        Form.Close();
        m_tTimer.Stop();
        Form.Dispose();
        Files.Dispose();
    }
}
