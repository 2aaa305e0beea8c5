/*
 * Gives each test its own copy of the shipped configuration in a new temporary folder, an empty
 * output folder beside it, and an engine instance for that copy. Optional INI switches are patched
 * into the copy before the engine reads it. AcceptedProject takes the engine through
 * initialization, project creation and a commit of every default value. Dispose releases the
 * engine before it removes the folder.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using SCTL;

/// <summary>
/// The shipped configuration, copied to a temporary folder with an output folder beside it.
/// </summary>
public sealed class Shipped : IDisposable
{
    /// <summary>
    /// The path goes four levels up from the test binaries' folder to the application's config
    /// folder, so it depends on the build output layout.
    /// </summary>
    public static readonly string ConfigFolder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "SCTLParamView", "config"));
    /// <summary>
    /// The N format gives 32 hex digits without hyphens, which makes a new folder name for each
    /// instance.
    /// </summary>
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "sctl-test-" + Guid.NewGuid().ToString("N"));
    public readonly string Config;
    public readonly string Output;
    public readonly iSCTL Sctl = new iSCTL();

    public Shipped(string strSwitches = null)
    {
        Config = Path.Combine(Folder, "config");
        Output = Path.Combine(Folder, "output");
        Directory.CreateDirectory(Config);
        Directory.CreateDirectory(Output);
        // Only the top-level folders are created before copying, which gives File.Copy a target
        // folder for files one level down.
        foreach (string strFolder in Directory.GetDirectories(ConfigFolder))
            Directory.CreateDirectory(Path.Combine(Config, Path.GetFileName(strFolder)));
        foreach (string strFile in Directory.GetFiles(ConfigFolder, "*", SearchOption.AllDirectories))
            File.Copy(strFile, Path.Combine(Config, strFile.Substring(ConfigFolder.Length + 1)));
        string strIni = Path.Combine(Config, "SCTL.INI");
        // Switches are semicolon-separated key=value pairs. Each one replaces every whole line
        // that starts with key=, so GenerateNoHeader=1 overwrites whatever value that line had. A
        // key with no such line changes nothing.
        foreach (string strSwitch in (strSwitches ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            File.WriteAllText(strIni, Regex.Replace(File.ReadAllText(strIni), "(?m)^" + strSwitch.Split('=')[0] + "=.*$", strSwitch));
    }

    /// <summary>Initializes the engine and creates a project of module S1 with every value accepted.</summary>
    public ProjectDataSet AcceptedProject()
    {
        // The user name and password reach the engine before SCTL_Initialize.
        Sctl.SCTL_SetUserName("tester");
        Sctl.SCTL_SetPassword("secret1");
        Check(Sctl.SCTL_Initialize(Config, Output, true));
        ProjectDataSet tProject = null;
        Check(Sctl.SCTL_CreateProject("Test project", "Drive D1", "Safety Module S1", ref tProject));
        ModuleDescription tModule = null;
        Check(Sctl.SCTL_GetModuleDescription("Drive D1", "Safety Module S1", ref tModule));
        foreach (ParameterType p in tModule.Parameters)
        {
            // Real defaults are written with N5 in the invariant culture, so 1500.5 becomes
            // 1,500.50000, which the commit must accept. String parameters use their default text,
            // and all others use the integer default.
            string strValue = p.ParamType == "Real" ? p.fParamValueDefault.ToString("N5", System.Globalization.CultureInfo.InvariantCulture) : p.ParamType == "String" ? p.sParamValueDefault : p.ParamDefaultValue.ToString();
            // Every parameter is committed, including those in hidden groups.
            Check(Sctl.SCTL_CommitParamValue(tProject, p.ParamName, strValue, ""));
        }
        return tProject;
    }

    public string LastError()
    {
        string strError = null;
        Sctl.SCTL_GetLastErrorMessage(ref strError);
        return strError;
    }

    public static void Check(E_SCTL_RET eResult)
    {
        Xunit.Assert.Equal(E_SCTL_RET.OK, eResult);
    }

    public void Dispose()
    {
        Sctl.Dispose();
        // An IOException while deleting the folder is swallowed, so cleanup does not fail a test.
        try { Directory.Delete(Folder, true); } catch (IOException) { }
    }
}
