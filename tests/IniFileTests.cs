/*
 * Checks the INI reader's parsing rules, and checks that written values are kept in memory and
 * also stored in the file.
 */
using System;
using System.IO;
using Utilities;
using Xunit;

public class IniFileTests
{
    [Fact]
    public void ReadsSectionsAndKeysCaseInsensitivelyWithNumbers()
    {
        string strPath = Path.GetTempFileName();
        // Lines starting with ';' are skipped, so Hidden stays unset, and the spaces around the
        // first value are trimmed. 0xFFFFFFFF is read as hex and lands in Int32 as -1, while the
        // unparsable x1 and the missing section fall back to the default.
        File.WriteAllLines(strPath, new[] { "; comment", "[Common]", "Manufacturer = TalveVio ", ";Hidden=1", "Start=0xFFFFFFFF", "Neg=-3", "Bad=x1", "[OTHER]", "Manufacturer=Other" });
        IniFile tIni = new IniFile(strPath);
        Assert.Equal("TalveVio", tIni.GetString("COMMON", "manufacturer", "none"));
        Assert.Equal("Other", tIni.GetString("other", "Manufacturer", "none"));
        Assert.Equal("none", tIni.GetString("COMMON", "Hidden", "none"));
        Assert.Equal(-1, tIni.GetInt32("COMMON", "Start", 0));
        Assert.Equal(-3, tIni.GetInt32("COMMON", "Neg", 0));
        Assert.Equal(7, tIni.GetInt32("COMMON", "Bad", 7));
        Assert.Equal(7, tIni.GetInt32("NONE", "Start", 7));
        File.Delete(strPath);
    }

    [Fact]
    public void WrittenValuesAreReadBackAndReachTheFile()
    {
        string strPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
        IniFile tIni = new IniFile(strPath);
        Assert.Equal("d", tIni.GetString("COMMON", "ProjectFolderPath", "d"));
        tIni.WriteValue("COMMON", "ProjectFolderPath", "/tmp/x");
        tIni.WriteValue("DOWNLOAD", "BaudRate", 9600);
        // Writing the same key in other letter case replaces the entry. The file therefore holds
        // four lines, two section headers and two keys.
        tIni.WriteValue("common", "projectfolderpath", "/tmp/y");
        Assert.Equal("/tmp/y", tIni.GetString("COMMON", "ProjectFolderPath", "d"));
        IniFile tReread = new IniFile(strPath);
        Assert.Equal("/tmp/y", tReread.GetString("COMMON", "ProjectFolderPath", "d"));
        Assert.Equal(9600, tReread.GetInt32("DOWNLOAD", "BaudRate", 0));
        Assert.Equal(4, File.ReadAllLines(strPath).Length);
        Environment.SetEnvironmentVariable("SCTL_TEST_DIR", "/data");
        Assert.Equal("/data/projects", tIni.ReplaceEnvironmentVars("%SCTL_TEST_DIR%/projects"));
        File.Delete(strPath);
    }
}
