/*
 * A Windows Forms dialog that asks the host for one device's stored file, shows its bytes as hex
 * text and its parsed container header, and can write the bytes to disk. A read goes from
 * btnReadFile_Click through the host's ReadFile into m_abyReceivedFile, then to SetReceivedText
 * for the hex box and UpdateSafeContainerInfo for the header box. Saving is split in two: the save
 * button or the context menu item prepares the dialog with GetOutputPath and the configured
 * extension, and the FileOk handler writes the buffer. All handlers share m_abyReceivedFile, which
 * only a new read replaces.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Diagnostics;
using System.IO;
using System.IO.Ports;

using ExchangeContract;
using SCTLParamView.Properties;
using Utilities;
using SCTL;

namespace SCTLParamView
{
    /// <summary>
    /// Dialog that reads the stored parameter file of device 1 to 3 through the host, shows it as
    /// hex and lists its header fields. The last file read stays in m_abyReceivedFile until the
    /// next read, and the save dialog writes it from there.
    /// </summary>
    public class FormUploadPlugIn : System.Windows.Forms.Form
    {
        /// <summary>
        /// Used only to parse the container header; when null, the header box stays empty after a
        /// read, without even the length line.
        /// </summary>
        private iSCTL m_SctlDll = null;
        /// <summary>
        /// Supplies the axis number and serial shown at start, and performs the file read itself.
        /// </summary>
        private IHost m_Host = null;

        /// <summary>
        /// Filled through ReadFile's out parameter, so it holds whatever the host assigned; the
        /// save handlers check only that it is non-null.
        /// </summary>
        private byte[] m_abyReceivedFile = null;
        /// <summary>
        /// Replaced by a newly started watch at each read; FormClosing stops whichever one is
        /// current.
        /// </summary>
        private System.Diagnostics.Stopwatch m_tStopWatch = null;

        /// <summary>
        /// Base for the save dialog's start folder, resolved by GetOutputPath; a leading '.' marks
        /// it as relative to the current directory.
        /// </summary>
        string m_strOutputPath = null;
        string m_strProjectSerialNo = null;
        IniFile m_IniFile = null;
        /// <summary>
        /// Kept only until the constructor replaces it with the ini value under
        /// COMMON/BinaryFileExt, whose own fallback is also "bin". It feeds the suggested name
        /// RECEIVED.&lt;ext&gt; and the dialog filter.
        /// </summary>
        string m_strBinaryFileExt = "bin";

        private System.Windows.Forms.RichTextBox rtbIncoming;
        private System.Windows.Forms.RichTextBox richTextBoxBinary;
        private System.Windows.Forms.ToolTip toolTipDownload;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripReceived;
        private System.Windows.Forms.ToolStripMenuItem toolStripCopyReceived;
        private System.Windows.Forms.ToolStripMenuItem toolStripClearReceived;
        private System.Windows.Forms.SaveFileDialog saveBinaryFileDialog;
        private System.Windows.Forms.GroupBox groupBoxInput;
        private System.Windows.Forms.GroupBox groupBoxReceived;
        private System.Windows.Forms.Button btnDone;
        private System.Windows.Forms.StatusStrip statusStripDownload;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelDownload;
        private System.Windows.Forms.ToolStripMenuItem saveToFileToolStripMenuItem;
        private System.Windows.Forms.Button btnReadFile;
        private System.Windows.Forms.Button btnSaveReceivedFile;
        /// <summary>
        /// Limited to 1..3 with start value 1 in InitializeComponent; its value picks the device
        /// the read asks for.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericUpDownDeviceIdent;
        private System.Windows.Forms.Label lblReqDeviceIdent;
        private System.Windows.Forms.Label lblDeviceIdentNo;
        private System.Windows.Forms.Label lblAxis;
        private System.Windows.Forms.GroupBox groupBoxDevice;
        private System.Windows.Forms.Label txtIdentCurrent;
        private System.Windows.Forms.Label lblSerialNumber;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// tIniFile must not be null, because it is read below without a check. A null tHost only
        /// leaves the axis and serial labels empty.
        /// </summary>
        public FormUploadPlugIn(string strOutputPath, string strSerialNo, ref iSCTL tSctlDll, ref IniFile tIniFile, ref IHost tHost)
        {
            // The controls must exist before the host values are written into lblAxis and
            // txtIdentCurrent below.
            InitializeComponent();

            m_strOutputPath = strOutputPath;
            m_strProjectSerialNo = strSerialNo;
            m_SctlDll = tSctlDll;
            m_Host = tHost;
            m_IniFile = tIniFile;

            if (m_Host != null)
            {
                lblAxis.Text = m_Host.GetCurrentAxisNumber().ToString();
                txtIdentCurrent.Text = m_Host.GetCurrentSerialNumber();
            }

            m_strBinaryFileExt = m_IniFile.GetString("COMMON", "BinaryFileExt", "bin");
        }

        /// <summary>
        /// Returns the index of the first full occurrence of abyCommand in lstReceived, or -1 when
        /// there is none or the command is empty. For {1,2,3,2,3} and {2,3} it returns 1. A match
        /// cut off at the end of the list does not count.
        /// </summary>
        private int FindReceivedCommand(List<byte> lstReceived, byte[] abyCommand)
        {
            int nRetPos = -1;

            // Both arguments must be non-null, as their lengths are read first; a list shorter
            // than the command returns -1 without scanning.
            if ((abyCommand.Length > 0) && (lstReceived.Count >= abyCommand.Length))
            {
                for (int i = 0; i < lstReceived.Count; ++i)
                {
                    int nCmd = 0;
                    if (lstReceived[i] == abyCommand[nCmd])
                    {
                        // The j bound stops at the list's end, so a start near the end reads no
                        // index past it. With list {5,2} and command {2,3}: at i=1 the 2 matches,
                        // j reaches 2 with nCmd at 1, the loop ends, and 1 differs from 2, so no
                        // match is taken.
                        for (int j = i; (nCmd < abyCommand.Length) && (j < lstReceived.Count); ++j, ++nCmd)
                        {
                            if (lstReceived[j] != abyCommand[nCmd])
                            {
                                break;
                            }
                        }

                        // nCmd reaches the command length only when every byte matched; a mismatch
                        // breaks early and the list's end stops it short.
                        if (nCmd == abyCommand.Length)
                        {
                            nRetPos = i;
                            break;
                        }
                    }
                }
            }

            return nRetPos;
        }

        /// <summary>
        /// Clears the box before appending once it holds more than 10000 characters. The text
        /// therefore stays near that size plus one buffer's hex, instead of growing with every
        /// read.
        /// </summary>
        private void SetReceivedText(byte[] aucBuffer)
        {
            string str = FormDownload.ByteArray2HexString(aucBuffer);

            // An empty hex string leaves the box untouched, including the size check.
            if (str.Length > 0)
            {
                if (rtbIncoming.Text.Length > 10000)
                {
                    rtbIncoming.Clear();
                }

                rtbIncoming.Text += str;
                rtbIncoming.ScrollToCaret();
            }
        }

        /// <summary>
        /// A read may never have started, so the stopwatch can still be null here.
        /// </summary>
        private void FormUploadPlugIn_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (m_tStopWatch != null)
                {
                    m_tStopWatch.Stop();
                }
            }
            catch (SystemException ex)
            {
                CLogger.logMessageExt(eErrorType.ERR, "Disconnect exception: " + ex.Message);
            }
        }

        private void toolStripClearReceived_Click(object sender, EventArgs e)
        {
            rtbIncoming.Clear();
        }

        private void toolStripCopyReceived_Click(object sender, EventArgs e)
        {
            if (rtbIncoming.SelectedRtf.Length > 0)
                rtbIncoming.Copy();
        }

        /// <summary>
        /// Only prepares and opens the dialog. The file is written in saveBinaryFileDialog_FileOk,
        /// and only when the user confirms.
        /// </summary>
        private void btnSaveReceivedFile_Click(object sender, EventArgs e)
        {
            // The field, not the save button's state, decides here; the context menu's save item
            // also calls this handler while that button is disabled.
            if (m_abyReceivedFile != null)
            {
                saveBinaryFileDialog.InitialDirectory = GetOutputPath();
                saveBinaryFileDialog.Title = "Save Received File";
                saveBinaryFileDialog.FileName = "RECEIVED."+m_strBinaryFileExt;
                // The format string receives the extension in both of its slots.
                saveBinaryFileDialog.Filter = string.Format(Strings.BinaryFilesX0X1, m_strBinaryFileExt, m_strBinaryFileExt);
                // The result is not checked: FileOk does the writing, and a cancelled dialog
                // writes nothing.
                saveBinaryFileDialog.ShowDialog();
            }
            else
            {
                toolStripStatusLabelDownload.Text = "Nothing received.";
                toolStripStatusLabelDownload.ForeColor = System.Drawing.Color.Black;
            }
        }

        /// <summary>
        /// A path starting with '.' is made absolute against the current directory, so ".\out" with
        /// current directory C:\app gives C:\app\out, and "..\out" gives C:\app\..\out. m_strOutputPath must be non-empty, since its
        /// first character is read.
        /// </summary>
        private string GetOutputPath()
        {
            string strOutputPath;
            if (m_strOutputPath[0] == '.')
            {
                string strFullPath = Directory.GetCurrentDirectory();
                string strFixPath = m_strOutputPath;

                // The backslash is added before joining, so the directory and the rest stay
                // separated; only a ".\" prefix is dropped, other leading dots are kept as
                // written.
                strFullPath += "\\";
                strFixPath = strFullPath + (strFixPath.StartsWith(".\\") ? strFixPath.Substring(2) : strFixPath);
                strOutputPath = strFixPath;
            }
            else
            { // write to user defined folder
                strOutputPath = m_strOutputPath;
            }

            return strOutputPath;
        }

        /// <summary>
        /// Names of 4 characters or fewer are ignored. A failed write is logged and shown, and the
        /// dialog stays open for another name or folder.
        /// </summary>
        private void saveBinaryFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            // FileName holds the chosen path. When it has 4 characters or fewer nothing is
            // written, and the dialog still closes because Cancel stays false.
            if (saveBinaryFileDialog.FileName.Length > 4)
            {
                try
                {
                    // Creates or overwrites the file with the whole current buffer.
                    File.WriteAllBytes(saveBinaryFileDialog.FileName, m_abyReceivedFile);
                    CLogger.logMessageExt(eErrorType.INF, string.Format("Received file written to {0}", saveBinaryFileDialog.FileName));
                }
                catch (Exception er)
                {
                    CLogger.logMessageExt(eErrorType.ERR, "Exception: " + er.Message);
                    MessageBox.Show(this, er.Message, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// The button stays disabled while the host read blocks, which stops a second read from
        /// starting over a running one. It is enabled again on every path, including the exception
        /// path.
        /// </summary>
        private void btnReadFile_Click(object sender, EventArgs e)
        {
            btnReadFile.Enabled = false;
            try
            {
                m_tStopWatch = Stopwatch.StartNew(); // profiling

                // The previous file and both views are cleared first. A failed or empty read then
                // leaves nothing to save and no stale header on screen.
                m_abyReceivedFile = null;
                btnSaveReceivedFile.Enabled = false;
                rtbIncoming.Clear();
                richTextBoxBinary.Clear();

                // The wait cursor covers the blocking host call; both the normal path and the
                // catch block set it back.
                Cursor.Current = Cursors.WaitCursor;
                // The spin box is limited to 1..3, so the cast to uint always gets a positive
                // whole number.
                ExErrorCode nRet = m_Host.ReadFile((uint)numericUpDownDeviceIdent.Value, out m_abyReceivedFile);
                Cursor.Current = Cursors.Default;

                // Stopped right after the host call, so the logged time covers the transfer only,
                // not the display work after it.
                m_tStopWatch.Stop(); // profiling

                if (nRet == ExErrorCode.eOK)
                {
                    // A successful status with a null or empty buffer goes to the "Nothing
                    // received" branch, and the save button stays disabled.
                    if ((m_abyReceivedFile != null) && (m_abyReceivedFile.Length > 0))
                    {
                        m_tStopWatch.Stop(); // profiling
                        CLogger.logMessageExt(eErrorType.INF, "Total " + m_abyReceivedFile.Length + " bytes reveived in " + m_tStopWatch.Elapsed.TotalMilliseconds + "ms");

                        // Hex text first, then the header box; both read the same buffer.
                        SetReceivedText(m_abyReceivedFile);

                        btnSaveReceivedFile.Enabled = true;
                        UpdateSafeContainerInfo();

                        // Written after UpdateSafeContainerInfo, so this replaces the blue "No
                        // header" status that method sets when parsing fails.
                        toolStripStatusLabelDownload.Text = "Receive file finished.";
                        toolStripStatusLabelDownload.ForeColor = System.Drawing.Color.Black;
                    }
                    else
                    {
                        m_tStopWatch.Stop(); // profiling
                        CLogger.logMessageExt(eErrorType.WARN, "Read successful but nothing received.");

                        toolStripStatusLabelDownload.Text = "Nothing received.";
                        toolStripStatusLabelDownload.ForeColor = System.Drawing.Color.Blue;
                    }
                }
                else
                {
                    m_tStopWatch.Stop(); // profiling

                    // The error code is turned to text by its ToString, which gives the member
                    // name for a defined value.
                    string str = "Read file failed with " + nRet;
                    CLogger.logMessageExt(eErrorType.ERR, str);

                    // The modal box blocks until dismissed, so the red status appears only
                    // afterwards.
                    MessageBox.Show(this, str, "File read error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

                    toolStripStatusLabelDownload.Text = "Receive file failed.";
                    toolStripStatusLabelDownload.ForeColor = System.Drawing.Color.Red;
                }
            }
            catch (SystemException ex)
            {
                // The exception skips the cursor reset after ReadFile, so it is repeated here.
                Cursor.Current = Cursors.Default;
                CLogger.logMessageExt(eErrorType.ERR, "Unknown exception: " + ex.Message);

                toolStripStatusLabelDownload.Text = "Unknown exception: " + ex.Message;
                toolStripStatusLabelDownload.ForeColor = System.Drawing.Color.Red;
            }
            btnReadFile.Enabled = true;
        }
        
        /// <summary>
        /// Shows the length of the received file and, if the container header parses, its fields.
        /// The CRC is taken from the last four bytes of the file, independent of the header parse.
        /// </summary>
        private void UpdateSafeContainerInfo()
        {
            // Cleared first, so a call without a file or without the parser leaves the box empty.
            richTextBoxBinary.Clear();

            if ((m_abyReceivedFile != null) && (m_SctlDll != null))
            {
                uint uiVersion = 0;
                uint uiParamCnt = 0;
                string strUser = "";
                string strDeviceSerialNo = "";
                string strSerialNo = "";
                string strUUID = "";

                string strCRC = "invalid";
                // A file of 4 bytes or fewer keeps "invalid" as its CRC text.
                if (m_abyReceivedFile.Length > 4)
                {
                    int iPos = m_abyReceivedFile.Length - 4;
                    // Little-endian: the trailing bytes 78 56 34 12 give 0x12345678. Shifting into
                    // bit 31 makes a negative int, and the uint cast keeps its bits unchanged.
                    UInt32 uiValue = (UInt32)(
                          (m_abyReceivedFile[iPos + 0] << 0)
                        | (m_abyReceivedFile[iPos + 1] << 8)
                        | (m_abyReceivedFile[iPos + 2] << 16)
                        | (m_abyReceivedFile[iPos + 3] << 24)
                        );
                    // X8 pads to eight upper-case hex digits, so the value 0xABCD prints as
                    // 0000ABCD.
                    strCRC = uiValue.ToString("X8");
                }

                // The length is shown whether or not the header parses.
                richTextBoxBinary.AppendText("\nFile length: " + m_abyReceivedFile.Length);
                richTextBoxBinary.AppendText(" bytes");

                // The parser fills the ref variables; only an OK result prints them, so their
                // empty defaults never appear.
                E_SCTL_RET eRet = m_SctlDll.SCTL_GetSafeContainerInfo(m_abyReceivedFile, ref uiVersion, ref uiParamCnt,
                    ref strUser, ref strDeviceSerialNo, ref strSerialNo, ref strUUID);
                if (eRet == E_SCTL_RET.OK)
                {
                    richTextBoxBinary.AppendText("\nVersion: " + uiVersion);
                    richTextBoxBinary.AppendText("\nNo. Parameters: " + uiParamCnt);
                    richTextBoxBinary.AppendText("\nUser: " + strUser);
                    // The CRC from the trailing bytes is printed only in this branch, so a file
                    // whose header fails to parse shows no CRC line.
                    richTextBoxBinary.AppendText("\nFile CRC: 0x" + strCRC);
                    richTextBoxBinary.AppendText("\nSerial No.: " + strSerialNo);
                    richTextBoxBinary.AppendText("\nUUID: " + strUUID);
                }
                else
                {
                    // The status text set here is replaced by btnReadFile_Click right after this
                    // method returns.
                    richTextBoxBinary.AppendText("\n\n >>> No header available <<< ");
                    toolStripStatusLabelDownload.Text = "No header information available.";
                    toolStripStatusLabelDownload.ForeColor = System.Drawing.Color.Blue;
                }
            }
        }

        private void btnDone_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which stops the stopwatch; btnDone is also the
            // AcceptButton, so Enter ends up here too.
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip and context menu created with it in InitializeComponent;
            // the child controls are disposed by the base form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Der code in dieser Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormUploadPlugIn));
            this.rtbIncoming = new System.Windows.Forms.RichTextBox();
            this.contextMenuStripReceived = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripCopyReceived = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripClearReceived = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.richTextBoxBinary = new System.Windows.Forms.RichTextBox();
            this.toolTipDownload = new System.Windows.Forms.ToolTip(this.components);
            this.btnDone = new System.Windows.Forms.Button();
            this.lblAxis = new System.Windows.Forms.Label();
            this.txtIdentCurrent = new System.Windows.Forms.Label();
            this.btnSaveReceivedFile = new System.Windows.Forms.Button();
            this.btnReadFile = new System.Windows.Forms.Button();
            this.numericUpDownDeviceIdent = new System.Windows.Forms.NumericUpDown();
            this.groupBoxInput = new System.Windows.Forms.GroupBox();
            this.lblDeviceIdentNo = new System.Windows.Forms.Label();
            this.lblReqDeviceIdent = new System.Windows.Forms.Label();
            this.groupBoxReceived = new System.Windows.Forms.GroupBox();
            this.statusStripDownload = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelDownload = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupBoxDevice = new System.Windows.Forms.GroupBox();
            this.lblSerialNumber = new System.Windows.Forms.Label();
            this.saveBinaryFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.contextMenuStripReceived.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDeviceIdent)).BeginInit();
            this.groupBoxInput.SuspendLayout();
            this.groupBoxReceived.SuspendLayout();
            this.statusStripDownload.SuspendLayout();
            this.groupBoxDevice.SuspendLayout();
            this.SuspendLayout();
            // 
            // rtbIncoming
            // 
            this.rtbIncoming.BackColor = System.Drawing.SystemColors.Info;
            this.rtbIncoming.ContextMenuStrip = this.contextMenuStripReceived;
            resources.ApplyResources(this.rtbIncoming, "rtbIncoming");
            this.rtbIncoming.Name = "rtbIncoming";
            this.rtbIncoming.Text = Strings.SetNewPasswored;
            this.toolTipDownload.SetToolTip(this.rtbIncoming, resources.GetString("rtbIncoming.ToolTip"));
            // 
            // contextMenuStripReceived
            // 
            this.contextMenuStripReceived.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripCopyReceived,
            this.toolStripClearReceived,
            this.saveToFileToolStripMenuItem});
            this.contextMenuStripReceived.Name = "contextMenuStripMessages";
            resources.ApplyResources(this.contextMenuStripReceived, "contextMenuStripReceived");
            // 
            // toolStripCopyReceived
            // 
            this.toolStripCopyReceived.Image = global::SCTLParamView.Properties.Resources.Copy;
            resources.ApplyResources(this.toolStripCopyReceived, "toolStripCopyReceived");
            this.toolStripCopyReceived.Name = "toolStripCopyReceived";
            this.toolStripCopyReceived.Click += new System.EventHandler(this.toolStripCopyReceived_Click);
            // 
            // toolStripClearReceived
            // 
            this.toolStripClearReceived.Image = global::SCTLParamView.Properties.Resources.Rubber_icon;
            resources.ApplyResources(this.toolStripClearReceived, "toolStripClearReceived");
            this.toolStripClearReceived.Name = "toolStripClearReceived";
            this.toolStripClearReceived.Click += new System.EventHandler(this.toolStripClearReceived_Click);
            // 
            // saveToFileToolStripMenuItem
            // 
            this.saveToFileToolStripMenuItem.Image = global::SCTLParamView.Properties.Resources.document_save_as;
            this.saveToFileToolStripMenuItem.Name = "saveToFileToolStripMenuItem";
            resources.ApplyResources(this.saveToFileToolStripMenuItem, "saveToFileToolStripMenuItem");
            this.saveToFileToolStripMenuItem.Click += new System.EventHandler(this.btnSaveReceivedFile_Click);
            // 
            // richTextBoxBinary
            // 
            resources.ApplyResources(this.richTextBoxBinary, "richTextBoxBinary");
            this.richTextBoxBinary.Name = "richTextBoxBinary";
            this.richTextBoxBinary.ReadOnly = true;
            this.richTextBoxBinary.Text = Strings.SetNewPasswored;
            this.toolTipDownload.SetToolTip(this.richTextBoxBinary, resources.GetString("richTextBoxBinary.ToolTip"));
            // 
            // btnDone
            // 
            this.btnDone.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnDone, "btnDone");
            this.btnDone.Name = "btnDone";
            this.toolTipDownload.SetToolTip(this.btnDone, resources.GetString("btnDone.ToolTip"));
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // lblAxis
            // 
            this.lblAxis.BackColor = System.Drawing.SystemColors.Info;
            this.lblAxis.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.lblAxis, "lblAxis");
            this.lblAxis.Name = "lblAxis";
            this.toolTipDownload.SetToolTip(this.lblAxis, resources.GetString("lblAxis.ToolTip"));
            // 
            // txtIdentCurrent
            // 
            this.txtIdentCurrent.BackColor = System.Drawing.SystemColors.Info;
            this.txtIdentCurrent.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.txtIdentCurrent, "txtIdentCurrent");
            this.txtIdentCurrent.Name = "txtIdentCurrent";
            this.toolTipDownload.SetToolTip(this.txtIdentCurrent, resources.GetString("txtIdentCurrent.ToolTip"));
            // 
            // btnSaveReceivedFile
            // 
            resources.ApplyResources(this.btnSaveReceivedFile, "btnSaveReceivedFile");
            this.btnSaveReceivedFile.Name = "btnSaveReceivedFile";
            this.toolTipDownload.SetToolTip(this.btnSaveReceivedFile, resources.GetString("btnSaveReceivedFile.ToolTip"));
            this.btnSaveReceivedFile.UseVisualStyleBackColor = true;
            this.btnSaveReceivedFile.Click += new System.EventHandler(this.btnSaveReceivedFile_Click);
            // 
            // btnReadFile
            // 
            resources.ApplyResources(this.btnReadFile, "btnReadFile");
            this.btnReadFile.Name = "btnReadFile";
            this.toolTipDownload.SetToolTip(this.btnReadFile, resources.GetString("btnReadFile.ToolTip"));
            this.btnReadFile.UseVisualStyleBackColor = true;
            this.btnReadFile.Click += new System.EventHandler(this.btnReadFile_Click);
            // 
            // numericUpDownDeviceIdent
            // 
            resources.ApplyResources(this.numericUpDownDeviceIdent, "numericUpDownDeviceIdent");
            this.numericUpDownDeviceIdent.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericUpDownDeviceIdent.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownDeviceIdent.Name = "numericUpDownDeviceIdent";
            this.toolTipDownload.SetToolTip(this.numericUpDownDeviceIdent, resources.GetString("numericUpDownDeviceIdent.ToolTip"));
            this.numericUpDownDeviceIdent.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // groupBoxInput
            // 
            this.groupBoxInput.Controls.Add(this.btnSaveReceivedFile);
            this.groupBoxInput.Controls.Add(this.richTextBoxBinary);
            this.groupBoxInput.Controls.Add(this.btnReadFile);
            this.groupBoxInput.Controls.Add(this.btnDone);
            resources.ApplyResources(this.groupBoxInput, "groupBoxInput");
            this.groupBoxInput.Name = "groupBoxInput";
            this.groupBoxInput.TabStop = false;
            // 
            // lblDeviceIdentNo
            // 
            resources.ApplyResources(this.lblDeviceIdentNo, "lblDeviceIdentNo");
            this.lblDeviceIdentNo.Name = "lblDeviceIdentNo";
            // 
            // lblReqDeviceIdent
            // 
            resources.ApplyResources(this.lblReqDeviceIdent, "lblReqDeviceIdent");
            this.lblReqDeviceIdent.Name = "lblReqDeviceIdent";
            // 
            // groupBoxReceived
            // 
            this.groupBoxReceived.Controls.Add(this.rtbIncoming);
            resources.ApplyResources(this.groupBoxReceived, "groupBoxReceived");
            this.groupBoxReceived.Name = "groupBoxReceived";
            this.groupBoxReceived.TabStop = false;
            // 
            // statusStripDownload
            // 
            this.statusStripDownload.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelDownload});
            resources.ApplyResources(this.statusStripDownload, "statusStripDownload");
            this.statusStripDownload.Name = "statusStripDownload";
            this.statusStripDownload.SizingGrip = false;
            // 
            // toolStripStatusLabelDownload
            // 
            this.toolStripStatusLabelDownload.Name = "toolStripStatusLabelDownload";
            resources.ApplyResources(this.toolStripStatusLabelDownload, "toolStripStatusLabelDownload");
            // 
            // groupBoxDevice
            // 
            this.groupBoxDevice.Controls.Add(this.numericUpDownDeviceIdent);
            this.groupBoxDevice.Controls.Add(this.lblReqDeviceIdent);
            this.groupBoxDevice.Controls.Add(this.txtIdentCurrent);
            this.groupBoxDevice.Controls.Add(this.lblSerialNumber);
            this.groupBoxDevice.Controls.Add(this.lblAxis);
            this.groupBoxDevice.Controls.Add(this.lblDeviceIdentNo);
            resources.ApplyResources(this.groupBoxDevice, "groupBoxDevice");
            this.groupBoxDevice.Name = "groupBoxDevice";
            this.groupBoxDevice.TabStop = false;
            // 
            // lblSerialNumber
            // 
            resources.ApplyResources(this.lblSerialNumber, "lblSerialNumber");
            this.lblSerialNumber.Name = "lblSerialNumber";
            // 
            // saveBinaryFileDialog
            // 
            resources.ApplyResources(this.saveBinaryFileDialog, "saveBinaryFileDialog");
            this.saveBinaryFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.saveBinaryFileDialog_FileOk);
            // 
            // FormUploadPlugIn
            // 
            this.AcceptButton = this.btnDone;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxDevice);
            this.Controls.Add(this.statusStripDownload);
            this.Controls.Add(this.groupBoxReceived);
            this.Controls.Add(this.groupBoxInput);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormUploadPlugIn";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormUploadPlugIn_FormClosing);
            this.contextMenuStripReceived.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDeviceIdent)).EndInit();
            this.groupBoxInput.ResumeLayout(false);
            this.groupBoxReceived.ResumeLayout(false);
            this.statusStripDownload.ResumeLayout(false);
            this.statusStripDownload.PerformLayout();
            this.groupBoxDevice.ResumeLayout(false);
            this.groupBoxDevice.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
