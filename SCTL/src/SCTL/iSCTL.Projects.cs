/*
 * Builds a parameter project from one module's description, edits its items in place and stores it
 * as XML under m_strOutputPath. SCTL_CreateProject and SCTL_ReadProjectFile set the open project,
 * and reading also makes the file's manufacturer the active one. Commit and revoke reach an item
 * through FindItem and then clear the first checksum flag through InvalidateCrc. Commit first
 * validates the text with TryParseValue and CheckValue.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace SCTL
{
	/// <summary>
	/// Projects: one item per module parameter, committed and revoked in place, stored as XML.
	/// </summary>
	public partial class iSCTL
	{
		/// <summary>
		/// Set by create and read; SCTL_CloseProject clears it only for a matching description.
		/// </summary>
		private ProjectDataSet m_tOpenProject;

		public E_SCTL_RET SCTL_CreateProject(string strDescription, string strDevice, string strModule, ref ProjectDataSet tProject)
		{
			XElement xDevice = FindChild(m_xActiveManufacturer, "Device", strDevice);
			ModuleDescription tModule = null;
			// On failure the result returns before tProject is assigned, so the caller's reference
			// stays as it was.
			E_SCTL_RET eResult = SCTL_GetModuleDescription(strDevice, strModule, ref tModule);
			if (eResult != E_SCTL_RET.OK)
				return eResult;
			// Device-level fields start accepted, and every parameter item starts unaccepted with
			// the module's default value. The single CRC slot starts marked not valid.
			tProject = new ProjectDataSet
			{
				m_Description = strDescription ?? "",
				m_ProjectFileName = "",
				m_ParamFileName = "",
				m_UUID = Guid.NewGuid().ToString(),
				m_Password = "",
				m_UserName = m_strUserName,
				m_SerialNumber = m_strSerialNumber,
				m_Manufacturer = Text(m_xActiveManufacturer, "Name"),
				m_DeviceName = strDevice,
				m_DeviceId = Text(xDevice, "ID"),
				m_ModuleName = tModule.ModulName,
				m_ModuleId = tModule.ModulID,
				m_BusAddress = (Int32)Number(xDevice, "BusAddress"),
				m_ManufacturerAccepted = true,
				m_DeviceAccepted = true,
				m_ModuleAccepted = true,
				m_BusAddressAccepted = true,
				m_DataSetVersion = 1,
				m_CrcValues = new UInt32[1],
				m_CrcValuesValid = new bool[1],
				m_Parameters = tModule.Parameters.Select(p => new ProjectParamItem
				{
					m_ParamIdent = p.ParamIdent,
					m_ParamBitLength = p.ParamBitLength,
					m_iSelectedValue = p.ParamValue,
					m_fSelectedValue = p.fParamValue,
					m_sSelectedValue = p.sParamValue,
					m_sParamFormula = "",
					m_Accepted = false
				}).ToArray()
			};
			m_tOpenProject = tProject;
			return E_SCTL_RET.OK;
		}

		/// <summary>
		/// Parses the value text as the user interface sends it for the parameter's type, checks it
		/// against the limits and stores it into the project's existing item.
		/// </summary>
		public E_SCTL_RET SCTL_CommitParamValue(ProjectDataSet tProject, string strName, string strValue, string strFormula)
		{
			ParameterType tParam;
			ProjectParamItem tItem = FindItem(tProject, strName, out tParam);
			if (tItem == null)
				return E_SCTL_RET.E_UNKNOWN_PARAMETER;
			strValue = strValue ?? "";
			long lValue = 0;
			float fValue = 0F;
			bool bNumber = true;
			// Real takes invariant-culture text with an exponent and group separators, so
			// "1,000.5" is 1000.5. String is not parsed at all, and every other type goes through
			// TryParseValue.
			if (tParam.ParamType == "Real")
				bNumber = float.TryParse(strValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out fValue);
			else if (tParam.ParamType != "String")
				bNumber = TryParseValue(strValue, tParam.ParamType, out lValue);
			if (!bNumber)
				return Fail(E_SCTL_RET.E_INVALID_VALUE, "'" + strValue + "' is no valid " + tParam.ParamType + " value");
			string strError = CheckValue(tParam, lValue, fValue, strValue);
			if (strError != null)
				return Fail(E_SCTL_RET.E_VALUE_OUT_OF_LIMITS, strError);
			// Only the field of the parameter's type changes. The integer store keeps the low 32
			// bits, so a UInt value of 4294967295 is stored as -1.
			if (tParam.ParamType == "Real")
				tItem.m_fSelectedValue = fValue;
			else if (tParam.ParamType == "String")
				tItem.m_sSelectedValue = strValue;
			else
				tItem.m_iSelectedValue = unchecked((int)lValue);
			tItem.m_sParamFormula = strFormula ?? "";
			tItem.m_Accepted = true;
			// Any changed value makes a stored checksum invalid, so commit and revoke both clear
			// the flag.
			InvalidateCrc(tProject);
			return E_SCTL_RET.OK;
		}

		public E_SCTL_RET SCTL_RevokeParamValue(ProjectDataSet tProject, string strName)
		{
			ParameterType tParam;
			ProjectParamItem tItem = FindItem(tProject, strName, out tParam);
			if (tItem == null)
				return E_SCTL_RET.E_UNKNOWN_PARAMETER;
			// The selected value is kept; only the acceptance flag drops.
			tItem.m_Accepted = false;
			InvalidateCrc(tProject);
			return E_SCTL_RET.OK;
		}

		public E_SCTL_RET SCTL_ChangeProjectName(ProjectDataSet tProject, string strDescription)
		{
			tProject.m_Description = strDescription ?? "";
			return E_SCTL_RET.OK;
		}

		/// <summary>
		/// Serial numbers go into the container only when [SAFE_CONTAINER] GenerateSerialNo is set.
		/// </summary>
		public E_SCTL_RET SCTL_SetSerialNumber(string strSerialNumber)
		{
			if (ContainerSwitch("GenerateSerialNo") == 0)
				return Fail(E_SCTL_RET.E_NOT_SUPPORTED, "The safe container holds no serial number");
			// The limit counts bytes in the system default encoding, not characters, so a text of
			// 20 characters that encodes to 40 bytes is refused.
			if (strSerialNumber == null || Encoding.Default.GetByteCount(strSerialNumber) > 32)
				return Fail(E_SCTL_RET.E_INVALID_VALUE, "The serial number is longer than 32 bytes");
			m_strSerialNumber = strSerialNumber;
			return E_SCTL_RET.OK;
		}

		public E_SCTL_RET SCTL_WriteProjectFile(string strFileName, ProjectDataSet tProject, bool bOverwrite)
		{
			// An absolute strFileName replaces the output path, as Path.Combine does.
			string strPath = Path.Combine(m_strOutputPath, strFileName);
			if (File.Exists(strPath) && !bOverwrite)
				return Fail(E_SCTL_RET.E_FILE_ERROR, "File exists: " + strPath);
			try
			{
				// Set before serializing so the written file carries its own name.
				tProject.m_ProjectFileName = strFileName;
				using (StreamWriter tWriter = new StreamWriter(strPath))
				{
					new XmlSerializer(typeof(ProjectDataSet)).Serialize(tWriter, tProject);
				}
			}
			catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
			{
				return Fail(E_SCTL_RET.E_FILE_ERROR, ex.Message);
			}
			return E_SCTL_RET.OK;
		}

		/// <summary>
		/// Reads a project file; its manufacturer becomes the active one.
		/// </summary>
		public E_SCTL_RET SCTL_ReadProjectFile(string strFileName, ref ProjectDataSet tProject)
		{
			string strPath = Path.Combine(m_strOutputPath, strFileName);
			ProjectDataSet tRead;
			try
			{
				using (StreamReader tReader = new StreamReader(strPath))
				{
					tRead = (ProjectDataSet)new XmlSerializer(typeof(ProjectDataSet)).Deserialize(tReader);
				}
			}
			catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is InvalidOperationException)
			{
				// XmlSerializer reports malformed XML as InvalidOperationException, which is why
				// that exception is caught beside the I/O errors.
				return Fail(E_SCTL_RET.E_FILE_ERROR, "Reading " + strPath + " failed: " + ex.Message);
			}
			// With an unknown manufacturer, the active manufacturer, tProject and the open project
			// all stay unchanged.
			XElement xManufacturer = FindManufacturer(tRead.m_Manufacturer);
			if (xManufacturer == null)
				return Fail(E_SCTL_RET.E_UNKNOWN_MANUFACTURER, "Unknown manufacturer: " + tRead.m_Manufacturer);
			m_xActiveManufacturer = xManufacturer;
			// The name the file was read under replaces the stored one, so a renamed file reports
			// its current name.
			tRead.m_ProjectFileName = strFileName;
			tProject = tRead;
			m_tOpenProject = tRead;
			return E_SCTL_RET.OK;
		}

		public E_SCTL_RET SCTL_CloseProject(string strDescription)
		{
			// Any other description leaves the project open; the result is OK either way.
			if (m_tOpenProject != null && m_tOpenProject.m_Description == strDescription)
				m_tOpenProject = null;
			return E_SCTL_RET.OK;
		}

		public E_SCTL_RET SCTL_DeleteProjectFile(string strFileName)
		{
			string strPath = Path.Combine(m_strOutputPath, strFileName);
			if (!File.Exists(strPath))
				return Fail(E_SCTL_RET.E_FILE_ERROR, "File not found: " + strPath);
			File.Delete(strPath);
			return E_SCTL_RET.OK;
		}

		/// <summary>
		/// Items match by position: item i of m_Parameters belongs to parameter i of the module
		/// description, the order SCTL_CreateProject builds them in.
		/// </summary>
		private ProjectParamItem FindItem(ProjectDataSet tProject, string strName, out ParameterType tParam)
		{
			XElement xDevice;
			tParam = null;
			ModuleDescription tModule = ProjectModule(tProject, out xDevice);
			if (tModule == null)
				return null;
			int iIndex = Array.FindIndex(tModule.Parameters, p => p.ParamName == strName);
			// The length check covers a project with fewer items than the module has parameters.
			// Such a name is reported as unknown, like a name that is missing.
			if (iIndex < 0 || iIndex >= tProject.m_Parameters.Length)
			{
				SetLastErrorMessage("Unknown parameter: " + strName);
				return null;
			}
			tParam = tModule.Parameters[iIndex];
			return tProject.m_Parameters[iIndex];
		}

		private static void InvalidateCrc(ProjectDataSet tProject)
		{
			// Only the first flag is cleared, matching the one-slot arrays SCTL_CreateProject
			// makes. A null or empty array is left alone.
			if (tProject.m_CrcValuesValid != null && tProject.m_CrcValuesValid.Length > 0)
				tProject.m_CrcValuesValid[0] = false;
		}

		/// <summary>
		/// Decimal or 0x-hex; hex of a signed 32-bit type is read as two's complement.
		/// </summary>
		private static bool TryParseValue(string strValue, string strType, out long lValue)
		{
			try
			{
				lValue = ParseInteger(strValue);
			}
			catch (Exception ex) when (ex is FormatException || ex is OverflowException)
			{
				lValue = 0;
				return false;
			}
			bool bHex = strValue.Trim().StartsWith("0x", StringComparison.OrdinalIgnoreCase);
			// Signed types read hex as a 32-bit pattern: 0xFFFFFFFF, parsed as 4294967295, becomes
			// -1, and 0x80000000 becomes -2147483648. UInt, Digits and Variant keep the unsigned
			// value.
			if (bHex && strType != "UInt" && strType != "Digits" && strType != "Variant" && lValue >= 0 && lValue <= UInt32.MaxValue)
				lValue = unchecked((int)(uint)lValue);
			return true;
		}

		/// <summary>
		/// The rules a value must keep: its limits, its items, its string length and its bit length.
		/// Returns the reason when one is broken, else null.
		/// </summary>
		private static string CheckValue(ParameterType tParam, long lValue, float fValue, string strValue)
		{
			string strName = tParam.ParamName + ": ";
			if (tParam.ParamType == "Real")
			{
				// NaN is refused explicitly because it compares false against both limits and
				// would otherwise pass.
				if (float.IsNaN(fValue) || fValue < tParam.fParamValueMin || fValue > tParam.fParamValueMax)
					return strName + fValue.ToString(CultureInfo.InvariantCulture) + " is outside " + tParam.fParamValueMin.ToString(CultureInfo.InvariantCulture) + " to " + tParam.fParamValueMax.ToString(CultureInfo.InvariantCulture);
				return null;
			}
			if (tParam.ParamType == "String")
			{
				int iBytes = Encoding.Default.GetByteCount(strValue);
				// Length limits count characters, while storage counts bytes. With ParamBitLength
				// 64 at most 8 bytes fit, so a text within its length limits can still fail on
				// bytes.
				if (strValue.Length < tParam.ParamValueMin || strValue.Length > tParam.ParamValueMax || iBytes > tParam.ParamBitLength / 8)
					return strName + "the length " + strValue.Length + " is outside " + tParam.ParamValueMin + " to " + Math.Min(tParam.ParamValueMax, tParam.ParamBitLength / 8);
				return null;
			}
			long lMin = tParam.ParamValueMin;
			long lMax = tParam.ParamValueMax;
			if (tParam.ParamType == "UInt" || tParam.ParamType == "Digits")
			{
				// Stored limits are read as unsigned 32-bit values, so a stored maximum of -1
				// allows values up to 4294967295.
				lMin = (uint)tParam.ParamValueMin;
				lMax = (uint)tParam.ParamValueMax;
			}
			else if (tParam.ParamType == "Variant")
			{
				// A Variant's range runs from the lowest minimum to the highest maximum of all its
				// variant types, with UInt bounds read as unsigned.
				lMin = tParam.VariantGroup.VariantTypes.Min(v => v.VariantType == "UInt" ? (long)(uint)v.VariantValueMin : v.VariantValueMin);
				lMax = tParam.VariantGroup.VariantTypes.Max(v => v.VariantType == "UInt" ? (long)(uint)v.VariantValueMax : v.VariantValueMax);
			}
			if (lValue < lMin || lValue > lMax)
				return strName + lValue + " is outside " + lMin + " to " + lMax;
			if (tParam.ParamView == "Enum" && tParam.ParamType != "Variant" && tParam.ParamType != "Digits" && !tParam.ItemTypes.Any(i => i.ParamItemValue == lValue))
				return strName + lValue + " is not one of its items";
			int iBits = (int)tParam.ParamBitLength;
			// The bit test allows both the signed and the unsigned range: for 8 bits, -128 to 255
			// pass while 256 and -129 fail. Bit lengths of 0, or of 32 and more, skip the test.
			if (iBits > 0 && iBits < 32 && (lValue >= (1L << iBits) || lValue < -(1L << (iBits - 1))))
				return strName + lValue + " does not fit into " + iBits + " bits";
			return null;
		}
	}
}
