/*
 * Exercises the library's base services: version and error reporting, the password cipher, the
 * CRC-32 routine with its parameter block, and the dictionary password generator.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using SCTL;
using Xunit;

public class SctlBaseTests
{
    [Fact]
    public void VersionInfoEpsilonAndLastError()
    {
        using (iSCTL tSctl = new iSCTL())
        {
            string strVersion = null;
            Assert.Equal(E_SCTL_RET.OK, tSctl.SCTL_GetVersionInfo(ref strVersion));
            Assert.Equal(typeof(iSCTL).Assembly.GetName().Version.ToString(), strVersion);
            Assert.Equal(0.00001F, tSctl.SCTL_GetFloatEpsilon());
            // Before any failing call the last error message is empty. After SCTL_Initialize fails
            // on a missing folder, the message names that folder.
            string strError = null;
            tSctl.SCTL_GetLastErrorMessage(ref strError);
            Assert.Equal("", strError);
            Assert.NotEqual(E_SCTL_RET.OK, tSctl.SCTL_Initialize("/no/such/folder", "", true));
            tSctl.SCTL_GetLastErrorMessage(ref strError);
            Assert.Contains("/no/such/folder", strError);
        }
    }

    [Fact]
    public void PasswordCipherRoundTripAndBadInput()
    {
        using (iSCTL tSctl = new iSCTL())
        {
            foreach (string strPassword in new[] { "", "Streng geheim!", "äöü€ß-Pässwört" })
            {
                string strHex = tSctl.SCTL_EncryptToAsciiHex(strPassword);
                // The round trips cover the empty string and non-ASCII characters. The output has
                // at least two hex digits per input character.
                Assert.True(strHex.Length >= 2 * strPassword.Length && strHex.All(Uri.IsHexDigit));
                Assert.Equal(strPassword, tSctl.SCTL_DecryptFromAsciiHex(strHex));
            }
            string strStored = tSctl.SCTL_EncryptToAsciiHex("secret");
            // Null, non-hex text and a ciphertext cut to its first 32 hex digits all decrypt to
            // null. Replacing the hex digit at index 40 ('1' for '0', otherwise '0') must not give
            // back the password.
            Assert.Null(tSctl.SCTL_DecryptFromAsciiHex(null));
            Assert.Null(tSctl.SCTL_DecryptFromAsciiHex("not hex at all"));
            Assert.Null(tSctl.SCTL_DecryptFromAsciiHex(strStored.Substring(0, 32)));
            Assert.NotEqual("secret", tSctl.SCTL_DecryptFromAsciiHex(strStored.Substring(0, 40) + (strStored[40] == '0' ? "1" : "0") + strStored.Substring(41)));
        }
    }

    [Theory]
    [InlineData(1, 0xFFFFFFFFu, 1, 1, 0xFFFFFFFFu, 0xCBF43926u)]
    [InlineData(1, 0xFFFFFFFFu, 0, 0, 0u, 0x0376E6E7u)]
    [InlineData(0, 0xFFFFFFFFu, 1, 1, 0xFFFFFFFFu, 0xE3069283u)]
    public void CrcKnownVectors(byte byPolynomial, uint uiInit, byte byReflectIn, byte byReflectOut, uint uiXorOut, uint uiExpected)
    {
        // Each row fixes the polynomial type, initial value, input and output reflection and final
        // XOR. It compares the forward CRC of the ASCII digits 123456789 with a fixed value.
        sys_crc32.CRC32_PARAMS tParams = new sys_crc32.CRC32_PARAMS
        {
            ucPolynomialType = byPolynomial, ulInit = uiInit, ucReflectIn = byReflectIn, ucReflectOut = byReflectOut, ulXorOut = uiXorOut,
            ucCalcDirection = sys_crc32.CRC32_FORWARD
        };
        Assert.Equal(uiExpected, sys_crc32.CalculateCRC(tParams, Encoding.ASCII.GetBytes("123456789")));
    }

    [Fact]
    public void CrcContinuesFromItsOwnResult()
    {
        // Only the polynomial type and the initial value are set. The other fields stay zero, so
        // no output reflection or final XOR is configured, and the chaining relies on that: the
        // CRC of {1,2,3} continued with {2} equals the CRC of {1,2,3,2}.
        sys_crc32.CRC32_PARAMS tParams = new sys_crc32.CRC32_PARAMS { ucPolynomialType = 1, ulInit = 0xFFFFFFFF };
        uint uiFirst = sys_crc32.CalculateCRC(tParams, new byte[] { 1, 2, 3 });
        uint uiWhole = sys_crc32.CalculateCRC(tParams, new byte[] { 1, 2, 3, 2 });
        tParams.ulInit = uiFirst;
        Assert.Equal(uiWhole, sys_crc32.CalculateCRC(tParams, new byte[] { 2 }));
    }

    [Fact]
    public void PasswordGeneratorResultAndErrors()
    {
        string strDictionary = Path.GetTempFileName();
        try
        {
            File.WriteAllLines(strDictionary, Enumerable.Range(0, 2000).Select(i => "word" + i.ToString("D4")));
            // A dictionary of 2000 lines, word0000 to word1999, yields a fixed password for the
            // same name. The error cases return their message text, with the offending value,
            // instead of a password.
            Assert.Equal("Word07704", new PasswordGenerator(strDictionary, 6, 10, true).GenerateDictionaryPassword("Administrator"));
            Assert.Equal("Invalid name length: 4", new PasswordGenerator(strDictionary, 6, 10, true).GenerateDictionaryPassword("abcd"));
            Assert.Equal("Invalid password length: 4", new PasswordGenerator(strDictionary, 4, 10, true).GenerateDictionaryPassword("Administrator"));
            Assert.Equal("Invalid dictionary length: 20", new PasswordGenerator(strDictionary, 6, 6, true).GenerateDictionaryPassword("Administrator"));
            new PasswordSctl(strDictionary).Dispose();
        }
        finally
        {
            File.Delete(strDictionary);
        }
    }
}
