/*
 * Downloads a loaded binary container to a device over a serial port in blocks, and compares the
 * CRC the device reports with one computed through the SCTL interface. Before sending, the device
 * must first report an identifier that matches the one typed in. Bytes from the port are handed to
 * the UI thread and passed through ProcessReceivedData, which runs the identifier check, then
 * sends the next block when the device acknowledges, then checks the CRC, all through shared flags
 * and byte lists. A WinForms timer counts ticks for every timeout, connects to the wait port when
 * automatic send is on, and rescans ports. The required order is: load a file, connect (which
 * starts the identifier wait), get a matching identifier, then send (which starts the CRC wait);
 * settings are read from an IniFile at start and written back on close.
 */
namespace SCTLParamView
{
    using Microsoft.Win32;
    using SCTL;
    using SCTLParamView.Properties;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.IO.Ports;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Windows.Forms;
    using Utilities;

    public partial class FormDownload : Form
    {
        #region Private Member Variables
        /// <summary>
        /// SCTL interface handed in by the caller. It reads a container, calculates its expected
        /// CRC and reads its header; loading and the info display skip their work while it is null.
        /// </summary>
        private SCTL.iSCTL m_SctlDll = null;
        /// <summary>
        /// The loaded container as sent to the device, with its four trailing CRC bytes. Null means
        /// no file is loaded; received bytes are then only displayed, not collected or acted on.
        /// </summary>
        private byte[] m_bySafeContainer = null;
        /// <summary>
        /// Bytes of the most recent read from the port, replaced by a new array on every read.
        /// </summary>
        private byte[] m_aucLastReceivedData = null;
        /// <summary>
        /// Byte pattern the device sends to ask for the next block. Empty means no acknowledgement
        /// is configured, and then only the first block is sent.
        /// </summary>
        private byte[] m_aucBlockAcknowledge = null;
        /// <summary>
        /// Prefix that marks the four CRC bytes in the device's reply. If it is empty, the CRC is
        /// read from the start of the buffer.
        /// </summary>
        private byte[] m_aucCommandCRC = null;
        /// <summary>
        /// Prefix that marks the identifier in the device's reply. It is parsed from its text box
        /// on connect or when automatic send is armed.
        /// </summary>
        private byte[] m_aucCommandIdent = null;
        /// <summary>
        /// Expected identifier as bytes, filled only in hex mode. In ASCII mode it stays empty and
        /// the text box itself is compared.
        /// </summary>
        private byte[] m_aucIdentExpected = null;
        /// <summary>
        /// Every received byte is appended to each of the four lists. This lets the
        /// acknowledgement, identifier and CRC searches clear their own buffer without losing bytes
        /// another search still needs. This one is cleared whenever an acknowledgement is found.
        /// </summary>
        private List<byte> m_lstReceivedDataAckn = null;
        /// <summary>
        /// Cleared after an identifier decision, or when more than 10 ticks have passed since the
        /// last identifier check.
        /// </summary>
        private List<byte> m_lstReceivedIdentCmd = null;
        /// <summary>
        /// Cleared after a CRC decision, and on every chunk received while the identifier is not
        /// valid.
        /// </summary>
        private List<byte> m_lstReceivedCrcCmd = null;
        /// <summary>
        /// Cleared only on connect. It holds everything received since then while a container was
        /// loaded, so it can be saved to a file.
        /// </summary>
        private List<byte> m_lstReceivedData = null;
        /// <summary>
        /// Initial folder of both file dialogs. It is replaced by the folder of a container loaded
        /// from somewhere else.
        /// </summary>
        private string m_strOutputPath = null;
        private string m_strProjectSerialNo = null;
        /// <summary>
        /// Bare name of the loaded file, without its folder, as passed to SCTL_ReadSafeContainer.
        /// </summary>
        private string m_strBinaryFileName = string.Empty;
        /// <summary>
        /// Offset in m_bySafeContainer of the next byte to send. Reset on connect and at the start
        /// of each send.
        /// </summary>
        private int m_iBytesSendStream = 0;
        /// <summary>
        /// Adds up across sends. Only whether it is above zero is used: on close, that decides
        /// whether CRC and identifier mismatches are reported.
        /// </summary>
        private int m_iTotalBytesSend = 0;
        /// <summary>
        /// Block size taken from cboBlockSize when a send starts. The combo stays disabled during
        /// the send, so every later block uses the same size.
        /// </summary>
        private int m_iSelBlockSize = 0;
        /// <summary>
        /// Settings store shared with the caller. The constructor and GetSerialPortList read it,
        /// and closing writes the same keys back.
        /// </summary>
        private IniFile m_IniFile = null;
        /// <summary>
        /// Times one complete send, from SendBytestream to the last block, for the log.
        /// </summary>
        private Stopwatch m_tSendWatch = null;
        /// <summary>
        /// Goes up by one on each timerDownloadDlg tick. All timeouts and tick stamps below count
        /// these ticks, not milliseconds.
        /// </summary>
        private ulong m_ulTickCount = 0;
        /// <summary>
        /// Tick of the last write to the port. The CRC timeout counts from here.
        /// </summary>
        private ulong m_ulTickCountSending = 0;
        /// <summary>
        /// Tick at which the latest chunk arrived.
        /// </summary>
        private ulong m_ulTickCountLastReceived = 0;
        /// <summary>
        /// Tick of the latest identifier check. It is compared with m_ulTickCountLastReceived to
        /// drop stale identifier bytes.
        /// </summary>
        private ulong m_ulTickCountReceivedIdent = 0;
        /// <summary>
        /// Project CRC from the caller. It is passed to SCTL_PostCalculateChecksum to work out the
        /// expected CRC.
        /// </summary>
        private uint m_uiProjectCRC = 0;
        /// <summary>
        /// CRC read little-endian from the last four bytes of the loaded file. It is shown in the
        /// container info.
        /// </summary>
        private uint m_uiContainerCRC = 0;
        /// <summary>
        /// CRC read from the device's reply, taken as big-endian.
        /// </summary>
        private uint m_uiReceivedCRC = 0;
        /// <summary>
        /// CRC that SCTL computed for the loaded container; the device's reply must equal it. It is
        /// 0 when nothing is loaded or the calculation failed.
        /// </summary>
        private uint m_uiExpectedCRC = 0;
        /// <summary>
        /// Set when a send starts. Cleared when a CRC reply is decoded, or when m_uiReceiveTimeout
        /// ticks pass without one.
        /// </summary>
        private bool m_bWaitForReceivedCRC = false;
        private bool m_bReceivedCrcValid = false;
        /// <summary>
        /// Set on connect. Cleared once enough bytes after the identifier prefix have arrived to
        /// decide.
        /// </summary>
        private bool m_bWaitForIdentification = false;
        /// <summary>
        /// Gate for everything after identification: block sending, automatic send and the CRC
        /// check run only while it is true.
        /// </summary>
        private bool m_bReceivedIdentNoValid = false;
        private string m_strBinaryFileExt = "bin";
        /// <summary>
        /// 1 means ASCII, 0 means hex. It decides how the expected identifier text is read and how
        /// received identifier bytes are shown, and is saved back to the ini file on close.
        /// </summary>
        private int m_iIdentifierIsAscii = 1;
        /// <summary>
        /// A nonzero value enables the send button without waiting for an identifier match. It is
        /// read from the registry in the constructor.
        /// </summary>
        private int m_iDownloadOverrideDeviceIdent = 0;
        /// <summary>
        /// CRC reply timeout in timer ticks. The ini file overrides it.
        /// </summary>
        private uint m_uiReceiveTimeout = 50;
        #endregion

        /// <summary>
        /// Stores the caller's objects, restores the settings saved on close and starts the timer
        /// that drives timeouts and automatic send.
        /// </summary>
        public FormDownload( string strOutputPath, 
                             string strSerialNo, 
                             ref iSCTL tSctlDll, 
                             ref IniFile tIniFile, 
                             UInt32 uiCRC32Project,
                             string strCompany)
        {
            // Must run first, because every following line uses controls it creates.
            InitializeComponent();
            m_strOutputPath = strOutputPath;
            m_strProjectSerialNo = strSerialNo;
            m_SctlDll = tSctlDll;
            m_IniFile = tIniFile;
            m_uiProjectCRC = uiCRC32Project;
            m_uiExpectedCRC = 0;
            m_uiContainerCRC = 0;

            txtExpectedCRC.Text = "0x" + m_uiExpectedCRC.ToString("X8");

            // Port events are wired here. Received data reaches the UI thread through
            // port_DataReceivedHandler.
            this.serialPortDevice.DataReceived += new SerialDataReceivedEventHandler(port_DataReceivedHandler);
            this.serialPortDevice.PinChanged += new SerialPinChangedEventHandler(port_PinChanged);

            // Lists and arrays start empty rather than null, so the searches and Length checks
            // work before the first connect or send.
            m_lstReceivedDataAckn = new List<byte>();
            m_lstReceivedIdentCmd = new List<byte>();
            m_lstReceivedCrcCmd = new List<byte>();
            m_lstReceivedData = new List<byte>();

            m_aucBlockAcknowledge = new byte[0];
            m_aucLastReceivedData = new byte[0];
            m_aucCommandCRC = new byte[0];
            m_aucCommandIdent = new byte[0];
            m_aucIdentExpected = new byte[0];

            // The radio buttons are set before txtIdentExpected receives its stored text. Their
            // CheckedChanged handlers therefore find an empty box and convert nothing, and the
            // stored text is taken as already being in the saved mode.
            m_iIdentifierIsAscii = m_IniFile.GetInt32("DOWNLOAD", "IdentifierIsAscii", 1);
            if(0 == m_iIdentifierIsAscii)
            {
                this.rbHexIdent.Checked = true;
                this.rbAsciiIdent.Checked = false;
            }
            m_strBinaryFileExt = m_IniFile.GetString("COMMON", "BinaryFileExt", "bin");

            // These boxes hold hex text that is parsed into bytes only when connecting or sending.
            txtCommand.Text =  m_IniFile.GetString("DOWNLOAD", "LeadCommand", "");
            txtBlockAcknowledge.Text = m_IniFile.GetString("DOWNLOAD", "BlockAcknowledge", "");
            txtCommandCRC.Text = m_IniFile.GetString("DOWNLOAD", "ReceiveCommandCRC", "");
            txtCommandIdent.Text = m_IniFile.GetString("DOWNLOAD", "IdentNumberCommand", "");
            txtIdentExpected.Text = m_IniFile.GetString("DOWNLOAD", "IdentNumberExpected", "");
            // Stored in timer ticks, not milliseconds; the default is 50 ticks.
            m_uiReceiveTimeout = (uint)m_IniFile.GetInt32("DOWNLOAD", "ReceiveTimeout", 50);

            // An empty expected identifier blocks both connecting and automatic send, so the box
            // is highlighted and focused.
            if (txtIdentExpected.TextLength == 0)
            {
                txtIdentExpected.BackColor = Color.Yellow;
                txtIdentExpected.Focus();
            }

            // Registry.GetValue returns the default 0 when the value is missing, but null when the
            // key is missing. Casting null to int throws, and the empty catch leaves the flag at
            // 0.
            try
            {
                string strRegistryPath;
                strRegistryPath = "HKEY_CURRENT_USER\\SOFTWARE\\";
                strRegistryPath += strCompany;
                strRegistryPath += "\\";
                strRegistryPath += System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
                m_iDownloadOverrideDeviceIdent = (int)Registry.GetValue(strRegistryPath, "DownloadOverrideDeviceIdent", 0);
            }
            catch (Exception)
            {
            }

            // Fills every combo before the timer starts, because the tick handler reads
            // cboWaitPorts and cboPorts.
            GetSerialPortList();
            this.timerDownloadDlg.Start();
        }

        /// <summary>
        /// Rescans the ports and selects again the ComPort saved in the ini file.
        /// </summary>
        private void btnGetSerialPorts_Click(object sender, EventArgs e)
        {
            lock(this)
            {            
                string strSelPort;
                strSelPort = m_IniFile.GetString("DOWNLOAD", "ComPort", "COM1");
                UpdateSerialPortList(true, strSelPort);
            }
        }

        // Method that can be defined to update the combobox 
        // whenever a new device is connected
        private void GetSerialPortList()
        {
            // Get a list of serial port names.
            string strSelPort;
            // UpdateSerialPortList lists the ports that exist. The wait-port list below is fixed
            // at COM1 to COM100, whether or not those ports exist.
            strSelPort = m_IniFile.GetString("DOWNLOAD", "ComPort", "COM1");
            UpdateSerialPortList(true, strSelPort);

            strSelPort = m_IniFile.GetString("DOWNLOAD", "WaitPort", "COM1");
            cboWaitPorts.Items.Clear();
            string strAddPort;
            for (int i = 1; i <= 100; i++)
            {
                strAddPort = "COM" + i.ToString();
                cboWaitPorts.Items.Add(strAddPort);
                if (strSelPort == strAddPort)
                {
                    // Ports are added in order from COM1, so COMi sits at index i-1; a saved
                    // "COM7" selects index 6. A name outside this range leaves nothing selected.
                    cboWaitPorts.SelectedIndex = (i - 1);
                }
            }

            // Unlike the combos below, baud rate gets no default index, so a saved rate that is
            // not in this list leaves no item selected.
            this.cboBaudRate.Items.Add(9600);
            this.cboBaudRate.Items.Add(14400);
            this.cboBaudRate.Items.Add(19200);
            this.cboBaudRate.Items.Add(38400);
            this.cboBaudRate.Items.Add(57600);
            this.cboBaudRate.Items.Add(115200);
            this.cboBaudRate.Items.Add(460800);
            this.cboBaudRate.Items.Add(921600);
            int iBaudRate;
            iBaudRate = m_IniFile.GetInt32("DOWNLOAD", "BaudRate", 115200);
            for (int i = 0; i < this.cboBaudRate.Items.Count; i++)
            {
                // Items are boxed ints, so the cast compares by value.
                if (iBaudRate == (int)this.cboBaudRate.Items[i])
                {
                    this.cboBaudRate.SelectedIndex = i;
                    break;
                }
            }

            // A default index is set first, and the ini value replaces it only if it is one of the
            // items. An unknown value keeps the default of 8 data bits.
            this.cboDataBits.Items.Add(7);
            this.cboDataBits.Items.Add(8);
            this.cboDataBits.SelectedIndex = 1;
            int iDataBits;
            iDataBits = m_IniFile.GetInt32("DOWNLOAD", "DataBits", 8);
            for (int i = 0; i < this.cboDataBits.Items.Count; i++)
            {
                if (iDataBits == (int)this.cboDataBits.Items[i])
                {
                    this.cboDataBits.SelectedIndex = i;
                    break;
                }
            }

            // These strings match the StopBits member names, because ConnectDisconnectPort turns
            // the selected text into a value with Enum.Parse.
            this.cboStopBits.Items.Add("One");
            this.cboStopBits.Items.Add("OnePointFive");
            this.cboStopBits.Items.Add("Two");
            this.cboStopBits.SelectedIndex = 0;
            string strStopBit;
            strStopBit = m_IniFile.GetString("DOWNLOAD", "StopBits", "One");
            for (int i = 0; i < this.cboStopBits.Items.Count; i++)
            {
                if (strStopBit == (string)this.cboStopBits.Items[i])
                {
                    this.cboStopBits.SelectedIndex = i;
                    break;
                }
            }

            // Default index 1 selects "Even". The names match System.IO.Ports.Parity so Enum.Parse
            // can read them.
            this.cboParity.Items.Add("None");
            this.cboParity.Items.Add("Even");
            this.cboParity.Items.Add("Mark");
            this.cboParity.Items.Add("Odd");
            this.cboParity.Items.Add("Space");
            this.cboParity.SelectedIndex = 1;
            string strParity;
            strParity = m_IniFile.GetString("DOWNLOAD", "Parity", "Even");
            for (int i = 0; i < this.cboParity.Items.Count; i++)
            {
                if (strParity == (string)this.cboParity.Items[i])
                {
                    this.cboParity.SelectedIndex = i;
                    break;
                }
            }

            // The names match the System.IO.Ports.Handshake members, for the same Enum.Parse.
            this.cboHandShaking.Items.Add("None");
            this.cboHandShaking.Items.Add("XOnXOff");
            this.cboHandShaking.Items.Add("RequestToSend");
            this.cboHandShaking.Items.Add("RequestToSendXOnXOff");
            this.cboHandShaking.SelectedIndex = 0;
            string strHandShake;
            strHandShake = m_IniFile.GetString("DOWNLOAD", "HandShaking", "None");
            for (int i = 0; i < this.cboHandShaking.Items.Count; i++)
            {
                if(strHandShake == (string)this.cboHandShaking.Items[i])
                {
                    this.cboHandShaking.SelectedIndex = i;
                    break;
                }
            }

            // Default index 1 is 256 bytes, which is also the ini default.
            cboBlockSize.Items.Add(128);
            cboBlockSize.Items.Add(256);
            cboBlockSize.Items.Add(512);
            cboBlockSize.Items.Add(1024);
            cboBlockSize.Items.Add(2048);
            cboBlockSize.Items.Add(4096);
            this.cboBlockSize.SelectedIndex = 1;
            int iBlockSize;
            iBlockSize = m_IniFile.GetInt32("DOWNLOAD", "BlockSize", 256);
            for (int i = 0; i < this.cboBlockSize.Items.Count; i++)
            {
                if (iBlockSize == (int)this.cboBlockSize.Items[i])
                {
                    this.cboBlockSize.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Refills cboPorts from the ports the system reports. It returns true only if strPortName
        /// is among them, and then selects it; otherwise the first listed port stays selected. The
        /// timer relies on this both to spot the wait port and to leave it selected for
        /// ConnectDisconnectPort. bInitialize only controls enabling the connect button and the
        /// status text, so periodic rescans change neither.
        /// </summary>
        private bool UpdateSerialPortList(bool bInitialize, string strPortName)
        {
            bool bRetVal = false;
            string[] ports = null;
            this.cboPorts.Items.Clear();
            ports = SerialPort.GetPortNames();
            if (ports.Length > 0)
            {
                // Ports are listed in the reverse of the order GetPortNames returns them.
                foreach (string port in ports.Reverse())
                {
                    // Put each port into the combobox
                    this.cboPorts.Items.Add(port);
                }

                Array.Sort(ports);
                // Index 0 is selected first, so some port is chosen even when strPortName is not
                // found, as with the "invalid_port" name the timer uses.
                this.cboPorts.SelectedIndex = 0;
                int i;
                for (i = 0; i < this.cboPorts.Items.Count; i++)
                {
                    if (strPortName == this.cboPorts.Items[i].ToString())
                    {
                        this.cboPorts.SelectedIndex = i;
                        bRetVal = true;
                        break;
                    }
                }

                if (bInitialize)
                {
                    this.btnPortState.Enabled = true;
                    // Appends the port count to the status text; for example, three ports found
                    // shows 3.
                    this.toolStripStatusLabelDownload.Text = Strings.zFoundPorts + ports.Length;
                    this.toolStripStatusLabelDownload.ForeColor = Color.Green;
                }
            }
            else if (bInitialize)
            {
                this.toolStripStatusLabelDownload.Text = Strings.zNoPorts;
                this.toolStripStatusLabelDownload.ForeColor = Color.Red;
            }

            return bRetVal;
        }

        /// <summary>
        /// Queues ProcessReceivedData on the UI thread and returns at once. No data is passed; the
        /// bytes are read there.
        /// </summary>
        private void port_DataReceivedHandler(object sender, SerialDataReceivedEventArgs e)
        {
            // DataReceived fires on a pool thread. BeginInvoke moves all port reads and UI changes
            // onto the UI thread, so the handler, the timer and the clicks never run concurrently,
            // and the event thread never waits for a UI thread that is closing the port.
            this.BeginInvoke(new EventHandler(this.ProcessReceivedData));
        }

        /// <summary>
        /// Reads everything waiting in the port and runs the download steps on it: identifier
        /// check, then automatic or next-block send, then CRC timeout and CRC check. The order
        /// matters, because the chunk that completes a matching identifier goes on to drive the
        /// send in the same call. With no loaded container the bytes are only displayed.
        /// </summary>
        private void ProcessReceivedData(object sender, EventArgs e)
        {
            // Several DataReceived events can queue calls while one read empties the buffer. Later
            // calls may then find zero bytes and do nothing.
            int iCount = serialPortDevice.BytesToRead;
            if (iCount > 0)
            {
                m_ulTickCountLastReceived = m_ulTickCount;
                // Drops identifier bytes left over from more than 10 ticks ago. Example: a chunk
                // at tick 100 with the last identifier check at tick 85 gives a gap of 15, so the
                // buffer is cleared. The stamp is never ahead of the current tick, so the unsigned
                // subtraction does not wrap.
                if( (m_ulTickCountLastReceived - m_ulTickCountReceivedIdent) > 10)
                {
                    m_lstReceivedIdentCmd.Clear();
                }

                // A new array is made for every read, because the display call queued below keeps
                // a reference to it.
                m_aucLastReceivedData = new byte[iCount];
                if (serialPortDevice.Read(m_aucLastReceivedData, 0, iCount) > 0)
                {
                    // The hex display is queued rather than done inline, so it runs on the UI
                    // thread after this processing finishes.
                    this.BeginInvoke(new SetTextCallback(this.SetReceivedText), new object[] { m_aucLastReceivedData });

                    // Bytes received before a container is loaded are displayed and otherwise
                    // discarded, including any identifier reply.
                    if (null != m_bySafeContainer)
                    {
                        foreach (byte c in m_aucLastReceivedData)
                        {
                            m_lstReceivedDataAckn.Add(c);
                            m_lstReceivedIdentCmd.Add(c);
                            m_lstReceivedCrcCmd.Add(c);
                            m_lstReceivedData.Add(c);
                        }

                        if (m_bWaitForIdentification)
                        {
                            CheckReceivedIdentNo();
                        }

                        // Runs only after a matched identifier. Otherwise the CRC buffer is
                        // cleared below, so bytes from before the match cannot be read as a CRC
                        // reply.
                        if (m_bReceivedIdentNoValid)
                        {
                            // In automatic mode the whole send starts once, on the chunk that
                            // completed the match, and then the box unchecks itself. Unchecking
                            // runs cbAutomaticSend_CheckedChanged, which restores the controls it
                            // locked. In manual mode each chunk may carry the acknowledgement for
                            // the next block.
                            if (cbAutomaticSend.Checked)
                            {
                                SendBytestream();
                                cbAutomaticSend.Checked = false;
                            }
                            else
                            {
                                SendNextDataBlock();
                            }

                            if (m_bWaitForReceivedCRC)
                            {
                                // The timeout is measured at this chunk's tick. With a timeout of
                                // 50 and the last write at tick 200, a chunk at tick 251 ends the
                                // wait before CheckReceivedCRC runs.
                                if ((m_ulTickCountLastReceived - m_ulTickCountSending) > m_uiReceiveTimeout)
                                {
                                    m_bWaitForReceivedCRC = false;
                                    m_bReceivedCrcValid = false;
                                    this.toolStripStatusLabelDownload.Text = Strings.zCRCTimeout;
                                    this.toolStripStatusLabelDownload.ForeColor = Color.Red;
                                    this.btnSendBytestream.Enabled = true;
                                }

                            }

                            if (m_bWaitForReceivedCRC)
                            {
                                CheckReceivedCRC();
                            }
                        }
                        else
                        {
                            // Keeps the CRC buffer empty until the device has been identified.
                            m_lstReceivedCrcCmd.Clear();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks for the identifier prefix in the identifier buffer. Once enough bytes follow it,
        /// shows them as text or hex and compares them with txtIdentExpected. A match sets
        /// m_bReceivedIdentNoValid and enables sending; a mismatch clears it and stops automatic
        /// send. Too few bytes leaves everything as it is for the next chunk.
        /// </summary>
        private void CheckReceivedIdentNo()
        {
            // Starts at 0, so with no prefix configured the identifier is read from the first byte
            // of the buffer. FindReceivedCommand returns -1 until the prefix has arrived.
            int iIndex = 0;
            if( (m_aucCommandIdent.Length > 0) &&
                (0 < this.txtIdentExpected.TextLength) )
            {
                iIndex = FindReceivedCommand(m_lstReceivedIdentCmd, m_aucCommandIdent);
            }

            if(0 <= iIndex)
            {
                // Example: prefix AA 55 found at index 3 puts the identifier at index 5. An ASCII
                // expectation "AB" then needs at least 7 bytes in the buffer.
                iIndex += m_aucCommandIdent.Length;
                int iCompareLen = 0;
                if (0 != m_iIdentifierIsAscii)
                {
                    // In ASCII mode one byte stands for one character, so the text length is the
                    // byte count.
                    iCompareLen = txtIdentExpected.TextLength;
                }
                else
                {
                    // In hex mode the byte array parsed on connect gives the count; the text "41
                    // 42" gives 2.
                    iCompareLen = m_aucIdentExpected.Length;
                }

                if (m_lstReceivedIdentCmd.Count >= (iIndex + iCompareLen))
                {
                    if (0 != m_iIdentifierIsAscii)
                    {
                        char[] aucCompare = new char[iCompareLen];
                        for (int i = 0; i < iCompareLen; i++)
                        {
                            // Each byte becomes the char with the same code; 0x41 becomes 'A'.
                            aucCompare[i] = (char)m_lstReceivedIdentCmd[(iIndex + i)];
                        }

                        string strCompare = new string(aucCompare);
                        this.txtIdentReceived.Text = strCompare;
                    }
                    else
                    {
                        byte[] aucCompare = new byte[iCompareLen];
                        for (int i = 0; i < iCompareLen; i++)
                        {
                            aucCompare[i] = m_lstReceivedIdentCmd[(iIndex + i)];
                        }

                        // Written in the same spaced upper-case form that ByteArray2HexString gave
                        // txtIdentExpected on connect, so equal bytes give equal strings.
                        this.txtIdentReceived.Text = ByteArray2HexString(aucCompare);
                    }

                    // A plain string comparison, so in ASCII mode upper and lower case differ.
                    if (txtIdentReceived.Text == txtIdentExpected.Text)
                    {
                        string strMessage = Strings.zExpectedEqual + txtIdentReceived.Text;
                        CLogger.logMessageExt(eErrorType.INF, strMessage);

                        this.toolStripStatusLabelDownload.Text = Strings.zIdentMatch;
                        this.toolStripStatusLabelDownload.ForeColor = Color.Green;

                        this.txtIdentReceived.BackColor = Color.LightGreen;
                        this.txtIdentReceived.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
                        m_bReceivedIdentNoValid = true;

                        // Once the device is identified, the user can start a manual send.
                        this.btnSendBytestream.Enabled = true;
                    }
                    else
                    {
                        string strMessage = string.Format(Strings.zNoMatchError, txtIdentExpected.Text, txtIdentReceived.Text);

                        CLogger.logMessageExt(eErrorType.ERR, strMessage);

                        this.toolStripStatusLabelDownload.Text = Strings.zErrorMismatch;
                        this.toolStripStatusLabelDownload.ForeColor = Color.Red;

                        this.txtIdentReceived.BackColor = Color.Red;
                        this.txtIdentReceived.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
                        m_bReceivedIdentNoValid = false;
                        this.btnSendBytestream.Enabled = false;
                        if( true == this.cbAutomaticSend.Checked)
                        {
                            // A mismatch stops automatic mode. Unchecking the box restores the
                            // locked controls through cbAutomaticSend_CheckedChanged.
                            this.cbAutomaticSend.Checked = false;
                        }
                    }

                    // Clearing the wait flag means no further identifier check runs on this
                    // connection after a decision.
                    m_bWaitForIdentification = false;
                    m_lstReceivedIdentCmd.Clear();
                }
            }
            // This stamp, together with the check in ProcessReceivedData, makes ident bytes
            // older than 10 timer ticks get discarded, so stale fragments cannot join a later
            // reply. It is taken on every received chunk, so a reply split over several reads
            // is kept while it arrives.
            m_ulTickCountReceivedIdent = m_ulTickCount;
        }

        /// <summary>
        /// Finds the CRC prefix in the CRC buffer and reads the four bytes after it as a big-endian
        /// value. It compares that value with m_uiExpectedCRC and stores the result in
        /// m_bReceivedCrcValid. Nothing changes until all four bytes have arrived.
        /// </summary>
        private void CheckReceivedCRC()
        {
            // As with the identifier, an empty prefix means the CRC is read from the start of the
            // buffer.
            int iIndex = 0;
            if(m_aucCommandCRC.Length > 0)
            {
                iIndex = FindReceivedCommand(m_lstReceivedCrcCmd, m_aucCommandCRC);
            }

            if(0 <= iIndex)
            {
                iIndex += m_aucCommandCRC.Length;
                if (m_lstReceivedCrcCmd.Count >= (iIndex + 4))
                {
                    // Big-endian: bytes 12 34 56 78 after the prefix give 0x12345678. The file
                    // trailer read in loadBinaryFileDialog_FileOk uses the opposite byte order.
                    m_uiReceivedCRC = (UInt32)(m_lstReceivedCrcCmd[iIndex + 3] | ((UInt32)m_lstReceivedCrcCmd[iIndex + 2] << 8) |
                                               ((UInt32)m_lstReceivedCrcCmd[iIndex + 1] << 16) | ((UInt32)m_lstReceivedCrcCmd[iIndex] << 24));
                    txtReceivedCRC.Text = "0x" + m_uiReceivedCRC.ToString("X8");
                    if (m_uiReceivedCRC == m_uiExpectedCRC)
                    {
                        string strMessage = string.Format(Strings.zInfoExpectedReceived, m_uiExpectedCRC, m_uiReceivedCRC);
                        CLogger.logMessageExt(eErrorType.INF, strMessage);

                        this.toolStripStatusLabelDownload.Text = Strings.zInfoCrcMatch;
                        this.toolStripStatusLabelDownload.ForeColor = Color.Green;

                        txtReceivedCRC.BackColor = Color.LightGreen;
                        this.txtReceivedCRC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
                        m_bReceivedCrcValid = true;
                    }
                    else
                    {
                        string strMessage = string.Format(Strings.zErrorCrcNoMatch, m_uiExpectedCRC, m_uiReceivedCRC);

                        CLogger.logMessageExt(eErrorType.ERR, strMessage);

                        this.toolStripStatusLabelDownload.Text = Strings.zErrorCrcMismatch;
                        this.toolStripStatusLabelDownload.ForeColor = Color.Red;

                        txtReceivedCRC.BackColor = Color.Red;
                        this.txtReceivedCRC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
                        m_bReceivedCrcValid = false;
                    }

                    // Clearing the flag stops CRC checking until the next send starts.
                    m_bWaitForReceivedCRC = false;
                    m_lstReceivedCrcCmd.Clear();
                }
            }
        }

        /// <summary>
        /// Sends the next block of the container once the acknowledgement pattern shows up in its
        /// buffer. It is called from ProcessReceivedData on every chunk after a matched identifier.
        /// When more than one block remains, a full m_iSelBlockSize block goes out; otherwise the
        /// rest goes out and the send ends.
        /// </summary>
        private int SendNextDataBlock()
        {
            int iSendSize = 0;
            if ( (null != m_bySafeContainer) &&
                (m_iBytesSendStream < m_bySafeContainer.Length) )
            {
                if( 0 < m_aucBlockAcknowledge.Length )
                {
                    // The pattern cannot fit in fewer bytes than its own length, so the search
                    // waits until then.
                    if(m_lstReceivedDataAckn.Count >= m_aucBlockAcknowledge.Length)
                    {
                        int iIndex = FindReceivedCommand(m_lstReceivedDataAckn, m_aucBlockAcknowledge);
                        if(0 <= iIndex)
                        {
                            // Clearing here means one acknowledgement releases exactly one block;
                            // each later block needs a new one.
                            m_lstReceivedDataAckn.Clear();

                            if (m_iBytesSendStream < m_bySafeContainer.Length)
                            {
                                // Example: block 256, container 1000 bytes, 253 already sent. 747
                                // remain, so 256 go now (offset 509), then 256 more (offset 765),
                                // and the last 235 bytes end the send.
                                if ((m_bySafeContainer.Length - m_iBytesSendStream) > m_iSelBlockSize)
                                {
                                    serialPortDevice.Write(m_bySafeContainer, m_iBytesSendStream, m_iSelBlockSize);
                                    m_iBytesSendStream += m_iSelBlockSize;
                                    iSendSize = m_iSelBlockSize;
                                }
                                else
                                {
                                    serialPortDevice.Write(m_bySafeContainer, m_iBytesSendStream, (m_bySafeContainer.Length - m_iBytesSendStream));
                                    m_iBytesSendStream += (m_bySafeContainer.Length - m_iBytesSendStream);
                                    iSendSize = (m_bySafeContainer.Length - m_iBytesSendStream);

                                    m_tSendWatch.Stop();
                                    CLogger.logMessageExt(eErrorType.INF, string.Format(Strings.zInfoBytesSent, m_iBytesSendStream, m_tSendWatch.Elapsed.TotalMilliseconds) );
                                    this.toolStripStatusLabelDownload.Text = Strings.zInfoSendingFinished;
                                    this.toolStripStatusLabelDownload.ForeColor = Color.Black;
                                    btnSendBytestream.Enabled = false;
                                    cboBlockSize.Enabled = true;
                                }

                                m_iTotalBytesSend += m_iBytesSendStream;
                                // Every block write restarts the CRC timeout, so it counts from
                                // the last block, not from the start of the send.
                                m_ulTickCountSending = m_ulTickCount;
                            }
                        }
                    }
                }
            }

            return iSendSize;
        }

        /// <summary>
        /// Returns the index of the first place abyCommand occurs in lstReceived. It returns -1 if
        /// the pattern is absent, is empty, or is longer than the list. A match cut off by the end
        /// of the list does not count. Example: list 01 AA 55 02 with command AA 55 returns 1.
        /// </summary>
        private int FindReceivedCommand(List<byte> lstReceived, byte[] abyCommand)
        {
            int iIndex = -1;
            if ((0 < abyCommand.Length) &&
               (lstReceived.Count >= abyCommand.Length))
            {
                for (int i = 0; i < lstReceived.Count; i++)
                {
                    int iCommand = 0;
                    if (lstReceived[i] == abyCommand[iCommand])
                    {
                        // Compares forward from i and stops at the first difference or the end of
                        // either sequence. Only a complete run leaves iCommand equal to the
                        // command length.
                        for (int j = i; iCommand < abyCommand.Length && j < lstReceived.Count; j++, iCommand++)
                        {
                            if (lstReceived[j] != abyCommand[iCommand])
                            {
                                break;
                            }
                        }

                        if (iCommand == abyCommand.Length)
                        {
                            iIndex = i;
                            break;
                        }
                    }
                }
            }

            return iIndex;
        }

        /// <summary>
        /// Delegate for the display call queued by ProcessReceivedData.
        /// </summary>
        private delegate void SetTextCallback(byte[] aucBuffer);

        /// <summary>
        /// Appends the chunk as spaced hex plus a trailing space, so chunks join into one stream;
        /// for example "0A 0B " then "0C ".
        /// </summary>
        private void SetReceivedText(byte[] aucBuffer)
        {
            string hexOutput = ByteArray2HexString(aucBuffer);
            if (hexOutput.Length > 0)
            {
                // Once the text passes 10000 characters it is cleared before the next append,
                // which keeps the box bounded. While a container is loaded, the bytes are still
                // kept in m_lstReceivedData.
                if (rtbIncoming.Text.Length > 10000)
                {
                    rtbIncoming.Clear();
                }

                rtbIncoming.Text += hexOutput + " ";
                rtbIncoming.ScrollToCaret();
            }
        }

        // The DataReceived eventhandler
        internal delegate void SerialDataReceivedEventHandlerDelegate(object sender, SerialDataReceivedEventArgs e);

        // The PinChanged eventhandler
        internal delegate void SerialPinChangedEventHandlerDelegate(object sender, SerialPinChangedEventArgs e);

        // Port PinChanged eventhandler
        internal void port_PinChanged(object sender, SerialPinChangedEventArgs e)
        {
            SerialPinChange SerialPinChangeVar = 0;
            bool bState = false;

            // All four indicators are shown and reset to green, then the one for this event turns
            // red, so only the latest change is marked.
            lblCTSStatus.Visible = true;
            lblDSRStatus.Visible = true;
            lblRIStatus.Visible = true;
            lblBreakStatus.Visible = true;

            SerialPinChangeVar = e.EventType;
            lblCTSStatus.BackColor = Color.Green;
            lblDSRStatus.BackColor = Color.Green;
            lblRIStatus.BackColor = Color.Green;
            lblBreakStatus.BackColor = Color.Green;

            switch (SerialPinChangeVar)
            {
                case SerialPinChange.Break:
                    lblBreakStatus.BackColor = Color.Red;
                    break;
                case SerialPinChange.CDChanged:  
                    bState = serialPortDevice.CtsHolding;
                    break;
                case SerialPinChange.CtsChanged:
                    bState = serialPortDevice.CDHolding;
                    lblCTSStatus.BackColor = Color.Red;
                    break;
                case SerialPinChange.DsrChanged:
                    bState = serialPortDevice.DsrHolding;
                    lblDSRStatus.BackColor = Color.Red;
                    break;
                 case SerialPinChange.Ring:
                    lblRIStatus.BackColor = Color.Red;
                    break;
            }
        }

        /// <summary>
        /// Toggles the connection. While no expected identifier is entered it refuses with a status
        /// message instead, since the identifier check would have nothing to compare with.
        /// </summary>
        private void btnPortState_Click(object sender, EventArgs e)
        {
            lock (this)
            {
                if(0 == txtIdentExpected.TextLength)
                {
                    toolStripStatusLabelDownload.Text = Strings.zErrorNoIdentEntered;
                    toolStripStatusLabelDownload.ForeColor = Color.Blue;
                    return;
                }
                ConnectDisconnectPort();
            }
        }

        /// <summary>
        /// Uses btnPortState.Tag, the string "true" or "false", as the connection state. Connecting
        /// applies the combo settings, opens the port, locks the settings and identification
        /// fields, clears the receive buffers and starts the identifier wait; disconnecting closes
        /// the port and unlocks them. The timer also calls this to connect to the wait port in
        /// automatic mode.
        /// </summary>
        private void ConnectDisconnectPort()
        {
             // First check whether port is open, if it is, close it.
            if ((string)btnPortState.Tag == "false")
            {
                m_iBytesSendStream = 0;

                // Errors from setting up and opening the port, such as a port that is busy or
                // missing, are only logged. The button state stays disconnected.
                try
                {
                    this.serialPortDevice.PortName = cboPorts.Text;
                    this.serialPortDevice.BaudRate = Convert.ToInt32(cboBaudRate.Text);
                    this.serialPortDevice.DataBits = (int)Convert.ToInt16(cboDataBits.Text);
                    // The combo texts are parsed as enum names, so the items must stay spelled
                    // like the StopBits, Handshake and Parity members.
                    this.serialPortDevice.StopBits = (StopBits)Enum.Parse(typeof(StopBits), cboStopBits.Text);
                    this.serialPortDevice.Handshake = (System.IO.Ports.Handshake)Enum.Parse(typeof(System.IO.Ports.Handshake), cboHandShaking.Text);
                    this.serialPortDevice.Parity = (System.IO.Ports.Parity)Enum.Parse(typeof(System.IO.Ports.Parity), cboParity.Text);
                    // A threshold of 1 raises DataReceived as soon as any byte arrives, so
                    // identifier and acknowledgement bytes are handled without waiting for a
                    // batch.
                    this.serialPortDevice.ReceivedBytesThreshold = 1;

                    // Open port
                    serialPortDevice.Open();

                    if (serialPortDevice.IsOpen)
                    {
                        // Otherwise bytes left from an earlier session would be searched together
                        // with the new device's replies. The acknowledgement buffer is cleared
                        // when a send starts instead.
                        m_lstReceivedIdentCmd.Clear();
                        m_lstReceivedCrcCmd.Clear();
                        m_lstReceivedData.Clear();

                        this.btnPortState.Tag = "true";
                        this.btnPortState.Text = Strings.zDisconnect;
                        this.cboBlockSize.Enabled = true;
                        this.cboPorts.Enabled = false;
                        this.cboBaudRate.Enabled = false;
                        this.cboDataBits.Enabled = false;
                        this.cboStopBits.Enabled = false;
                        this.cboHandShaking.Enabled = false;
                        this.cboParity.Enabled = false;
                        btnSendBytestream.Enabled = false;
                        // The identification fields are locked because their bytes are parsed
                        // below and held for this connection. The CRC prefix box is locked too; it
                        // is parsed when a send starts.
                        this.txtCommandIdent.Enabled = false;
                        this.txtCommandIdent.BackColor = Color.LightYellow;
                        this.txtIdentExpected.Enabled = false;
                        this.txtIdentExpected.BackColor = Color.LightYellow;
                        this.txtCommandCRC.Enabled = false;
                        this.txtCommandCRC.BackColor = Color.LightYellow;
                        m_bWaitForReceivedCRC = false;
                        // Each connection starts a new identification. Nothing can be sent until
                        // the device's reply matches, unless the registry override below is set.
                        m_bWaitForIdentification = true;
                        m_bReceivedIdentNoValid = false;
                        txtReceivedCRC.Text = "0x0";
                        txtIdentReceived.Text = "";
                        txtIdentReceived.BackColor = Color.Yellow;
                        this.txtIdentReceived.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
                        // With the override set and a file loaded, sending is possible before any
                        // identifier arrives.
                        if ((null != m_bySafeContainer) && (0 != m_iDownloadOverrideDeviceIdent))
                        {
                            this.btnSendBytestream.Enabled = true;
                        }

                        if (this.txtCommandIdent.TextLength > 0)
                        {
                            // Converting to bytes and back normalises the box; "aa55" becomes "AA
                            // 55".
                            m_aucCommandIdent = HexString2ByteArray(txtCommandIdent.Text);
                            txtCommandIdent.Text = ByteArray2HexString(m_aucCommandIdent);
                        }
                        else
                        {
                            m_aucCommandIdent = new byte[0];
                        }

                        // In ASCII mode the expected identifier stays as text, and the byte array
                        // is left empty.
                        if ((this.txtIdentExpected.TextLength > 0) &&
                            (0 == m_iIdentifierIsAscii) )
                        {
                            m_aucIdentExpected = HexString2ByteArray(txtIdentExpected.Text);
                            txtIdentExpected.Text = ByteArray2HexString(m_aucIdentExpected);
                        }
                        else
                        {
                            m_aucIdentExpected = new byte[0];
                        }

                        CLogger.logMessageExt(eErrorType.INF, Strings.zPortConnect + serialPortDevice.PortName);
                        toolStripStatusLabelDownload.Text = Strings.zPortConnect + serialPortDevice.PortName;
                        toolStripStatusLabelDownload.ForeColor = Color.Black;
                    }
                    else
                    {
                        CLogger.logMessageExt(eErrorType.ERR, Strings.zPortConnectFailed + serialPortDevice.PortName);
                        toolStripStatusLabelDownload.Text = Strings.zPortConnectFailed + serialPortDevice.PortName;
                        toolStripStatusLabelDownload.ForeColor = Color.Red;
                    }
                }
                catch (SystemException SysExc)
                {
                    CLogger.logMessageExt(eErrorType.ERR, "Connect exception: " + SysExc.Message);
                }
            }
            else if ((string)btnPortState.Tag == "true")
            {
                // The state is switched before closing is tried, so a failure while closing still
                // leaves the form showing disconnected.
                this.btnPortState.Tag = "false";
                this.btnPortState.Text = Strings.zConnect;
                this.btnSendBytestream.Enabled = false;
                this.txtIdentReceived.BackColor = Color.LightYellow;
                this.txtIdentReceived.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
                try
                {
                    // Close port
                    if (serialPortDevice.IsOpen)
                    {
                        // Pending bytes in both directions are thrown away before the port closes.
                        serialPortDevice.DiscardInBuffer();
                        serialPortDevice.DiscardOutBuffer();
                        serialPortDevice.Close();
                    }

                    this.cboPorts.Enabled = true;
                    this.cboBaudRate.Enabled = true;
                    this.cboDataBits.Enabled = true;
                    this.cboStopBits.Enabled = true;
                    this.cboHandShaking.Enabled = true;
                    this.cboParity.Enabled = true;
                    this.txtCommandIdent.Enabled = true;
                    this.txtCommandIdent.BackColor = Color.White;
                    this.txtIdentExpected.Enabled = true;
                    this.txtIdentExpected.BackColor = Color.White;
                    this.txtCommandCRC.Enabled = true;
                    this.txtCommandCRC.BackColor = Color.White;
                    txtReceivedCRC.BackColor = Color.LightYellow;
                    this.txtReceivedCRC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
                    m_bWaitForIdentification = false;

                    lblCTSStatus.Visible = false;
                    lblDSRStatus.Visible = false;
                    lblRIStatus.Visible = false;
                    lblBreakStatus.Visible = false;

                    CLogger.logMessageExt(eErrorType.INF, Strings.zDisconnectedPort + serialPortDevice.PortName);
                    toolStripStatusLabelDownload.Text = Strings.zDisconnectedPort + serialPortDevice.PortName;
                    toolStripStatusLabelDownload.ForeColor = Color.Black;
                }
                catch (SystemException SysExc)
                {
                    CLogger.logMessageExt(eErrorType.ERR, "Disconnect exception: " + SysExc.Message);
                }
            }
        }

        /// <summary>
        /// A raw hex console. Enter sends the box contents as bytes through HexString2ByteArray,
        /// then empties the box whether or not the port is open. Other keys are limited to hex
        /// digits, space and backspace (code 8).
        /// </summary>
        private void rtbOutgoing_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Check for a HEX digit as this is an HEX keyboard
            if (e.KeyChar == '\r')
            {
                if (serialPortDevice.IsOpen)
                {
                    try
                    {
                        byte[] aucCommand = HexString2ByteArray(rtbOutgoing.Text);
                        if (aucCommand.Length > 0)
                        {
                            serialPortDevice.Write(aucCommand, 0, aucCommand.Length);
                            // A manual write also restarts the CRC timeout count.
                            m_ulTickCountSending = m_ulTickCount;
                        }
                    }
                    catch (SystemException SysExc)
                    {
                        CLogger.logMessageExt(eErrorType.ERR, "COM port write exception: " + SysExc.Message);
                    }
                }
                else
                {
                    toolStripStatusLabelDownload.Text = Strings.zErrorNotConnected;
                    toolStripStatusLabelDownload.ForeColor = Color.Black;
                }

                rtbOutgoing.Text = "";
            }
            else if (!((e.KeyChar == 8) || (e.KeyChar == 32) || (e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar >= 'A' && e.KeyChar <= 'F') || (e.KeyChar >= 'a' && e.KeyChar <= 'f')))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Blocks every character except hex digits, space and backspace by marking the key
        /// handled; the hex command boxes share this filter. Text pasted through txt_PreviewKeyDown
        /// does not pass through it.
        /// </summary>
        private void txtCaptureHex_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Check for a HEX digit as this is an HEX keyboard
            if (!((e.KeyChar == 8) || (e.KeyChar == 32) || (e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar >= 'A' && e.KeyChar <= 'F') || (e.KeyChar >= 'a' && e.KeyChar <= 'f')))
            {
                e.Handled = true;
            }
        }

        private void btnSendBytestream_Click(object sender, EventArgs e)
        {
            lock (this)
            {
                this.SendBytestream();
            }
        }

        /// <summary>
        /// Starts a download. It resets the send offset, buffers and CRC state, starts the CRC
        /// wait, parses the acknowledgement and CRC prefixes from their boxes, then writes the lead
        /// command and the first block of the container. The lead command counts against the first
        /// block, so the command plus the first data together make one block. Returns true when
        /// container bytes were written.
        /// </summary>
        private bool SendBytestream()
        {
            bool bRetVal = false;
            if (serialPortDevice.IsOpen)
            {
                try
                {
                    int iNumBytesWritten = 0;
                    m_tSendWatch = Stopwatch.StartNew();
                    this.btnSendBytestream.Enabled = false;
                    this.cboBlockSize.Enabled = false;
                    m_iBytesSendStream = 0;

                    m_lstReceivedDataAckn.Clear();
                    m_lstReceivedIdentCmd.Clear();
                    m_lstReceivedCrcCmd.Clear();
                    // Reset before parsing, so an empty box does not keep the acknowledgement from
                    // an earlier send.
                    m_aucBlockAcknowledge = new byte[0];
                    m_aucCommandCRC = new byte[0];
                    m_uiReceivedCRC = 0;
                    m_bReceivedCrcValid = false;
                    // Set even when no container gets sent. The timer then reports a CRC timeout
                    // after m_uiReceiveTimeout ticks unless a reply is decoded.
                    m_bWaitForReceivedCRC = true;
                    txtReceivedCRC.Text = "0x0";
                    txtReceivedCRC.BackColor = Color.LightYellow;
                    this.txtReceivedCRC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
                    m_ulTickCountSending = m_ulTickCount;

                    if (txtBlockAcknowledge.TextLength > 0)
                    {
                        m_aucBlockAcknowledge = HexString2ByteArray(txtBlockAcknowledge.Text);
                        txtBlockAcknowledge.Text = ByteArray2HexString(m_aucBlockAcknowledge);
                    }

                    // Lead off with command
                    if (txtCommand.TextLength > 0)
                    {
                        byte[] aucCommand = HexString2ByteArray(txtCommand.Text);
                        if (aucCommand.Length > 0)
                        {
                            serialPortDevice.Write(aucCommand, 0, aucCommand.Length);
                            iNumBytesWritten += aucCommand.Length;
                            m_ulTickCountSending = m_ulTickCount;
                        }

                        // The box is rewritten in normalised form; "1b 02" becomes "1B 02".
                        txtCommand.Text = ByteArray2HexString(aucCommand);
                    }

                    if (txtCommandCRC.TextLength > 0)
                    {
                        m_aucCommandCRC = HexString2ByteArray(txtCommandCRC.Text);
                        txtCommandCRC.Text = ByteArray2HexString(m_aucCommandCRC);
                    }

                    if (null != m_bySafeContainer)
                    {
                        if (m_bySafeContainer.Length > 0)
                        {
                            // Items are boxed ints, so the cast gives the chosen size, such as
                            // 256.
                            m_iSelBlockSize = (int)cboBlockSize.SelectedItem;

                            toolStripStatusLabelDownload.Text = string.Format(Strings.zInfoBytesSending, m_bySafeContainer.Length, cboPorts.Text);
                            toolStripStatusLabelDownload.ForeColor = Color.Black;

                            // Example: block size 256 and a 3-byte lead command send 253 container
                            // bytes first. A container of 253 bytes or fewer goes out whole and
                            // the send ends here.
                            if (m_bySafeContainer.Length > (m_iSelBlockSize - iNumBytesWritten))
                            {
                                serialPortDevice.Write(m_bySafeContainer, 0, (m_iSelBlockSize - iNumBytesWritten));
                                m_iBytesSendStream += (m_iSelBlockSize - iNumBytesWritten);
                                // Without an acknowledgement pattern SendNextDataBlock never sends
                                // more. The sent and total byte counts are logged as an error.
                                if (0 == m_aucBlockAcknowledge.Length)
                                {
                                    CLogger.logMessageExt(eErrorType.ERR, string.Format(Strings.zErrorNoAckn, m_iBytesSendStream, m_bySafeContainer.Length));
                                }
                            }
                            else
                            {
                                // The whole container fits in the first block, so the send ends
                                // without any acknowledgement.
                                serialPortDevice.Write(m_bySafeContainer, 0, m_bySafeContainer.Length);
                                m_iBytesSendStream += m_bySafeContainer.Length;

                                m_tSendWatch.Stop();
                                CLogger.logMessageExt(eErrorType.INF, string.Format(Strings.zInfoBytesSent, m_iBytesSendStream, m_tSendWatch.Elapsed.TotalMilliseconds));
                                this.toolStripStatusLabelDownload.Text = Strings.zInfoSendingFinished; 
                                this.toolStripStatusLabelDownload.ForeColor = Color.Black;
                                this.cboBlockSize.Enabled = true;
                            }

                            m_iTotalBytesSend += m_iBytesSendStream;
                            m_ulTickCountSending = m_ulTickCount;
                            bRetVal = true;
                        }
                        else
                        {
                            toolStripStatusLabelDownload.Text = Strings.zFileEmpty;
                            toolStripStatusLabelDownload.ForeColor = Color.Red;
                        }
                    }
                    else
                    {
                        this.toolStripStatusLabelDownload.Text = Strings.zErrorNoFileSent;
                        this.toolStripStatusLabelDownload.ForeColor = Color.Red;
                    }
                }
                catch (SystemException SysExc)
                {
                    CLogger.logMessageExt(eErrorType.ERR, "COM port write exception: " + SysExc.Message);
                    bRetVal = false;
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// Turns hex text into bytes. Whitespace is removed, letters are upper-cased, an odd length
        /// gets a trailing 0, and each pair is looked up in a 256-entry table built on every call.
        /// Pairs that are not hex are skipped without error. Examples: "aa 5" gives AA 50, "ZZ12"
        /// gives 12, and an empty or blank string gives an empty array.
        /// </summary>
        public static byte[] HexString2ByteArray(string strHex)
        {
            string strUpper = new string((from c in strHex
                                          where !char.IsWhiteSpace(c)
                                          select c).ToArray());

            strUpper = strUpper.ToUpper();
            if ((strUpper.Length % 2) != 0)
            {
                strUpper += '0';
            }

            var dictionary = new Dictionary<string, byte>();
            for (int i = 0; i <= 255; i++) dictionary.Add(i.ToString("X2"), (byte)i);
            byte byValue;

            string s;
            List<byte> lstCmd = new List<byte>();
            for (int i = 0; i < strUpper.Length; i += 2)
            {
                s = strUpper.Substring(i, 2);
                if (dictionary.TryGetValue(s.ToUpper(), out byValue))
                {
                    lstCmd.Add(byValue);
                }
            }

            return lstCmd.ToArray();
        }

        /// <summary>
        /// Writes each byte as two upper-case hex digits, separated by single spaces with none at
        /// the end; {0x0A, 0xFF} gives "0A FF" and an empty array gives an empty string. It serves
        /// both for display and to normalise the hex text boxes.
        /// </summary>
        public static string ByteArray2HexString(byte[] aucBuffer)
        {
            var outputDictionary = new Dictionary<byte, string>();
            for (int i = 0; i <= 255; i++) outputDictionary.Add((byte)i, i.ToString("X2"));

            string hexOutput = "";
            for (int i = 0; i < aucBuffer.Length; i++)
            {
                hexOutput += outputDictionary[aucBuffer[i]];
                if ((i + 1) < aucBuffer.Length)
                {
                    hexOutput += " ";
                }
            }

            return hexOutput;
        }

        /// <summary>
        /// Stops the timer, closes the port and writes the settings back to the ini file under the
        /// keys the constructor and GetSerialPortList read. If anything was sent, a CRC mismatch is
        /// shown in a message box and an identifier mismatch is logged. Any SystemException is
        /// logged and does not cancel closing.
        /// </summary>
        private void FormDownload_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Stopped first so no tick runs during closing, such as one that would reconnect
                // in automatic mode while the message box below is open.
                this.timerDownloadDlg.Stop();
                if (serialPortDevice.IsOpen)
                {
                    serialPortDevice.DiscardInBuffer();
                    serialPortDevice.DiscardOutBuffer();
                    serialPortDevice.Close();
                }

                CLogger.logMessageExt(eErrorType.INF, Strings.zDisconnectedPort + serialPortDevice.PortName);

                // Each combo is saved only if an item is selected, so an empty list keeps the
                // earlier ini value.
                if (null != cboPorts.SelectedItem)
                    this.m_IniFile.WriteValue("DOWNLOAD", "ComPort", (string)cboPorts.SelectedItem);
                if (null != cboBaudRate.SelectedItem)
                    this.m_IniFile.WriteValue("DOWNLOAD", "BaudRate", (int)cboBaudRate.SelectedItem);
                if (null != cboDataBits.SelectedItem)
                    this.m_IniFile.WriteValue("DOWNLOAD", "DataBits", (int)cboDataBits.SelectedItem);
                if (null != cboStopBits.SelectedItem)
                    this.m_IniFile.WriteValue("DOWNLOAD", "StopBits", (string)cboStopBits.SelectedItem);
                if (null != cboParity.SelectedItem)
                    this.m_IniFile.WriteValue("DOWNLOAD", "Parity", (string)cboParity.SelectedItem);
                if (null != cboHandShaking.SelectedItem)
                    this.m_IniFile.WriteValue("DOWNLOAD", "HandShaking", (string)cboHandShaking.SelectedItem);
                if (null != cboBlockSize.SelectedItem)
                    this.m_IniFile.WriteValue("DOWNLOAD", "BlockSize", (int)cboBlockSize.SelectedItem);
                if (null != cboWaitPorts.SelectedItem)
                    this.m_IniFile.WriteValue("DOWNLOAD", "WaitPort", (string)cboWaitPorts.SelectedItem);

                this.m_IniFile.WriteValue("DOWNLOAD", "LeadCommand", txtCommand.Text);
                this.m_IniFile.WriteValue("DOWNLOAD", "BlockAcknowledge", txtBlockAcknowledge.Text);
                this.m_IniFile.WriteValue("DOWNLOAD", "ReceiveCommandCRC", txtCommandCRC.Text);
                this.m_IniFile.WriteValue("DOWNLOAD", "IdentNumberCommand", txtCommandIdent.Text);
                this.m_IniFile.WriteValue("DOWNLOAD", "IdentNumberExpected", txtIdentExpected.Text);
                this.m_IniFile.WriteValue("DOWNLOAD", "IdentifierIsAscii", m_iIdentifierIsAscii);

                if (m_iTotalBytesSend > 0)
                {
                    string strMessage;
                    // m_uiReceivedCRC is reset to 0 at each send. A reply that never arrived
                    // therefore counts as a mismatch here only when the expected CRC is nonzero.
                    if (!m_bReceivedCrcValid && m_uiReceivedCRC != m_uiExpectedCRC)
                    {
                        strMessage = string.Format(Strings.zErrorCrcNoMatch, m_uiExpectedCRC, m_uiReceivedCRC);
                        System.Windows.Forms.MessageBox.Show(this, strMessage, Strings.zFileDownload, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        CLogger.logMessageExt(eErrorType.ERR, strMessage);
                    }

                    if (!m_bReceivedIdentNoValid && txtIdentReceived.Text != txtIdentExpected.Text)
                    {
                        strMessage = string.Format(Strings.zNoMatchError, txtIdentExpected.Text, txtIdentReceived.Text);
                        CLogger.logMessageExt(eErrorType.ERR, strMessage);
                    }
                }
            }
            catch (SystemException SysExc)
            {
                CLogger.logMessageExt(eErrorType.ERR, "Disconnect exception: " + SysExc.Message);
            }
        }

        private void toolStripClearReceived_Click(object sender, EventArgs e)
        {
            rtbIncoming.Clear();
        }

        private void toolStripCopyReceived_Click(object sender, EventArgs e)
        {
            // Copies only when some text is selected.
            if (0 < rtbIncoming.SelectedRtf.Length)
                rtbIncoming.Copy();
        }

        /// <summary>
        /// Offers to save m_lstReceivedData, the raw bytes received while a container was loaded.
        /// The write happens in saveBinaryFileDialog_FileOk.
        /// </summary>
        private void btnSaveReceivedFile_Click(object sender, EventArgs e)
        {
            if (m_lstReceivedData.Count > 0)
            {
                saveBinaryFileDialog.InitialDirectory = m_strOutputPath;
                saveBinaryFileDialog.Title = Strings.zSaveReceived;
                saveBinaryFileDialog.FileName = "RECEIVED." + m_strBinaryFileExt;
                // The configured extension is passed for both placeholders of the filter text.
                saveBinaryFileDialog.Filter = string.Format(Strings.BinaryFilesX0X1, m_strBinaryFileExt, m_strBinaryFileExt);
                saveBinaryFileDialog.ShowDialog();
            }
            else
            {
                this.toolStripStatusLabelDownload.Text = Strings.zNothingReceived;
                this.toolStripStatusLabelDownload.ForeColor = Color.Black;
            }
        }

        private void saveBinaryFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            // A full path of four characters or fewer is not written.
            if (saveBinaryFileDialog.FileName.Length > 4)
            {
                try
                {
                    // The list is copied to an array and written as it is, replacing any existing
                    // file.
                    File.WriteAllBytes(saveBinaryFileDialog.FileName, m_lstReceivedData.ToArray());
                    CLogger.logMessageExt(eErrorType.INF, string.Format(Strings.zReceivedWrittenTo, saveBinaryFileDialog.FileName));
                }
                catch (Exception ex)
                {
                    CLogger.logMessageExt(eErrorType.ERR, "Exception: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Prepares and shows the open dialog. The loading itself happens in
        /// loadBinaryFileDialog_FileOk, which the dialog raises before ShowDialog returns, so
        /// m_bySafeContainer is already set or null when tested below.
        /// </summary>
        private void btnLoadSafeContainer_Click(object sender, EventArgs e)
        {
            string strFullPath;
            string strOutputPath;
            // A path starting with '.' is resolved against the current directory. A ".\" prefix
            // is replaced by it, any other such path such as "..\out" follows it.
            if (m_strOutputPath[0] == '.')
            {
                strFullPath = Directory.GetCurrentDirectory();
                strOutputPath = m_strOutputPath;
                strFullPath += "\\";
                strOutputPath = strFullPath + (strOutputPath.StartsWith(".\\") ? strOutputPath.Substring(2) : strOutputPath);
                loadBinaryFileDialog.InitialDirectory = strOutputPath;
            }
            else
            {
                loadBinaryFileDialog.InitialDirectory = m_strOutputPath;
            }
            loadBinaryFileDialog.Multiselect = false;
            loadBinaryFileDialog.Title = Strings.zInfoLoadFile;
            loadBinaryFileDialog.FileName = "";

            loadBinaryFileDialog.Filter = string.Format(Strings.BinaryFilesX0X1, m_strBinaryFileExt, m_strBinaryFileExt);
            int iNameIndex;
            // A nonzero BinaryFileNameBM in the ini file fills in a fixed file name in advance.
            iNameIndex = m_IniFile.GetInt32("DOWNLOAD", "BinaryFileNameBM", 0);
            if (0 != iNameIndex)
            {
                loadBinaryFileDialog.FileName = "GMM330S1.CFG";
            }
            DialogResult dlgRes = loadBinaryFileDialog.ShowDialog();
            if ((dlgRes == System.Windows.Forms.DialogResult.OK) && (null != m_bySafeContainer))
            {
                this.UpdateSafeContainerInfo();
                this.toolStripStatusLabelDownload.Text = Strings.zFileLoaded + m_strBinaryFileName;
                this.toolStripStatusLabelDownload.ForeColor = Color.Black;
                // Loading a file while connected enables sending only with the registry override;
                // otherwise sending waits for the identifier match.
                if( (true == serialPortDevice.IsOpen) &&
                    (0 != m_iDownloadOverrideDeviceIdent) )
                {
                    btnSendBytestream.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Writes the file name, length and, if SCTL can read the container header, its data set
        /// number, parameter count, user name, file CRC, serial number and UUID into the read-only
        /// info box. The length shown includes the four CRC bytes. A failed header read is reported
        /// in the box and the status bar.
        /// </summary>
        private void UpdateSafeContainerInfo()
        {
            richTextBoxBinary.Clear();
            richTextBoxBinary.AppendText(Strings.zFileName);
            richTextBoxBinary.AppendText(m_strBinaryFileName);
            if ((null != m_bySafeContainer) && (null != m_SctlDll))
            {
                int iSetNo = 0;
                int iNoOfParams = 0;
                string strDevice = "";
                string strUsername = "";
                string strSerialNo = "";
                string strUUID = "";

                richTextBoxBinary.AppendText("\n");
                richTextBoxBinary.AppendText(Strings.zFileLength);
                richTextBoxBinary.AppendText(m_bySafeContainer.Length.ToString());

                E_SCTL_RET eRetVal = m_SctlDll.SCTL_GetSafeContainerInfo(m_bySafeContainer, ref iSetNo, ref iNoOfParams, ref strUsername, ref strDevice, ref strSerialNo, ref strUUID);
                if (E_SCTL_RET.OK == eRetVal)
                {
                    richTextBoxBinary.AppendText("\n");
                    richTextBoxBinary.AppendText(Strings.zFileDataSetNo);
                    richTextBoxBinary.AppendText(iSetNo.ToString());
                    richTextBoxBinary.AppendText("\n");
                    richTextBoxBinary.AppendText(Strings.zNoOfParameters);
                    richTextBoxBinary.AppendText(iNoOfParams.ToString());
                    richTextBoxBinary.AppendText("\n");
                    richTextBoxBinary.AppendText(Strings.zUserName);
                    richTextBoxBinary.AppendText(strUsername);
                    richTextBoxBinary.AppendText("\n");
                    richTextBoxBinary.AppendText(Strings.zParamFileCRC);
                    richTextBoxBinary.AppendText(m_uiContainerCRC.ToString("X8"));
                    richTextBoxBinary.AppendText("\n");
                    richTextBoxBinary.AppendText(Strings.zFileSerialNo);
                    richTextBoxBinary.AppendText(strSerialNo);
                    richTextBoxBinary.AppendText("\nUUID: " + strUUID);
                }
                else
                {
                    richTextBoxBinary.AppendText("\n\n >>> ");
                    richTextBoxBinary.AppendText(Strings.zNoHeaderAvailable);
                    richTextBoxBinary.AppendText(" <<<");
                    this.toolStripStatusLabelDownload.Text = Strings.zNoHeaderAvailable;
                    this.toolStripStatusLabelDownload.ForeColor = Color.Blue;
                }
            }
        }

        /// <summary>
        /// Reads the chosen file through SCTL and splits off its last four bytes as the file CRC.
        /// It then asks SCTL, using the project CRC, for the CRC the device should report for the
        /// rest. Finally it attaches the four bytes again so the container is sent whole.
        /// </summary>
        private void loadBinaryFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            // Cleared first, so any rejection below leaves no container loaded.
            m_bySafeContainer = null;
            // The bare file name must be longer than 4 characters: "a.bin" passes, "x.cf" does
            // not.
            if ((loadBinaryFileDialog.SafeFileName.Length > 4) &&
                (null != m_SctlDll))
            {
                if (File.Exists(loadBinaryFileDialog.FileName))
                {
                    m_strBinaryFileName = loadBinaryFileDialog.SafeFileName;
                    E_SCTL_RET eRetVal;
                    string strFilePath;
                    strFilePath = Path.GetDirectoryName(loadBinaryFileDialog.FileName);
                    // SCTL_ReadSafeContainer gets only the file name, so SCTL's output path is
                    // switched to the file's folder when it differs, ignoring case. Later dialogs
                    // then also start in that folder.
                    if (strFilePath.ToLower() != m_strOutputPath.ToLower())
                    {
                        m_SctlDll.SCTL_SetOutputPath(strFilePath);
                        m_strOutputPath = strFilePath;
                    }

                    eRetVal = m_SctlDll.SCTL_ReadSafeContainer(m_strBinaryFileName, ref m_bySafeContainer);
                    // More than 4 bytes are needed so that something remains once the CRC trailer
                    // is removed.
                    if ((eRetVal == E_SCTL_RET.OK) && (m_bySafeContainer.Length > 4))
                    {
                        CLogger.logMessageExt(eErrorType.INF, string.Format(Strings.zInfoReadingDone, m_strBinaryFileName, m_bySafeContainer.Length));

                        int iContainerEnd = m_bySafeContainer.Length - 4;
                        // Little-endian: trailing bytes 78 56 34 12 give 0x12345678.
                        int iFileCRC = m_bySafeContainer[iContainerEnd] |
                            (m_bySafeContainer[iContainerEnd + 1] << 8) |
                            (m_bySafeContainer[iContainerEnd + 2] << 16) |
                            (m_bySafeContainer[iContainerEnd + 3] << 24);
                        m_uiContainerCRC = (UInt32)(iFileCRC);

                        Object oExpectedCRC = 0U;

                        // The checksum is computed over the container without its trailer.
                        Array.Resize(ref m_bySafeContainer, m_bySafeContainer.Length - 4);
                        eRetVal = m_SctlDll.SCTL_PostCalculateChecksum(m_bySafeContainer, m_uiProjectCRC, out oExpectedCRC);
                        if (eRetVal != E_SCTL_RET.OK)
                        {
                            string strMessage = string.Format(Strings.PostChecksumCalculationFailed, eRetVal);
                            System.Windows.Forms.MessageBox.Show(this, strMessage, Strings.FileDownload, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            CLogger.logMessageExt(eErrorType.ERR, strMessage);

                            // After a failed calculation the expected CRC shows as 0 and no
                            // container stays loaded.
                            m_uiExpectedCRC = 0;
                            txtExpectedCRC.Text = "0x" + m_uiExpectedCRC.ToString("X8");
                            m_bySafeContainer = null;
                        }
                        else
                        {
                            m_uiExpectedCRC = (System.UInt32)oExpectedCRC;
                            txtExpectedCRC.Text = "0x" + m_uiExpectedCRC.ToString("X8");

                            // BitConverter uses the machine's byte order; on a little-endian
                            // machine it writes back the same four bytes that were read.
                            Array.Resize(ref m_bySafeContainer, m_bySafeContainer.Length + 4);
                            byte[] acucFileCrcContainer = BitConverter.GetBytes(m_uiContainerCRC);
                            iContainerEnd = m_bySafeContainer.Length - 4;
                            m_bySafeContainer[iContainerEnd] = acucFileCrcContainer[0];
                            m_bySafeContainer[iContainerEnd + 1] = acucFileCrcContainer[1];
                            m_bySafeContainer[iContainerEnd + 2] = acucFileCrcContainer[2];
                            m_bySafeContainer[iContainerEnd + 3] = acucFileCrcContainer[3];

                            string strMessage = Strings.zFileCrc + m_uiContainerCRC.ToString("X8");
                            CLogger.logMessageExt(eErrorType.INF, strMessage);
                            this.toolStripStatusLabelDownload.Text = strMessage;
                            this.toolStripStatusLabelDownload.ForeColor = Color.Black;
                        }
                    }
                    else
                    {
                        CLogger.logMessageExt(eErrorType.ERR, string.Format(Strings.ReadingBinaryFileX0Failed, m_strBinaryFileName));
                        m_strBinaryFileName = "";
                        m_bySafeContainer = null;
                    }
                }
                else
                {
                    this.toolStripStatusLabelDownload.Text = string.Format(Strings.FileNotFound, loadBinaryFileDialog.SafeFileName);
                    CLogger.logMessageExt(eErrorType.ERR, this.toolStripStatusLabelDownload.Text);
                    this.toolStripStatusLabelDownload.ForeColor = Color.Red;
                    m_bySafeContainer = null;
                }
            }
        }

        /// <summary>
        /// Drives everything that depends on time. It counts ticks, connects to the wait port in
        /// automatic mode, ends an overdue CRC wait, and every 20 ticks rescans ports while none
        /// are listed.
        /// </summary>
        private void timerDownloadDlg_Tick(object sender, EventArgs e)
        {
            // Counted on every tick, outside the lock, so all tick stamps share this one clock.
            m_ulTickCount++;

            lock (this)
            {
                if (this.cbAutomaticSend.Checked)
                {
                    if ((null != m_bySafeContainer) &&
                        (false == serialPortDevice.IsOpen))
                    {
                        // True only when the wait port is present, and it is then left selected in
                        // cboPorts, so ConnectDisconnectPort opens that port. This repeats each
                        // tick until the device appears. Connecting starts the identifier wait,
                        // and ProcessReceivedData then starts the send.
                        if (UpdateSerialPortList(false, cboWaitPorts.Text) )
                        {
                            if (false == serialPortDevice.IsOpen)
                            {
                                ConnectDisconnectPort();
                            }
                        }
                    }
                }

                if (m_bWaitForReceivedCRC)
                {
                    // Example: timeout 50 and last write at tick 200. If no CRC reply has been
                    // decoded, the wait ends at tick 251.
                    if((m_ulTickCount - m_ulTickCountSending) > m_uiReceiveTimeout)
                    {
                        m_bWaitForReceivedCRC = false;
                        this.txtReceivedCRC.BackColor = Color.Red;
                        this.txtReceivedCRC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
                        this.toolStripStatusLabelDownload.Text = Strings.zCRCTimeout;
                        this.toolStripStatusLabelDownload.ForeColor = Color.Red;

                        // After a timeout, a new send is offered only while the identifier is
                        // still valid.
                        if (m_bReceivedIdentNoValid)
                        {
                            if ((null != m_bySafeContainer) &&
                                (serialPortDevice.IsOpen) )
                            {
                                btnSendBytestream.Enabled = true;
                            }
                        }
                    }
                }

                // Runs only while the list is empty. "invalid_port" matches nothing, and
                // bInitialize false leaves the status bar unchanged.
                if ((m_ulTickCount % 20) == 0)
                {
                    if (cboPorts.Items.Count == 0)
                    {
                        UpdateSerialPortList(false, "invalid_port");
                    }
                }
            }
        }

        private void txtCaptureDigits_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Checking the box arms automatic send, refused unless a container is loaded, the port is
        /// closed, a wait port is chosen and an expected identifier is entered. A refusal sets
        /// Checked back to false, which raises this handler again and runs the unchecking branch.
        /// Once armed, the manual controls and identification fields are locked and the identifier
        /// bytes are parsed, since the timer may connect at any moment.
        /// </summary>
        private void cbAutomaticSend_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cbSend = (CheckBox)sender;
            if (true == cbSend.Checked)
            {
                if (null == m_bySafeContainer)
                {
                    cbSend.Checked = false;
                    this.toolStripStatusLabelDownload.Text = Strings.zNoFileLoaded;
                    this.toolStripStatusLabelDownload.ForeColor = Color.Blue;
                }
                else if (true == serialPortDevice.IsOpen)
                {
                    cbSend.Checked = false;
                    this.toolStripStatusLabelDownload.Text = Strings.zAlreadyConnected;
                    this.toolStripStatusLabelDownload.ForeColor = Color.Blue;
                }
                else if (cboWaitPorts.Text.Length < 4)
                {
                    cbSend.Checked = false;
                    this.toolStripStatusLabelDownload.Text = Strings.zNoValidPort;
                    this.toolStripStatusLabelDownload.ForeColor = Color.Blue;
                }
                else if (0 == txtIdentExpected.TextLength)
                {
                    cbSend.Checked = false;
                    toolStripStatusLabelDownload.Text = Strings.zNoIdentEntered;
                    toolStripStatusLabelDownload.ForeColor = Color.Blue;
                }
                else
                {
                    this.btnPortState.Enabled = false;
                    this.btnSendBytestream.Enabled = false;
                    this.btnLoadSafeContainer.Enabled = false;
                    this.cboWaitPorts.Enabled = false;
                    this.cboWaitPorts.BackColor = Color.LightYellow;
                    if (this.txtCommandIdent.TextLength > 0)
                    {
                        m_aucCommandIdent = HexString2ByteArray(txtCommandIdent.Text);
                        txtCommandIdent.Text = ByteArray2HexString(m_aucCommandIdent);
                    }
                    else
                    {
                        m_aucCommandIdent = new byte[0];
                    }

                    if ((this.txtIdentExpected.TextLength > 0) &&
                        (0 == m_iIdentifierIsAscii))
                    {
                        m_aucIdentExpected = HexString2ByteArray(txtIdentExpected.Text);
                        txtIdentExpected.Text = ByteArray2HexString(m_aucIdentExpected);
                    }
                    else
                    {
                        m_aucIdentExpected = new byte[0];
                    }

                    this.txtCommandIdent.Enabled = false;
                    this.txtCommandIdent.BackColor = Color.LightYellow;
                    this.txtCommandCRC.Enabled = false;
                    this.txtCommandCRC.BackColor = Color.LightYellow;
                    this.toolStripStatusLabelDownload.Text = Strings.zWaitingForConnection;
                    this.toolStripStatusLabelDownload.ForeColor = Color.Black;
                }
            }
            else
            {
                // Unchecking restores the controls. ProcessReceivedData also unchecks the box
                // after an automatic send, which ends up here.
                this.btnPortState.Enabled = true;
                this.btnLoadSafeContainer.Enabled = true;
                this.cboWaitPorts.Enabled = true;
                this.cboWaitPorts.BackColor = Color.White;
                this.txtCommandIdent.Enabled = true;
                this.txtCommandIdent.BackColor = Color.White;
                this.txtCommandCRC.Enabled = true;
                this.txtCommandCRC.BackColor = Color.White;

                if (m_bReceivedIdentNoValid)
                {
                    if ((null != m_bySafeContainer) &&
                        (serialPortDevice.IsOpen))
                    {
                        btnSendBytestream.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Yellow marks an empty expected identifier, which blocks both connecting and automatic
        /// send.
        /// </summary>
        private void txtIdentExpected_TextChanged(object sender, EventArgs e)
        {
            if (0 < txtIdentExpected.TextLength)
            {
                txtIdentExpected.BackColor = Color.White;
            }
            else
            {
                txtIdentExpected.BackColor = Color.Yellow;
            }
        }

        /// <summary>
        /// Both radio buttons raise CheckedChanged on every switch; testing m_iIdentifierIsAscii
        /// makes the text conversion run at most once per switch. Here hex text becomes characters
        /// through the system default encoding, so "41 42" becomes "AB".
        /// </summary>
        private void rbAsciiIdent_CheckedChanged(object sender, EventArgs e)
        {
            if( (0 < this.txtIdentExpected.TextLength) &&
                (0 == m_iIdentifierIsAscii) )
            {
                byte[] aucIdent = HexString2ByteArray(txtIdentExpected.Text);
                this.txtIdentExpected.Text = System.Text.Encoding.Default.GetString(aucIdent);
                m_iIdentifierIsAscii = 1;
            }
            // With nothing to convert the chosen mode still holds.
            if (rbAsciiIdent.Checked)
            {
                m_iIdentifierIsAscii = 1;
            }
        }

        /// <summary>
        /// Turns ASCII text into spaced hex through the default encoding, so "AB" becomes "41 42",
        /// and parses the result into m_aucIdentExpected.
        /// </summary>
        private void rbHexIdent_CheckedChanged(object sender, EventArgs e)
        {
            if ((0 < this.txtIdentExpected.TextLength) &&
                (0 != m_iIdentifierIsAscii) )
            {
                byte[] aucIdent = System.Text.Encoding.Default.GetBytes(txtIdentExpected.Text);
                this.txtIdentExpected.Text = ByteArray2HexString(aucIdent);
                m_aucIdentExpected = HexString2ByteArray(txtIdentExpected.Text);
                m_iIdentifierIsAscii = 0;
            }
            // With nothing to convert the chosen mode still holds.
            if (rbHexIdent.Checked)
            {
                m_iIdentifierIsAscii = 0;
            }
        }

        /// <summary>
        /// The hex key filter applies only in hex mode; in ASCII mode any character may be typed.
        /// </summary>
        private void txtIdentExpected_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (0 == m_iIdentifierIsAscii)
            {
                txtCaptureHex_KeyPress(sender, e);
            }
        }

        /// <summary>
        /// Handles Ctrl+C, Ctrl+V and Ctrl+X through the clipboard for the boxes it is attached to.
        /// Pasted text is inserted as it is, without the hex key filter.
        /// </summary>
        private void txt_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            string sMyString;

            if (e.Control)
            {
                TextBox tbTextBox = (TextBox)sender;
                switch (e.KeyCode)
                {
                    case Keys.C:     // Copy
                        sMyString = tbTextBox.SelectedText;
                        // Copy and cut skip an empty selection, so the clipboard keeps what it
                        // held.
                        if (sMyString != String.Empty)
                        {
                            Clipboard.SetText(sMyString);
                        }
                        break;

                    case Keys.V:     // Paste
                        tbTextBox.SelectedText = Clipboard.GetText();
                        break;

                    case Keys.X:     // Cut
                        sMyString = tbTextBox.SelectedText;
                        if (sMyString != String.Empty)
                        {
                            Clipboard.SetText(sMyString);
                            tbTextBox.SelectedText = string.Empty;
                        }
                        break;
                } // end switch
            }
        }
    }
}
