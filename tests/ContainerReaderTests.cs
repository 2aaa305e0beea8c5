/*
 * Round-trips containers: the engine commits values, generates the parameter stream, writes c.bin
 * and appends its checksum. SCTLParamView's BinaryReader then imports the file and extracts it
 * into a fresh project created for the same device and module. The first test compares the
 * selected values, the first CRC and, with the shipped switches, the UUID and version. The second
 * test packs sub-byte values across a byte boundary.
 */
using System.IO;
using System.Linq;
using SCTL;
using Utilities;
using Xunit;

public class ContainerReaderTests
{
    /// <summary>
    /// A container written by the engine is read back by the user interface's own reader into an
    /// equal project, for the shipped switches and with the optional parts switched off.
    /// </summary>
    [Theory]
    [InlineData(null)]
    [InlineData("GenerateNoHeader=1;GenerateParamID=0")]
    [InlineData("GenerateUserName=0;GeneratePassword=0;GenerateSerialNo=0;GenerateParamID=0;GenerateParamLength=1;GenerateBitStream=0")]
    public void WrittenContainerReadsBackIntoAnEqualProject(string strSwitches)
    {
        using (Shipped tShipped = new Shipped(strSwitches))
        {
            ProjectDataSet tProject = tShipped.AcceptedProject();
            Shipped.Check(tShipped.Sctl.SCTL_CommitParamValue(tProject, "Stop delay", "-7", ""));
            Shipped.Check(tShipped.Sctl.SCTL_CommitParamValue(tProject, "Axis tag", "X-1", ""));
            Shipped.Check(tShipped.Sctl.SCTL_CommitParamValue(tProject, "Safe speed limit", "12.25", ""));
            ProjectDataSet tRead = WriteAndReadBack(tShipped, tProject, "Safety Module S1");

            // Joining the three selected fields as int/float/string lets one ordered sequence
            // compare check every parameter of both projects.
            Assert.Equal(tProject.m_Parameters.Select(p => p.m_iSelectedValue + "/" + p.m_fSelectedValue + "/" + p.m_sSelectedValue),
                tRead.m_Parameters.Select(p => p.m_iSelectedValue + "/" + p.m_fSelectedValue + "/" + p.m_sSelectedValue));
            Assert.Equal(tProject.m_CrcValues[0], tRead.m_CrcValues[0]);
            // UUID and data set version are compared only for the null row, which uses the shipped
            // switches; the other rows switch parts of the container off.
            if (strSwitches == null)
                Assert.Equal(tProject.m_UUID + tProject.m_DataSetVersion, tRead.m_UUID + tRead.m_DataSetVersion);
        }
    }

    /// <summary>Values shorter than a byte follow each other bit by bit, also across a byte.</summary>
    [Fact]
    public void BitPackedValuesAcrossAByteReadBack()
    {
        using (Shipped tShipped = new Shipped("GenerateParamID=0"))
        {
            string strDefinitions = Path.Combine(tShipped.Config, "SCTL_Definitions.xml");
            // Three UInt parameters A, B and C with idents 0x201 to 0x203 and bit lengths 5, 5 and
            // 6 fill exactly 16 bits; Max 63 fits in six bits.
            string strParams = string.Concat(new[] { "A:5", "B:5", "C:6" }.Select((p, i) => string.Format(
                "<Param Name=\"{0}\" Ident=\"{1}\" Type=\"UInt\" View=\"ValueDec\" BitLength=\"{2}\" Default=\"0\" Min=\"0\" Max=\"63\"/>", p.Split(':')[0], 0x201 + i, p.Split(':')[1])));
            // Inserts module Bits, with one group holding the three parameters, just before the
            // closing Device tag of the definitions file in the config folder.
            File.WriteAllText(strDefinitions, File.ReadAllText(strDefinitions).Replace("</Device>",
                "<Module Name=\"Bits\" ID=\"B1\" MajorVersion=\"1\" MinorVersion=\"0\" ParamGrouping=\"1\"><Group Name=\"01_Bits\" Desc=\"Bits\" Visible=\"1\">" + strParams + "</Group></Module></Device>"));
            // Initializing again lets the engine read the edited definitions before the project
            // for module Bits is created.
            Shipped.Check(tShipped.Sctl.SCTL_Initialize(tShipped.Config, tShipped.Output, true));
            ProjectDataSet tProject = null;
            Shipped.Check(tShipped.Sctl.SCTL_CreateProject("bits", "Drive D1", "Bits", ref tProject));
            foreach (string strValue in new[] { "A=21", "B=10", "C=45" })
                Shipped.Check(tShipped.Sctl.SCTL_CommitParamValue(tProject, strValue.Split('=')[0], strValue.Split('=')[1], ""));
            // 21 and 10 fit in five bits (at most 31) and 45 fits in six; since 5 + 5 = 10, B runs
            // past the first byte's eight bits into the second byte.
            Assert.Equal(new[] { 21, 10, 45 }, WriteAndReadBack(tShipped, tProject, "Bits").m_Parameters.Select(p => p.m_iSelectedValue));
        }
    }

    /// <summary>The engine writes the project's container c.bin, the user interface's reader reads it into a new project.</summary>
    private static ProjectDataSet WriteAndReadBack(Shipped tShipped, ProjectDataSet tProject, string strModule)
    {
        Shipped.Check(tShipped.Sctl.SCTL_GenerateParameterStream(tProject));
        Shipped.Check(tShipped.Sctl.SCTL_WriteSafeContainer("c.bin", tProject, true));
        Shipped.Check(tShipped.Sctl.SCTL_PostAppendCheckSum("c.bin", tProject));

        ProjectDataSet tRead = new ProjectDataSet();
        tShipped.Sctl.SCTL_CreateProject("read", "Drive D1", strModule, ref tRead);
        ModuleDescription tModule = null;
        tShipped.Sctl.SCTL_GetModuleDescription("Drive D1", strModule, ref tModule);
        // The name is fully qualified because System.IO, imported above, also has a BinaryReader.
        SCTLParamView.BinaryReader tReader = new SCTLParamView.BinaryReader(tShipped.Output, tShipped.Sctl);
        Assert.Equal(E_SCTL_RET.OK, tReader.ImportSafeContainer(Path.Combine(tShipped.Output, "c.bin"), "c.bin"));
        // Extraction uses the module description and the SCTL.INI of the same config folder the
        // engine wrote with.
        Assert.True(tReader.ExtractByteStream(tRead, tModule, new IniFile(Path.Combine(tShipped.Config, "SCTL.INI"))));
        return tRead;
    }
}
