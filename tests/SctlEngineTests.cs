/*
 * Tests how the SCTL engine loads definitions and edits projects, using the configuration copied
 * by Shipped. The definition tests walk the manufacturer, device and module lists and the parsed
 * ModuleDescription, and feed in broken XML to check each rejection and its message. The project
 * tests create a project, commit and revoke values of every parameter type, round-trip a project
 * file through a second engine instance, and check the serial-number rules. Failing calls are
 * judged both by their E_SCTL_RET code and by the text of SCTL_GetLastErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SCTL;
using Xunit;

public class SctlDefinitionTests
{
    [Fact]
    public void InitializeListsManufacturerDevicesAndModules()
    {
        using (Shipped tShipped = new Shipped())
        {
            iSCTL tSctl = tShipped.Sctl;
            // The manufacturer is set before SCTL_Initialize, and the manufacturer list then holds
            // only that name.
            tSctl.SCTL_SetManufacturer("TalveVio");
            Shipped.Check(tSctl.SCTL_Initialize(tShipped.Config, tShipped.Output, true));
            List<string> lstNames = null;
            Shipped.Check(tSctl.SCTL_GetManufacturerList(ref lstNames));
            Assert.Equal(new[] { "TalveVio" }, lstNames);
            Shipped.Check(tSctl.SCTL_SelectChangeManufacturer("TalveVio"));
            // The device list belongs to the manufacturer selected just before.
            Shipped.Check(tSctl.SCTL_GetDeviceTypeList(ref lstNames));
            Assert.Equal(new[] { "Drive D1" }, lstNames);
            Shipped.Check(tSctl.SCTL_GetModuleTypeList("Drive D1", ref lstNames));
            Assert.Equal(new[] { "Safety Module S1", "Safety Module S2" }, lstNames);
        }
    }

    [Fact]
    public void ModuleDescriptionHoldsEveryParameterType()
    {
        using (Shipped tShipped = new Shipped())
        {
            Shipped.Check(tShipped.Sctl.SCTL_Initialize(tShipped.Config, tShipped.Output, true));
            ModuleDescription tModule = null;
            Shipped.Check(tShipped.Sctl.SCTL_GetModuleDescription("Drive D1", "Safety Module S1", ref tModule));
            Assert.Equal("Safety Module S1", tModule.ModulName);
            Assert.Equal("S1", tModule.ModulID);
            // Grouping by ParamType keeps the first parameter of each type. The assertions below
            // therefore look at one representative per type, and the key list shows that seven
            // types are present.
            Dictionary<string, ParameterType> dictByType = tModule.Parameters.GroupBy(p => p.ParamType).ToDictionary(g => g.Key, g => g.First());
            Assert.Equal(new[] { "Bool", "Digits", "Int", "Real", "String", "UInt", "Variant" }, dictByType.Keys.OrderBy(k => k));
            Assert.Equal(new[] { "off", "on" }, dictByType["Bool"].ItemTypes.Select(i => i.ParamItemValueText));
            Assert.Equal(-1000, dictByType["Int"].ParamValueMin);
            // UInt values sit in signed 32-bit fields, so an upper limit of 0xFFFFFFFF reads back
            // as -1.
            Assert.Equal(0x0000FFFF, dictByType["UInt"].ParamValue);
            Assert.Equal(-1, dictByType["UInt"].ParamValueMax);
            Assert.Equal(1500.5F, dictByType["Real"].fParamValue);
            Assert.Equal("Axis", dictByType["String"].sParamValue);
            // The three digit fields start at bit offsets 0, 4 and 8.
            Assert.Equal(new uint[] { 0, 4, 8 }, dictByType["Digits"].DigitTypes.Select(d => d.ParamBitOffset));
            Assert.Equal(10000, dictByType["Variant"].VariantGroup.VariantTypes[1].VariantValueMax);
            // The Layout version parameter belongs to a group that is marked as not visible.
            Assert.False(tModule.Parameters.Single(p => p.ParamName == "Layout version").ParamGroupVisible);
            // For every shipped parameter, the unit, string value, item list and digit list are
            // non-null after loading, even for types that use none of them.
            Assert.All(tModule.Parameters, p => Assert.True(p.ParamUnit != null && p.sParamValue != null && p.ItemTypes != null && p.DigitTypes != null));
        }
    }

    [Fact]
    public void LanguageSelection()
    {
        using (iSCTL tSctl = new iSCTL())
        {
            // Language selection works on a fresh engine without SCTL_Initialize, and an unknown
            // code is refused.
            Assert.Equal(E_SCTL_RET.OK, tSctl.SCTL_SelectLanguage("DE"));
            Assert.Equal(E_SCTL_RET.OK, tSctl.SCTL_SelectLanguage("EN"));
            Assert.NotEqual(E_SCTL_RET.OK, tSctl.SCTL_SelectLanguage("XX"));
        }
    }

    /// <summary>
    /// Each case wraps its Param elements in a minimal manufacturer, device, module and group tree.
    /// The cases are a repeated name, a repeated ident, a Variant with no variants, a Digits with
    /// no digits, and an unclosed Param tag, whose message names the file.
    /// </summary>
    [Theory]
    [InlineData("<Param Name='A' Ident='1' Type='Int' BitLength='8'/><Param Name='A' Ident='2' Type='Int' BitLength='8'/>", "duplicate")]
    [InlineData("<Param Name='A' Ident='1' Type='Int' BitLength='8'/><Param Name='B' Ident='1' Type='Int' BitLength='8'/>", "duplicate")]
    [InlineData("<Param Name='V' Ident='1' Type='Variant' BitLength='32'/>", "no variants")]
    [InlineData("<Param Name='D' Ident='1' Type='Digits' BitLength='16'/>", "no digits")]
    [InlineData("<Param Name='A' Ident='1' Type='Int' BitLength='8'>", "bad.xml")]
    public void BadDefinitionFailsWithItsText(string strParams, string strExpected)
    {
        using (Shipped tShipped = new Shipped())
        {
            // bad.xml is written beside the shipped definitions, and SCTL_Initialize reads it
            // along with them.
            File.WriteAllText(Path.Combine(tShipped.Config, "bad.xml"),
                "<SCTL><Manufacturer Name='M'><Device Name='D'><Module Name='Mod'><Group Name='G'>" + strParams + "</Group></Module></Device></Manufacturer></SCTL>");
            Assert.Equal(E_SCTL_RET.E_INVALID_DEFINITION, tShipped.Sctl.SCTL_Initialize(tShipped.Config, tShipped.Output, true));
            Assert.Contains(strExpected, tShipped.LastError());
        }
    }

    [Fact]
    public void UnknownDeviceOrModuleFails()
    {
        using (Shipped tShipped = new Shipped())
        {
            Shipped.Check(tShipped.Sctl.SCTL_Initialize(tShipped.Config, tShipped.Output, true));
            ModuleDescription tModule = null;
            List<string> lstModules = null;
            // An unknown device is reported before the module name is looked at. For an unknown
            // module, the message names the module.
            Assert.Equal(E_SCTL_RET.E_UNKNOWN_DEVICE, tShipped.Sctl.SCTL_GetModuleTypeList("Drive X", ref lstModules));
            Assert.Equal(E_SCTL_RET.E_UNKNOWN_DEVICE, tShipped.Sctl.SCTL_GetModuleDescription("Drive X", "Safety Module S1", ref tModule));
            Assert.Equal(E_SCTL_RET.E_UNKNOWN_MODULE, tShipped.Sctl.SCTL_GetModuleDescription("Drive D1", "Module X", ref tModule));
            Assert.Contains("Module X", tShipped.LastError());
            Assert.Equal(E_SCTL_RET.E_UNKNOWN_MANUFACTURER, tShipped.Sctl.SCTL_SelectChangeManufacturer("Nobody"));
        }
    }
}

public class SctlProjectTests
{
    [Fact]
    public void CreateGivesOneItemPerParameter()
    {
        using (Shipped tShipped = new Shipped())
        {
            tShipped.Sctl.SCTL_SetUserName("tester");
            Shipped.Check(tShipped.Sctl.SCTL_Initialize(tShipped.Config, tShipped.Output, true));
            ProjectDataSet tProject = null;
            Shipped.Check(tShipped.Sctl.SCTL_CreateProject("New Project", "Drive D1", "Safety Module S1", ref tProject));
            ModuleDescription tModule = null;
            tShipped.Sctl.SCTL_GetModuleDescription("Drive D1", "Safety Module S1", ref tModule);
            // Project items follow the module's parameters in the same order, compared by ident,
            // and none of them starts out accepted.
            Assert.Equal(tModule.Parameters.Select(p => p.ParamIdent), tProject.m_Parameters.Select(p => p.m_ParamIdent));
            Assert.All(tProject.m_Parameters, p => Assert.False(p.m_Accepted));
            // The user name set before SCTL_Initialize is copied into the project.
            Assert.Equal("tester", tProject.m_UserName);
            Assert.Equal("TalveVio|Drive D1|Safety Module S1|S1", string.Join("|", tProject.m_Manufacturer, tProject.m_DeviceName, tProject.m_ModuleName, tProject.m_ModuleId));
            // A new project gets a GUID as its UUID, an empty parameter file name and exactly one
            // CRC slot.
            Assert.True(Guid.TryParse(tProject.m_UUID, out Guid tGuid));
            Assert.Equal("", tProject.m_ParamFileName);
            Assert.Single(tProject.m_CrcValues);
        }
    }

    /// <summary>
    /// Hex and decimal input end up as the same 32-bit pattern in m_iSelectedValue. 0xFFFFFF06 is
    /// 4294967046, which read as a signed int is -250, and 4294967294 likewise becomes -2.
    /// </summary>
    [Theory]
    [InlineData("Safe stop enable", "1", 1)]
    [InlineData("Stop delay", "-250", -250)]
    [InlineData("Stop delay", "0xFFFFFF06", -250)]
    [InlineData("Safe position mask", "0xFFFFFFFF", -1)]
    [InlineData("Safe position mask", "4294967294", -2)]
    [InlineData("Monitor flags", "0x00F1", 0xF1)]
    [InlineData("Position window", "5000", 5000)]
    [InlineData("Stop category", "2", 2)]
    public void CommitIntegerTypesInPlace(string strName, string strValue, int iExpected)
    {
        using (Shipped tShipped = new Shipped())
        {
            ProjectDataSet tProject = tShipped.AcceptedProject();
            // The item is found through the ident the module description gives for the name, so
            // the check does not depend on the item's position.
            ProjectParamItem tItem = tProject.m_Parameters.First(p => p.m_ParamIdent == ItemIdent(tShipped, strName));
            // Revoking first shows that the commit itself sets m_Accepted again and stores the
            // formula text.
            tShipped.Sctl.SCTL_RevokeParamValue(tProject, strName);
            Shipped.Check(tShipped.Sctl.SCTL_CommitParamValue(tProject, strName, strValue, "f"));
            Assert.Equal(iExpected, tItem.m_iSelectedValue);
            Assert.True(tItem.m_Accepted);
            Assert.Equal("f", tItem.m_sParamFormula);
        }
    }

    [Fact]
    public void CommitRealAndStringAndRevoke()
    {
        using (Shipped tShipped = new Shipped())
        {
            ProjectDataSet tProject = tShipped.AcceptedProject();
            // Real input may carry a comma group separator and trailing zeros, so 1,234.50000
            // gives 1234.5. Items 3 and 4 are the Real and String parameters.
            Shipped.Check(tShipped.Sctl.SCTL_CommitParamValue(tProject, "Safe speed limit", "1,234.50000", ""));
            Assert.Equal(1234.5F, tProject.m_Parameters[3].m_fSelectedValue);
            // String values are stored exactly as given, leading and trailing spaces included.
            Shipped.Check(tShipped.Sctl.SCTL_CommitParamValue(tProject, "Axis tag", " X 1 ", ""));
            Assert.Equal(" X 1 ", tProject.m_Parameters[4].m_sSelectedValue);
            Shipped.Check(tShipped.Sctl.SCTL_RevokeParamValue(tProject, "Axis tag"));
            Assert.False(tProject.m_Parameters[4].m_Accepted);
        }
    }

    /// <summary>
    /// Each case names text the error message must contain. Range breaches give "outside" and
    /// unparsable text gives "no valid". A String of 0 or 16 characters fails on length, and an
    /// unknown name is reported as such.
    /// </summary>
    [Theory]
    [InlineData("Stop delay", "1001", "outside")]
    [InlineData("Stop delay", "ten", "no valid")]
    [InlineData("Safe speed limit", "6000.5", "outside")]
    [InlineData("Axis tag", "", "length")]
    [InlineData("Axis tag", "sixteen letters!", "length")]
    [InlineData("Stop category", "3", "outside")]
    [InlineData("Safe stop enable", "0x10", "outside")]
    [InlineData("Position window", "10001", "outside")]
    [InlineData("Unknown", "1", "Unknown parameter")]
    public void CommitRejectsBadValues(string strName, string strValue, string strReason)
    {
        using (Shipped tShipped = new Shipped())
        {
            ProjectDataSet tProject = tShipped.AcceptedProject();
            Assert.NotEqual(E_SCTL_RET.OK, tShipped.Sctl.SCTL_CommitParamValue(tProject, strName, strValue, ""));
            Assert.Contains(strReason, tShipped.LastError());
        }
    }

    [Fact]
    public void EnumValueMustBeAnItem()
    {
        using (Shipped tShipped = new Shipped())
        {
            // Removing the item with value 2 from the copied definitions means the enum no longer
            // lists 2. Commit then rejects it with E_VALUE_OUT_OF_LIMITS and a message about the
            // items.
            File.WriteAllText(Path.Combine(tShipped.Config, "SCTL_Definitions.xml"), File.ReadAllText(Path.Combine(tShipped.Config, "SCTL_Definitions.xml"))
                .Replace("<Item Value=\"2\" Text=\"SS2\"/>", ""));
            ProjectDataSet tProject = tShipped.AcceptedProject();
            Assert.Equal(E_SCTL_RET.E_VALUE_OUT_OF_LIMITS, tShipped.Sctl.SCTL_CommitParamValue(tProject, "Stop category", "2", ""));
            Assert.Contains("not one of its items", tShipped.LastError());
        }
    }

    [Fact]
    public void SaveOpenCloseAndDelete()
    {
        using (Shipped tShipped = new Shipped())
        {
            ProjectDataSet tProject = tShipped.AcceptedProject();
            // The committed value and formula must survive the save and reload below.
            Shipped.Check(tShipped.Sctl.SCTL_CommitParamValue(tProject, "Stop delay", "-7", "x"));
            Shipped.Check(tShipped.Sctl.SCTL_ChangeProjectName(tProject, "Renamed"));
            Assert.Equal("Renamed", tProject.m_Description);
            Shipped.Check(tShipped.Sctl.SCTL_SetSerialNumber("SN-0042"));
            tProject.m_SerialNumber = "SN-0042";
            Shipped.Check(tShipped.Sctl.SCTL_WriteProjectFile("p.sctl", tProject, true));
            // Writing again without the overwrite flag fails, because the first write has created
            // the file.
            Assert.Equal(E_SCTL_RET.E_FILE_ERROR, tShipped.Sctl.SCTL_WriteProjectFile("p.sctl", tProject, false));
            Shipped.Check(tShipped.Sctl.SCTL_CloseProject("Renamed"));
            // Closing succeeds even for a project name that was never opened.
            Shipped.Check(tShipped.Sctl.SCTL_CloseProject("never opened"));

            // A second engine reads the file, which shows that values, formulas, accepted flags,
            // description and serial number are stored in it. It also shows that the read project
            // names a device and module the definitions know.
            using (iSCTL tOther = new iSCTL())
            {
                tOther.SCTL_Initialize(tShipped.Config, tShipped.Output, true);
                ProjectDataSet tRead = null;
                Shipped.Check(tOther.SCTL_ReadProjectFile("p.sctl", ref tRead));
                // Reading sets m_ProjectFileName to the name that was passed in.
                Assert.Equal("Renamed|SN-0042|p.sctl", tRead.m_Description + "|" + tRead.m_SerialNumber + "|" + tRead.m_ProjectFileName);
                Assert.Equal(tProject.m_Parameters.Select(p => p.m_iSelectedValue + p.m_sSelectedValue + p.m_fSelectedValue + p.m_sParamFormula + p.m_Accepted),
                    tRead.m_Parameters.Select(p => p.m_iSelectedValue + p.m_sSelectedValue + p.m_fSelectedValue + p.m_sParamFormula + p.m_Accepted));
                ModuleDescription tModule = null;
                Shipped.Check(tOther.SCTL_GetModuleDescription(tRead.m_DeviceName, tRead.m_ModuleName, ref tModule));
            }
            Shipped.Check(tShipped.Sctl.SCTL_DeleteProjectFile("p.sctl"));
            Assert.False(File.Exists(Path.Combine(tShipped.Output, "p.sctl")));
            ProjectDataSet tMissing = null;
            // After deletion, both reading and deleting the same name return E_FILE_ERROR.
            Assert.Equal(E_SCTL_RET.E_FILE_ERROR, tShipped.Sctl.SCTL_ReadProjectFile("p.sctl", ref tMissing));
            Assert.Equal(E_SCTL_RET.E_FILE_ERROR, tShipped.Sctl.SCTL_DeleteProjectFile("p.sctl"));
        }
    }

    [Fact]
    public void SerialNumberNeedsTheContainerField()
    {
        // With GenerateSerialNo=0 in the INI, SCTL_SetSerialNumber is not supported. With the
        // shipped INI, a 33-character serial number is refused as an invalid value.
        using (Shipped tShipped = new Shipped("GenerateSerialNo=0"))
        {
            Shipped.Check(tShipped.Sctl.SCTL_Initialize(tShipped.Config, tShipped.Output, true));
            Assert.Equal(E_SCTL_RET.E_NOT_SUPPORTED, tShipped.Sctl.SCTL_SetSerialNumber("SN-1"));
        }
        using (Shipped tShipped = new Shipped())
        {
            Shipped.Check(tShipped.Sctl.SCTL_Initialize(tShipped.Config, tShipped.Output, true));
            Assert.Equal(E_SCTL_RET.E_INVALID_VALUE, tShipped.Sctl.SCTL_SetSerialNumber(new string('9', 33)));
        }
    }

    /// <summary>
    /// Looks up a parameter's ident by name in module S1. Single throws if the name is missing or
    /// appears twice.
    /// </summary>
    private static ushort ItemIdent(Shipped tShipped, string strName)
    {
        ModuleDescription tModule = null;
        tShipped.Sctl.SCTL_GetModuleDescription("Drive D1", "Safety Module S1", ref tModule);
        return tModule.Parameters.Single(p => p.ParamName == strName).ParamIdent;
    }
}
