/*
 * Exercises the plausibility check, the parameter-stream CRC and the safe container file, using
 * the fully accepted S1 project built by Shipped. The parameter stream is always generated before
 * a container is written, because the file carries the CRC that the stream produced. The container
 * tests read the file back and take its layout apart: a two-byte length at the start, a four-byte
 * CRC at the end, and a header that SCTL_GetSafeContainerInfo either decodes or rejects.
 */
using System;
using System.IO;
using System.Linq;
using SCTL;
using Xunit;

public class SctlContainerTests
{
    [Fact]
    public void PlausibilityPassesAndNamesItsFailures()
    {
        using (Shipped tShipped = new Shipped())
        {
            ProjectDataSet tProject = tShipped.AcceptedProject();
            // Item 8 is left unaccepted, yet the check still passes.
            tProject.m_Parameters[8].m_Accepted = false;
            Shipped.Check(tShipped.Sctl.SCTL_DoPlausibilityCheck(tProject));

            // Setting the field directly skips the limit check that commit performs. So 5000,
            // which is above the 1001 that commit already rejects for Stop delay, is first caught
            // here.
            tProject.m_Parameters[1].m_iSelectedValue = 5000;
            Assert.Equal(E_SCTL_RET.E_VALUE_OUT_OF_LIMITS, tShipped.Sctl.SCTL_DoPlausibilityCheck(tProject));
            Assert.Contains("Stop delay", tShipped.LastError());

            // Once the value is revoked, the same item fails for not being accepted instead, and
            // the message still names it.
            Shipped.Check(tShipped.Sctl.SCTL_RevokeParamValue(tProject, "Stop delay"));
            Assert.Equal(E_SCTL_RET.E_PARAM_NOT_ACCEPTED, tShipped.Sctl.SCTL_DoPlausibilityCheck(tProject));
            Assert.Contains("Stop delay", tShipped.LastError());

            // A module name that no longer matches the project's module makes the whole project
            // invalid.
            tProject.m_ModuleName = "Safety Module S2";
            Assert.Equal(E_SCTL_RET.E_INVALID_PROJECT, tShipped.Sctl.SCTL_DoPlausibilityCheck(tProject));
        }
    }

    [Fact]
    public void StreamSetsTheProjectCrcAndCommitInvalidatesIt()
    {
        using (Shipped tShipped = new Shipped())
        {
            ProjectDataSet tProject = tShipped.AcceptedProject();
            // Generating the stream fills CRC slot 0 and marks it valid. Committing a value clears
            // that flag, and regenerating after the change to 7 gives a different CRC.
            Shipped.Check(tShipped.Sctl.SCTL_GenerateParameterStream(tProject));
            Assert.True(tProject.m_CrcValuesValid[0]);
            uint uiCrc = tProject.m_CrcValues[0];
            Shipped.Check(tShipped.Sctl.SCTL_CommitParamValue(tProject, "Stop delay", "7", ""));
            Assert.False(tProject.m_CrcValuesValid[0]);
            Shipped.Check(tShipped.Sctl.SCTL_GenerateParameterStream(tProject));
            Assert.NotEqual(uiCrc, tProject.m_CrcValues[0]);
        }
    }

    [Fact]
    public void WrittenContainerReadsBackWithItsCrcAndHeader()
    {
        using (Shipped tShipped = new Shipped())
        {
            ProjectDataSet tProject = tShipped.AcceptedProject();
            Shipped.Check(tShipped.Sctl.SCTL_SetSerialNumber("SN-7"));
            tProject.m_SerialNumber = "SN-7";
            Shipped.Check(tShipped.Sctl.SCTL_GenerateParameterStream(tProject));
            Shipped.Check(tShipped.Sctl.SCTL_WriteSafeContainer("c.bin", tProject, true));
            // The CRC is appended after writing, so the file ends in the four bytes of
            // m_CrcValues[0].
            Shipped.Check(tShipped.Sctl.SCTL_PostAppendCheckSum("c.bin", tProject));
            byte[] abyFile;
            // Container names are resolved inside the output folder that was passed to
            // SCTL_Initialize.
            Shipped.Check(tShipped.Sctl.SCTL_ReadSafeContainer("c.bin", out abyFile));
            Assert.Equal(File.ReadAllBytes(Path.Combine(tShipped.Output, "c.bin")), abyFile);
            Assert.Equal(tProject.m_CrcValues[0], BitConverter.ToUInt32(abyFile, abyFile.Length - 4));
            // The leading little-endian 16-bit value counts every byte before the trailing CRC.
            Assert.Equal(BitConverter.ToUInt16(abyFile, 0), abyFile.Length - 4);

            // Four zero bytes after the CRC do not stop the header from being read.
            byte[] abyWithAxis = abyFile.Concat(new byte[4]).ToArray();
            ulong ulSetNo, ulCount;
            string strUser, strDevice, strSerial, strUUID;
            Shipped.Check(tShipped.Sctl.SCTL_GetSafeContainerInfo(abyWithAxis, out ulSetNo, out ulCount, out strUser, out strDevice, out strSerial, out strUUID));
            Assert.Equal("1|10|tester|16|SN-7|" + tProject.m_UUID, string.Join("|", ulSetNo, ulCount, strUser, strDevice, strSerial, strUUID));
            int iSetNo = 0, iCount = 0;
            // Flipping the low bit of byte 3 makes the header unrecognised. This call uses the
            // overload that takes ref int counters.
            abyWithAxis[3] ^= 1;
            Assert.Equal(E_SCTL_RET.E_NO_HEADER, tShipped.Sctl.SCTL_GetSafeContainerInfo(abyWithAxis, ref iSetNo, ref iCount, ref strUser, ref strDevice, ref strSerial, ref strUUID));

            object oExpected;
            byte[] abyPayload = abyFile.Take(abyFile.Length - 4).ToArray();
            // The checksum is computed over the payload without its trailing CRC. A matching
            // expected value and an expected value of 0 both return OK, and a differing expected
            // value returns E_CHECKSUM_MISMATCH.
            Shipped.Check(tShipped.Sctl.SCTL_PostCalculateChecksum(abyPayload, tProject.m_CrcValues[0], out oExpected));
            Assert.Equal(tProject.m_CrcValues[0], (uint)oExpected);
            Shipped.Check(tShipped.Sctl.SCTL_PostCalculateChecksum(abyPayload, 0, out oExpected));
            Assert.Equal(E_SCTL_RET.E_CHECKSUM_MISMATCH, tShipped.Sctl.SCTL_PostCalculateChecksum(abyPayload, tProject.m_CrcValues[0] ^ 1, out oExpected));
        }
    }

    [Fact]
    public void ContainerWithoutHeaderHasNoInfo()
    {
        // The switch sets GenerateNoHeader=1 in the copied SCTL.INI, so the container is written
        // without a header.
        using (Shipped tShipped = new Shipped("GenerateNoHeader=1"))
        {
            ProjectDataSet tProject = tShipped.AcceptedProject();
            Shipped.Check(tShipped.Sctl.SCTL_GenerateParameterStream(tProject));
            Shipped.Check(tShipped.Sctl.SCTL_WriteSafeContainer("c.bin", tProject, true));
            byte[] abyFile = null;
            Shipped.Check(tShipped.Sctl.SCTL_ReadSafeContainer("c.bin", ref abyFile));
            uint uiSetNo = 0, uiCount = 0;
            string strUser = null, strDevice = null, strSerial = null, strUUID = null;
            Assert.Equal(E_SCTL_RET.E_NO_HEADER, tShipped.Sctl.SCTL_GetSafeContainerInfo(abyFile, ref uiSetNo, ref uiCount, ref strUser, ref strDevice, ref strSerial, ref strUUID));
            // Even on failure, the UUID output is set to an empty string rather than left null.
            Assert.Equal("", strUUID);
        }
    }
}
