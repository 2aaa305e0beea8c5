// Stand-in for the host program that loads SCTLParamView as a plug-in: the host is not part of
// this product and cannot be had. It plays a drive with one axis: it takes the safe container the
// download dialog sends, answers with the CRC the device mirrors for its axis, and gives the
// container it last received back to an upload for the same axis.
using System;
using System.Collections.Generic;
using System.IO;
using ExchangeContract;
using SCTL;
using Utilities;

namespace PlugInHost
{
    public class PlugInHost : IHost
    {
        private readonly IniFile m_IniFile;
        private readonly Dictionary<uint, byte[]> m_dictReceived = new Dictionary<uint, byte[]>();

        /// <summary>The axis of the drive this host is connected to (1 to 3).</summary>
        public int Axis = 1;

        public event EventHandler StartDownload;
        public event EventHandler StartUpload;
        public event MsgEventHandler logError;

        public PlugInHost(string strConfigPath)
        {
            m_IniFile = new IniFile(Path.Combine(strConfigPath, "SCTL.INI"));
        }

        public int GetCurrentAxisNumber()
        {
            return Axis;
        }

        public string GetCurrentSerialNumber()
        {
            return "DRIVE-" + Axis.ToString("D4");
        }

        /// <summary>
        /// The container ends with its own CRC and the axis CRC appended by the download dialog. The
        /// drive computes the CRC over the parameter data it received, with the [SAFE_CONTAINER] CRC
        /// settings, and answers with the CRC over its axis, continued from the complement of that
        /// CRC, big-endian, after ReceiveOffsetCRC filler bytes.
        /// </summary>
        public ExErrorCode SendSafeParameterContainer(byte[] au8SafeParameterContainer, out byte[] au8MirroredCRC)
        {
            au8MirroredCRC = null;
            if (au8SafeParameterContainer == null || au8SafeParameterContainer.Length < 8)
                return ExErrorCode.eInvalidParam;
            byte[] abyContainer = new byte[au8SafeParameterContainer.Length - 4];
            Array.Copy(au8SafeParameterContainer, abyContainer, abyContainer.Length);
            byte[] abyPayload = new byte[abyContainer.Length - 4];
            Array.Copy(abyContainer, abyPayload, abyPayload.Length);
            sys_crc32.CRC32_PARAMS tParams = new sys_crc32.CRC32_PARAMS();
            tParams.ucPolynomialType = (byte)m_IniFile.GetInt32("SAFE_CONTAINER", "PolynomialCCITT", 0);
            tParams.ucReflectIn = (byte)m_IniFile.GetInt32("SAFE_CONTAINER", "CRC32ReversedTable", 0);
            tParams.ucCalcDirection = sys_crc32.CRC32_FORWARD;
            tParams.ulInit = unchecked((uint)m_IniFile.GetInt32("SAFE_CONTAINER", "CRC32StartValue", 0));
            tParams.ulInit = ~sys_crc32.CalculateCRC(tParams, abyPayload);
            uint uiMirrored = sys_crc32.CalculateCRC(tParams, new byte[] { (byte)Axis });
            au8MirroredCRC = new byte[m_IniFile.GetInt32("COMMON", "ReceiveOffsetCRC", 0) + 4];
            for (int i = 0; i < 4; i++)
                au8MirroredCRC[au8MirroredCRC.Length - 4 + i] = (byte)(uiMirrored >> (24 - 8 * i));
            m_dictReceived[(uint)Axis] = abyContainer;
            return ExErrorCode.eOK;
        }

        /// <summary>
        /// The container last received for this axis; another axis is not connected here.
        /// </summary>
        public ExErrorCode ReadFile(uint Axis, out byte[] Container)
        {
            Container = null;
            if (Axis != (uint)this.Axis)
                return ExErrorCode.eAxisMismatch;
            byte[] abyContainer;
            if (m_dictReceived.TryGetValue(Axis, out abyContainer))
                Container = (byte[])abyContainer.Clone();
            return ExErrorCode.eOK;
        }

        public void StartDownloadRequest()
        {
            if (StartDownload != null)
                StartDownload(this, EventArgs.Empty);
        }

        public void StartUploadRequest()
        {
            if (StartUpload != null)
                StartUpload(this, EventArgs.Empty);
        }

        public void LogErrorMessage(string strError)
        {
            if (logError != null)
                logError(this, new MsgEventArgs(strError));
        }

        public bool GetHashOfCurrentSafeParameterContainer(out string hashValue)
        {
            hashValue = null;
            return false;
        }

        public bool UploadCurrentSafeParameterContainer(string fileName)
        {
            return false;
        }

        public bool GetWorkingViewConfiguration(out string deviceDescription, out string safeParameterContainer)
        {
            deviceDescription = null;
            safeParameterContainer = null;
            return false;
        }
    }
}
