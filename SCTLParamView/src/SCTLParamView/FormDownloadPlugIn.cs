/*
 * A dialog that loads a parameter container file, adds an axis-specific CRC to it, sends it to the
 * device through the host and checks the CRC the device sends back. The constructor reads CRC and
 * receive settings from the ini file and takes the axis and serial number from the host. The file
 * dialog's FileOk handler reads the container, takes its trailing CRC, appends an axis CRC and
 * precomputes the expected reply CRC for axis values 0 to 3. Sending passes the reply to
 * ProcessReceivedData, which fills the receive buffers and calls CheckReceivedCRC. Errors gathered
 * along the way are kept in one list and shown when the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using ExchangeContract;
using SCTL;
using SCTLParamView.Properties;
using Utilities;
using E_SCTL_RET = SCTL.E_SCTL_RET;

namespace SCTLParamView
{
	public class FormDownloadPlugIn : Form
	{
		/// <summary>
		/// Expected reply CRC for each axis value 0 to 3, indexed by m_byDeviceIdentNo. It is
		/// filled on each successful load and stays all zero before then.
		/// </summary>
		private uint[] m_auiExpectedCRC;

		private Button btnSendBytestream;

		private RichTextBox richTextBoxBinary;

		private ToolTip toolTipDownload;

		private ContextMenuStrip contextMenuStripReceived;

		private ToolStripMenuItem toolStripCopyReceived;

		private ToolStripMenuItem toolStripClearReceived;

		private Button btnLoadSafeContainer;

		private SaveFileDialog saveBinaryFileDialog;

		private OpenFileDialog loadBinaryFileDialog;

		private Label label13;

		private Label label14;

		private GroupBox groupBoxCRC;

		private GroupBox groupBoxInput;

		private Button btnDone;

		private StatusStrip statusStripDownload;

		private ToolStripStatusLabel toolStripStatusLabelDownload;

		private ToolStripMenuItem saveToFileToolStripMenuItem;

		private GroupBox groupBoxDevId;

		private Label lblSerialNumber;

		private Label txtIdentExpected;

		private Label txtReceivedCRC;

		private Label txtExpectedCRC;

		private Button btnReset;

		private Label lblDeviceIdentNoDesc;

		private Label lblDeviceIdentNo;

		/// <summary>
		/// Library used to read the container, read its header and set its output path. The ref
		/// parameter's reference is copied here, so later changes to the caller's variable are not
		/// seen.
		/// </summary>
		private iSCTL m_SctlDll;

		/// <summary>
		/// Supplies the axis number and serial number and performs the send. When it is null, the
		/// form shows an error instead of sending.
		/// </summary>
		private IHost m_Host;

		/// <summary>
		/// The loaded file bytes with the axis CRC appended after them. It is null when no valid
		/// file is loaded.
		/// </summary>
		private byte[] m_bySafeContainer;

		/// <summary>
		/// Byte prefix searched for in the reply before its CRC. The constructor and every send set
		/// it to empty.
		/// </summary>
		private byte[] m_aucCommandCRC;

		/// <summary>
		/// Reply bytes from the receive offset onward. CheckReceivedCRC empties it after it reads a
		/// full CRC.
		/// </summary>
		private List<byte> m_lstReceivedCRC;

		private int m_iReceiveOffsetCRC;

		/// <summary>
		/// The whole reply, including the bytes before the offset; this is what the save dialog
		/// writes.
		/// </summary>
		private List<byte> m_lstReceivedData;

		/// <summary>
		/// Start folder for both file dialogs; it is replaced by the folder of a loaded file.
		/// </summary>
		private string m_strOutputPath;

		private string m_strProjectSerialNo;

		/// <summary>
		/// Bare name of the loaded file; it is emptied when reading the file fails.
		/// </summary>
		private string m_strBinaryFileName = string.Empty;

		/// <summary>
		/// Byte count of the last successful send; it is reset to 0 when each send starts.
		/// </summary>
		private int m_iTotalBytesSend;

		private IniFile m_IniFile;

		/// <summary>
		/// Times the host send call for the log message.
		/// </summary>
		private Stopwatch m_tStopWatch;

		/// <summary>
		/// The file's own last four bytes, read little-endian; they are the start value for both
		/// the appended CRC and the expected CRCs.
		/// </summary>
		private uint m_uiContainerCRC;

		private uint m_uiReceivedCRC;

		/// <summary>
		/// Axis value between 0 and 3; host values above 3 are turned into 0, which the validity
		/// check rejects.
		/// </summary>
		private byte m_byDeviceIdentNo;

		/// <summary>
		/// True only while the latest check found a matching CRC.
		/// </summary>
		private bool m_bReceivedCrcValid;

		/// <summary>
		/// File extension used in the dialog filters and in the default save name; the ini file can
		/// override it.
		/// </summary>
		private string m_strBinaryFileExt = "bin";

		/// <summary>
		/// Error messages shown on close. New messages number themselves as the count plus one.
		/// </summary>
		private List<string> m_lstDownloadErrors;

		/// <summary>
		/// CRC settings shared by all CRC calculations; each load overwrites the start value.
		/// </summary>
		private sys_crc32.CRC32_PARAMS m_tCrcParams;

		private System.ComponentModel.IContainer components;

		public FormDownloadPlugIn(string strOutputPath, string strSerialNo, ref iSCTL tSctlDll, ref IniFile tIniFile, ref IHost tHost, uint uiCRC32Project)
		{
			// Must run first, because the lines below write to labels it creates.
			this.InitializeComponent();
			this.m_strOutputPath = strOutputPath;
			this.m_strProjectSerialNo = strSerialNo;
			this.m_SctlDll = tSctlDll;
			this.m_Host = tHost;
			this.m_IniFile = tIniFile;
			this.m_uiContainerCRC = 0u;
			this.m_byDeviceIdentNo = 0;
			// Four entries, one for each axis value from 0 to 3, which is the full range the
			// clamping below allows.
			this.m_auiExpectedCRC = new uint[4];
			this.m_auiExpectedCRC[0] = 0u;
			this.m_auiExpectedCRC[1] = 0u;
			this.m_auiExpectedCRC[2] = 0u;
			this.m_auiExpectedCRC[3] = 0u;
			this.m_iReceiveOffsetCRC = 0;
			// Until a file is loaded, all expected CRCs are zero.
			this.txtExpectedCRC.Text = "0x" + this.m_auiExpectedCRC[(int)this.m_byDeviceIdentNo].ToString("X8");
			this.m_lstReceivedCRC = new List<byte>();
			this.m_lstReceivedData = new List<byte>();
			this.m_aucCommandCRC = new byte[0];
			// The error list must exist before the next call, which can already add errors for a
			// missing axis or serial number.
			this.m_lstDownloadErrors = new List<string>();
			// Reads the axis and serial number from the host and validates both. An error found
			// here is shown when the form closes, even if nothing is sent.
			this.SetDeviceIdentNo();
			this.m_strBinaryFileExt = this.m_IniFile.GetString("COMMON", "BinaryFileExt", "bin");
			// The default of 0 keeps the whole reply in the CRC buffer.
			this.m_iReceiveOffsetCRC = this.m_IniFile.GetInt32("COMMON", "ReceiveOffsetCRC", 0);
			// CRC settings come from the ini file; reflect-out and XOR-out are always zero here,
			// and the start value is replaced later by the container CRC.
			byte tCrcPolynomialType = (byte)this.m_IniFile.GetInt32("SAFE_CONTAINER", "PolynomialCCITT", 0);
			byte reflectInOut = (byte)this.m_IniFile.GetInt32("SAFE_CONTAINER", "CRC32ReversedTable", 0);
			// The cast does not check the value, so an ini value of -1 becomes 0xFFFFFFFF.
			uint initValue = (uint)this.m_IniFile.GetInt32("SAFE_CONTAINER", "CRC32StartValue", 0);
			this.m_tCrcParams = new sys_crc32.CRC32_PARAMS();
			this.m_tCrcParams.ucPolynomialType = tCrcPolynomialType;
			this.m_tCrcParams.ulInit = initValue;
			this.m_tCrcParams.ucReflectIn = reflectInOut;
			this.m_tCrcParams.ucReflectOut = 0;
			this.m_tCrcParams.ulXorOut = 0u;
			this.m_tCrcParams.ucCalcDirection = sys_crc32.CRC32_FORWARD;
		}

		/// <summary>
		/// Both buffers are emptied first so bytes from an earlier reply cannot mix with the new
		/// one. The check then runs with status updates on, so a mismatch is added to the error
		/// list.
		/// </summary>
		private void ProcessReceivedData(byte[] abyReceived)
		{
			if (abyReceived != null)
			{
				this.m_lstReceivedCRC.Clear();
				this.m_lstReceivedData.Clear();
				this.SetReceivedText(abyReceived);
				for (int i = 0; i < abyReceived.Length; i++)
				{
					this.m_lstReceivedData.Add(abyReceived[i]);
					// Bytes before the configured receive offset are kept in the raw data but left
					// out of the CRC buffer. Example: with offset 2 and a 10-byte reply, the CRC
					// buffer holds 8 bytes.
					if (i >= this.m_iReceiveOffsetCRC)
					{
						this.m_lstReceivedCRC.Add(abyReceived[i]);
					}
				}
				// The outcome is also stored in m_bReceivedCrcValid by the check itself.
				bool bCrcValid = this.CheckReceivedCRC(true);
				return;
			}
			// A null reply counts as a download error even if sending reported success, and the
			// error number is one more than the errors already recorded.
			string strError = string.Format(Strings.zDownloadReceivedNull, this.m_lstDownloadErrors.Count + 1, this.m_auiExpectedCRC[(int)this.m_byDeviceIdentNo]);
			CLogger.logMessageExt(eErrorType.ERR, strError);
			// A missing reply marks the received-CRC field red in the same way a mismatch does.
			this.txtReceivedCRC.BackColor = Color.Red;
			this.txtReceivedCRC.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);
			this.m_bReceivedCrcValid = false;
			this.m_lstDownloadErrors.Add(strError);
			this.toolStripStatusLabelDownload.Text = Strings.zNoCrc;
			this.toolStripStatusLabelDownload.ForeColor = Color.Red;
		}

		/// <summary>
		/// Shows the current axis value and colours it. Each failing call logs the error and
		/// appends it to the error list again, so the same error can appear several times, for
		/// example once in the constructor and again after a load.
		/// </summary>
		private bool IsDeviceIdentNoValid()
		{
			bool result = false;
			this.lblDeviceIdentNo.Text = this.m_byDeviceIdentNo.ToString();
			// Only axes 1 to 3 are accepted, even though the CRC table also holds an entry for 0.
			if (this.m_byDeviceIdentNo > 0 && this.m_byDeviceIdentNo <= 3)
			{
				this.lblDeviceIdentNo.BackColor = Color.LightGreen;
				this.lblDeviceIdentNo.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
				result = true;
			}
			else
			{
				string strError = "Invalid device identification (axis number): " + this.lblDeviceIdentNo.Text;
				CLogger.logMessageExt(eErrorType.ERR, strError);
				this.lblDeviceIdentNo.BackColor = Color.Red;
				this.lblDeviceIdentNo.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);
				this.m_lstDownloadErrors.Add(strError);
				this.toolStripStatusLabelDownload.Text = strError;
				this.toolStripStatusLabelDownload.ForeColor = Color.Red;
			}
			return result;
		}

		/// <summary>
		/// Checks the label text, which SetDeviceIdentNo fills from the host, not a stored field.
		/// An empty or one-character serial number fails.
		/// </summary>
		private bool IsSerialNoValid()
		{
			bool result = false;
			// A serial number needs at least two characters to count as present.
			if (this.txtIdentExpected.Text.Length > 1)
			{
				this.txtIdentExpected.BackColor = Color.LightGreen;
				this.txtIdentExpected.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
				result = true;
			}
			else
			{
				string strError = "Missing device identification (serial number).";
				CLogger.logMessageExt(eErrorType.ERR, strError);
				this.txtIdentExpected.BackColor = Color.Red;
				this.txtIdentExpected.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);
				this.m_lstDownloadErrors.Add(strError);
				this.toolStripStatusLabelDownload.Text = strError;
				this.toolStripStatusLabelDownload.ForeColor = Color.Red;
			}
			return result;
		}

		/// <summary>
		/// Both checks run even if the first one fails. Without a host, the axis is 0 and the
		/// serial number is empty, so two errors are recorded.
		/// </summary>
		private void SetDeviceIdentNo()
		{
			this.m_byDeviceIdentNo = 0;
			if (this.m_Host != null)
			{
				this.m_byDeviceIdentNo = (byte)this.m_Host.GetCurrentAxisNumber();
				// Axis numbers above 3 are forced to 0 so they can index the four-entry expected
				// CRC table; 0 is then reported as invalid.
				if (this.m_byDeviceIdentNo > 3)
				{
					this.m_byDeviceIdentNo = 0;
				}
				this.txtIdentExpected.Text = this.m_Host.GetCurrentSerialNumber();
			}
			else
			{
				this.txtIdentExpected.Text = "";
			}
			this.IsDeviceIdentNoValid();
			this.IsSerialNoValid();
		}

		/// <summary>
		/// Looks for the command prefix, reads the four bytes after it as a CRC and compares that
		/// CRC with the expected value for the current axis. Example: with an empty prefix, iIndex
		/// stays 0 and a reply with at least four bytes after the offset is enough. When the status
		/// is updated, the mismatch also goes to the error list and the status bar.
		/// </summary>
		private bool CheckReceivedCRC(bool bUpdateStatus)
		{
			int iIndex = 0;
			this.m_bReceivedCrcValid = false;
			// With an empty command prefix the search is skipped and the CRC is read from the
			// start of the bytes kept after the receive offset.
			if (this.m_aucCommandCRC.Length > 0)
			{
				iIndex = this.FindReceivedCommand(this.m_lstReceivedCRC, this.m_aucCommandCRC);
			}
			if (iIndex >= 0)
			{
				iIndex += this.m_aucCommandCRC.Length;
				// A CRC is only taken when four full bytes follow the command prefix; a shorter
				// reply leaves the result false without recording an error.
				if (this.m_lstReceivedCRC.Count >= iIndex + 4)
				{
					// The reply CRC is read big-endian, the opposite of the little-endian
					// container trailer. Example: bytes 12 34 56 78 give 0x12345678.
					this.m_uiReceivedCRC = (uint)(this.m_lstReceivedCRC[iIndex + 3] | this.m_lstReceivedCRC[iIndex + 2] << 8 | this.m_lstReceivedCRC[iIndex + 1] << 16 | this.m_lstReceivedCRC[iIndex] << 24);
					this.txtReceivedCRC.Text = "0x" + this.m_uiReceivedCRC.ToString("X8");
					if (this.m_uiReceivedCRC == this.m_auiExpectedCRC[(int)this.m_byDeviceIdentNo])
					{
						string strInfo = string.Format(Strings.zInfoExpectedReceived, this.m_auiExpectedCRC[(int)this.m_byDeviceIdentNo], this.m_uiReceivedCRC);
						CLogger.logMessageExt(eErrorType.INF, strInfo);
						this.txtReceivedCRC.BackColor = Color.LightGreen;
						this.txtReceivedCRC.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
						this.m_bReceivedCrcValid = true;
						if (bUpdateStatus)
						{
							this.toolStripStatusLabelDownload.Text = Strings.zInfoCrcMatch;
							this.toolStripStatusLabelDownload.ForeColor = Color.Green;
						}
					}
					else
					{
						// byte.MaxValue marks that no axis matched, since valid axis indexes are 0
						// to 3.
						byte byMatchingAxis = byte.MaxValue;
						// All four expected values are compared, including the one for axis 0.
						// Example: the current axis is 1 and the reply equals the expected CRC for
						// axis 2; the message then names axis 2.
						for (byte byAxis = 0; byAxis < 4; byAxis += 1)
						{
							if (this.m_uiReceivedCRC == this.m_auiExpectedCRC[(int)byAxis])
							{
								byMatchingAxis = byAxis;
								break;
							}
						}
						string strError = "";
						if (byMatchingAxis < 4)
						{
							strError = string.Format("Download ({0}): Expected CRC=0x{1:X8} and received CRC=0x{2:X8} do not match!\nThe received device CRC is matching to wrong axis {3}!", new object[]
							{
								this.m_lstDownloadErrors.Count + 1,
								this.m_auiExpectedCRC[(int)this.m_byDeviceIdentNo],
								this.m_uiReceivedCRC,
								byMatchingAxis
							});
						}
						else
						{
							strError = string.Format("Download ({0}): Expected CRC=0x{1:X8} and received CRC=0x{2:X8} do not match!", this.m_lstDownloadErrors.Count + 1, this.m_auiExpectedCRC[(int)this.m_byDeviceIdentNo], this.m_uiReceivedCRC);
						}
						CLogger.logMessageExt(eErrorType.ERR, strError);
						this.txtReceivedCRC.BackColor = Color.Red;
						this.txtReceivedCRC.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);
						this.m_bReceivedCrcValid = false;
						// The error is only added to the close-time list when the status is
						// updated, but it is logged either way.
						if (bUpdateStatus)
						{
							this.m_lstDownloadErrors.Add(strError);
							if (byMatchingAxis < 4)
							{
								this.toolStripStatusLabelDownload.Text = "CRC mismatch detected! Device has wrong axis " + byMatchingAxis;
							}
							else
							{
								this.toolStripStatusLabelDownload.Text = "CRC mismatch detected! Unknown device axis.";
							}
							this.toolStripStatusLabelDownload.ForeColor = Color.Red;
						}
					}
					// The buffer is cleared after a full CRC has been read so a later check cannot
					// reuse the same bytes.
					this.m_lstReceivedCRC.Clear();
				}
			}
			// Returns false when fewer than four CRC bytes were available; the buffer is left as
			// it was in that case.
			return this.m_bReceivedCrcValid;
		}

		/// <summary>
		/// Returns the index of the first full occurrence of the command bytes, or -1 if none is
		/// found or the command is empty or longer than the data.
		/// </summary>
		private int FindReceivedCommand(List<byte> lstReceived, byte[] abyCommand)
		{
			int result = -1;
			if (abyCommand.Length > 0 && lstReceived.Count >= abyCommand.Length)
			{
				for (int i = 0; i < lstReceived.Count; i++)
				{
					int iCmdIndex = 0;
					// A candidate start is only followed further when its first byte matches.
					if (lstReceived[i] == abyCommand[iCmdIndex])
					{
						int j = i;
						while (iCmdIndex < abyCommand.Length && j < lstReceived.Count)
						{
							if (lstReceived[j] != abyCommand[iCmdIndex])
							{
								break;
							}
							j++;
							iCmdIndex++;
						}
						// A match that runs past the end of the data stops short of the full
						// length, so the search goes on from the next start.
						if (iCmdIndex == abyCommand.Length)
						{
							result = i;
							break;
						}
					}
				}
			}
			return result;
		}

		private void SetReceivedText(byte[] aucBuffer)
		{
		}

		/// <summary>
		/// Keeps hex digits in either case, spaces and backspace; any other key is marked handled
		/// so it is not inserted.
		/// </summary>
		private void txtCaptureHex_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar != '\b' && e.KeyChar != ' ' && (e.KeyChar < '0' || e.KeyChar > '9') && (e.KeyChar < 'A' || e.KeyChar > 'F') && (e.KeyChar < 'a' || e.KeyChar > 'f'))
			{
				e.Handled = true;
			}
		}

		private void btnSendBytestream_Click(object sender, EventArgs e)
		{
			// The container can be null or empty here; SendBytestream reports either case in the
			// status bar.
			this.SendBytestream(this.m_bySafeContainer);
		}

		/// <summary>
		/// Sending resets the previous reply and CRC state first, so a failed or skipped send never
		/// shows an earlier result. The send button stays disabled until Reset or a new load.
		/// </summary>
		private bool SendBytestream(byte[] bySafeContainer)
		{
			bool result = false;
			try
			{
				this.m_tStopWatch = Stopwatch.StartNew();
				// With an empty prefix, the CRC is read from the first byte after the receive
				// offset.
				this.m_aucCommandCRC = new byte[0];
				this.m_uiReceivedCRC = 0u;
				this.m_bReceivedCrcValid = false;
				this.m_iTotalBytesSend = 0;
				this.btnSendBytestream.Enabled = false;
				this.m_lstReceivedCRC.Clear();
				this.m_lstReceivedData.Clear();
				this.txtReceivedCRC.Text = "0x0";
				this.txtReceivedCRC.BackColor = Color.LightYellow;
				this.txtReceivedCRC.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
				if (bySafeContainer != null)
				{
					if (bySafeContainer.Length > 0)
					{
						if (this.m_Host != null)
						{
							this.toolStripStatusLabelDownload.Text = string.Format("Sending {0} bytes to the device", bySafeContainer.Length);
							this.toolStripStatusLabelDownload.ForeColor = Color.Black;
							// The host call is synchronous, so the wait cursor covers the whole
							// transfer and the reply is returned through the out parameter.
							Cursor.Current = Cursors.WaitCursor;
							byte[] aucRecBuffer;
							ExErrorCode exErrorCode = this.m_Host.SendSafeParameterContainer(bySafeContainer, out aucRecBuffer);
							Cursor.Current = Cursors.Default;
							// Stopped here so the logged time covers only the host call.
							this.m_tStopWatch.Stop();
							if (exErrorCode == ExErrorCode.eOK)
							{
								CLogger.logMessageExt(eErrorType.INF, string.Format(Strings.zInfoBytesSent, bySafeContainer.Length, this.m_tStopWatch.Elapsed.TotalMilliseconds));
								this.toolStripStatusLabelDownload.Text = Strings.zInfoSendingFinished;
								this.toolStripStatusLabelDownload.ForeColor = Color.Black;
								this.m_iTotalBytesSend = bySafeContainer.Length;
								result = true;
							}
							else
							{
								CLogger.logMessageExt(eErrorType.ERR, string.Format("Sending file failed with error {0}", exErrorCode));
								this.toolStripStatusLabelDownload.Text = "Sending failed.";
								this.toolStripStatusLabelDownload.ForeColor = Color.Red;
								result = false;
							}
							// The reply is processed even after a failed send, so a missing reply
							// is also recorded as an error.
							this.ProcessReceivedData(aucRecBuffer);
							// Reset is enabled after any attempt that reached the host, whether it
							// succeeded or not.
							this.btnReset.Enabled = true;
						}
						else
						{
							this.toolStripStatusLabelDownload.Text = "Fatal error: NULL pointer.";
							this.toolStripStatusLabelDownload.ForeColor = Color.Red;
						}
					}
					else
					{
						this.toolStripStatusLabelDownload.Text = "The file is empty.";
						this.toolStripStatusLabelDownload.ForeColor = Color.Red;
					}
				}
				else
				{
					this.toolStripStatusLabelDownload.Text = "No file to send.";
					this.toolStripStatusLabelDownload.ForeColor = Color.Red;
				}
				// Covers the paths that return without calling the host; stopping an already
				// stopped watch has no effect.
				this.m_tStopWatch.Stop();
			}
			catch (SystemException ex)
			{
				// After an exception, neither Send nor Reset is enabled here, so the file has to
				// be loaded again before another send.
				Cursor.Current = Cursors.Default;
				CLogger.logMessageExt(eErrorType.ERR, "Sending byte stream exception: " + ex.Message);
				result = false;
			}
			return result;
		}

		private void btnReset_Click(object sender, EventArgs e)
		{
			// Resending is only allowed while a non-empty container is loaded and the axis is
			// still valid.
			if (this.m_bySafeContainer != null && this.m_bySafeContainer.Length > 0 && this.IsDeviceIdentNoValid())
			{
				this.btnSendBytestream.Enabled = true;
			}
			// Only the display is reset. The receive buffers, m_uiReceivedCRC and
			// m_bReceivedCrcValid keep their last values.
			this.txtReceivedCRC.Text = "0x0";
			this.txtReceivedCRC.BackColor = Color.LightYellow;
			this.txtReceivedCRC.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
			this.btnReset.Enabled = false;
		}

		/// <summary>
		/// The close is never cancelled. Each error needs its own click before the form closes,
		/// whether it was closed with Done or by other means.
		/// </summary>
		private void FormDownloadPlugIn_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				// All errors collected during the dialog's lifetime are shown one by one when it
				// closes.
				foreach (string strError in this.m_lstDownloadErrors)
				{
					MessageBox.Show(this, strError, "File Download", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
				}
			}
			catch (SystemException ex)
			{
				CLogger.logMessageExt(eErrorType.ERR, "Form closing exception: " + ex.Message);
			}
		}

		private void toolStripClearReceived_Click(object sender, EventArgs e)
		{
		}

		private void toolStripCopyReceived_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Only opens the dialog; the file is written by the dialog's FileOk handler, so the
		/// dialog's return value is not needed here.
		/// </summary>
		private void btnSaveReceivedFile_Click(object sender, EventArgs e)
		{
			if (this.m_lstReceivedData.Count > 0)
			{
				this.saveBinaryFileDialog.InitialDirectory = this.GetOutputPath();
				this.saveBinaryFileDialog.Title = "Save Received File";
				this.saveBinaryFileDialog.FileName = "RECEIVED." + this.m_strBinaryFileExt;
				this.saveBinaryFileDialog.Filter = string.Format(Strings.BinaryFilesX0X1, this.m_strBinaryFileExt, this.m_strBinaryFileExt);
				this.saveBinaryFileDialog.ShowDialog();
				return;
			}
			this.toolStripStatusLabelDownload.Text = "Nothing received.";
			this.toolStripStatusLabelDownload.ForeColor = Color.Black;
		}

		private string GetOutputPath()
		{
			string result;
			// A leading "." marks a relative path, expanded against the current directory: a ".\"
			// prefix is replaced by it, any other such path such as "..\out" follows it. This
			// throws on an empty path.
			if (this.m_strOutputPath[0] == '.')
			{
				// Example: with current directory C:\app, ".\out" becomes C:\app\out and "..\out"
				// becomes C:\app\..\out.
				string currentDirectory = Directory.GetCurrentDirectory();
				string strPath = this.m_strOutputPath;
				currentDirectory += "\\";
				strPath = currentDirectory + (strPath.StartsWith(".\\") ? strPath.Substring(2) : strPath);
				result = strPath;
			}
			else
			{
				result = this.m_strOutputPath;
			}
			return result;
		}

		/// <summary>
		/// Writes the whole reply, including any bytes before the receive offset.
		/// </summary>
		private void saveBinaryFileDialog_FileOk(object sender, CancelEventArgs e)
		{
			// Short names are skipped without writing anything.
			if (this.saveBinaryFileDialog.FileName.Length > 4)
			{
				try
				{
					File.WriteAllBytes(this.saveBinaryFileDialog.FileName, this.m_lstReceivedData.ToArray());
					CLogger.logMessageExt(eErrorType.INF, string.Format("Received file written to {0}", this.saveBinaryFileDialog.FileName));
				}
				catch (Exception ex)
				{
					CLogger.logMessageExt(eErrorType.ERR, "Exception: " + ex.Message);
					// The dialog stays open for another name or folder
					MessageBox.Show(this, ex.Message, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
					e.Cancel = true;
				}
			}
		}

		private void btnLoadSafeContainer_Click(object sender, EventArgs e)
		{
			// The FileOk handler runs before ShowDialog returns, so after OK a non-null container
			// means the read in that handler succeeded.
			this.loadBinaryFileDialog.InitialDirectory = this.GetOutputPath();
			this.loadBinaryFileDialog.Multiselect = false;
			this.loadBinaryFileDialog.Title = "Load Safe Container File";
			this.loadBinaryFileDialog.FileName = "";
			this.loadBinaryFileDialog.Filter = string.Format(Strings.BinaryFilesX0X1, this.m_strBinaryFileExt, this.m_strBinaryFileExt);
			DialogResult dialogResult = this.loadBinaryFileDialog.ShowDialog();
			if (dialogResult == DialogResult.OK && this.m_bySafeContainer != null)
			{
				// Called after the axis CRC is appended, so the length it shows is the file length
				// plus four.
				this.UpdateSafeContainerInfo();
				this.toolStripStatusLabelDownload.Text = "File loaded: " + this.m_strBinaryFileName;
				this.toolStripStatusLabelDownload.ForeColor = Color.Black;
			}
		}

		/// <summary>
		/// Fills the info box with the file name, length and header fields. A header the library
		/// cannot parse only adds a notice; the container stays loaded and can still be sent.
		/// </summary>
		private void UpdateSafeContainerInfo()
		{
			this.richTextBoxBinary.Clear();
			this.richTextBoxBinary.AppendText(Strings.zFileName);
			this.richTextBoxBinary.AppendText(this.m_strBinaryFileName);
			if (this.m_bySafeContainer != null && this.m_SctlDll != null)
			{
				ulong ulDataSetNo = 0uL;
				ulong ulNoOfParameters = 0uL;
				this.richTextBoxBinary.AppendText("\n");
				this.richTextBoxBinary.AppendText(Strings.zFileLength);
				this.richTextBoxBinary.AppendText(this.m_bySafeContainer.Length.ToString());
				string strUserName;
				string strOther;
				string strSerialNo;
				string strUuid;
				// The header is parsed from the buffer that already has the axis CRC appended.
				if (this.m_SctlDll.SCTL_GetSafeContainerInfo(this.m_bySafeContainer, out ulDataSetNo, out ulNoOfParameters, out strUserName, out strOther, out strSerialNo, out strUuid) == E_SCTL_RET.OK)
				{
					this.richTextBoxBinary.AppendText("\n");
					this.richTextBoxBinary.AppendText(Strings.zFileDataSetNo);
					this.richTextBoxBinary.AppendText(ulDataSetNo.ToString());
					this.richTextBoxBinary.AppendText("\n");
					this.richTextBoxBinary.AppendText(Strings.zNoOfParameters);
					this.richTextBoxBinary.AppendText(ulNoOfParameters.ToString());
					this.richTextBoxBinary.AppendText("\n");
					this.richTextBoxBinary.AppendText(Strings.zUserName);
					this.richTextBoxBinary.AppendText(strUserName);
					this.richTextBoxBinary.AppendText("\n");
					this.richTextBoxBinary.AppendText(Strings.zParamFileCRC);
					// This is the CRC taken from the file's last four bytes, not the appended axis
					// CRC.
					this.richTextBoxBinary.AppendText(this.m_uiContainerCRC.ToString("X8"));
					this.richTextBoxBinary.AppendText("\n");
					this.richTextBoxBinary.AppendText(Strings.zFileSerialNo);
					this.richTextBoxBinary.AppendText(strSerialNo);
					this.richTextBoxBinary.AppendText("\nUUID: " + strUuid);
					return;
				}
				this.richTextBoxBinary.AppendText("\n\n >>> ");
				this.richTextBoxBinary.AppendText(Strings.zNoHeaderAvailable);
				this.richTextBoxBinary.AppendText(" <<<");
				this.toolStripStatusLabelDownload.Text = Strings.zNoHeaderAvailable;
				this.toolStripStatusLabelDownload.ForeColor = Color.Blue;
			}
		}

		private void loadBinaryFileDialog_FileOk(object sender, CancelEventArgs e)
		{
			// Disabled first so a failed load leaves sending blocked until a later load succeeds.
			this.btnSendBytestream.Enabled = false;
			// File names of four characters or fewer are ignored, which leaves the send button
			// disabled.
			if (this.loadBinaryFileDialog.SafeFileName.Length > 4 && this.m_SctlDll != null)
			{
				if (File.Exists(this.loadBinaryFileDialog.FileName))
				{
					this.m_strBinaryFileName = this.loadBinaryFileDialog.SafeFileName;
					string directoryName = Path.GetDirectoryName(this.loadBinaryFileDialog.FileName);
					// When the user picks another folder, the library's output path is moved there
					// so the container is read by bare file name from that folder.
					if (directoryName.ToLower() != this.m_strOutputPath.ToLower())
					{
						this.m_SctlDll.SCTL_SetOutputPath(directoryName);
						this.m_strOutputPath = directoryName;
					}
					this.richTextBoxBinary.Clear();
					// Cleared before reading so a failed read leaves no stale container.
					this.m_bySafeContainer = null;
					E_SCTL_RET eRet = this.m_SctlDll.SCTL_ReadSafeContainer(this.m_strBinaryFileName, out this.m_bySafeContainer);
					// A container must be longer than its four-byte trailing CRC to be accepted.
					if (eRet == E_SCTL_RET.OK && this.m_bySafeContainer.Length > 4)
					{
						CLogger.logMessageExt(eErrorType.INF, string.Format(Strings.zInfoReadingDone, this.m_strBinaryFileName, this.m_bySafeContainer.Length));
						int iOffset = this.m_bySafeContainer.Length - 4;
						// The last four bytes of the file are read little-endian as the container
						// CRC. Example: trailing bytes 78 56 34 12 give 0x12345678.
						int iContainerCRC = (int)(this.m_bySafeContainer[iOffset] | this.m_bySafeContainer[iOffset + 1] << 8 | this.m_bySafeContainer[iOffset + 2] << 16 | this.m_bySafeContainer[iOffset + 3] << 24);
						this.m_uiContainerCRC = (uint)iContainerCRC;
						byte[] abyAxis = new byte[1];
						if (this.m_Host != null)
						{
							// The axis is read again from the host and clamped as in
							// SetDeviceIdentNo; the serial number is not refreshed here.
							this.m_byDeviceIdentNo = (byte)this.m_Host.GetCurrentAxisNumber();
							if (this.m_byDeviceIdentNo > 3)
							{
								this.m_byDeviceIdentNo = 0;
							}
						}
						// The axis CRC is seeded with the container CRC itself, so the appended
						// value depends on both the file contents and the axis byte; changing the
						// seed breaks the device-side check.
						this.m_tCrcParams.ulInit = this.m_uiContainerCRC;
						abyAxis[0] = this.m_byDeviceIdentNo;
						// The CRC covers only the single axis byte, continuing from the container
						// CRC given as the start value.
						uint uiAxisCRC = sys_crc32.CalculateCRC(this.m_tCrcParams, abyAxis);
						// The appended bytes follow host byte order, which differs from the
						// big-endian order CheckReceivedCRC uses for the reply.
						byte[] bytes = BitConverter.GetBytes(uiAxisCRC);
						// The axis CRC is appended after the existing container CRC, so the sent
						// stream is four bytes longer than the file. BitConverter writes host byte
						// order, which is little-endian on the platforms .NET Framework runs on.
						Array.Resize<byte>(ref this.m_bySafeContainer, this.m_bySafeContainer.Length + 4);
						iOffset = this.m_bySafeContainer.Length - 4;
						this.m_bySafeContainer[iOffset] = bytes[0];
						this.m_bySafeContainer[iOffset + 1] = bytes[1];
						this.m_bySafeContainer[iOffset + 2] = bytes[2];
						this.m_bySafeContainer[iOffset + 3] = bytes[3];
						for (byte byAxis = 0; byAxis < 4; byAxis += 1)
						{
							// Expected replies use the bitwise complement of the container CRC as
							// the seed, unlike the appended value, so the expected values differ
							// from what was sent. All four axes are precomputed so a mismatch can
							// be traced to a wrong axis.
							this.m_tCrcParams.ulInit = ~this.m_uiContainerCRC;
							abyAxis[0] = byAxis;
							this.m_auiExpectedCRC[(int)byAxis] = sys_crc32.CalculateCRC(this.m_tCrcParams, abyAxis);
						}
						// Shows the expected value for the current axis, which is the value
						// CheckReceivedCRC compares against.
						this.txtExpectedCRC.Text = "0x" + this.m_auiExpectedCRC[(int)this.m_byDeviceIdentNo].ToString("X8");
						// Send is enabled only for axis 1 to 3; for any other axis this call also
						// logs the error and adds it to the list.
						if (this.IsDeviceIdentNoValid())
						{
							this.btnSendBytestream.Enabled = true;
							this.btnReset.Enabled = false;
						}
						string strStatus = "Container CRC=0x" + this.m_uiContainerCRC.ToString("X8");
						this.toolStripStatusLabelDownload.Text = strStatus;
						this.toolStripStatusLabelDownload.ForeColor = Color.Black;
					}
					else
					{
						// A read failure and a container of four bytes or fewer end in the same
						// state: no file name and no container.
						CLogger.logMessageExt(eErrorType.ERR, string.Format(Strings.ReadingBinaryFileX0Failed, this.m_strBinaryFileName));
						this.m_strBinaryFileName = "";
						this.m_bySafeContainer = null;
					}
				}
				else
				{
					// The missing-file error goes to the log and the status bar but not to the
					// error list shown on close.
					this.toolStripStatusLabelDownload.Text = string.Format(Strings.FileNotFound, this.loadBinaryFileDialog.SafeFileName);
					CLogger.logMessageExt(eErrorType.ERR, this.toolStripStatusLabelDownload.Text);
					this.toolStripStatusLabelDownload.ForeColor = Color.Red;
					this.m_bySafeContainer = null;
				}
			}
		}

		private void btnDone_Click(object sender, EventArgs e)
		{
			// The designer also gives this button DialogResult OK, so a modal caller receives OK.
			base.Close();
		}

		protected override void Dispose(bool disposing)
		{
			// Disposes the designer-created tooltip and context menu held in components.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls, loads their texts, layout and tooltips from the form's resources,
		/// and connects the button, menu, dialog FileOk and FormClosing handlers to the methods
		/// above.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDownloadPlugIn));
			this.contextMenuStripReceived = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripCopyReceived = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripClearReceived = new System.Windows.Forms.ToolStripMenuItem();
			this.saveToFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.btnSendBytestream = new System.Windows.Forms.Button();
			this.richTextBoxBinary = new System.Windows.Forms.RichTextBox();
			this.toolTipDownload = new System.Windows.Forms.ToolTip(this.components);
			this.btnLoadSafeContainer = new System.Windows.Forms.Button();
			this.btnDone = new System.Windows.Forms.Button();
			this.txtIdentExpected = new System.Windows.Forms.Label();
			this.txtReceivedCRC = new System.Windows.Forms.Label();
			this.txtExpectedCRC = new System.Windows.Forms.Label();
			this.btnReset = new System.Windows.Forms.Button();
			this.lblDeviceIdentNo = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.groupBoxCRC = new System.Windows.Forms.GroupBox();
			this.groupBoxInput = new System.Windows.Forms.GroupBox();
			this.statusStripDownload = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabelDownload = new System.Windows.Forms.ToolStripStatusLabel();
			this.groupBoxDevId = new System.Windows.Forms.GroupBox();
			this.lblDeviceIdentNoDesc = new System.Windows.Forms.Label();
			this.lblSerialNumber = new System.Windows.Forms.Label();
			this.saveBinaryFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.loadBinaryFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.contextMenuStripReceived.SuspendLayout();
			this.groupBoxCRC.SuspendLayout();
			this.groupBoxInput.SuspendLayout();
			this.statusStripDownload.SuspendLayout();
			this.groupBoxDevId.SuspendLayout();
			base.SuspendLayout();
			this.contextMenuStripReceived.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
			{
				this.toolStripCopyReceived,
				this.toolStripClearReceived,
				this.saveToFileToolStripMenuItem
			});
			this.contextMenuStripReceived.Name = "contextMenuStripMessages";
			resources.ApplyResources(this.contextMenuStripReceived, "contextMenuStripReceived");
			this.toolStripCopyReceived.Image = global::SCTLParamView.Properties.Resources.Copy;
			resources.ApplyResources(this.toolStripCopyReceived, "toolStripCopyReceived");
			this.toolStripCopyReceived.Name = "toolStripCopyReceived";
			this.toolStripCopyReceived.Click += new System.EventHandler(this.toolStripCopyReceived_Click);
			this.toolStripClearReceived.Image = global::SCTLParamView.Properties.Resources.Rubber_icon;
			resources.ApplyResources(this.toolStripClearReceived, "toolStripClearReceived");
			this.toolStripClearReceived.Name = "toolStripClearReceived";
			this.toolStripClearReceived.Click += new System.EventHandler(this.toolStripClearReceived_Click);
			this.saveToFileToolStripMenuItem.Image = global::SCTLParamView.Properties.Resources.document_save_as;
			this.saveToFileToolStripMenuItem.Name = "saveToFileToolStripMenuItem";
			resources.ApplyResources(this.saveToFileToolStripMenuItem, "saveToFileToolStripMenuItem");
			this.saveToFileToolStripMenuItem.Click += new System.EventHandler(this.btnSaveReceivedFile_Click);
			resources.ApplyResources(this.btnSendBytestream, "btnSendBytestream");
			this.btnSendBytestream.Name = "btnSendBytestream";
			this.toolTipDownload.SetToolTip(this.btnSendBytestream, resources.GetString("btnSendBytestream.ToolTip"));
			this.btnSendBytestream.UseVisualStyleBackColor = true;
			this.btnSendBytestream.Click += new System.EventHandler(this.btnSendBytestream_Click);
			resources.ApplyResources(this.richTextBoxBinary, "richTextBoxBinary");
			this.richTextBoxBinary.Name = "richTextBoxBinary";
			this.richTextBoxBinary.ReadOnly = true;
			this.richTextBoxBinary.Text = global::SCTLParamView.Properties.Strings.SetNewPasswored;
			this.toolTipDownload.SetToolTip(this.richTextBoxBinary, resources.GetString("richTextBoxBinary.ToolTip"));
			resources.ApplyResources(this.btnLoadSafeContainer, "btnLoadSafeContainer");
			this.btnLoadSafeContainer.Name = "btnLoadSafeContainer";
			this.toolTipDownload.SetToolTip(this.btnLoadSafeContainer, resources.GetString("btnLoadSafeContainer.ToolTip"));
			this.btnLoadSafeContainer.UseVisualStyleBackColor = true;
			this.btnLoadSafeContainer.Click += new System.EventHandler(this.btnLoadSafeContainer_Click);
			this.btnDone.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.btnDone, "btnDone");
			this.btnDone.Name = "btnDone";
			this.toolTipDownload.SetToolTip(this.btnDone, resources.GetString("btnDone.ToolTip"));
			this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
			this.txtIdentExpected.BackColor = System.Drawing.SystemColors.Info;
			this.txtIdentExpected.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.txtIdentExpected, "txtIdentExpected");
			this.txtIdentExpected.Name = "txtIdentExpected";
			this.toolTipDownload.SetToolTip(this.txtIdentExpected, resources.GetString("txtIdentExpected.ToolTip"));
			this.txtReceivedCRC.BackColor = System.Drawing.SystemColors.Info;
			this.txtReceivedCRC.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.txtReceivedCRC, "txtReceivedCRC");
			this.txtReceivedCRC.Name = "txtReceivedCRC";
			this.toolTipDownload.SetToolTip(this.txtReceivedCRC, resources.GetString("txtReceivedCRC.ToolTip"));
			this.txtExpectedCRC.BackColor = System.Drawing.SystemColors.Info;
			this.txtExpectedCRC.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.txtExpectedCRC, "txtExpectedCRC");
			this.txtExpectedCRC.Name = "txtExpectedCRC";
			this.toolTipDownload.SetToolTip(this.txtExpectedCRC, resources.GetString("txtExpectedCRC.ToolTip"));
			resources.ApplyResources(this.btnReset, "btnReset");
			this.btnReset.Name = "btnReset";
			this.toolTipDownload.SetToolTip(this.btnReset, resources.GetString("btnReset.ToolTip"));
			this.btnReset.UseVisualStyleBackColor = true;
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			this.lblDeviceIdentNo.BackColor = System.Drawing.SystemColors.Info;
			this.lblDeviceIdentNo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.lblDeviceIdentNo, "lblDeviceIdentNo");
			this.lblDeviceIdentNo.Name = "lblDeviceIdentNo";
			this.toolTipDownload.SetToolTip(this.lblDeviceIdentNo, resources.GetString("lblDeviceIdentNo.ToolTip"));
			resources.ApplyResources(this.label13, "label13");
			this.label13.Name = "label13";
			resources.ApplyResources(this.label14, "label14");
			this.label14.Name = "label14";
			this.groupBoxCRC.Controls.Add(this.txtExpectedCRC);
			this.groupBoxCRC.Controls.Add(this.txtReceivedCRC);
			this.groupBoxCRC.Controls.Add(this.label14);
			this.groupBoxCRC.Controls.Add(this.label13);
			resources.ApplyResources(this.groupBoxCRC, "groupBoxCRC");
			this.groupBoxCRC.Name = "groupBoxCRC";
			this.groupBoxCRC.TabStop = false;
			this.groupBoxInput.Controls.Add(this.btnReset);
			this.groupBoxInput.Controls.Add(this.richTextBoxBinary);
			this.groupBoxInput.Controls.Add(this.btnLoadSafeContainer);
			this.groupBoxInput.Controls.Add(this.btnSendBytestream);
			this.groupBoxInput.Controls.Add(this.btnDone);
			resources.ApplyResources(this.groupBoxInput, "groupBoxInput");
			this.groupBoxInput.Name = "groupBoxInput";
			this.groupBoxInput.TabStop = false;
			this.statusStripDownload.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
			{
				this.toolStripStatusLabelDownload
			});
			resources.ApplyResources(this.statusStripDownload, "statusStripDownload");
			this.statusStripDownload.Name = "statusStripDownload";
			this.statusStripDownload.SizingGrip = false;
			this.toolStripStatusLabelDownload.Name = "toolStripStatusLabelDownload";
			resources.ApplyResources(this.toolStripStatusLabelDownload, "toolStripStatusLabelDownload");
			this.groupBoxDevId.Controls.Add(this.lblDeviceIdentNoDesc);
			this.groupBoxDevId.Controls.Add(this.txtIdentExpected);
			this.groupBoxDevId.Controls.Add(this.lblDeviceIdentNo);
			this.groupBoxDevId.Controls.Add(this.lblSerialNumber);
			resources.ApplyResources(this.groupBoxDevId, "groupBoxDevId");
			this.groupBoxDevId.Name = "groupBoxDevId";
			this.groupBoxDevId.TabStop = false;
			resources.ApplyResources(this.lblDeviceIdentNoDesc, "lblDeviceIdentNoDesc");
			this.lblDeviceIdentNoDesc.Name = "lblDeviceIdentNoDesc";
			resources.ApplyResources(this.lblSerialNumber, "lblSerialNumber");
			this.lblSerialNumber.Name = "lblSerialNumber";
			resources.ApplyResources(this.saveBinaryFileDialog, "saveBinaryFileDialog");
			this.saveBinaryFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.saveBinaryFileDialog_FileOk);
			resources.ApplyResources(this.loadBinaryFileDialog, "loadBinaryFileDialog");
			this.loadBinaryFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.loadBinaryFileDialog_FileOk);
			base.AcceptButton = this.btnDone;
			resources.ApplyResources(this, "$this");
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.groupBoxDevId);
			base.Controls.Add(this.statusStripDownload);
			base.Controls.Add(this.groupBoxInput);
			base.Controls.Add(this.groupBoxCRC);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			base.Name = "FormDownloadPlugIn";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			base.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormDownloadPlugIn_FormClosing);
			this.contextMenuStripReceived.ResumeLayout(false);
			this.groupBoxCRC.ResumeLayout(false);
			this.groupBoxCRC.PerformLayout();
			this.groupBoxInput.ResumeLayout(false);
			this.statusStripDownload.ResumeLayout(false);
			this.statusStripDownload.PerformLayout();
			this.groupBoxDevId.ResumeLayout(false);
			this.groupBoxDevId.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
