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
            Shipped.Check(tShipped.Sctl.SCTL_GenerateParameterStream(tProject));
            Shipped.Check(tShipped.Sctl.SCTL_WriteSafeContainer("c.bin", tProject, true));
            Shipped.Check(tShipped.Sctl.SCTL_PostAppendCheckSum("c.bin", tProject));

            ProjectDataSet tRead = new ProjectDataSet();
            tShipped.Sctl.SCTL_CreateProject("read", "Drive D1", "Safety Module S1", ref tRead);
            ModuleDescription tModule = null;
            tShipped.Sctl.SCTL_GetModuleDescription("Drive D1", "Safety Module S1", ref tModule);
            SCTLParamView.BinaryReader tReader = new SCTLParamView.BinaryReader(tShipped.Output, tShipped.Sctl);
            Assert.Equal(E_SCTL_RET.OK, tReader.ImportSafeContainer(Path.Combine(tShipped.Output, "c.bin"), "c.bin"));
            Assert.True(tReader.ExtractByteStream(tRead, tModule, new IniFile(Path.Combine(tShipped.Config, "SCTL.INI"))));

            Assert.Equal(tProject.m_Parameters.Select(p => p.m_iSelectedValue + "/" + p.m_fSelectedValue + "/" + p.m_sSelectedValue),
                tRead.m_Parameters.Select(p => p.m_iSelectedValue + "/" + p.m_fSelectedValue + "/" + p.m_sSelectedValue));
            Assert.Equal(tProject.m_CrcValues[0], tRead.m_CrcValues[0]);
            if (strSwitches == null)
                Assert.Equal(tProject.m_UUID + tProject.m_DataSetVersion, tRead.m_UUID + tRead.m_DataSetVersion);
        }
    }
}
