using System;
using System.Runtime.InteropServices;

namespace ASM7CMIF
{
    /// <summary>
    /// Open-parameter block of the CM server; this library only holds a pointer to it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct _CmOpen
    {
    }

    public partial class iCMIF
    {
        /// <summary>
        /// Sets up the 16 free logical port slots; no native buffer is held yet.
        /// </summary>
        public unsafe iCMIF()
        {
            this.m_bServerReady = false;
            this.m_strLastErrorMessage = "";
            this.m_hCmHandle = null;
            this.m_pOpenInfo = null;
            this.m_pucRegData = null;
            this.m_pucByteStream = null;
            this.m_pcASM7_Password = null;
            this.m_usLanguageId = 1024;
            this.m_LogicalPort = new LogicalPort[16];
            for (int index = 0; index < this.m_LogicalPort.Length; index++)
            {
                this.m_LogicalPort[index] = new LogicalPort();
            }
        }

        /// <summary>
        /// Returns the lowest port number (1 to 16) that no slot holds, or UInt16.MaxValue when none
        /// is free. It reserves nothing.
        /// </summary>
        private UInt16 CheckFreePort(bool bUsb)
        {
            for (UInt16 usPortNo = 1; usPortNo <= 16; usPortNo++)
            {
                bool bUsed = false;
                for (int index = 0; index < this.m_LogicalPort.Length; index++)
                {
                    if (this.m_LogicalPort[index].PortNumber == usPortNo)
                    {
                        bUsed = true;
                        break;
                    }
                }
                if (!bUsed)
                    return usPortNo;
            }
            return UInt16.MaxValue;
        }

        /// <summary>
        /// Frees the native buffers this object owns; safe to call more than once.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            if (this.m_pcASM7_Password != null)
            {
                Marshal.FreeHGlobal((IntPtr)this.m_pcASM7_Password);
                this.m_pcASM7_Password = null;
            }
            if (this.m_pOpenInfo != null)
            {
                Marshal.FreeHGlobal((IntPtr)this.m_pOpenInfo);
                this.m_pOpenInfo = null;
            }
            if (this.m_pucRegData != null)
            {
                Marshal.FreeHGlobal((IntPtr)this.m_pucRegData);
                this.m_pucRegData = null;
            }
            if (this.m_pucByteStream != null)
            {
                Marshal.FreeHGlobal((IntPtr)this.m_pucByteStream);
                this.m_pucByteStream = null;
            }
            this.m_hCmHandle = null;
            this.m_bServerReady = false;
        }
    }
}
