/*
 * Builds, writes, reads and checks the safe parameter container of a project. BuildContainer looks
 * up the project's module and packs each parameter record bit by bit through PutBits. Unless
 * GenerateNoHeader is set, it then puts a header with a byte-sum checksum in front. The layout
 * follows the [SAFE_CONTAINER] switches read at initialization, so a container must be read with
 * the same switches it was written with. SCTL_GenerateParameterStream must run before
 * SCTL_PostAppendCheckSum, because it stores the CRC that the latter appends to the file written
 * by SCTL_WriteSafeContainer. The body is rebuilt on each call, so the trailer matches only while
 * the project and switches stay unchanged between calls. Failures return an E_SCTL_RET code and
 * leave a message through Fail or SetLastErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace SCTL
{
	/// <summary>
	/// Validation, the parameter stream and the safe container: an optional header, one record per
	/// parameter as [SAFE_CONTAINER] says, then the 4-byte CRC trailer.
	/// </summary>
	public partial class iSCTL
	{
		/// <summary>
		/// The project must match its module; with the check enabled every visible parameter must be
		/// accepted and keep its rules. Hidden parameters are committed after this check.
		/// </summary>
		public E_SCTL_RET SCTL_DoPlausibilityCheck(ProjectDataSet tProject)
		{
			// Filled by ProjectModule but not used here.
			XElement xDevice;
			if (tProject == null)
				return Fail(E_SCTL_RET.E_INVALID_PROJECT, "No project");
			// When ProjectModule returns null it has already set the error message, so the plain
			// return below keeps that text.
			ModuleDescription tModule = ProjectModule(tProject, out xDevice);
			if (tModule == null)
				return E_SCTL_RET.E_INVALID_PROJECT;
			// Parameters are matched by position: the count must be equal and each index must
			// carry the same ident. For example, a project whose second ident differs is rejected
			// even if every ident exists somewhere in the module.
			if (tModule.Parameters.Length != tProject.m_Parameters.Length
				|| tModule.Parameters.Where((p, i) => p.ParamIdent != tProject.m_Parameters[i].m_ParamIdent).Any())
				return Fail(E_SCTL_RET.E_INVALID_PROJECT, "The project does not match module " + tModule.ModulName);
			// With the check switched off, only the structure is checked.
			if (!m_bSScriptCheck)
				return E_SCTL_RET.OK;
			for (int i = 0; i < tModule.Parameters.Length; i++)
			{
				ParameterType tParam = tModule.Parameters[i];
				ProjectParamItem tItem = tProject.m_Parameters[i];
				// A parameter is skipped when either it or its group is hidden.
				if (!(tParam.ParamVisible && tParam.ParamGroupVisible))
					continue;
				if (!tItem.m_Accepted)
					return Fail(E_SCTL_RET.E_PARAM_NOT_ACCEPTED, "Parameter " + tParam.ParamName + " is not accepted");
				// StoredValue widens the integer the way the container stores it. A non-null
				// result from CheckValue is the reason for rejecting the value.
				string strError = CheckValue(tParam, StoredValue(tParam, tItem), tItem.m_fSelectedValue, tItem.m_sSelectedValue ?? "");
				if (strError != null)
					return Fail(E_SCTL_RET.E_VALUE_OUT_OF_LIMITS, strError);
			}
			return E_SCTL_RET.OK;
		}

		/// <summary>
		/// Builds the container bytes of the project and stores their CRC as the project CRC.
		/// </summary>
		public E_SCTL_RET SCTL_GenerateParameterStream(ProjectDataSet tProject)
		{
			// The user name is copied into the project first, so the header built here holds the
			// current name.
			tProject.m_UserName = m_strUserName;
			byte[] abyContainer = BuildContainer(tProject);
			if (abyContainer == null)
				return E_SCTL_RET.E_INVALID_PROJECT;
			// Creates one-element CRC arrays when the project has none; only index 0 is used.
			if (tProject.m_CrcValues == null || tProject.m_CrcValues.Length == 0)
			{
				tProject.m_CrcValues = new UInt32[1];
				tProject.m_CrcValuesValid = new bool[1];
			}
			// The CRC covers the container exactly as BuildContainer returns it, without the
			// trailer.
			tProject.m_CrcValues[0] = sys_crc32.CalculateCRC(ContainerCrcParams(), abyContainer);
			tProject.m_CrcValuesValid[0] = true;
			return E_SCTL_RET.OK;
		}

		public E_SCTL_RET SCTL_WriteSafeContainer(string strFileName, ProjectDataSet tProject, bool bOverwrite)
		{
			// File names are relative to the output path set by SCTL_Initialize or
			// SCTL_SetOutputPath.
			string strPath = Path.Combine(m_strOutputPath, strFileName);
			byte[] abyContainer = BuildContainer(tProject);
			if (abyContainer == null)
				return E_SCTL_RET.E_INVALID_PROJECT;
			// An existing file is kept unless bOverwrite is true.
			if (File.Exists(strPath) && !bOverwrite)
				return Fail(E_SCTL_RET.E_FILE_ERROR, "File exists: " + strPath);
			try
			{
				File.WriteAllBytes(strPath, abyContainer);
			}
			catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
			{
				return Fail(E_SCTL_RET.E_FILE_ERROR, ex.Message);
			}
			return E_SCTL_RET.OK;
		}

		/// <summary>
		/// Appends the project CRC, little-endian, to the written container.
		/// </summary>
		public E_SCTL_RET SCTL_PostAppendCheckSum(string strFileName, ProjectDataSet tProject)
		{
			string strPath = Path.Combine(m_strOutputPath, strFileName);
			if (!File.Exists(strPath))
				return Fail(E_SCTL_RET.E_FILE_ERROR, "File not found: " + strPath);
			// The CRC must already have been set by SCTL_GenerateParameterStream.
			if (tProject.m_CrcValuesValid == null || tProject.m_CrcValuesValid.Length == 0 || !tProject.m_CrcValuesValid[0])
				return Fail(E_SCTL_RET.E_INVALID_PROJECT, "The project checksum is not valid");
			// Append mode adds the 4 CRC bytes after the existing file content.
			using (FileStream tStream = new FileStream(strPath, FileMode.Append))
			{
				tStream.Write(BitConverter.GetBytes(tProject.m_CrcValues[0]), 0, 4);
			}
			return E_SCTL_RET.OK;
		}

		/// <summary>
		/// Returns the whole container file, CRC trailer included.
		/// </summary>
		public E_SCTL_RET SCTL_ReadSafeContainer(string strFileName, out byte[] abyContainer)
		{
			string strPath = Path.Combine(m_strOutputPath, strFileName);
			// Set before the check, so on failure the output is an empty array, not null.
			abyContainer = new byte[0];
			if (!File.Exists(strPath))
				return Fail(E_SCTL_RET.E_FILE_ERROR, "File not found: " + strPath);
			abyContainer = File.ReadAllBytes(strPath);
			return E_SCTL_RET.OK;
		}

		public E_SCTL_RET SCTL_GetSafeContainerInfo(byte[] abyContainer, ref int iDataSetNo, ref int iParamCount, ref string strUserName, ref string strDevice, ref string strSerialNo, ref string strUUID)
		{
			UInt16 usDataSetNo, usParamCount;
			// The 16-bit header values are widened into the caller's type; on failure they are 0.
			E_SCTL_RET eResult = ReadContainerHeader(abyContainer, out usDataSetNo, out usParamCount, out strUserName, out strDevice, out strSerialNo, out strUUID);
			iDataSetNo = usDataSetNo;
			iParamCount = usParamCount;
			return eResult;
		}

		public E_SCTL_RET SCTL_GetSafeContainerInfo(byte[] abyContainer, ref uint uiDataSetNo, ref uint uiParamCount, ref string strUserName, ref string strDevice, ref string strSerialNo, ref string strUUID)
		{
			UInt16 usDataSetNo, usParamCount;
			E_SCTL_RET eResult = ReadContainerHeader(abyContainer, out usDataSetNo, out usParamCount, out strUserName, out strDevice, out strSerialNo, out strUUID);
			uiDataSetNo = usDataSetNo;
			uiParamCount = usParamCount;
			return eResult;
		}

		/// <summary>
		/// Same as the overloads above, with out parameters.
		/// </summary>
		public E_SCTL_RET SCTL_GetSafeContainerInfo(byte[] abyContainer, out ulong ulDataSetNo, out ulong ulParamCount, out string strUserName, out string strDevice, out string strSerialNo, out string strUUID)
		{
			UInt16 usDataSetNo, usParamCount;
			E_SCTL_RET eResult = ReadContainerHeader(abyContainer, out usDataSetNo, out usParamCount, out strUserName, out strDevice, out strSerialNo, out strUUID);
			ulDataSetNo = usDataSetNo;
			ulParamCount = usParamCount;
			return eResult;
		}

		/// <summary>
		/// The CRC the device sends back for the payload; fails when a project CRC is given and
		/// differs from it.
		/// </summary>
		public E_SCTL_RET SCTL_PostCalculateChecksum(byte[] abyPayload, uint uiProjectCrc, out object oExpectedCrc)
		{
			// Computed with the same CRC settings as the project CRC.
			uint uiCrc = sys_crc32.CalculateCRC(ContainerCrcParams(), abyPayload);
			oExpectedCrc = uiCrc;
			// A project CRC of 0 means none was given, so only the computed value is returned.
			if (uiProjectCrc != 0 && uiProjectCrc != uiCrc)
				return Fail(E_SCTL_RET.E_CHECKSUM_MISMATCH, "Matching the project checksum and post checksum failed");
			return E_SCTL_RET.OK;
		}

		/// <summary>
		/// Builds the CRC settings from the container switches; a missing key gives 0.
		/// </summary>
		private sys_crc32.CRC32_PARAMS ContainerCrcParams()
		{
			sys_crc32.CRC32_PARAMS tParams = new sys_crc32.CRC32_PARAMS();
			tParams.ucPolynomialType = (byte)ContainerSwitch("PolynomialCCITT");
			// The cast is unchecked, so a switch stored as int -1 (written "0xFFFFFFFF" in the
			// INI) becomes the start value 0xFFFFFFFF.
			tParams.ulInit = unchecked((uint)ContainerSwitch("CRC32StartValue"));
			tParams.ucReflectIn = (byte)ContainerSwitch("CRC32ReversedTable");
			tParams.ucCalcDirection = sys_crc32.CRC32_FORWARD;
			return tParams;
		}

		private int HeaderLength()
		{
			// The fixed 28 bytes are five UInt16 fields, the 16-byte UUID and the 2-byte checksum.
			// With all three options on, the header is 28 + 16 + 16 + 32 = 92 bytes.
			return 28 + ((ContainerSwitch("GenerateUserName") != 0) ? 16 : 0) + ((ContainerSwitch("GeneratePassword") != 0) ? 16 : 0)
				+ ((ContainerSwitch("GenerateSerialNo") != 0) ? 32 : 0);
		}

		private static long StoredValue(ParameterType tParam, ProjectParamItem tItem)
		{
			// For UInt and Digits the int is read as unsigned, so -1 becomes 4294967295. Other
			// types keep their sign.
			return (tParam.ParamType == "UInt" || tParam.ParamType == "Digits") ? (long)(uint)tItem.m_iSelectedValue : tItem.m_iSelectedValue;
		}

		/// <summary>
		/// The header (unless switched off) and the parameter records, without the CRC trailer.
		/// Values are packed LSB first; with GenerateBitStream=0 each record ends byte-aligned.
		/// </summary>
		private byte[] BuildContainer(ProjectDataSet tProject)
		{
			XElement xDevice;
			ModuleDescription tModule = ProjectModule(tProject, out xDevice);
			if (tModule == null)
				return null;
			// Only the parameter count is compared here; idents are matched in
			// SCTL_DoPlausibilityCheck.
			if (tModule.Parameters.Length != tProject.m_Parameters.Length)
			{
				SetLastErrorMessage("The project does not match module " + tModule.ModulName);
				return null;
			}
			List<byte> lstData = new List<byte>();
			// iByte and iBit form one write position shared by all records.
			int iByte = 0, iBit = 0;
			for (int i = 0; i < tModule.Parameters.Length; i++)
			{
				ParameterType tParam = tModule.Parameters[i];
				ProjectParamItem tItem = tProject.m_Parameters[i];
				int iBits = (int)tParam.ParamBitLength;
				if (ContainerSwitch("GenerateParamID") != 0)
					PutBits(lstData, ref iByte, ref iBit, tParam.ParamIdent, 16);
				if (ContainerSwitch("GenerateParamLength") != 0)
					PutBits(lstData, ref iByte, ref iBit, (ulong)((iBits + 7) / 8), 8);
				// Strings are written byte by byte. Real values are written as the raw float bit
				// pattern. All other types are written as the int's low BitLength bits, so -1 with
				// 8 bits gives 0xFF.
				if (tParam.ParamType == "String")
				{
					// A string takes BitLength / 8 bytes. Longer text is cut, shorter text is
					// padded with zeros: "ABC" in a 64-bit field gives 3 text bytes and 5 zero
					// bytes.
					byte[] abyText = new byte[iBits / 8];
					byte[] abyValue = Encoding.Default.GetBytes(tItem.m_sSelectedValue ?? "");
					Array.Copy(abyValue, abyText, Math.Min(abyValue.Length, abyText.Length));
					foreach (byte byValue in abyText)
						PutBits(lstData, ref iByte, ref iBit, byValue, 8);
				}
				else if (tParam.ParamType == "Real")
					PutBits(lstData, ref iByte, ref iBit, BitConverter.ToUInt32(BitConverter.GetBytes(tItem.m_fSelectedValue), 0), iBits);
				else
					PutBits(lstData, ref iByte, ref iBit, (uint)tItem.m_iSelectedValue, iBits);
				// With GenerateBitStream = 0 the next record starts on a byte boundary. After 12
				// bits written from position 0, the position iByte 1, iBit 4 becomes iByte 2, iBit
				// 0.
				if (ContainerSwitch("GenerateBitStream") == 0 && iBit != 0)
				{
					iByte++;
					iBit = 0;
				}
			}
			// Makes the data reach the final position, counting a partly filled last byte: iByte 3
			// with iBit 2 needs 4 bytes.
			while (lstData.Count < iByte + ((iBit > 0) ? 1 : 0))
				lstData.Add(0);
			// Without a header, the container is just the records.
			if (ContainerSwitch("GenerateNoHeader") != 0)
				return lstData.ToArray();

			int iHeaderLength = HeaderLength();
			List<byte> lstHeader = new List<byte>();
			Guid tUUID;
			// The first field is the total length of header and records, without the CRC trailer.
			// Header fields are little-endian at offsets 0, 2, 4, 6 and 8, followed by the UUID at
			// offset 10.
			AddUInt16(lstHeader, iHeaderLength + lstData.Count);
			// The manufacturer is always found here, since ProjectModule already resolved the same
			// name. AddUInt16 keeps only the low 16 bits of each ID.
			AddUInt16(lstHeader, Number(FindManufacturer(tProject.m_Manufacturer), "ID"));
			AddUInt16(lstHeader, Number(xDevice, "ID"));
			AddUInt16(lstHeader, tProject.m_DataSetVersion);
			AddUInt16(lstHeader, tProject.m_Parameters.Length);
			// A UUID that does not parse is written as 16 zero bytes, which ReadContainerHeader
			// then reports as the empty GUID.
			lstHeader.AddRange(Guid.TryParse(tProject.m_UUID, out tUUID) ? tUUID.ToByteArray() : new byte[16]);
			if (ContainerSwitch("GenerateUserName") != 0)
				lstHeader.AddRange(TextField(tProject.m_UserName, 16, 15));
			if (ContainerSwitch("GeneratePassword") != 0)
				lstHeader.AddRange(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(m_strPassword)));
			if (ContainerSwitch("GenerateSerialNo") != 0)
				lstHeader.AddRange(TextField(tProject.m_SerialNumber, 32, 32));
			// The checksum is the byte sum of all header bytes so far, kept to its low 16 bits; a
			// sum of 3000 is stored as B8 0B.
			AddUInt16(lstHeader, lstHeader.Sum(b => b));
			lstHeader.AddRange(lstData);
			return lstHeader.ToArray();
		}

		/// <summary>
		/// Writes the value's low bits from the current position on, then advances the position as
		/// the container reader does.
		/// </summary>
		private static void PutBits(List<byte> lstData, ref int iByte, ref int iBit, ulong ulValue, int iBits)
		{
			// This is the absolute bit position. Bit k of the value goes to bit (position + k) % 8
			// of byte (position + k) / 8, so each byte fills from its least significant end. For
			// example, at iByte 0, iBit 6 the 3-bit value 5 sets bit 6 of byte 0 and bit 0 of byte
			// 1.
			long lStart = iByte * 8L + iBit;
			for (int k = 0; k < iBits; k++)
			{
				int iIndex = (int)((lStart + k) / 8);
				// Grows the list with zero bytes as the position moves past its end.
				while (lstData.Count <= iIndex)
					lstData.Add(0);
				if (((ulValue >> k) & 1) != 0)
					lstData[iIndex] |= (byte)(1 << (int)((lStart + k) % 8));
			}
			// With iBit 6 and 3 bits written, iBit becomes 9, which wraps to iByte + 1 and iBit 1.
			iByte += iBits / 8;
			iBit += iBits % 8;
			if (iBit > 7)
			{
				iByte += 1;
				iBit -= 8;
			}
		}

		private static void AddUInt16(List<byte> lstData, long lValue)
		{
			// The low byte comes first; bits above 16 are dropped.
			lstData.Add((byte)(lValue & 0xFF));
			lstData.Add((byte)((lValue >> 8) & 0xFF));
		}

		private static byte[] TextField(string strText, int iSize, int iMaxBytes)
		{
			// Bytes past the copied text stay zero.
			byte[] abyField = new byte[iSize];
			byte[] abyText = Encoding.Default.GetBytes(strText ?? "");
			Array.Copy(abyText, abyField, Math.Min(abyText.Length, iMaxBytes));
			return abyField;
		}

		private static string FieldText(byte[] abyData, int iOffset, int iSize)
		{
			// Trailing NUL padding is removed.
			return Encoding.Default.GetString(abyData, iOffset, iSize).TrimEnd('\0');
		}

		/// <summary>
		/// Parses the header from the front of the buffer; the fifth output is the device ID.
		/// </summary>
		private E_SCTL_RET ReadContainerHeader(byte[] abyData, out UInt16 usDataSetNo, out UInt16 usParamCount, out string strUserName, out string strDevice, out string strSerialNo, out string strUUID)
		{
			usDataSetNo = 0;
			usParamCount = 0;
			// Every output is set first, so the failure paths return 0 and empty strings.
			strUserName = strDevice = strSerialNo = strUUID = "";
			// The expected header length comes from the current switches.
			int iHeaderLength = HeaderLength();
			// No header can be read when the switches say none is written, or when the buffer is
			// shorter than the header.
			if (ContainerSwitch("GenerateNoHeader") != 0 || abyData == null || abyData.Length < iHeaderLength)
				return Fail(E_SCTL_RET.E_NO_HEADER, "The container has no header");
			int iCheckSum = 0;
			// Sums every header byte before the 2-byte checksum, the same way BuildContainer did.
			for (int i = 0; i < iHeaderLength - 2; i++)
				iCheckSum += abyData[i];
			// The length field at offset 0 must also be at least the header length.
			if ((UInt16)iCheckSum != BitConverter.ToUInt16(abyData, iHeaderLength - 2) || BitConverter.ToUInt16(abyData, 0) < iHeaderLength)
				return Fail(E_SCTL_RET.E_NO_HEADER, "The container header is not valid");
			// The device ID at offset 4 is returned as decimal text. The manufacturer ID at offset
			// 2 is not returned.
			strDevice = BitConverter.ToUInt16(abyData, 4).ToString();
			usDataSetNo = BitConverter.ToUInt16(abyData, 6);
			usParamCount = BitConverter.ToUInt16(abyData, 8);
			byte[] abyUUID = new byte[16];
			Array.Copy(abyData, 10, abyUUID, 0, 16);
			// new Guid reverses Guid.ToByteArray, so the text matches the project UUID.
			strUUID = new Guid(abyUUID).ToString();
			// 26 bytes are the five UInt16 fields plus the UUID.
			int iOffset = 26;
			if (ContainerSwitch("GenerateUserName") != 0)
			{
				strUserName = FieldText(abyData, iOffset, 16);
				iOffset += 16;
			}
			// The password hash is skipped and not returned.
			if (ContainerSwitch("GeneratePassword") != 0)
				iOffset += 16;
			if (ContainerSwitch("GenerateSerialNo") != 0)
				strSerialNo = FieldText(abyData, iOffset, 32);
			return E_SCTL_RET.OK;
		}
	}

	public static class iSCTLExtensions
	{
		/// <summary>
		/// SCTL_ReadSafeContainer for callers that pass the buffer by reference.
		/// </summary>
		public static E_SCTL_RET SCTL_ReadSafeContainer(this iSCTL tSctl, string strFileName, ref byte[] abyContainer)
		{
			// Forwards to the out version, so the array passed in is replaced.
			return tSctl.SCTL_ReadSafeContainer(strFileName, out abyContainer);
		}
	}
}
