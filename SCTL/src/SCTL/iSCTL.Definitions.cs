/*
 * Loads the SCTL definition XML files of a configuration folder, keeps their Manufacturer elements
 * and answers list and lookup queries against the active manufacturer. SCTL_Initialize must run
 * first. It checks every module by building it once, picks the active manufacturer and reads the
 * [SAFE_CONTAINER] switches that the container code queries through ContainerSwitch. BuildModule
 * and BuildParameter build module and parameter descriptions afresh from the XML on each request,
 * parsing attributes with Text, Number, Real and Flag. Failures go through Fail, which stores the
 * message and returns the code.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace SCTL
{
	/// <summary>
	/// The definitions: every XML file of the configuration folder whose root SCTL holds
	/// Manufacturer > Device > Module > Group > Param elements.
	/// </summary>
	public partial class iSCTL
	{
		/// <summary>
		/// Manufacturer elements of all loaded files in file-name order; empty until
		/// SCTL_Initialize succeeds.
		/// </summary>
		private List<XElement> m_lstManufacturers = new List<XElement>();
		/// <summary>
		/// The manufacturer whose devices the list and lookup calls search.
		/// </summary>
		private XElement m_xActiveManufacturer;
		/// <summary>
		/// The preferred manufacturer. SCTL_Initialize activates it when found;
		/// SCTL_SelectChangeManufacturer switches to another one later.
		/// </summary>
		private string m_strManufacturer = "";
		private string m_strOutputPath = "";
		/// <summary>
		/// Copied into the project by SCTL_GenerateParameterStream and written to the container
		/// header.
		/// </summary>
		private string m_strUserName = "";
		/// <summary>
		/// When GeneratePassword is set, its MD5 hash goes into the header.
		/// </summary>
		private string m_strPassword = "";
		private string m_strSerialNumber = "";
		private string m_strLanguage = "EN";
		/// <summary>
		/// Keys ignore case, so "generatenoheader" and "GenerateNoHeader" are the same switch.
		/// </summary>
		private Dictionary<string, int> m_dictContainerSwitches = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

		public E_SCTL_RET SCTL_SetManufacturer(string strManufacturer)
		{
			// The setters store null as "" and always return OK.
			m_strManufacturer = strManufacturer ?? "";
			return E_SCTL_RET.OK;
		}

		public E_SCTL_RET SCTL_SetUserName(string strUserName)
		{
			m_strUserName = strUserName ?? "";
			return E_SCTL_RET.OK;
		}

		public E_SCTL_RET SCTL_SetPassword(string strPassword)
		{
			m_strPassword = strPassword ?? "";
			return E_SCTL_RET.OK;
		}

		public E_SCTL_RET SCTL_SetOutputPath(string strOutputPath)
		{
			m_strOutputPath = strOutputPath ?? "";
			return E_SCTL_RET.OK;
		}

		public E_SCTL_RET SCTL_SelectLanguage(string strLanguage)
		{
			// The comparison is case-sensitive, so "en" is rejected.
			if (strLanguage != "EN" && strLanguage != "DE")
				return Fail(E_SCTL_RET.E_NOT_SUPPORTED, "Language " + strLanguage + " is not supported");
			m_strLanguage = strLanguage;
			return E_SCTL_RET.OK;
		}

		/// <summary>
		/// Loads every definition file of the configuration folder and the [SAFE_CONTAINER]
		/// switches of its SCTL.INI. A definition that breaks a rule fails the whole call.
		/// </summary>
		public E_SCTL_RET SCTL_Initialize(string strConfigPath, string strOutputPath, bool bShowMsgBox)
		{
			m_strConfigPath = strConfigPath ?? "";
			m_strOutputPath = strOutputPath ?? "";
			m_bShowMsgBox = bShowMsgBox;
			// State is cleared first, so any failure below leaves the engine uninitialized.
			m_lstManufacturers.Clear();
			m_xActiveManufacturer = null;
			if (!Directory.Exists(m_strConfigPath))
				return Fail(E_SCTL_RET.E_NOT_INITIALIZED, "Configuration folder not found: " + m_strConfigPath);
			List<XElement> lstManufacturers = new List<XElement>();
			// Files are read in ordinal name order, which fixes the manufacturer order and the
			// fallback choice.
			foreach (string strFile in Directory.GetFiles(m_strConfigPath, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
			{
				try
				{
					XElement xRoot = XDocument.Load(strFile).Root;
					// XML files with any other root element are skipped.
					if (xRoot.Name != "SCTL")
						continue;
					foreach (XElement xManufacturer in xRoot.Elements("Manufacturer"))
					{
						// Each module is built once only to check it; the result is discarded.
						foreach (XElement xModule in xManufacturer.Elements("Device").Elements("Module"))
							BuildModule(xModule);
						lstManufacturers.Add(xManufacturer);
					}
				}
				catch (Exception ex) when (ex is XmlException || ex is InvalidDataException || ex is FormatException || ex is OverflowException)
				{
					return Fail(E_SCTL_RET.E_INVALID_DEFINITION, Path.GetFileName(strFile) + ": " + ex.Message);
				}
			}
			if (lstManufacturers.Count == 0)
				return Fail(E_SCTL_RET.E_NOT_INITIALIZED, "No definition file found in " + m_strConfigPath);
			// The list is replaced only after every file has loaded.
			m_lstManufacturers = lstManufacturers;
			// Falls back to the first manufacturer when the preferred name is absent.
			m_xActiveManufacturer = FindManufacturer(m_strManufacturer) ?? m_lstManufacturers[0];
			// The INI is re-read on each call, and without the file every switch is 0. A value
			// ParseInteger rejects throws out of this method after the manufacturers are already
			// set.
			ReadContainerSwitches(Path.Combine(m_strConfigPath, "SCTL.INI"));
			return E_SCTL_RET.OK;
		}

		public E_SCTL_RET SCTL_GetManufacturerList(ref List<string> lstManufacturers)
		{
			if (m_lstManufacturers.Count == 0)
				return Fail(E_SCTL_RET.E_NOT_INITIALIZED, "The engine is not initialized");
			// Replaces the caller's list with a new list of Name attributes.
			lstManufacturers = m_lstManufacturers.Select(x => Text(x, "Name")).ToList();
			return E_SCTL_RET.OK;
		}

		public E_SCTL_RET SCTL_SelectChangeManufacturer(string strManufacturer)
		{
			// Works only after SCTL_Initialize; before it the list is empty and every name is
			// unknown.
			XElement xManufacturer = FindManufacturer(strManufacturer);
			if (xManufacturer == null)
				return Fail(E_SCTL_RET.E_UNKNOWN_MANUFACTURER, "Unknown manufacturer: " + strManufacturer);
			m_xActiveManufacturer = xManufacturer;
			return E_SCTL_RET.OK;
		}

		public E_SCTL_RET SCTL_GetDeviceTypeList(ref List<string> lstDevices)
		{
			if (m_xActiveManufacturer == null)
				return Fail(E_SCTL_RET.E_NOT_INITIALIZED, "The engine is not initialized");
			lstDevices = m_xActiveManufacturer.Elements("Device").Select(x => Text(x, "Name")).ToList();
			return E_SCTL_RET.OK;
		}

		public E_SCTL_RET SCTL_GetModuleTypeList(string strDevice, ref List<string> lstModules)
		{
			// Before initialization FindChild gets a null parent, so the device is reported
			// unknown.
			XElement xDevice = FindChild(m_xActiveManufacturer, "Device", strDevice);
			if (xDevice == null)
				return Fail(E_SCTL_RET.E_UNKNOWN_DEVICE, "Unknown device: " + strDevice);
			lstModules = xDevice.Elements("Module").Select(x => Text(x, "Name")).ToList();
			return E_SCTL_RET.OK;
		}

		public E_SCTL_RET SCTL_GetModuleDescription(string strDevice, string strModule, ref ModuleDescription tModuleDesc)
		{
			XElement xDevice = FindChild(m_xActiveManufacturer, "Device", strDevice);
			if (xDevice == null)
				return Fail(E_SCTL_RET.E_UNKNOWN_DEVICE, "Unknown device: " + strDevice);
			XElement xModule = FindChild(xDevice, "Module", strModule);
			if (xModule == null)
				return Fail(E_SCTL_RET.E_UNKNOWN_MODULE, "Unknown module: " + strModule);
			// Built afresh, so the description holds the defaults rather than values edited
			// earlier.
			tModuleDesc = BuildModule(xModule);
			return E_SCTL_RET.OK;
		}

		private E_SCTL_RET Fail(E_SCTL_RET eResult, string strMessage)
		{
			SetLastErrorMessage(strMessage);
			return eResult;
		}

		private XElement FindManufacturer(string strName)
		{
			// The name match is exact and case-sensitive. With duplicate names, the first in file
			// order wins.
			return m_lstManufacturers.FirstOrDefault(x => Text(x, "Name") == strName);
		}

		private static XElement FindChild(XElement xParent, string strElement, string strName)
		{
			return (xParent == null) ? null : xParent.Elements(strElement).FirstOrDefault(x => Text(x, "Name") == strName);
		}

		/// <summary>
		/// The module of a project, found by its manufacturer, device and module names.
		/// </summary>
		private ModuleDescription ProjectModule(ProjectDataSet tProject, out XElement xDevice)
		{
			// A missing manufacturer or device gives null, which FindChild passes on, so every
			// such case ends at the module check. xDevice may be null on return.
			xDevice = FindChild(FindManufacturer(tProject.m_Manufacturer), "Device", tProject.m_DeviceName);
			XElement xModule = FindChild(xDevice, "Module", tProject.m_ModuleName);
			if (xModule == null)
			{
				SetLastErrorMessage("Unknown module of the project: " + tProject.m_ModuleName);
				return null;
			}
			return BuildModule(xModule);
		}

		private static string Text(XElement x, string strAttribute)
		{
			// A missing attribute reads as "".
			return (string)x.Attribute(strAttribute) ?? "";
		}

		private static long Number(XElement x, string strAttribute)
		{
			string strValue = Text(x, strAttribute).Trim();
			// A missing or blank attribute counts as 0.
			return (strValue == "") ? 0 : ParseInteger(strValue);
		}

		private static float Real(XElement x, string strAttribute)
		{
			string strValue = Text(x, strAttribute).Trim();
			// Parses with the invariant culture and allows thousands separators: "1,000.5" gives
			// 1000.5.
			return (strValue == "") ? 0F : float.Parse(strValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture);
		}

		private static bool Flag(XElement x, string strAttribute)
		{
			// A missing attribute means true, "0" means false, and any other number means true.
			return Text(x, strAttribute) == "" || Number(x, strAttribute) != 0;
		}

		/// <summary>
		/// A decimal number, negative allowed, or 0x-hex.
		/// </summary>
		internal static long ParseInteger(string strValue)
		{
			strValue = strValue.Trim();
			// Hex is parsed as a 64-bit unsigned value and reinterpreted, so "0xFFFFFFFFFFFFFFFF"
			// gives -1. Callers that cast unchecked to int keep the low 32 bits, so "0xFFFFFFFF"
			// becomes -1.
			if (strValue.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
				return unchecked((long)ulong.Parse(strValue.Substring(2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture));
			// Decimal text may carry only a leading sign; "1 000" or "1.5" throw FormatException.
			return long.Parse(strValue, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
		}

		private static ParameterItemType[] Items(XElement x)
		{
			// Item values are cast to int unchecked, keeping the low 32 bits.
			return x.Elements("Item").Select(xItem => new ParameterItemType
			{
				ParamItemValueText = Text(xItem, "Text"),
				ParamItemValue = unchecked((int)Number(xItem, "Value"))
			}).ToArray();
		}

		/// <summary>
		/// Builds the module description with the current values set to the defaults.
		/// </summary>
		private static ModuleDescription BuildModule(XElement xModule)
		{
			ModuleDescription tModule = new ModuleDescription
			{
				ModulName = Text(xModule, "Name"),
				ModulID = Text(xModule, "ID"),
				MajorVersion = (UInt16)Number(xModule, "MajorVersion"),
				MinorVersion = (UInt16)Number(xModule, "MinorVersion"),
				ParamGrouping = Flag(xModule, "ParamGrouping"),
				IOType = Text(xModule, "IOType"),
				PlcAddress = (Int32)Number(xModule, "PlcAddress"),
				PlcAddressMin = (Int32)Number(xModule, "PlcAddressMin"),
				PlcAddressMax = (Int32)Number(xModule, "PlcAddressMax"),
				LenParamStreamModul = (UInt16)Number(xModule, "LenParamStreamModul"),
				LenParamStreamUser = (UInt16)Number(xModule, "LenParamStreamUser")
			};
			// Parameters of all groups are flattened in document order. Projects are matched by
			// this index.
			List<ParameterType> lstParams = new List<ParameterType>();
			foreach (XElement xGroup in xModule.Elements("Group"))
			{
				foreach (XElement xParam in xGroup.Elements("Param"))
				{
					ParameterType tParam = BuildParameter(xParam);
					// Each parameter carries its group's name, description and visibility.
					tParam.ParamGroupName = Text(xGroup, "Name");
					tParam.ParamGroupDesc = Text(xGroup, "Desc");
					tParam.ParamGroupVisible = Flag(xGroup, "Visible");
					// Names and idents must be unique across the whole module, not just within the
					// group. The exception reaches SCTL_Initialize or the caller of
					// SCTL_GetModuleDescription.
					if (lstParams.Any(p => p.ParamName == tParam.ParamName || p.ParamIdent == tParam.ParamIdent))
						throw new InvalidDataException("Module " + tModule.ModulName + ": duplicate parameter name or ident " + tParam.ParamName);
					lstParams.Add(tParam);
				}
			}
			tModule.Parameters = lstParams.ToArray();
			return tModule;
		}

		private static ParameterType BuildParameter(XElement xParam)
		{
			ParameterType tParam = new ParameterType
			{
				ParamName = Text(xParam, "Name"),
				ParamUnit = Text(xParam, "Unit"),
				ParamIdent = (UInt16)Number(xParam, "Ident"),
				ParamType = Text(xParam, "Type"),
				ParamView = Text(xParam, "View"),
				ParamBitLength = (UInt32)Number(xParam, "BitLength"),
				ParamVisible = Flag(xParam, "Visible"),
				ParamEditable = Flag(xParam, "Editable"),
				ParamCustomInfo = Text(xParam, "CustomInfo"),
				sParamValue = "",
				sParamValueDefault = "",
				ItemTypes = Items(xParam),
				DigitTypes = new ParameterDigitType[0],
				VariantGroup = new ParamVariantGroup { ParamNameRef = "", DigitNameRef = "", VariantTypes = new ParameterVariantType[0] }
			};
			// Real parameters keep their default, limits and current value in the float fields.
			// String parameters keep only a text default. All other types use the int fields.
			if (tParam.ParamType == "Real")
			{
				tParam.fParamValueDefault = Real(xParam, "Default");
				tParam.fParamValueMin = Real(xParam, "Min");
				tParam.fParamValueMax = Real(xParam, "Max");
				tParam.fParamValue = tParam.fParamValueDefault;
			}
			else if (tParam.ParamType == "String")
			{
				tParam.sParamValueDefault = Text(xParam, "Default");
				tParam.sParamValue = tParam.sParamValueDefault;
			}
			else
			{
				tParam.ParamDefaultValue = unchecked((Int32)Number(xParam, "Default"));
				tParam.ParamValue = tParam.ParamDefaultValue;
			}
			// Every non-Real type gets integer limits, which are 0 when absent.
			if (tParam.ParamType != "Real")
			{
				tParam.ParamValueMin = unchecked((Int32)Number(xParam, "Min"));
				tParam.ParamValueMax = unchecked((Int32)Number(xParam, "Max"));
			}
			// A Digits parameter must declare at least one Digit element.
			if (tParam.ParamType == "Digits")
			{
				tParam.DigitTypes = xParam.Elements("Digit").Select(xDigit => new ParameterDigitType
				{
					DigitName = Text(xDigit, "Name"),
					DigitUnit = Text(xDigit, "Unit"),
					DigitType = Text(xDigit, "Type"),
					DigitView = Text(xDigit, "View"),
					ParamDefaultValue = unchecked((Int32)Number(xDigit, "Default")),
					ParamValueMin = unchecked((Int32)Number(xDigit, "Min")),
					ParamValueMax = unchecked((Int32)Number(xDigit, "Max")),
					ParamBitOffset = (UInt32)Number(xDigit, "BitOffset"),
					ParamBitLength = (UInt32)Number(xDigit, "BitLength"),
					ItemTypes = Items(xDigit)
				}).ToArray();
				if (tParam.DigitTypes.Length == 0)
					throw new InvalidDataException("Digits parameter " + tParam.ParamName + " has no digits");
			}
			else if (tParam.ParamType == "Variant")
			{
				// A Variant parameter needs a VariantGroup with at least one Variant.
				XElement xGroup = xParam.Element("VariantGroup");
				if (xGroup == null || !xGroup.Elements("Variant").Any())
					throw new InvalidDataException("Variant parameter " + tParam.ParamName + " has no variants");
				tParam.VariantGroup.ParamNameRef = Text(xGroup, "ParamRef");
				tParam.VariantGroup.DigitNameRef = Text(xGroup, "DigitRef");
				tParam.VariantGroup.VariantTypes = xGroup.Elements("Variant").Select(xVariant => new ParameterVariantType
				{
					ParamItemValueText = Text(xVariant, "Text"),
					ParamItemValue = unchecked((Int32)Number(xVariant, "Value")),
					VariantUnit = Text(xVariant, "Unit"),
					VariantType = Text(xVariant, "Type"),
					VariantView = Text(xVariant, "View"),
					VariantDefaultValue = unchecked((Int32)Number(xVariant, "Default")),
					VariantValueMin = unchecked((Int32)Number(xVariant, "Min")),
					VariantValueMax = unchecked((Int32)Number(xVariant, "Max")),
					ItemTypes = Items(xVariant)
				}).ToArray();
			}
			return tParam;
		}

		/// <summary>
		/// Reads the integer keys of [SAFE_CONTAINER] in SCTL.INI: they decide the container layout.
		/// </summary>
		private void ReadContainerSwitches(string strIniFile)
		{
			// Cleared first, so switches from an earlier initialization do not survive.
			m_dictContainerSwitches.Clear();
			if (!File.Exists(strIniFile))
				return;
			bool bInSection = false;
			foreach (string strLine in File.ReadAllLines(strIniFile))
			{
				string strText = strLine.Trim();
				// Only key=value lines with a non-empty key count, and lines starting with ';' are
				// skipped. A later duplicate key overwrites an earlier one; for example,
				// CRC32StartValue=0xFFFFFFFF is stored as -1.
				int iEqual = strText.IndexOf('=');
				// Any section header ends [SAFE_CONTAINER] unless it names that section again.
				if (strText.StartsWith("["))
					bInSection = strText.Equals("[SAFE_CONTAINER]", StringComparison.OrdinalIgnoreCase);
				else if (bInSection && iEqual > 0 && !strText.StartsWith(";"))
					m_dictContainerSwitches[strText.Substring(0, iEqual).Trim()] = unchecked((int)ParseInteger(strText.Substring(iEqual + 1)));
			}
		}

		private int ContainerSwitch(string strKey)
		{
			int iValue;
			// A missing key reads as 0, which switches that option off.
			return m_dictContainerSwitches.TryGetValue(strKey, out iValue) ? iValue : 0;
		}
	}
}
