/*
 * Checks iCMIF's port bookkeeping through its return codes: USB and network ports are assigned
 * while a repeated address is refused, sixteen ports fill the table, an unknown port cannot be
 * released, and only a supported language code is activated.
 */
using ASM7CMIF;
using Xunit;

public class CmifTests
{
    [Fact]
    public void AssignUsbAndNetworkPortsRejectsDuplicateAddress()
    {
        using (iCMIF cmif = new iCMIF())
        {
            Assert.Equal(E_CMIF_RET.CMIF_OK, cmif.CMIF_AssignLogicalPort(""));
            Assert.Equal(E_CMIF_RET.CMIF_OK, cmif.CMIF_AssignLogicalPort("10.0.0.5"));
            Assert.Equal(E_CMIF_RET.CMIF_IP_ADDRESS_DOUBLE, cmif.CMIF_AssignLogicalPort("10.0.0.5"));
            Assert.Equal(E_CMIF_RET.CMIF_OK, cmif.CMIF_AssignLogicalPort("10.0.0.6"));
            string strError;
            cmif.CMIF_GetLastErrorMessage(out strError);
            Assert.Equal("", strError);
        }
    }

    [Fact]
    public void NoFreePortAfterSixteen()
    {
        iCMIF cmif = new iCMIF();
        for (int i = 0; i < 16; i++)
            Assert.Equal(E_CMIF_RET.CMIF_OK, cmif.CMIF_AssignLogicalPort(i % 2 == 0 ? "" : "10.0.0." + i));
        Assert.Equal(E_CMIF_RET.CMIF_NO_FREE_PORT, cmif.CMIF_AssignLogicalPort(""));
        // The second Dispose must not throw for this test to pass.
        cmif.Dispose();
        cmif.Dispose();
    }

    [Fact]
    public void UnassignKnownAndUnknownPort()
    {
        using (iCMIF cmif = new iCMIF())
        {
            cmif.CMIF_AssignLogicalPort("");
            cmif.CMIF_AssignLogicalPort("");
            Assert.Equal(E_CMIF_RET.CMIF_OK, cmif.CMIF_UnassignLogicalPort(2));
            Assert.Equal(E_CMIF_RET.CMIF_FUNC_PARAMETER_ERROR, cmif.CMIF_UnassignLogicalPort(99));
        }
    }

    [Fact]
    public void SupportedLanguageCodeIsActivated()
    {
        using (iCMIF cmif = new iCMIF())
        {
            Assert.True(cmif.CMIF_ActivateSelectedLanguage("DE"));
            Assert.False(cmif.CMIF_ActivateSelectedLanguage("xx"));
        }
    }
}
