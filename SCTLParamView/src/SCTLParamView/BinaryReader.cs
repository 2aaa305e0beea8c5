/*
 * Loads a binary parameter container through an SCTL library wrapper and decodes it into a project
 * data set and a module description. ImportSafeContainer reads the raw bytes into a private
 * buffer, pointing the library's output path at the file's directory when needed.
 * ExtractByteStream must come afterwards, because it parses only that buffer. It reads an optional
 * header, whose optional fields are chosen by keys in the SAFE_CONTAINER section of an INI file,
 * then walks the parameters in module order or by ID and decodes each one by its bit length and
 * type. Values may be packed bit by bit, and each decoded value is written into both the project
 * and the module description.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace SCTLParamView
{
    /// <summary>
    /// The container buffer lives between the two calls: an import replaces or clears it, and
    /// extraction only reads it, so the same bytes can be extracted more than once.
    /// </summary>
    public class BinaryReader
    {
        /// <summary>
        /// One decoded parameter entry; its ID and length stay zero unless the matching INI
        /// switches are on.
        /// </summary>
        public struct SCTL_PARAM_SET
        {
            /* data ============== */
            public ushort usParamID;				/* <<- Parameter-Id					*/
            public byte[] aucParamValue;			/* <<- Parameter-Wert				*/
            /// <summary>
            /// Read from the container when GenerateParamLength is set, but not used to size the
            /// copy; the copy size always comes from the module description's bit length.
            /// </summary>
            public byte ucParamValueLength;			/* <<- Parameter-Länge				*/
        } /*SCTL_DS_PARAM_SET*/

        /// <summary>
        /// Mirror of the container header plus the parameter array; ExtractByteStream fills a local
        /// one on each call, and only with the fields the INI switches select.
        /// </summary>
        public struct SCTL_DEVICE_SET
        {
            /* data ============== */
            public UInt16 usTotalLength;			/* Die Gesamtlänge ab hier            */
            public UInt16 usManufacturerID;
            public UInt16 usDeviceID;
            public UInt16 usParamSetVer;
            /// <summary>
            /// In the header case this must equal the module description's parameter count; without
            /// a header it is taken from that count.
            /// </summary>
            public UInt16 usParamCount;			/* <<-  anz. Sätze    */
            /// <summary>
            /// Sixteen bytes at offset 10, turned into the project's UUID string.
            /// </summary>
            public byte[] aucProjectUUID;           /* <<- uuid einer CMIF-Datei */
            public byte[] aucUserName;
            public byte[] aucPassword;
            /// <summary>
            /// 32 bytes whose trailing zero bytes are trimmed before decoding with the system
            /// default encoding.
            /// </summary>
            public byte[] aucSerialNumber;
            /// <summary>
            /// Two bytes right after the last enabled optional field; they are kept in this struct
            /// only.
            /// </summary>
            public UInt16 usHeaderCheckSum;        /* <<- über alle vorherigen Bytes            */
            public SCTL_PARAM_SET[] atParamSets;		/* <<- array von Parameter-Sätzen     */

            public UInt16 usNoCrcValues;
            public UInt32[] auiCrcValues;
            public bool[] abCrcValueValid;
        } /*SCTL_DS_DEVICE*/

        /// <summary>
        /// Directory the library writes to; ImportSafeContainer compares it with each file's
        /// directory and overwrites it when they differ.
        /// </summary>
        public string m_strOutputPath;
        /// <summary>
        /// Library wrapper used for reading and for setting the output path; while it is null,
        /// ImportSafeContainer returns FAILED without reading.
        /// </summary>
        private SCTL.iSCTL m_SctlDll = null;
        /// <summary>
        /// Raw container bytes, set by ImportSafeContainer and null after any failed import;
        /// ExtractByteStream refuses to run while it is null.
        /// </summary>
        private byte[] m_bySafeContainer = null;


        /// <summary>
        /// Stores the starting path and library without calling the library; the path must not be
        /// null, since ImportSafeContainer calls ToLower on it.
        /// </summary>
        public BinaryReader(string strOutputPath, SCTL.iSCTL tSctlDll)
        {
            m_strOutputPath = strOutputPath;
            m_SctlDll = tSctlDll;
        }

        // import a safe container file into the internal parameter data structures.
        // Returns the DLL's read container function's return value. If not equals 0 the operation failed.
        public SCTL.E_SCTL_RET ImportSafeContainer(string strFilePath, string strFileName)
        {
            // Stays FAILED when the name is too short, no library is set or the file is missing,
            // so those cases return FAILED without a read.
            SCTL.E_SCTL_RET eRet = SCTL.E_SCTL_RET.FAILED;

            // Clearing first means a failed import never leaves an older container behind for
            // ExtractByteStream to parse.
            m_bySafeContainer = null;
            
            // Names of four characters or fewer are rejected without a log entry; e.g. "a.bn"
            // fails while "ab.bin" passes.
            if (strFileName.Length > 4 && m_SctlDll != null)
            {
                // check if input file exists
                if (File.Exists(strFilePath))
                {

                    // Read Container file into internal buffer
                    string strOutputFilePath;

                    // The directory part of the full path, e.g. C:\data\a.bin gives C:\data.
                    strOutputFilePath = Path.GetDirectoryName(strFilePath);
                    // The paths are compared case-insensitively. The library's output path is
                    // changed only when the file lies in another directory, because only the file
                    // name is passed to the read call below. m_strOutputPath follows it, so the
                    // caller can take the library's path over.
                    if (strOutputFilePath.ToLower() != m_strOutputPath.ToLower())
                    { // path passt nicht
                        m_SctlDll.SCTL_SetOutputPath(strOutputFilePath);
                        m_strOutputPath = strOutputFilePath;
                    }
                    // The library fills the buffer through the out parameter; its return code goes
                    // back to the caller unchanged, even when the buffer check below fails.
                    eRet = m_SctlDll.SCTL_ReadSafeContainer(strFileName, out m_bySafeContainer);

                    // An empty buffer counts as a failure for logging and clears the buffer, even
                    // if the library returned OK.
                    if ((eRet == SCTL.E_SCTL_RET.OK) && (m_bySafeContainer.Length > 0))
                    {
                        Utilities.CLogger.logMessageExt(Utilities.eErrorType.INF, String.Format(Properties.Strings.ReadingBinaryFileX0OfSizeX1ByteDone, strFileName, m_bySafeContainer.Length));
                    }
                    else
                    {
                        Utilities.CLogger.logMessageExt(Utilities.eErrorType.ERR, String.Format(Properties.Strings.ReadingBinaryFileX0Failed, strFileName));
                        m_bySafeContainer = null;
                    }

                }
                else // failure
                {
                    // Logs only the file name, not the full path that was checked.
                    Utilities.CLogger.logMessageExt(Utilities.eErrorType.ERR, String.Format(Properties.Strings.FileNotFoundX0, strFileName));

                    m_bySafeContainer = null;

                }
            }

            return eRet;
        } // ImportSafeContainer()



        // extracts the internal safe container byte array and create SCTL project and module desc.
        public bool ExtractByteStream(SCTL.ProjectDataSet tProject, SCTL.ModuleDescription tModuleDesc, Utilities.IniFile tIniFile)
        {
            // Set true only once the header is parsed; every later error path sets it back to
            // false or returns false directly.
            bool bRet = false;
            try
            {
                SCTL_DEVICE_SET atDeviceSet = new SCTL_DEVICE_SET();
                // Byte position in the container, advanced through the header and then the
                // parameter data.
                int iReadOffset = 0;
                // Bit position 0 to 7 within the byte at iReadOffset, for values that do not start
                // on a byte boundary.
                uint uiReadBitOffset = 0;

                // Each key defaults to 0, so a missing key means off and any non-zero value means
                // on. GenerateNoHeader skips the whole header, the next three add optional header
                // fields, and the ParamID and ParamLength switches add a prefix before each value.
                int iGenerateNoHeader = tIniFile.GetInt32("SAFE_CONTAINER", "GenerateNoHeader", 0);
                int iGenerateUserName = tIniFile.GetInt32("SAFE_CONTAINER", "GenerateUserName", 0);
                int iGeneratePassword = tIniFile.GetInt32("SAFE_CONTAINER", "GeneratePassword", 0);
                int iGenerateSerialNo = tIniFile.GetInt32("SAFE_CONTAINER", "GenerateSerialNo", 0);
                int iGenerateParamID = tIniFile.GetInt32("SAFE_CONTAINER", "GenerateParamID", 0);
                int iGenerateParamLength = tIniFile.GetInt32("SAFE_CONTAINER", "GenerateParamLength", 0);
                int iGenerateBitStream = tIniFile.GetInt32("SAFE_CONTAINER", "GenerateBitStream", 0);
                
                // tProject.m_Parameters must already have at least as many slots as the module has
                // parameters, since items are stored by module index.
                if (m_bySafeContainer != null && tProject != null && tModuleDesc != null)
                {

                    // first of all parse out the safe container header
                    if (iGenerateNoHeader != 0)
                    {
                        // Without a header the project gets empty identity values, and parameter
                        // data starts at offset 0.
                        tProject.m_DataSetVersion = 0;
                        tProject.m_UUID = "";
                        tProject.m_SerialNumber = "";
                        // The count comes from the module, so every module parameter is expected
                        // in module order unless IDs are on.
                        atDeviceSet.usParamCount = (ushort)tModuleDesc.Parameters.Length;
                        atDeviceSet.atParamSets = new SCTL_PARAM_SET[atDeviceSet.usParamCount];
                    }
                    else
                    {
                        // BitConverter reads in the machine's byte order; the CRC below is
                        // assembled explicitly as little-endian.
                        atDeviceSet.usTotalLength = BitConverter.ToUInt16(m_bySafeContainer, iReadOffset);
                        iReadOffset += 2;

                        atDeviceSet.usManufacturerID = BitConverter.ToUInt16(m_bySafeContainer, iReadOffset);
                        iReadOffset += 2;

                        atDeviceSet.usDeviceID = BitConverter.ToUInt16(m_bySafeContainer, iReadOffset);
                        iReadOffset += 2;

                        atDeviceSet.usParamSetVer = BitConverter.ToUInt16(m_bySafeContainer, iReadOffset);
                        // Of the header fields, only the set version, the UUID and the serial
                        // number reach the project.
                        tProject.m_DataSetVersion = atDeviceSet.usParamSetVer;
                        iReadOffset += 2;

                        atDeviceSet.usParamCount = BitConverter.ToUInt16(m_bySafeContainer, iReadOffset);
                        iReadOffset += 2;

                        atDeviceSet.aucProjectUUID = new byte[16];
                        Buffer.BlockCopy(m_bySafeContainer, iReadOffset, atDeviceSet.aucProjectUUID, 0, 16);
                        iReadOffset += 16;
                        // The Guid byte constructor reads its first three fields as little-endian,
                        // so the string's digit order differs from a plain hex dump of the 16
                        // bytes.
                        tProject.m_UUID = new Guid(atDeviceSet.aucProjectUUID).ToString();

                        // UserName
                        if (iGenerateUserName != 0)
                        {
                            // Each enabled field shifts later offsets by 16 or 32, so the INI
                            // switches must match how the container was written. With all three
                            // on, the checksum sits at offset 90 and parameters start at 92; with
                            // none, at 26 and 28.
                            atDeviceSet.aucUserName = new byte[16];
                            Buffer.BlockCopy(m_bySafeContainer, iReadOffset, atDeviceSet.aucUserName, 0, 16);
                            iReadOffset += 16;
                        }

                        // Password
                        if (iGeneratePassword != 0)
                        {
                            atDeviceSet.aucPassword = new byte[16];
                            Buffer.BlockCopy(m_bySafeContainer, iReadOffset, atDeviceSet.aucPassword, 0, 16);
                            iReadOffset += 16;
                        }

                        // Serial No
                        if (iGenerateSerialNo != 0)
                        {
                            tProject.m_SerialNumber = "";
                            atDeviceSet.aucSerialNumber = new byte[32];
                            Buffer.BlockCopy(m_bySafeContainer, iReadOffset, atDeviceSet.aucSerialNumber, 0, 32);
                            iReadOffset += 32;
                            int iLen = atDeviceSet.aucSerialNumber.Length;
                            // Trims zero padding from the end; an all-zero field leaves the serial
                            // number empty.
                            while (iLen > 0 && atDeviceSet.aucSerialNumber[iLen - 1] == 0)
                            {
                                iLen -= 1;
                            }
                            if (iLen > 0)
                            {
                                tProject.m_SerialNumber = String.Copy(Encoding.Default.GetString(atDeviceSet.aucSerialNumber, 0, iLen));
                            }
                        }

                        atDeviceSet.usHeaderCheckSum = BitConverter.ToUInt16(m_bySafeContainer, iReadOffset);
                        iReadOffset += 2;

                        atDeviceSet.atParamSets = new SCTL_PARAM_SET[atDeviceSet.usParamCount];

                        // A count mismatch stops at once with a message box, after the project's
                        // version, UUID and possibly serial number were already set.
                        if (tModuleDesc.Parameters.Length != atDeviceSet.usParamCount)
                        {
                            string strErrText = String.Format(Properties.Strings.ExpectedModuleParamWrongX0X1, tModuleDesc.Parameters.Length, atDeviceSet.usParamCount);
                            MessageBox.Show(strErrText, Properties.Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);

                            return false;
                        }

                    }
                    // Parameters
                    int iCrcOffset = m_bySafeContainer.Length - 4;
                    // The last four bytes form a little-endian 32-bit value, e.g. 78 56 34 12
                    // gives 0x12345678; a container shorter than four bytes throws here and is
                    // caught below.
                    int iCrcValue = m_bySafeContainer[iCrcOffset] | (m_bySafeContainer[iCrcOffset + 1] << 8) | (m_bySafeContainer[iCrcOffset + 2] << 16) | (m_bySafeContainer[iCrcOffset + 3] << 24);
                    tProject.m_CrcValues = new uint[1];
                    tProject.m_CrcValues[0] = (uint)iCrcValue;
                    tProject.m_CrcValuesValid = new bool[1];
                    tProject.m_CrcValuesValid[0] = true;

                    // From here on, a failure inside the loop sets false and breaks, and the
                    // checks after the loop report it.
                    bRet = true;
                    int uiParamCount;

                    // Stops early when the offset reaches the buffer end, and the count check
                    // after the loop reports the shortfall. The condition tests only where an
                    // entry starts, so a value running past the end throws in the copy and is
                    // caught below.
                    for (uiParamCount = 0; (uiParamCount < atDeviceSet.usParamCount) && (iReadOffset < m_bySafeContainer.Length); uiParamCount++)
                    {
                        if (iGenerateParamID != 0)
                        {
                            // Enabled prefixes are read before the value, two ID bytes and then
                            // one length byte, at iReadOffset without regard to uiReadBitOffset.
                            atDeviceSet.atParamSets[uiParamCount].usParamID = BitConverter.ToUInt16(m_bySafeContainer, iReadOffset);
                            iReadOffset += 2;
                        }

                        if (iGenerateParamLength != 0)
                        {
                            atDeviceSet.atParamSets[uiParamCount].ucParamValueLength = m_bySafeContainer[iReadOffset];
                            iReadOffset += 1;
                        }
                        // Without IDs, the entry's position is its module index. With IDs, a
                        // linear search looks for the matching ParamIdent; if none matches, the
                        // index ends equal to the parameter count.
                        int uiModuleIndex = uiParamCount; // if param ID is given parameters might be in random order
                        if (iGenerateParamID != 0)
                        {
                            for (uiModuleIndex = 0; uiModuleIndex < tModuleDesc.Parameters.Length; uiModuleIndex++)
                            {
                                if (atDeviceSet.atParamSets[uiParamCount].usParamID == tModuleDesc.Parameters[uiModuleIndex].ParamIdent)
                                {
                                    break;
                                }
                            }
                        }
                        if (uiModuleIndex >= tModuleDesc.Parameters.Length)
                        {   
                            // failed
                            string strErrText = String.Format(Properties.Strings.UnknownParameterIdX0, atDeviceSet.atParamSets[uiParamCount].usParamID.ToString("X4"));
                            // An unmatched ID is shown as four hex digits and ends the extraction;
                            // parameters decoded before it stay written.
                            MessageBox.Show(strErrText, Properties.Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }

                        // The value's size comes from the module description, never from the
                        // length prefix.
                        uint uiBitLength = tModuleDesc.Parameters[uiModuleIndex].ParamBitLength;
                        uint uiByteLength = uiBitLength / 8;

                        byte[] inData;
                        // The number of bytes copied depends on the bit length. Under 8 bits, one
                        // byte holds the value, or two when it runs past the current byte. A length that is not a whole number of bytes takes
                        // one extra byte for the remainder bits, e.g. 12 bits copies 2 bytes. The
                        // copy starts at the current byte, and any bit offset is removed later per
                        // type.
                        if (uiByteLength == 0)
                        {
                            // Always two bytes, so ToUInt16 below can read it. E.g. a 3-bit value
                            // at bit offset 6 spans into the next byte and copies 2, while at
                            // offset 2 it copies 1 and the second byte stays zero.
                            inData = new byte[2];
                            Buffer.BlockCopy(m_bySafeContainer, iReadOffset, inData, 0, (uiReadBitOffset + uiBitLength > 8) ? 2 : 1);
                        }
                        else
                        {
                            if (uiBitLength % 8 != 0)
                            {
                                inData = new byte[uiByteLength + 1];
                                Buffer.BlockCopy(m_bySafeContainer, iReadOffset, inData, 0, (int)(uiByteLength + 1));
                            }
                            else
                            {
                                inData = new byte[uiByteLength];
                                Buffer.BlockCopy(m_bySafeContainer, iReadOffset, inData, 0, (int)(uiByteLength));
                            }
                        }

                        // An item is created on first use with the ident and bit length from the
                        // module; an existing item keeps its other fields and only gets the value
                        // and the accept flag.
                        if (tProject.m_Parameters[uiModuleIndex] == null)
                        {
                            tProject.m_Parameters[uiModuleIndex] = new SCTL.ProjectParamItem();
                            tProject.m_Parameters[uiModuleIndex].m_ParamIdent = tModuleDesc.Parameters[uiModuleIndex].ParamIdent;
                            tProject.m_Parameters[uiModuleIndex].m_ParamBitLength = tModuleDesc.Parameters[uiModuleIndex].ParamBitLength;
                        }

                        // Marks the parameter as found in the container.
                        tProject.m_Parameters[uiModuleIndex].m_Accepted = true;

                        // Each branch writes the decoded value into the project item and back into
                        // the module description.
                        if (tModuleDesc.Parameters[uiModuleIndex].ParamType == CParamType.c_strParamTypeString)
                        {
                            // A string must start on a byte boundary; otherwise the loop stops and
                            // the count check reports the parameter as missing.
                            if (uiReadBitOffset != 0)
                            {
                                bRet = false;
                                break;
                            }
                            int iLen = inData.Length;
                            // Trailing zero bytes are padding, so an all-zero value becomes an
                            // empty string; decoding uses the system default code page.
                            while (iLen > 0 && inData[iLen - 1] == 0)
                            {
                                iLen -= 1;
                            }
                            if (iLen > 0)
                            {
                                tProject.m_Parameters[uiModuleIndex].m_sSelectedValue = String.Copy(Encoding.Default.GetString(inData, 0, iLen));
                            }
                            else
                            {
                                tProject.m_Parameters[uiModuleIndex].m_sSelectedValue = "";
                            }
                            tModuleDesc.Parameters[uiModuleIndex].sParamValue = tProject.m_Parameters[uiModuleIndex].m_sSelectedValue;
                        }
                        else if (tModuleDesc.Parameters[uiModuleIndex].ParamType == CParamType.c_strParamTypeReal)
                        {
                            // shift value if we are misaligned
                            if (uiReadBitOffset != 0)
                            {
                                // Four bytes are taken as one unsigned value, shifted right by the
                                // bit offset and turned back into bytes for ToSingle.
                                uint uiTemp = BitConverter.ToUInt32(inData, 0);
                                uiTemp = uiTemp >> (int)uiReadBitOffset;
                                inData = BitConverter.GetBytes(uiTemp);
                            }
                            
                            // convert into single
                            tProject.m_Parameters[uiModuleIndex].m_fSelectedValue = BitConverter.ToSingle(inData, 0);
                            tModuleDesc.Parameters[uiModuleIndex].fParamValue = tProject.m_Parameters[uiModuleIndex].m_fSelectedValue;
                        }
                        else // it is one of the int-types
                        {
                            Int32 uiMask;
                            Int32 iValue;
                            if (uiBitLength < 8)
                            {
                                // The mask keeps the low uiBitLength bits, e.g. 3 bits gives
                                // 0xFFFFFFFF >> 29 = 7. For a byte 0xB0 at offset 4, (0xB0 >> 4) &
                                // 7 = 11 & 7 = 3.
                                uiMask = (int)(0xFFFFFFFFu >> (int)(32 - uiBitLength));
                                iValue = (BitConverter.ToUInt16(inData, 0) >> (int)uiReadBitOffset) & uiMask;

                                tProject.m_Parameters[uiModuleIndex].m_iSelectedValue = iValue;
                                tModuleDesc.Parameters[uiModuleIndex].ParamValue = iValue;

                            }
                            else if (uiBitLength == 8)
                            {
                                // shift value if we are misaligned
                                if (uiReadBitOffset != 0)
                                {
                                    // Only the first byte is shifted, e.g. 0xF0 at offset 4 gives
                                    // 0x0F.
                                    inData[0] = (byte)(inData[0] >> (int)uiReadBitOffset);
                                }

                                tProject.m_Parameters[uiModuleIndex].m_iSelectedValue = inData[0];
                                tModuleDesc.Parameters[uiModuleIndex].ParamValue = tProject.m_Parameters[uiModuleIndex].m_iSelectedValue;
                            }
                            else if (uiBitLength <= 16)
                            {
                                // shift value if we are misaligned
                                if (uiReadBitOffset != 0)
                                {
                                    // Two bytes are read, shifted down by the offset and masked to
                                    // the bit length. E.g. 12 bits at offset 4 with bytes 30 12
                                    // gives word 0x1230, >> 4 = 0x123, and mask 0xFFF keeps 0x123.
                                    UInt16 tempValue = BitConverter.ToUInt16(inData, 0);

                                    uiMask = (int)(0xFFFFFFFFu >> (int)(32 - uiBitLength));
                                    tempValue = (UInt16)((tempValue >> (int)uiReadBitOffset) & uiMask);

                                    inData = BitConverter.GetBytes(tempValue);
                                }

                                // UInt and Digits read as unsigned, 0 to 65535; every other type
                                // reads as signed, so 0xFFFF gives -1 there.
                                if (tModuleDesc.Parameters[uiModuleIndex].ParamType == CParamType.c_strParamTypeUInt)
                                {
                                    tProject.m_Parameters[uiModuleIndex].m_iSelectedValue = BitConverter.ToUInt16(inData, 0);
                                }
                                else if (tModuleDesc.Parameters[uiModuleIndex].ParamType == CParamType.c_strParamTypeDigits)
                                {
                                    tProject.m_Parameters[uiModuleIndex].m_iSelectedValue = BitConverter.ToUInt16(inData, 0);
                                }
                                else
                                {
                                    tProject.m_Parameters[uiModuleIndex].m_iSelectedValue = BitConverter.ToInt16(inData, 0);
                                }

                                tModuleDesc.Parameters[uiModuleIndex].ParamValue = tProject.m_Parameters[uiModuleIndex].m_iSelectedValue;
                            }
                            else if (uiBitLength <= 32)
                            {
                                // shift value if we are misaligned
                                if (uiReadBitOffset != 0)
                                {
                                    // The signed shift copies the sign bit in from the left, and
                                    // the mask then clears the bits above the bit length; e.g. 28
                                    // bits at offset 4 keeps bits 4 to 31 of the four copied
                                    // bytes.
                                    Int32 iTempValue = BitConverter.ToInt32(inData, 0);

                                    uiMask = (int)(0xFFFFFFFFu >> (int)(32 - uiBitLength));
                                    iTempValue = (iTempValue >> (int)uiReadBitOffset) & uiMask;

                                    inData = BitConverter.GetBytes(iTempValue);
                                }

                                // Without a bit offset, the value is the four copied bytes read as
                                // a signed integer.
                                tProject.m_Parameters[uiModuleIndex].m_iSelectedValue = BitConverter.ToInt32(inData, 0);
                                tModuleDesc.Parameters[uiModuleIndex].ParamValue = tProject.m_Parameters[uiModuleIndex].m_iSelectedValue;

                            }
                            else
                            {
                                // Values longer than 32 bits are not decoded; the loop stops and
                                // the count check reports it.
                                bRet = false;
                                break;
                            }
                        }

                        // Navigate Pointer to next value
                        iReadOffset += (int)uiByteLength;
                        // Bit-packed values follow each other with no padding. For example, a
                        // 3-bit then a 5-bit value: the offset goes 0 → 3 → 8, and reaching 8
                        // moves one byte on and keeps the remainder, here 0; two 5-bit values
                        // leave 2. A 12-bit value first adds its whole byte (1), then 4 leftover
                        // bits. This is the only place the bit offset advances, so every value
                        // type must pass through here.
                        uiReadBitOffset += (uint)uiBitLength % 8;    // we may get a remainder
                        if (uiReadBitOffset > 7)
                        {
                            iReadOffset += 1;
                            uiReadBitOffset -= 8;
                        }


                    }
                    // A break skips the loop increment, so any early stop leaves uiParamCount
                    // below the expected count, and this message also covers the alignment and
                    // length failures above.
                    if (uiParamCount != atDeviceSet.usParamCount)
                    {
                        string strErrText = String.Format(Properties.Strings.ExpectedParametersNotFoundX0X1, atDeviceSet.usParamCount, uiParamCount);
                        MessageBox.Show(strErrText, Properties.Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        bRet = false;
                    }
                    else if (iReadOffset > m_bySafeContainer.Length)
                    {
                        // Checked only when the count matched; reports an end offset beyond the
                        // buffer size.
                        string strErrText = String.Format(Properties.Strings.ExpectedContainerSizeExceededX0X1, m_bySafeContainer.Length, iReadOffset);
                        MessageBox.Show(strErrText, Properties.Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        bRet = false;
                    }
                }
                else
                {
                    // Reached when no container is loaded, e.g. before a successful import, or
                    // when the project or module description is null.
                    MessageBox.Show(Properties.Strings.InvalidFunctionArguments, Properties.Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    bRet = false;
                }

            }
            catch (Exception ex)
            {
                // Any exception, e.g. from BitConverter or Buffer.BlockCopy reading past the
                // buffer end, is shown by its message and turns into false.
                MessageBox.Show(ex.Message, Properties.Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                bRet = false;
            }
            return bRet;
        }// ExtractByteStream()


  
    } // class BinaryReader

    


} // namespace SCTLParamView
