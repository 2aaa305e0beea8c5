/*
 * Manages a fixed array of logical port slots, where a PortNumber of 0 marks a slot as free.
 * CMIF_AssignLogicalPort fills the first free slot with a port number from CheckFreePort and a set
 * of connection settings. CMIF_UnassignLogicalPort only flags a slot for removal. A language code
 * is mapped to a numeric ID kept in m_usLanguageId. Both Dispose paths end in ReleaseNative, which
 * frees the unmanaged handle and buffers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;

namespace ASM7CMIF
{
    /// <summary>
    /// Result codes are unsigned, so every error has the high bit set and only CMIF_OK is zero.
    /// </summary>
    public enum E_CMIF_RET : uint
    {
        CMIF_OK = 0,
        CMIF_INIT_ERROR = 0xF0000001,
        CMIF_ERROR_NO_INI_FILE = 0xF0000002,
        CMIF_COMP_NOT_INITIALIZED = 0xF0000003,
        CMIF_FUNC_PARAMETER_ERROR = 0xF0000004,
        CMIF_WRONG_CALL_SEQUENCE = 0xF0000005,
        CMIF_CMSERVER_TIMEOUT = 0xF0000006,
        CMIF_ACCESS_DENIED = 0xF0000007,
        CMIF_SOFTWARE_ERROR = 0xF0000009,
        /// <summary>
        /// Shares its value with CMIF_SOFTWARE_ERROR, so the two compare equal and cannot be told
        /// apart after conversion.
        /// </summary>
        CMIF_NULL_POINTER = CMIF_SOFTWARE_ERROR,
        CMIF_EXCEPTION_ERROR = 0xF000000A,
        CMIF_SERVER_NOT_EXIST = 0xF000000B,
        CMIF_SERVER_NOT_STARTED = 0xF000000C,
        CMIF_NOT_CONNECTED = 0xF000000D,
        CMIF_NO_FREE_PORT = 0xF000000E,
        CMIF_IP_ADDRESS_DOUBLE = 0xF000000F,
        CMIF_ERROR_DIR_NOT_FOUND = 0xF0000060,
        CMIF_ERROR_FILE_NOT_FOUND = 0xF0000061,
        CMIF_ERROR_FILE_ALREADY_OPEN = 0xF0000062,
        CMIF_ERROR_FILE_LOCKED = 0xF0000063,
        CMIF_ERROR_FILE_OPEN = 0xF0000064,
        CMIF_ERROR_FILE_EXISTS = 0xF0000065,
        CMIF_ERROR_FILE_TYPE = 0xF0000066,
        CMIF_ERROR_FILE_READ = 0xF0000067,
        CMIF_ERROR_FILE_WRITE = 0xF0000068,
        CMIF_ERROR_FILE_DELETE = 0xF0000069,
        CMIF_ERROR_REGISTER_READ = 0xF000006A,
        CMIF_ERROR_REGISTER_WRITE = 0xF000006B,
        CMIF_INVALID_OPERATION_MODE = 0xF0000070,
        CMIF_OPERATION_ABORTED = 0xF0000071,
        CMIF_OPERATION_FAILED = 0xF0000072,
        CMIF_UNKNOWN_OPERATION_RESULT = 0xF0000073,
        CMIF_PROCESSING_TIMEOUT = 0xF0000074,
        CMIF_UNEXPECTED_STATUS = 0xF0000075,
        CMIF_WRONG_ACCESS_MODE = 0xF0000076,
        CMIF_TCP_READ_FAILED = 0xF0000080,
        CMIF_TCP_WRITE_FAILED = 0xF0000081,
        CMIF_UNDEFINED_ERROR = 0xFFFFFFFF
    }

    /// <summary>
    /// Class LogicalPort
    /// </summary>
    public class LogicalPort
    {
        /// <summary>
        /// Set to true when a slot is filled, which marks its settings as new.
        /// </summary>
        public bool b_NewData;
        /// <summary>
        /// Set by CMIF_UnassignLogicalPort; the slot keeps its PortNumber and settings.
        /// </summary>
        public bool b_Remove;
        public UInt16 PortNumber;
        public string pt_type;
        /// <summary>
        /// Holds per-port settings as string pairs, such as "IPAdress" and "DeviceListNo".
        /// </summary>
        public Dictionary<string, string> m_mapPortList;

        public LogicalPort(bool NewData, UInt16 PortNo, string PortType, Dictionary<string, string> PortList)
        {
            this.b_NewData = NewData;
            this.b_Remove = false;
            this.PortNumber = PortNo;
            this.pt_type = PortType;
            // Copies the caller's dictionary, so later changes to PortList do not reach this port.
            this.m_mapPortList = new Dictionary<string, string>(PortList);
        }

        /// <summary>
        /// A port built here has PortNumber 0, which the assign logic treats as a free slot.
        /// </summary>
        public LogicalPort()
        {
            this.b_NewData = false;
            this.b_Remove = false;
            this.PortNumber = 0;
            this.pt_type = "";
            this.m_mapPortList = new Dictionary<string, string>();
        }
    }

    public partial class iCMIF : IDisposable
    {
        private bool m_bServerReady;
        private string m_strLastErrorMessage;
        private unsafe void* m_hCmHandle;
        private unsafe _CmOpen* m_pOpenInfo;
        private unsafe byte* m_pucRegData;
        private unsafe byte* m_pucByteStream;
        private unsafe sbyte* m_pcASM7_Password;
        /// <summary>
        /// The assign and unassign loops read every entry, so each element must be non-null.
        /// </summary>
        private LogicalPort[] m_LogicalPort;
        private UInt16 m_usLanguageId;

        private void Destroy()
        {
            ReleaseNative();
        }

        /// <summary>
        /// Method CMIF_GetLastErrorMessage
        /// </summary>
        public void CMIF_GetLastErrorMessage(out string ErrorMessage)
        {
            // Only CMIF_AssignLogicalPort resets the message, and it sets it to an empty string.
            ErrorMessage = this.m_strLastErrorMessage;
        }

        /// <summary>
        /// Method CMIF_AssignLogicalPort
        /// </summary>
        public E_CMIF_RET CMIF_AssignLogicalPort(string strIpAddress)
        {
            int index;
            bool bUsb;
            // Stays CMIF_NO_FREE_PORT if CheckFreePort finds nothing or no slot has PortNumber 0.
            E_CMIF_RET ret = E_CMIF_RET.CMIF_NO_FREE_PORT;
            this.m_strLastErrorMessage = "";
            // An empty address selects USB; any other string is treated as an Ethernet IP address.
            bUsb = strIpAddress == "";
            UInt16 usPortno = this.CheckFreePort(bUsb);
            // UInt16.MaxValue is the value from CheckFreePort that means no port is free, so the
            // result stays CMIF_NO_FREE_PORT.
            if (usPortno != UInt16.MaxValue)
            {
                if (!bUsb)
                {
                    for (index = 0; index < this.m_LogicalPort.Length; index++)
                    {
                        // Looks for a duplicate only among occupied Ethernet slots, including ones
                        // flagged b_Remove, because those keep their settings.
                        if ((this.m_LogicalPort[index].PortNumber != 0) && (this.m_LogicalPort[index].pt_type == "ETHERNET") &&
                            (this.m_LogicalPort[index].m_mapPortList.ContainsKey("IPAdress")) && (this.m_LogicalPort[index].m_mapPortList["IPAdress"] == strIpAddress))
                        {
                            ret = E_CMIF_RET.CMIF_IP_ADDRESS_DOUBLE;
                            break;
                        }
                    }
                }
                if (ret != E_CMIF_RET.CMIF_IP_ADDRESS_DOUBLE)
                {
                    for (index = 0; index < this.m_LogicalPort.Length; index++)
                    {
                        // Takes the first slot with PortNumber 0; later free slots are left
                        // untouched.
                        if (this.m_LogicalPort[index].PortNumber != 0)
                            continue;
                        this.m_LogicalPort[index].PortNumber = usPortno;
                        this.m_LogicalPort[index].pt_type = (!bUsb) ? "ETHERNET" : "USB";
                        if (!bUsb)
                        {
                            // Dictionary.Add throws if the key already exists, so a free slot's
                            // map must not still hold these keys.
                            this.m_LogicalPort[index].m_mapPortList.Add("IPAdress", strIpAddress);
                            this.m_LogicalPort[index].m_mapPortList.Add("SocketPort", "10000");
                            this.m_LogicalPort[index].m_mapPortList.Add("LimitEnable", "false");
                            this.m_LogicalPort[index].m_mapPortList.Add("LimitSize", "0");
                        }
                        // DeviceListNo is one-based, so the slot at index 2 gets "3".
                        this.m_LogicalPort[index].m_mapPortList.Add("DeviceListNo", Convert.ToString(index + 1));
                        this.m_LogicalPort[index].b_NewData = true;
                        ret = E_CMIF_RET.CMIF_OK;
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Method CMIF_UnassignLogicalPort
        /// </summary>
        public E_CMIF_RET CMIF_UnassignLogicalPort(UInt16 usPortNo)
        {
            int index;
            // Returned when no slot carries usPortNo.
            E_CMIF_RET ret = E_CMIF_RET.CMIF_FUNC_PARAMETER_ERROR;
            for (index = 0; index < this.m_LogicalPort.Length; index++)
            {
                if (this.m_LogicalPort[index].PortNumber != usPortNo)
                    continue;
                // Only the first matching slot is flagged, and its PortNumber stays set.
                this.m_LogicalPort[index].b_Remove = true;
                ret = E_CMIF_RET.CMIF_OK;
                break;
            }
            return ret;
        }

        /// <summary>
        /// Method CMIF_ActivateSelectedLanguage
        /// </summary>
        public bool CMIF_ActivateSelectedLanguage(string strLanguage)
        {
            // The comparison is case-sensitive, so "en" falls through to the else branch.
            if (strLanguage == "EN")
            {
                this.m_usLanguageId = 1033;
            }
            else if (strLanguage == "DE")
            {
                this.m_usLanguageId = 1031;
            }
            else if (strLanguage == "FR")
            {
                this.m_usLanguageId = 1036;
            }
            else if (strLanguage == "IT")
            {
                this.m_usLanguageId = 1040;
            }
            else if (strLanguage == "ES")
            {
                this.m_usLanguageId = 1034;
            }
            else if (strLanguage == "JP")
            {
                this.m_usLanguageId = 1041;
            }
            else
            {
                // 1024 is the fallback value, and it makes the method return false.
                this.m_usLanguageId = 1024;
            }

            // The stored ID is overwritten even on failure, so an unknown code replaces any
            // earlier valid language.
            return this.m_usLanguageId != 1024;
        }

        /// <summary>
        /// Lets process-corrupted-state exceptions reach handlers in this method on the .NET
        /// Framework.
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose(bool disposing)
        {
            // Both branches end in ReleaseNative; the true branch goes through Destroy.
            if (disposing)
            {
                this.Destroy();
            }
            else
            {
                this.ReleaseNative();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Called after the release, so the finalizer is skipped only once Dispose(true) has
            // returned without throwing.
            GC.SuppressFinalize(this);
        }
    }
}
