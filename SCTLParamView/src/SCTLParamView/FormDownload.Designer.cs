namespace SCTLParamView
{
    using Microsoft.Win32;
    using SCTL;
    using SCTLParamView.Properties;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO.Ports;
    using System.Text;
    using System.Windows.Forms;
    using Utilities;

    partial class FormDownload
    {
        private IContainer components = null;
        private RichTextBox rtbIncoming;

        private System.Windows.Forms.ComboBox cboPorts;
        private System.Windows.Forms.ComboBox cboBaudRate;
        private System.Windows.Forms.ComboBox cboDataBits;
        private System.Windows.Forms.ComboBox cboStopBits;
        private System.Windows.Forms.ComboBox cboParity;
        private System.Windows.Forms.ComboBox cboHandShaking;
        private System.Windows.Forms.Label lblBreakStatus;
        private System.Windows.Forms.Label lblCTSStatus;
        private System.Windows.Forms.Label lblDSRStatus;
        private System.Windows.Forms.Label lblRIStatus;
        private System.Windows.Forms.Button btnPortState;
        private System.Windows.Forms.RichTextBox rtbOutgoing;
        private System.Windows.Forms.TextBox txtCommand;
        private System.IO.Ports.SerialPort serialPortDevice;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btnSendBytestream;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.RichTextBox richTextBoxBinary;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox cboBlockSize;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtBlockAcknowledge;
        private System.Windows.Forms.GroupBox groupBox1;
        private ToolTip toolTipDownload;
        private ContextMenuStrip contextMenuStripReceived;
        private ToolStripMenuItem toolStripCopyReceived;
        private ToolStripMenuItem toolStripClearReceived;
        private Button btnLoadSafeContainer;
        private SaveFileDialog saveBinaryFileDialog;
        private OpenFileDialog loadBinaryFileDialog;
        private TextBox txtCommandCRC;
        private Label label12;
        private Label label13;
        private Label label14;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private GroupBox groupBox4;
        private Button btnDone;
        private StatusStrip statusStripDownload;
        private ToolStripStatusLabel toolStripStatusLabelDownload;
        private System.Windows.Forms.Timer timerDownloadDlg;
        private CheckBox cbAutomaticSend;
        private Label label15;
        private GroupBox groupBox5;
        private ComboBox cboWaitPorts;
        private ToolStripMenuItem saveToFileToolStripMenuItem;
        private GroupBox groupBox6;
        private TextBox txtCommandIdent;
        private TextBox txtIdentExpected;
        private Label label17;
        private Label label18;
        private Label label19;
        private Label txtIdentReceived;
        private Label txtReceivedCRC;
        private Label txtExpectedCRC;
        private RadioButton rbAsciiIdent;
        private RadioButton rbHexIdent;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDownload));
            this.rtbIncoming = new System.Windows.Forms.RichTextBox();
            this.contextMenuStripReceived = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripCopyReceived = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripClearReceived = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cboPorts = new System.Windows.Forms.ComboBox();
            this.cboBaudRate = new System.Windows.Forms.ComboBox();
            this.cboDataBits = new System.Windows.Forms.ComboBox();
            this.cboStopBits = new System.Windows.Forms.ComboBox();
            this.cboParity = new System.Windows.Forms.ComboBox();
            this.cboHandShaking = new System.Windows.Forms.ComboBox();
            this.lblBreakStatus = new System.Windows.Forms.Label();
            this.lblCTSStatus = new System.Windows.Forms.Label();
            this.lblDSRStatus = new System.Windows.Forms.Label();
            this.lblRIStatus = new System.Windows.Forms.Label();
            this.btnPortState = new System.Windows.Forms.Button();
            this.rtbOutgoing = new System.Windows.Forms.RichTextBox();
            this.txtCommand = new System.Windows.Forms.TextBox();
            this.serialPortDevice = new System.IO.Ports.SerialPort(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.btnSendBytestream = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.richTextBoxBinary = new System.Windows.Forms.RichTextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cboBlockSize = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtBlockAcknowledge = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.toolTipDownload = new System.Windows.Forms.ToolTip(this.components);
            this.btnLoadSafeContainer = new System.Windows.Forms.Button();
            this.txtCommandCRC = new System.Windows.Forms.TextBox();
            this.btnDone = new System.Windows.Forms.Button();
            this.cbAutomaticSend = new System.Windows.Forms.CheckBox();
            this.cboWaitPorts = new System.Windows.Forms.ComboBox();
            this.txtCommandIdent = new System.Windows.Forms.TextBox();
            this.txtIdentExpected = new System.Windows.Forms.TextBox();
            this.txtIdentReceived = new System.Windows.Forms.Label();
            this.txtReceivedCRC = new System.Windows.Forms.Label();
            this.txtExpectedCRC = new System.Windows.Forms.Label();
            this.rbHexIdent = new System.Windows.Forms.RadioButton();
            this.rbAsciiIdent = new System.Windows.Forms.RadioButton();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.statusStripDownload = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelDownload = new System.Windows.Forms.ToolStripStatusLabel();
            this.label15 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.saveBinaryFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.loadBinaryFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.timerDownloadDlg = new System.Windows.Forms.Timer(this.components);
            this.contextMenuStripReceived.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.statusStripDownload.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.SuspendLayout();
            // 
            // rtbIncoming
            // 
            this.rtbIncoming.BackColor = System.Drawing.SystemColors.Info;
            this.rtbIncoming.ContextMenuStrip = this.contextMenuStripReceived;
            resources.ApplyResources(this.rtbIncoming, "rtbIncoming");
            this.rtbIncoming.Name = "rtbIncoming";
            this.rtbIncoming.Text = Properties.Strings.SetNewPasswored;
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
            // cboPorts
            // 
            this.cboPorts.BackColor = System.Drawing.SystemColors.Window;
            this.cboPorts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPorts.FormattingEnabled = true;
            resources.ApplyResources(this.cboPorts, "cboPorts");
            this.cboPorts.Name = "cboPorts";
            this.toolTipDownload.SetToolTip(this.cboPorts, resources.GetString("cboPorts.ToolTip"));
            // 
            // cboBaudRate
            // 
            this.cboBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBaudRate.FormattingEnabled = true;
            resources.ApplyResources(this.cboBaudRate, "cboBaudRate");
            this.cboBaudRate.Name = "cboBaudRate";
            this.toolTipDownload.SetToolTip(this.cboBaudRate, resources.GetString("cboBaudRate.ToolTip"));
            // 
            // cboDataBits
            // 
            this.cboDataBits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDataBits.FormattingEnabled = true;
            resources.ApplyResources(this.cboDataBits, "cboDataBits");
            this.cboDataBits.Name = "cboDataBits";
            this.toolTipDownload.SetToolTip(this.cboDataBits, resources.GetString("cboDataBits.ToolTip"));
            // 
            // cboStopBits
            // 
            this.cboStopBits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboStopBits.FormattingEnabled = true;
            resources.ApplyResources(this.cboStopBits, "cboStopBits");
            this.cboStopBits.Name = "cboStopBits";
            this.toolTipDownload.SetToolTip(this.cboStopBits, resources.GetString("cboStopBits.ToolTip"));
            // 
            // cboParity
            // 
            this.cboParity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboParity.FormattingEnabled = true;
            resources.ApplyResources(this.cboParity, "cboParity");
            this.cboParity.Name = "cboParity";
            this.toolTipDownload.SetToolTip(this.cboParity, resources.GetString("cboParity.ToolTip"));
            // 
            // cboHandShaking
            // 
            this.cboHandShaking.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboHandShaking.FormattingEnabled = true;
            resources.ApplyResources(this.cboHandShaking, "cboHandShaking");
            this.cboHandShaking.Name = "cboHandShaking";
            this.toolTipDownload.SetToolTip(this.cboHandShaking, resources.GetString("cboHandShaking.ToolTip"));
            // 
            // lblBreakStatus
            // 
            resources.ApplyResources(this.lblBreakStatus, "lblBreakStatus");
            this.lblBreakStatus.Name = "lblBreakStatus";
            // 
            // lblCTSStatus
            // 
            resources.ApplyResources(this.lblCTSStatus, "lblCTSStatus");
            this.lblCTSStatus.Name = "lblCTSStatus";
            // 
            // lblDSRStatus
            // 
            resources.ApplyResources(this.lblDSRStatus, "lblDSRStatus");
            this.lblDSRStatus.Name = "lblDSRStatus";
            // 
            // lblRIStatus
            // 
            resources.ApplyResources(this.lblRIStatus, "lblRIStatus");
            this.lblRIStatus.Name = "lblRIStatus";
            // 
            // btnPortState
            // 
            resources.ApplyResources(this.btnPortState, "btnPortState");
            this.btnPortState.Name = "btnPortState";
            this.btnPortState.Tag = "false";
            this.toolTipDownload.SetToolTip(this.btnPortState, resources.GetString("btnPortState.ToolTip"));
            this.btnPortState.UseVisualStyleBackColor = true;
            this.btnPortState.Click += new System.EventHandler(this.btnPortState_Click);
            // 
            // rtbOutgoing
            // 
            resources.ApplyResources(this.rtbOutgoing, "rtbOutgoing");
            this.rtbOutgoing.Name = "rtbOutgoing";
            this.rtbOutgoing.Text = Properties.Strings.SetNewPasswored;
            this.toolTipDownload.SetToolTip(this.rtbOutgoing, resources.GetString("rtbOutgoing.ToolTip"));
            this.rtbOutgoing.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.rtbOutgoing_KeyPress);
            // 
            // txtCommand
            // 
            resources.ApplyResources(this.txtCommand, "txtCommand");
            this.txtCommand.Name = "txtCommand";
            this.toolTipDownload.SetToolTip(this.txtCommand, resources.GetString("txtCommand.ToolTip"));
            this.txtCommand.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCaptureHex_KeyPress);
            this.txtCommand.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // serialPortDevice
            // 
            this.serialPortDevice.BaudRate = 115200;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // btnSendBytestream
            // 
            resources.ApplyResources(this.btnSendBytestream, "btnSendBytestream");
            this.btnSendBytestream.Name = "btnSendBytestream";
            this.toolTipDownload.SetToolTip(this.btnSendBytestream, resources.GetString("btnSendBytestream.ToolTip"));
            this.btnSendBytestream.UseVisualStyleBackColor = true;
            this.btnSendBytestream.Click += new System.EventHandler(this.btnSendBytestream_Click);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // richTextBoxBinary
            // 
            resources.ApplyResources(this.richTextBoxBinary, "richTextBoxBinary");
            this.richTextBoxBinary.Name = "richTextBoxBinary";
            this.richTextBoxBinary.ReadOnly = true;
            this.richTextBoxBinary.Text = Properties.Strings.SetNewPasswored;
            this.toolTipDownload.SetToolTip(this.richTextBoxBinary, resources.GetString("richTextBoxBinary.ToolTip"));
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // cboBlockSize
            // 
            this.cboBlockSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBlockSize.FormattingEnabled = true;
            resources.ApplyResources(this.cboBlockSize, "cboBlockSize");
            this.cboBlockSize.Name = "cboBlockSize";
            this.toolTipDownload.SetToolTip(this.cboBlockSize, resources.GetString("cboBlockSize.ToolTip"));
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // txtBlockAcknowledge
            // 
            resources.ApplyResources(this.txtBlockAcknowledge, "txtBlockAcknowledge");
            this.txtBlockAcknowledge.Name = "txtBlockAcknowledge";
            this.toolTipDownload.SetToolTip(this.txtBlockAcknowledge, resources.GetString("txtBlockAcknowledge.ToolTip"));
            this.txtBlockAcknowledge.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCaptureHex_KeyPress);
            this.txtBlockAcknowledge.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cboParity);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.cboPorts);
            this.groupBox1.Controls.Add(this.txtBlockAcknowledge);
            this.groupBox1.Controls.Add(this.cboBaudRate);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.cboDataBits);
            this.groupBox1.Controls.Add(this.cboBlockSize);
            this.groupBox1.Controls.Add(this.cboStopBits);
            this.groupBox1.Controls.Add(this.cboHandShaking);
            this.groupBox1.Controls.Add(this.txtCommand);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label5);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btnLoadSafeContainer
            // 
            resources.ApplyResources(this.btnLoadSafeContainer, "btnLoadSafeContainer");
            this.btnLoadSafeContainer.Name = "btnLoadSafeContainer";
            this.toolTipDownload.SetToolTip(this.btnLoadSafeContainer, resources.GetString("btnLoadSafeContainer.ToolTip"));
            this.btnLoadSafeContainer.UseVisualStyleBackColor = true;
            this.btnLoadSafeContainer.Click += new System.EventHandler(this.btnLoadSafeContainer_Click);
            // 
            // txtCommandCRC
            // 
            resources.ApplyResources(this.txtCommandCRC, "txtCommandCRC");
            this.txtCommandCRC.Name = "txtCommandCRC";
            this.toolTipDownload.SetToolTip(this.txtCommandCRC, resources.GetString("txtCommandCRC.ToolTip"));
            this.txtCommandCRC.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCaptureHex_KeyPress);
            this.txtCommandCRC.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // btnDone
            // 
            this.btnDone.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnDone, "btnDone");
            this.btnDone.Name = "btnDone";
            this.toolTipDownload.SetToolTip(this.btnDone, resources.GetString("btnDone.ToolTip"));
            // 
            // cbAutomaticSend
            // 
            resources.ApplyResources(this.cbAutomaticSend, "cbAutomaticSend");
            this.cbAutomaticSend.Name = "cbAutomaticSend";
            this.toolTipDownload.SetToolTip(this.cbAutomaticSend, resources.GetString("cbAutomaticSend.ToolTip"));
            this.cbAutomaticSend.CheckedChanged += new System.EventHandler(this.cbAutomaticSend_CheckedChanged);
            // 
            // cboWaitPorts
            // 
            this.cboWaitPorts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboWaitPorts.FormattingEnabled = true;
            resources.ApplyResources(this.cboWaitPorts, "cboWaitPorts");
            this.cboWaitPorts.Name = "cboWaitPorts";
            this.toolTipDownload.SetToolTip(this.cboWaitPorts, resources.GetString("cboWaitPorts.ToolTip"));
            // 
            // txtCommandIdent
            // 
            resources.ApplyResources(this.txtCommandIdent, "txtCommandIdent");
            this.txtCommandIdent.Name = "txtCommandIdent";
            this.toolTipDownload.SetToolTip(this.txtCommandIdent, resources.GetString("txtCommandIdent.ToolTip"));
            this.txtCommandIdent.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCaptureHex_KeyPress);
            this.txtCommandIdent.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // txtIdentExpected
            // 
            resources.ApplyResources(this.txtIdentExpected, "txtIdentExpected");
            this.txtIdentExpected.Name = "txtIdentExpected";
            this.toolTipDownload.SetToolTip(this.txtIdentExpected, resources.GetString("txtIdentExpected.ToolTip"));
            this.txtIdentExpected.TextChanged += new System.EventHandler(this.txtIdentExpected_TextChanged);
            this.txtIdentExpected.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtIdentExpected_KeyPress);
            // 
            // txtIdentReceived
            // 
            this.txtIdentReceived.BackColor = System.Drawing.SystemColors.Info;
            this.txtIdentReceived.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.txtIdentReceived, "txtIdentReceived");
            this.txtIdentReceived.Name = "txtIdentReceived";
            this.toolTipDownload.SetToolTip(this.txtIdentReceived, resources.GetString("txtIdentReceived.ToolTip"));
            this.txtIdentReceived.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // txtReceivedCRC
            // 
            this.txtReceivedCRC.BackColor = System.Drawing.SystemColors.Info;
            this.txtReceivedCRC.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.txtReceivedCRC, "txtReceivedCRC");
            this.txtReceivedCRC.Name = "txtReceivedCRC";
            this.toolTipDownload.SetToolTip(this.txtReceivedCRC, resources.GetString("txtReceivedCRC.ToolTip"));
            this.txtReceivedCRC.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // txtExpectedCRC
            // 
            this.txtExpectedCRC.BackColor = System.Drawing.SystemColors.Info;
            this.txtExpectedCRC.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.txtExpectedCRC, "txtExpectedCRC");
            this.txtExpectedCRC.Name = "txtExpectedCRC";
            this.toolTipDownload.SetToolTip(this.txtExpectedCRC, resources.GetString("txtExpectedCRC.ToolTip"));
            this.txtExpectedCRC.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_PreviewKeyDown);
            // 
            // rbHexIdent
            // 
            resources.ApplyResources(this.rbHexIdent, "rbHexIdent");
            this.rbHexIdent.Name = "rbHexIdent";
            this.toolTipDownload.SetToolTip(this.rbHexIdent, resources.GetString("rbHexIdent.ToolTip"));
            this.rbHexIdent.UseVisualStyleBackColor = true;
            this.rbHexIdent.CheckedChanged += new System.EventHandler(this.rbHexIdent_CheckedChanged);
            // 
            // rbAsciiIdent
            // 
            resources.ApplyResources(this.rbAsciiIdent, "rbAsciiIdent");
            this.rbAsciiIdent.Checked = true;
            this.rbAsciiIdent.Name = "rbAsciiIdent";
            this.rbAsciiIdent.TabStop = true;
            this.toolTipDownload.SetToolTip(this.rbAsciiIdent, resources.GetString("rbAsciiIdent.ToolTip"));
            this.rbAsciiIdent.UseVisualStyleBackColor = true;
            this.rbAsciiIdent.CheckedChanged += new System.EventHandler(this.rbAsciiIdent_CheckedChanged);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtExpectedCRC);
            this.groupBox2.Controls.Add(this.txtReceivedCRC);
            this.groupBox2.Controls.Add(this.txtCommandCRC);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.label13);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.richTextBoxBinary);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.rtbIncoming);
            this.groupBox4.Controls.Add(this.lblBreakStatus);
            this.groupBox4.Controls.Add(this.lblCTSStatus);
            this.groupBox4.Controls.Add(this.lblDSRStatus);
            this.groupBox4.Controls.Add(this.lblRIStatus);
            this.groupBox4.Controls.Add(this.rtbOutgoing);
            this.groupBox4.Controls.Add(this.label9);
            this.groupBox4.Controls.Add(this.label7);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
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
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.cboWaitPorts);
            this.groupBox5.Controls.Add(this.label15);
            this.groupBox5.Controls.Add(this.cbAutomaticSend);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.rbAsciiIdent);
            this.groupBox6.Controls.Add(this.rbHexIdent);
            this.groupBox6.Controls.Add(this.txtIdentReceived);
            this.groupBox6.Controls.Add(this.txtCommandIdent);
            this.groupBox6.Controls.Add(this.txtIdentExpected);
            this.groupBox6.Controls.Add(this.label17);
            this.groupBox6.Controls.Add(this.label18);
            this.groupBox6.Controls.Add(this.label19);
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // saveBinaryFileDialog
            // 
            resources.ApplyResources(this.saveBinaryFileDialog, "saveBinaryFileDialog");
            this.saveBinaryFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.saveBinaryFileDialog_FileOk);
            // 
            // loadBinaryFileDialog
            // 
            resources.ApplyResources(this.loadBinaryFileDialog, "loadBinaryFileDialog");
            this.loadBinaryFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.loadBinaryFileDialog_FileOk);
            // 
            // timerDownloadDlg
            // 
            this.timerDownloadDlg.Tick += new System.EventHandler(this.timerDownloadDlg_Tick);
            // 
            // FormDownload
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.statusStripDownload);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.btnLoadSafeContainer);
            this.Controls.Add(this.btnSendBytestream);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnPortState);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDownload";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormDownload_FormClosing);
            this.contextMenuStripReceived.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.statusStripDownload.ResumeLayout(false);
            this.statusStripDownload.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
