/*
 * Hosts the main window of a parameter editor. It reads an INI configuration, builds a
 * manufacturer/device/module tree from an iSCTL library object, and lets the user create, open,
 * edit, validate, save and export a project held in a ProjectDataSet. Checking a module node loads
 * its ModuleDescription and fills a column of group radio buttons. Checking a group asks
 * CSafeParamViewer to render that group's parameters, and value edits come back through
 * CommitParamValue and RevokeParamValue into the project via the library. Most state sits in
 * shared fields (current project, module description, selected device and module, two modified
 * flags), and project-switching actions first pass through warnActiveProject so unsaved work is
 * settled. Log lines are queued through CLogger and drained by a timer into a coloured log box; a
 * static s_mainDlg lets other classes reach the single form instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml;
using Microsoft.Win32;
using Utilities;
using SCTL;
using ExchangeContract;
using SCTLParamView;
using Properties = SCTLParamView.Properties;

namespace SCTLParamViewDll
{
    /// <summary>
    /// Implements IPlugIn so a host can attach through RegisterHost and trigger the download and
    /// upload dialogs or push error text into the log; without a host the form works on its own,
    /// and every host-related step checks _oHost or is only reached from host events.
    /// </summary>
    public class FormMainDialog : Form, IPlugIn
    {
        /// <summary>
        /// Sentinel file name for a project that has never been written. saveProject_Click compares
        /// the save name against it to choose between a direct write and the Save As dialog, and a
        /// failed Save As puts it back so the next Save asks for a name again.
        /// </summary>
        private const string m_strUnsavedFileName = "<unsaved>";
        #region "Definition of references and data elements"
        /// <summary>
        /// Set only by RegisterHost; null when the form runs standalone, which is why
        /// MainDialog_FormClosed tests it before removing the three event handlers.
        /// </summary>
        private IHost _oHost = null;
        /// <summary>
        /// Renders the standard parameter table and calls back into this form through three
        /// delegates set in the constructor: the Accept-All enable switch, CommitParamValue and
        /// RevokeParamValue.
        /// </summary>
        CSafeParamViewer    m_SafeParamViewer = null;       // This is part of the sctl dll project
        /// <summary>
        /// Drives the list shown by ShowConfirmDialog in the custom view; it shares the same commit
        /// and revoke callbacks as the viewer, so both paths update m_tProject through the library.
        /// </summary>
        CConfirmParamList   m_ConfirmList = null;           // This is part of the sctl dll project
        eFormTypeShown      m_LastShown = eFormTypeShown.Nothing;
        /// <summary>
        /// Threshold used by printMessage: TST lines need 5 or more, INF 4 or more, WARN 3 or more,
        /// ERR 2 or more, while FAT and the two exception types print at any level. The default of
        /// 4 therefore hides only TST lines.
        /// </summary>
        int                 m_nTraceLevel = 4;
        ulong               m_ulTickCount = 0;

        public IniFile      m_IniFile = null;               // This is the common configuration file

        iSCTL               m_SctlDll = null;               // The SCTL Dll ob ject

        /// <summary>
        /// Filled by SCTL_GetManufacturerList in InitializeSCTL and used as the loop source there.
        /// The device and module lists below are overwritten for every manufacturer and device, so
        /// after startup they hold only the last ones read.
        /// </summary>
        List<string>        m_ManufacturerList = null;      // A List of all Manufacturers
        List<string>        m_DeviceList = null;            // A List of all Devices
        List<string>        m_ModuleList = null;            // A List of all Modules
        /// <summary>
        /// Null whenever no module is loaded. It is required before a project is created, before
        /// group buttons are built and before hidden values are committed, and it is dropped
        /// together with the group panel whenever the tree selection moves to another module.
        /// </summary>
        ModuleDescription   m_tModuleDesc = null;           // The description of the module just expanded
        /// <summary>
        /// Null means no project; IsProjectValid tests exactly this. It is replaced by
        /// SCTL_CreateProject or SCTL_ReadProjectFile and set back to null by closeActiveProject,
        /// by a failed plausibility check on creation, and by a read whose module is missing from
        /// the tree.
        /// </summary>
        ProjectDataSet      m_tProject = null;              // Current active project, consisting of description, project info and parameter values
        /// <summary>
        /// Device and module names use the empty string for "nothing selected"; newProject_Click,
        /// CreateNewSctlProject and the description and serial number commands all require both to
        /// be non-empty.
        /// </summary>
        string              m_strSelectedDevice = "";       // Device the user selected most recently
        string              m_strSelectedModule = "";       // Module the user selected most recently
        /// <summary>
        /// Set by InitializeConfigPath from the constructor argument; GetInputPath expands it when
        /// it is relative, and help files, html pages and images are looked up beneath it.
        /// </summary>
        public string       m_strInputPath;                 // Path to the sctl and parameter definition files
        /// <summary>
        /// Changes whenever the user picks a file in another folder (open, save as, delete, export,
        /// container import); each of those paths also calls SCTL_SetOutputPath so the library
        /// reads and writes in the same folder.
        /// </summary>
        public string       m_strOutputPath;                // Path to the project files
        /// <summary>
        /// Holds a bare file name, never a folder: the folder is set separately through
        /// SCTL_SetOutputPath, and SCTL_WriteProjectFile receives only this name.
        /// </summary>
        string              m_strSaveProjFileName = m_strUnsavedFileName;       // Project File Name for the Save operations
        /// <summary>
        /// Replaced by the command-line project name in the constructor; saveProject_Click appends
        /// the project extension before using it for an unsaved project, and closeActiveProject
        /// copies it back into the save name.
        /// </summary>
        string              m_strDefaultProjectFileName = m_strUnsavedFileName; // Project File Name of an unsaved project
        /// <summary>
        /// Both flags are tested by warnActiveProject to decide whether to prompt, and both are
        /// cleared only after a successful project write or by closeActiveProject.
        /// </summary>
        bool                m_bProjectModified;             // Indicates project description has been modified
        bool                m_bParameterModified;           // Indicates parameter values have been modified
        /// <summary>
        /// Used in the open, save and delete dialog filters and appended to command-line project
        /// names; the INI value ProjectFileExt overrides it during construction.
        /// </summary>
        string              m_strProjectFileExt = "sctl";   // Project file extension, default "sctl"
        string              m_strBinaryFileExt = "bin";     // Binary file extension, default "bin"
        public string       m_strIniFilePath;
        /// <summary>
        /// Overwritten from the INI during construction, passed to SCTL_SetManufacturer, used in
        /// the current-user registry key path and the default output folder, and replaced when a
        /// tree selection switches manufacturer.
        /// </summary>
        string              m_strManufacturer = "TalveVio"; // Manufacturer from ini file configuration OR from protected or default parameter file
        /// <summary>
        /// Tracks which manufacturer the library currently has selected, so
        /// treeViewDevices_AfterCheck calls SCTL_SelectChangeManufacturer only when a different one
        /// is checked; it is set to the empty string after a failed selection.
        /// </summary>
        string              m_strManufacturerSelected = ""; // Manufacturer selected from the device tree view
        string              m_strUserName = "Unknown";      // User Name for the safety verification of the parameter file
        /// <summary>
        /// Sent to the library with SCTL_SetPassword after initialization, again after a login, and
        /// again before stream generation in ValidateParameterValues.
        /// </summary>
        string              m_strSafetyPassword = "";       // Password for the safety verification of the parameter file, [COMMON] SafetyPassword until a login
        /// <summary>
        /// Set by loginSafety from the login dialog, or forced to true when the NoLogin registry
        /// value is non-zero; loginSafety uses it to enable or disable the export and
        /// remove-container commands.
        /// </summary>
        bool                m_bSafetyQualifiedUser = false; // Flags safety qualified user if true
        protected ComponentResourceManager m_resManager;
        /// <summary>
        /// Unlike the three flags below, which come from the INI, this one is read from the current
        /// user's registry key in the constructor; it is passed on to showModuleParameter.
        /// </summary>
        int                 m_iShowStoredLabel = 0;         // Flag for additionally displaying the stored value. Default 0: Off
        int                 m_iShowFirstRowParamID = 0;     // Flag for additionally displaying the parameter ID. Default 0: Off
        int                 m_iHideAcceptAllButton = 0;     // Flag for hiding the Accept-All button. Default 0: Button is visible
        int                 m_iHideDeviceTreeView = 0;      // Flag for hiding the tree view. Default 0: Tree view is visible
        CParameterListPrinter   m_tParamPrinter = null;     // Reference to the parameter printer
        /// <summary>
        /// Created once in the constructor and reused; DisplayParameterTable hides it on every
        /// group change and shows it again only when a matching html page exists.
        /// </summary>
        FormParamDetails    m_dlgParamDetails = null;       // Reference to the details help dialog
        /// <summary>
        /// Created on the first request for an html help file and reused afterwards, so its size
        /// and position are fixed when it is first made.
        /// </summary>
        FormParamDetails    m_dlgOnlHelp = null;            // Reference to the online help dialog
        /// <summary>
        /// The download and upload dialogs are rebuilt only when null or disposed, so an already
        /// open dialog keeps the arguments it was constructed with.
        /// </summary>
        FormDownloadPlugIn  m_dlgDownloadPlugIn = null;     // Reference to the download dialog
        FormUploadPlugIn    m_dlgUploadPlugIn = null;       // Reference to the upload dialog
        /// <summary>
        /// Created in code in the constructor rather than in InitializeComponent and added to
        /// tlpDevices; its AfterCheck handler drives all manufacturer, device and module selection.
        /// </summary>
        ExTreeView          treeViewDevices = null;         // Ref to the device manager
        /// <summary>
        /// When true, Accept All goes through AcceptAllParametersCustom and the confirm dialog
        /// instead of the viewer's acceptAllParameters; static code reads it through
        /// IsCustomViewActive.
        /// </summary>
        bool                m_bParameterCustomView = false; // Indicates custom view, default false
        /// <summary>
        /// Stored in lower case; it also serves as the key into each help entry's language
        /// dictionary, so a language missing from the help XML yields the fallback text in
        /// GetControlHelpDisplay.
        /// </summary>
        public string       m_strActiveLanguage = "en";     // "en" or "de", default is "en"
        /// <summary>
        /// Keyed by control name, each entry holding a dictionary keyed by language code; built
        /// once by ReadSctlHelpTexts and read by GetControlHelpDisplay.
        /// </summary>
        public Dictionary<string, HelpCtrlEntry> m_dictHelpDisplay = null;
        /// <summary>
        /// Reentrancy guard held for the whole of openProject_Click, including the modal prompts
        /// and the file dialog; every path out of that method clears it.
        /// </summary>
        bool                m_bSyncOpenProject = false;     // Sync. the Open project file dialog (prevent multiple calls by two events)
        /// <summary>
        /// Set after a container import and cleared when a project is created or read; while set,
        /// ValidateParameterValues and exportBinary_Click show a warning box before doing their
        /// work.
        /// </summary>
        bool                m_bSafeContainerImportActive = false; // If this flag is set, the Attention-Box is shown before validate or export
        /// <summary>
        /// Single-instance reference set in the constructor and cleared in MainDialog_FormClosed;
        /// getSctlAccess, IsCustomViewActive, GetActiveLanguage and ShowParameterHelp fall back to
        /// defaults while it is null.
        /// </summary>
        public static       FormMainDialog s_mainDlg = null;

        /// <summary>
        /// Recreated together with the group panel and set to null whenever that panel is cleared,
        /// so enableAcceptAllButton has nothing to change while no groups are shown.
        /// </summary>
        private System.Windows.Forms.Button m_btnAcceptAll;

        #endregion "Definition of references and data elements"
        #region "Main Form -all handling"
        /// <summary>
        /// Subscribes to the host's download, upload and error events; MainDialog_FormClosed
        /// removes the same three handlers. It returns true unconditionally.
        /// </summary>
        public bool RegisterHost(IHost host)
        {
            _oHost = host;
            _oHost.StartDownload += new System.EventHandler(_oHost_StartDownload);
            _oHost.StartUpload   += new System.EventHandler(_oHost_StartUpload);
            _oHost.logError += new MsgEventHandler(_oHost_logError);
            logMessage(eErrorType.INF, "Register of external host interface done.");
            return true;
        }

        /// <summary>
        /// Opens the non-modal download dialog on the host's request. The CRC passed is the
        /// project's first CRC only when both CRC arrays are non-empty and its valid flag is set,
        /// otherwise 0; without a project a warning is shown, yet the dialog still opens with an
        /// empty serial number.
        /// </summary>
        private void _oHost_StartDownload(object sender, EventArgs e)
        {
            try
            {
                uint nCRC = 0;
                if (IsProjectValid())
                {
                    // Both arrays are checked for length before index 0 is read, because a project
                    // that has not been validated may carry no CRC entries yet.
                    if (m_tProject.m_CrcValues.Length > 0 && m_tProject.m_CrcValuesValid.Length > 0)
                    {
                        if (m_tProject.m_CrcValuesValid[0])
                        {
                            nCRC = m_tProject.m_CrcValues[0];
                        }
                    }
                }
                else
                {
                    MessageBox.Show(this, Properties.Strings.NoProjectAvailable, Properties.Strings.FileDownload, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    logMessage(eErrorType.ERR, Properties.Strings.NoProjectAvailable);
                }

                // An existing dialog is reused as is, so the CRC and serial number it received at
                // construction remain in effect even if the project has since changed.
                if (m_dlgDownloadPlugIn == null || m_dlgDownloadPlugIn.IsDisposed)
                {
                    m_dlgDownloadPlugIn = new FormDownloadPlugIn(m_strOutputPath,
                                                                 IsProjectValid() ? m_tProject.m_SerialNumber : "",
                                                                 ref m_SctlDll,
                                                                 ref m_IniFile,
                                                                 ref _oHost,
                                                                 nCRC);
                }
                // Setting Owner keeps the dialog above the main form and ties its minimising and
                // closing to the main form.
                m_dlgDownloadPlugIn.Owner = this;
                m_dlgDownloadPlugIn.Show();
                m_dlgDownloadPlugIn.BringToFront();
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, so a failure here leaves no message box; the text
                // appears in the log box at the next timer tick.
                logMessage(eErrorType.ERR, "PlugIn Download: " + ex.Message);
            }
        }
        /// <summary>
        /// Same pattern as the download handler but without a CRC; the serial number is the
        /// project's, or empty when no project is open.
        /// </summary>
        private void _oHost_StartUpload(object sender, EventArgs e)
        {
            try
            {
                if (m_dlgUploadPlugIn == null || m_dlgUploadPlugIn.IsDisposed)
                {
                    m_dlgUploadPlugIn = new FormUploadPlugIn(m_strOutputPath,
                                                             IsProjectValid() ? m_tProject.m_SerialNumber : "",
                                                             ref m_SctlDll,
                                                             ref m_IniFile,
                                                             ref _oHost);
                }
                m_dlgUploadPlugIn.Owner = this;
                m_dlgUploadPlugIn.Show();
                m_dlgUploadPlugIn.BringToFront();
            }
            catch (Exception ex)
            {
                logMessage(eErrorType.ERR, "PlugIn Upload: " + ex.Message);
            }
        }

        /// <summary>
        /// Host errors are queued as ERR lines through the shared logger and appear in the log box
        /// only when the timer drains the queue; a null argument is ignored.
        /// </summary>
        private void _oHost_logError(object sender, MsgEventArgs eArgs)
        {
            if (eArgs != null)
            {
                CLogger.logMessageExt(eErrorType.ERR, eArgs.m_Message);
            }
        }

        /// <summary>
        /// Gives other classes the single main form, for example as a dialog owner; null before
        /// construction and after the form has closed.
        /// </summary>
        public static Form GetMainForm()
        {
            return s_mainDlg;
        }
        /// <summary>
        /// Lets other classes reach the library object of the running form; null before
        /// construction or after MainDialog_FormClosed.
        /// </summary>
        public static iSCTL getSctlAccess()
        {
            if(s_mainDlg != null) return s_mainDlg.m_SctlDll;
            return null;
        }
        /// <summary>
        /// Returns false while no form exists, otherwise the ParameterCustomView setting read from
        /// the INI at startup.
        /// </summary>
        public static bool IsCustomViewActive()
        {
            bool bCustom = false;
            if (s_mainDlg != null)
            {
                bCustom = s_mainDlg.m_bParameterCustomView;
            }
            return bCustom;
        }

        /// <summary>
        /// The only test for an open project used throughout the form; a non-null m_tProject is
        /// treated as open.
        /// </summary>
        public bool IsProjectValid()
        {
            return (m_tProject != null);
        }

        // Main dialog constructor
        public FormMainDialog(string ConfigPath, string OutputPath, string ProjectFileName)
        {
            // Variables
            string strReg;
            // strError receives the INI status text from InitializeConfigPath; it is logged only
            // after InitializeComponent, with the severity that call returned.
            string strError = "";
            string strMsg = "";
            eErrorType ini_log;
            int iOption;

            // Some objects initialized in InitializeComponent() functions
            ini_log = InitializeConfigPath(ref ConfigPath, ref strError);
            // InitializeConfigPath must come first: it sets the thread's UI culture from the INI,
            // and the ApplyResources calls in InitializeComponent look resources up under that
            // culture, so the controls are built in the configured language.
            InitializeComponent();
            logMessage(ini_log, strError);

            // Create device list. The device list is created dynamically depending on the read SCTL Dlls
            // The implementation can be used for every Longterm- and Shorttermmodule
            treeViewDevices = new ExTreeView();
            // The tree fills its table cell; location and size are overridden by the docking.
            treeViewDevices.Dock = DockStyle.Fill;
            treeViewDevices.Location = new System.Drawing.Point(0, 22);
            treeViewDevices.Name = "treeViewDevices";
            treeViewDevices.Size = new System.Drawing.Size(174, 272);
            treeViewDevices.TabIndex = 0;
            toolTipMainDlg.SetToolTip(treeViewDevices, "List of devices");
            // Wired here because the tree does not exist when InitializeComponent runs.
            this.treeViewDevices.AfterCheck += new TreeViewEventHandler(this.treeViewDevices_AfterCheck);
            tlpDevices.Controls.Add(treeViewDevices);
            // s_mainDlg is assigned before the viewer receives enableAcceptAllButton, which reads
            // the button through this static reference.
            s_mainDlg = this;

            // The generic param view sits in
            m_tParamPrinter = new CParameterListPrinter();

            // Set culture info to US
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");

            // Set the active language
            if (m_strActiveLanguage == "en")
            {
                // The menu check marks follow m_strActiveLanguage, which InitializeConfigPath may
                // already have replaced from the INI; any value other than "en" checks German.
                germanToolStripMenuItem.Checked = false;
                englishToolStripMenuItem.Checked = true;
            }
            else
            {
                englishToolStripMenuItem.Checked = false;
                germanToolStripMenuItem.Checked = true;
            }
            // Prepare the log window
            // Always execute the clear call which aligns the log window position
            txtErrorMessages.Clear();

            // Create the instance of SafeParamViewer. SafeParamViewer handles the parameters
            m_SafeParamViewer = new CSafeParamViewer();
            // The viewer gets three callbacks into this form: the Accept-All enable switch and the
            // commit and revoke paths, which write through the library into m_tProject and set the
            // parameter modified flag.
            m_SafeParamViewer.SetAcceptButtonFunc(enableAcceptAllButton);
            m_SafeParamViewer.SetCommitParamValueFunc(CommitParamValue);
            m_SafeParamViewer.SetRevokeParamValueFunc(RevokeParamValue);
            m_SafeParamViewer.formatParameterView(tableLayoutPanelParameter);
            // The confirm list uses the same commit and revoke callbacks, so values accepted or
            // revoked in the confirm dialog land in the same project.
            m_ConfirmList = new CConfirmParamList();
            m_ConfirmList.SetCommitParamValueFunc(CommitParamValue);
            m_ConfirmList.SetRevokeParamValueFunc(RevokeParamValue);

            // Create the parameter details dialog
            m_dlgParamDetails = new FormParamDetails(this);

            // Log flow
            // Start
            logMessage(eErrorType.INF, Properties.Strings.ProgramStart);

            // The library object is created before anything asks for its version or its float
            // epsilon; the epsilon is copied into a static of CSafeParamViewer and so applies to
            // every viewer instance.
            m_SctlDll = new iSCTL();
            string strVersion = null;

            // Report startup informations, version information etc.
            m_SctlDll.SCTL_GetVersionInfo(ref strVersion);
            // The version string filled by SCTL_GetVersionInfo is only logged here;
            // showAboutDialog asks for it again.
            logMessage(eErrorType.INF, string.Format(Properties.Strings.SCTLVersion, strVersion));
            // Refresh the checksum epsilon after logging dll value
            CSafeParamViewer.SetFloatEpsilon(m_SctlDll.SCTL_GetFloatEpsilon());

            // Get control info
            // First get some settings of the main window from the ini-file
            // The next values control the behaviour of the parameter tables
            strReg = m_IniFile.GetString("COMMON", "TableColumnWith", "");
            // An empty TableColumnWith keeps the viewer's own column widths; otherwise the
            // comma-separated list is handed to the viewer unchanged.
            if (strReg.Length > 0)
            {
                m_SafeParamViewer.SetTableColumnWith(strReg, ',');
            }

            // Block for project file handling options
            m_strProjectFileExt = m_IniFile.GetString("COMMON", "ProjectFileExt", "sctl");
            // Extension settings must be read before any project path is composed below, because
            // the command-line project name gets the project extension appended.
            m_strBinaryFileExt = m_IniFile.GetString("COMMON", "BinaryFileExt", "bin");
            m_strManufacturer = m_IniFile.GetString("COMMON", "Manufacturer", "TalveVio");
            // Prepare paths
            m_strOutputPath = m_IniFile.ReplaceEnvironmentVars(OutputPath);
            // The output folder is resolved in three steps: the constructor argument after
            // environment-variable expansion, then the INI ProjectFolderPath, then a folder built
            // under the machine's Common Documents and created on disk. Without an INI the second
            // step reads "NO_INI_FILE", which does not exist as a folder, so the third step runs.
            if (!Directory.Exists(m_strOutputPath))
            {
                // Set command line parameter path was invalid or contained session configuration only, use ini value
                m_strOutputPath = m_IniFile.GetString("COMMON", "ProjectFolderPath", "NO_INI_FILE");
                m_strOutputPath = m_IniFile.ReplaceEnvironmentVars(m_strOutputPath);

                if (!Directory.Exists(m_strOutputPath))
                {
                    logMessage(eErrorType.WARN, string.Format(Properties.Strings.InvalidProjectFolderPath, m_strOutputPath));
                    // Get the default output path
                    m_strOutputPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    // If the registry value name is absent, GetValue returns the default passed
                    // in, the current user's documents folder; an exception is swallowed and also
                    // leaves that folder in place.
                    strReg = @"HKEY_LOCAL_MACHINE";
                    strReg += @"\SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders";
                    try
                    {
                        m_strOutputPath = (string)Registry.GetValue(strReg, "Common Documents", m_strOutputPath);
                    }
                    catch (Exception)
                    {
                    }
                    // Add project name based on manufacturer
                    m_strOutputPath = Path.Combine(m_strOutputPath, m_strManufacturer, "SCTL Parameter Viewer", "data");
                    // Create the directory
                    Directory.CreateDirectory(m_strOutputPath);
                    // Keep the path for the session
                    m_IniFile.WriteValue("COMMON", "ProjectFolderPath", m_strOutputPath);
                }
            }
            // Both paths are logged at INF level; these lines reach the log box only once the
            // timer starts at the end of construction.
            logMessage(eErrorType.INF, string.Format(Properties.Strings.UsingInputPath, m_strInputPath));
            logMessage(eErrorType.INF, string.Format(Properties.Strings.UsingOutputPath, m_strOutputPath));

            // Calculate the exe checksum AFTER both paths are known, the SctlDll uses the output path
            logMessage(eErrorType.INF, Properties.Strings.CheckingExeFile + m_strOutputPath);
            // The expected hash for the assembly that contains CSafeParamViewer comes from the INI
            // key MD5CheckSumGuiDll and is compared by VerifyExecutableFile.
            strReg = m_IniFile.GetString("COMMON", "MD5CheckSumGuiDll", "");

            Assembly fileAssembly = Assembly.GetAssembly(typeof(CSafeParamViewer));
            string strFileName = fileAssembly.Location;
            // On a failed check the form is closed and the application told to exit, and the whole
            // else branch, including tree building, login and the log timer, is skipped.
            if (!CSafeParamViewer.VerifyExecutableFile(strFileName, strReg))
            {
                Close();
                Application.Exit();
            }
            else
            {
                logMessage(eErrorType.INF, Properties.Strings.StartCreateSCTL);

                // Fill the tree views manually for the first time
                treeViewDevices.ImageList = imageListMain;
                // Image index 0 in imageListMain is the question image and index 1 the checked
                // image; the tree code pairs Checked with 1 and unchecked with 0 everywhere.
                treeViewDevices.ImageIndex = 0;
                treeViewDevices.SelectedImageIndex = 0;

                // Variants in display behavior
                m_iShowFirstRowParamID = m_IniFile.GetInt32("COMMON", "FirstRowParamID", 0);
                m_iHideAcceptAllButton = m_IniFile.GetInt32("COMMON", "HideAcceptAllButton", 0);
                m_iHideDeviceTreeView = m_IniFile.GetInt32("COMMON", "HideDeviceTreeView", 0);

                // Read once here; later changes to the INI take effect only on the next
                // construction.
                iOption = m_IniFile.GetInt32("COMMON", "ParameterCustomView", 0);
                if (iOption != 0)
                {
                    m_bParameterCustomView = true;
                }
                else
                {
                    m_bParameterCustomView = false;
                }

                // Deactivate the download button if it is standalone version
                iOption = m_IniFile.GetInt32("COMMON", "HideDeviceDownload", 0);
                // Hides both the Download menu item and its toolbar button.
                if (iOption != 0)
                {
                    downloadContainerMenuItem.Visible = false;
                    tsbDeviceDownload.Visible = false;
                }

                // Hide the menu bar if this is the runtime tool
                iOption = m_IniFile.GetInt32("COMMON", "HideMenuBar", 0);
                // With the menu bar hidden, the toolbar buttons are the only way to reach the
                // commands they duplicate.
                if (iOption != 0)
                {
                    msEditor.Visible = false;
                }

                // Hide the tool bar if this is the runtime tool
                iOption = m_IniFile.GetInt32("COMMON", "HideToolBar", 0);
                if (iOption != 0)
                {
                    tsEditor.Visible = false;
                }

                // Disables and hides both the New toolbar button and the New menu item so neither
                // route can start a new project.
                iOption = m_IniFile.GetInt32("COMMON", "HideNewProject", 0);
                if (iOption != 0)
                {
                    tsbNewProject.Enabled = false;
                    tsbNewProject.Visible = false;
                    newToolStripMenuItem.Enabled = false;
                    newToolStripMenuItem.Visible = false;
                }

                // Only the toolbar Close button is hidden; the Close Project menu item stays
                // available.
                iOption = m_IniFile.GetInt32("COMMON", "HideCloseProject", 0);
                if (iOption != 0)
                {
                    tsbCloseProject.Enabled = false;
                    tsbCloseProject.Visible = false;
                }

                // Import a safe container, this can be hidden to prevent unauthorized changes if the download is allowed
                iOption = m_IniFile.GetInt32("COMMON", "ImportSafeContainer", 0);
                // Makes the import command visible and enabled; with the switch at 0 it keeps the
                // state set in the designer.
                if (iOption != 0)
                {
                    importSafeContainerExpertToolStripMenuItem.Visible = true;
                    importSafeContainerExpertToolStripMenuItem.Enabled = true;
                }

                // Only the toolbar button is hidden; validation remains reachable through the menu
                // and is still run by export.
                iOption = m_IniFile.GetInt32("COMMON", "HideToolBarValidateParam", 0);
                if (iOption != 0)
                {
                    tsbValidateParam.Visible = false;
                }

                // Only the toolbar button is hidden; the help menu item is unaffected.
                iOption = m_IniFile.GetInt32("COMMON", "HideToolBarViewHelp", 0);
                if (iOption != 0)
                {
                    tsbViewHelp.Visible = false;
                }

                // Read the shown label setting
                try
                {
                    // The key is HKEY_CURRENT_USER\SOFTWARE\<manufacturer>\<executing assembly
                    // name>. When the key is missing, GetValue returns null and the int cast
                    // throws; the catch then leaves the field at its initial 0. A value of another
                    // type ends the same way.
                    strReg = @"HKEY_CURRENT_USER\SOFTWARE\";
                    strReg += m_strManufacturer;
                    strReg += @"\";
                    strReg += System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
                    m_iShowStoredLabel = (int)Registry.GetValue(strReg, "ShowStoredLabel", 0);
                }
                catch (Exception)
                {
                }

                // Read the Login setting
                int iNoLogin = 0;
                // Same key as above; a missing key or a non-integer value leaves iNoLogin at 0,
                // which leads to the login dialog.
                try
                {
                    strReg = @"HKEY_CURRENT_USER\SOFTWARE\";
                    strReg += m_strManufacturer;
                    strReg += @"\";
                    strReg += System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
                    iNoLogin = (int)Registry.GetValue(strReg, "NoLogin", 0);
                }
                catch (Exception)
                {
                }

                // Evaluate persistent security view settings
                m_strUserName = Environment.UserName;
                m_strSafetyPassword = m_IniFile.GetString("COMMON", "SafetyPassword", "");
                // A non-zero NoLogin hides the login command and grants qualified status without
                // any dialog; the password remains the INI SafetyPassword read just above.
                if (iNoLogin != 0)
                {
                    loginToolStripMenuItem.Enabled = false;
                    loginToolStripMenuItem.Visible = false;
                    m_bSafetyQualifiedUser = true;
                }
                else
                {
                    // Login dialog
                    loginSafety();
                }

                // The min/max-as-enum switch is set only on the uint instantiation of
                // CLabelTextBoxControl.
                iOption = m_IniFile.GetInt32("COMMON", "ShowMinMaxAsEnum", 0);
                if (iOption != 0)
                {
                    CLabelTextBoxControl<uint>.s_gShowMinMaxAsEnum = true;
                }
                // Static fields of a generic class exist separately for each type argument, so
                // each of the five instantiations used by the viewer is switched on one by one.
                iOption = m_IniFile.GetInt32("COMMON", "ShowToolTipsExtended", 0);
                if (iOption != 0)
                {
                    CLabelTextBoxControl<int>.s_gShowToolTipsExtended = true;
                    CLabelTextBoxControl<uint>.s_gShowToolTipsExtended = true;
                    CLabelTextBoxControl<long>.s_gShowToolTipsExtended = true;
                    CLabelTextBoxControl<float>.s_gShowToolTipsExtended = true;
                    CLabelTextBoxControl<CDummyString>.s_gShowToolTipsExtended = true;
                }
                // Copied as an integer; CSafeParamViewer interprets it.
                CSafeParamViewer.s_giHideParamIdentToolTip = m_IniFile.GetInt32("COMMON", "HideParamIdentToolTip", 0);

                // Change the form title by values from the AssemblyInfo.cs file
                Assembly executable = Assembly.GetExecutingAssembly();
                // The title is built from this assembly's company and description attributes as
                // "<company> <description>".
                if (executable != null)
                {
                    string strCompany = ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(executable, typeof(AssemblyCompanyAttribute), false)).Company;
                    string strDescription = ((AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(executable, typeof(AssemblyDescriptionAttribute), false)).Description;

                    // Override by a MSBuild executable file title
                    Assembly entry_exe = Assembly.GetEntryAssembly();
                    // When the entry executable's title contains "SCTL", its company and
                    // description replace those of this assembly; any other host executable leaves
                    // this assembly's attributes in the title.
                    if (entry_exe != null)
                    {
                        string strTitle = ((AssemblyTitleAttribute)Attribute.GetCustomAttribute(entry_exe, typeof(AssemblyTitleAttribute), false)).Title;
                        if (strTitle != null && strTitle.Contains("SCTL"))
                        {
                            strCompany = ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(entry_exe, typeof(AssemblyCompanyAttribute), false)).Company;
                            strDescription = ((AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(entry_exe, typeof(AssemblyDescriptionAttribute), false)).Description;
                        }
                    }
                    this.Text = strCompany + ' ' + strDescription;
                }

                // Get info about installed modules:
                bool bSuccessInit = InitializeSCTL(ConfigPath, m_strManufacturer);

                // Only a successful tree build loads help texts and a project; a failed one shows
                // an error box, and the timer still starts below so the queued log lines become
                // visible.
                if (bSuccessInit)
                {
                    // Read the help texts of the controls
                    ReadSctlHelpTexts("SCTL_HelpTexts.xml");
                    // A non-empty ProjectFileName fixes the project for the session: the file
                    // <output folder>\<name>.<extension> is loaded if it exists, otherwise a new
                    // project is created when the tree offers exactly one module, and the commands
                    // that would switch to another file are disabled.
                    if (ProjectFileName.Length > 0)
                    {
                        // let us see if there is an existing project file and load it
                        strReg = Path.Combine(m_strOutputPath, string.Format("{0}.{1}", ProjectFileName, m_strProjectFileExt));
                        // Any pair of backslashes in the composed path is reduced to one; for
                        // example C:\data\\plant.sctl becomes C:\data\plant.sctl.
                        strReg = strReg.Replace("\\\\", "\\");
                        // Both names are set before the read so a later Save writes back under the
                        // same name; a successful ReadProjectFile then replaces the save name with
                        // the file name it read.
                        m_strSaveProjFileName = ProjectFileName;
                        m_strDefaultProjectFileName = ProjectFileName;
                        if (File.Exists(strReg))
                        {
                            m_tProject = null;
                            // SafeFileName is derived from this FileName, giving the bare name
                            // that ReadProjectFile passes to the library after pointing it at the
                            // file's folder.
                            openProjectFileDialog.Filter = string.Format(Properties.Strings.X0FilesX1, m_strProjectFileExt.ToUpper(), m_strProjectFileExt);
                            openProjectFileDialog.FileName = strReg;
                            ReadProjectFile(openProjectFileDialog.FileName, openProjectFileDialog.SafeFileName);
                        }
                        // Reached both when the file did not exist and when reading it failed or
                        // its module was not found.
                        if (IsProjectValid() == false)
                        {
                            // The project file does not exist. Create a new one if there is only one module.
                            if (PreSelectSingleModule())
                            {
                                // The default name becomes the save name, so the first Save writes
                                // <name>.<extension> without asking for a file name.
                                m_strSaveProjFileName = m_strDefaultProjectFileName;
                                // Use the default description New project
                                strMsg = Properties.Strings.NewProject;
                                CreateNewSctlProject(strMsg);
                            }
                        }
                        // hide the open project menu item and the open project button as we come from the port and the file has been specified via command line
                        // hide the new project menu item and the new project button as we come from the port and the file has been specified via command line
                        // hide the save as menu item as we come from the port and the file has been specified via command line
                        // hide the download container menu item and the download container button as we come from the port (the user creates a download container but not downloads it)
                        // hide the delete project file menu item as we come from the port and the file has been specified via command line
                        newToolStripMenuItem.Enabled = false;
                        // These stay disabled for the whole session; closing and reopening the
                        // form is the only way to restore them.
                        openToolStripMenuItem.Enabled = false;
                        saveAsToolStripMenuItem.Enabled = false;
                        downloadContainerMenuItem.Enabled = false;
                        deleteProjectMenuItem.Enabled = false;
                        tsbOpenFile.Enabled = false;
                        tsbOpenFile.Visible = false;
                        tsbDeviceDownload.Enabled = false;
                        tsbDeviceDownload.Visible = false;
                    }
                    else
                    {
                        // Preselect a single board, this can be suppressed if there are several choices
                        if (PreSelectSingleModule())
                        {
                            // Create a project for the single module
                            iOption = m_IniFile.GetInt32("COMMON", "CreateNewProject", 0);
                            // Without a command-line name, a project is created automatically only
                            // when the tree has a single module and the INI switch
                            // CreateNewProject is non-zero; otherwise the module is merely
                            // preselected.
                            if (iOption != 0)
                            {
                                // Empty project name forces with default message
                                m_strSaveProjFileName = m_strDefaultProjectFileName;
                                string strNewMessage = Properties.Strings.NewProject;
                                CreateNewSctlProject(strNewMessage);
                            }
                        }
                    }

                    // Verify grouping setting
                    if (IsProjectValid())
                    {
                        // With HideDeviceTreeView set, the tree panel is moved into the collapsed
                        // second panel of the parameter splitter, and the group list and status
                        // strip take its place in the project splitter. This rearrangement happens
                        // only when a project exists at the end of construction.
                        if (m_iHideDeviceTreeView != 0)
                        {
                            tlpDevices.Visible = false;
                            splitContainerParam.Panel2.Controls.Clear();
                            splitContainerParam.Panel2.Controls.Add(tlpDevices);
                            splitContainerParam.Panel2Collapsed = true;
                            // The status display will accept all parameters
                            splitContainerProject.Panel1.Controls.Clear();
                            splitContainerProject.Panel1.Controls.Add(groupBoxParam);
                            splitContainerProject.Panel1.Controls.Add(statusStripProject);
                            groupBoxParam.BackColor = Color.White;
                        }
                    }
                }
                else
                {
                    // Initialization failure is reported in a box; the form stays open with an
                    // empty tree.
                    MessageBox.Show(this, Properties.Strings.InitSctlFailed, Properties.Strings.Initialization, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
                // Until this starts, logMessage calls have only filled the CLogger queue; each
                // tick now moves the queued lines into the log box.
                timerMainDlg.Start();
            }
        }

        /// <summary>
        /// Re-applies localized resources to a control and then to each of its descendants, depth
        /// first, looking each one up by its Name under the given culture.
        /// </summary>
        private void ApplyResources(Control parent, CultureInfo culture)
        {
            m_resManager.ApplyResources(parent, parent.Name, culture);
            foreach (Control ctl in parent.Controls)
            {
                ApplyResources(ctl, culture);
            }
        }

        /// <summary>
        /// Restores size, window state, position and splitter distances saved by
        /// FormMainDialog_FormClosing. Position and splitters are applied only when the saved X and
        /// Y are both non-zero and both lie more than 10 pixels inside the virtual screen; with a
        /// virtual screen 1920 pixels wide, an X of 1915 is rejected because the limit is 1910.
        /// </summary>
        private void FormMainDialog_Load(object sender, System.EventArgs e)
        {
            try
            {
                // The form size and the splitters can be saved, created with the properties tool
                System.Drawing.Size fs = global::SCTLParamView.Properties.Settings.Default.GUI_FormSize;
                // Size.Empty means no size has been saved yet, so the designer size is kept.
                if (fs != System.Drawing.Size.Empty) this.Size = fs;
                this.WindowState = (FormWindowState)(
                global::SCTLParamView.Properties.Settings.Default.GUI_State);

                bool bOk = false;
                // Both coordinates must be non-zero, so a window saved exactly at X = 0 or Y = 0
                // keeps the default start position and default splitters.
                if (Properties.Settings.Default.GUI_LocationX != 0 && Properties.Settings.Default.GUI_LocationY != 0)
                {
                    int iWidth = SystemInformation.VirtualScreen.Width;
                    int iHeight = SystemInformation.VirtualScreen.Height;
                    iWidth -= 10;
                    iHeight -= 10;
                    if (Properties.Settings.Default.GUI_LocationX < iWidth && Properties.Settings.Default.GUI_LocationY < iHeight)
                    {
                        StartPosition = FormStartPosition.Manual;
                        Location = new System.Drawing.Point(Properties.Settings.Default.GUI_LocationX, Properties.Settings.Default.GUI_LocationY);
                        this.Update();
                        bOk = true;
                    }
                }
                if (bOk)
                {
                    int iNewValue;
                    iNewValue = global::SCTLParamView.Properties.Settings.Default.GUI_SplitterDistanceMain;
                    // Each saved distance is used only when positive, at least Panel1MinSize and
                    // below the container's extent minus Panel2MinSize; a value outside that range
                    // is skipped and the designer distance kept.
                    if (iNewValue > 0 && iNewValue >= MainSplitter.Panel1MinSize && iNewValue < (MainSplitter.Height - MainSplitter.Panel2MinSize))
                    {
                        MainSplitter.SplitterDistance = iNewValue;
                    }
                    iNewValue = global::SCTLParamView.Properties.Settings.Default.GUI_SplitterDistanceVertical;
                    if (iNewValue > 0 && iNewValue >= mainSplitterVertical.Panel1MinSize && iNewValue < (mainSplitterVertical.Width - mainSplitterVertical.Panel2MinSize))
                    {
                        mainSplitterVertical.SplitterDistance = iNewValue;
                    }
                    iNewValue = global::SCTLParamView.Properties.Settings.Default.GUI_SplitterDistanceParam;
                    if (iNewValue > 0 && iNewValue >= splitContainerParam.Panel1MinSize && iNewValue < (splitContainerParam.Width - splitContainerParam.Panel2MinSize))
                    {
                        // A collapsed second panel has no splitter to place, so the saved value is
                        // left unused.
                        if (!splitContainerParam.Panel2Collapsed)
                        {
                            splitContainerParam.SplitterDistance = iNewValue;
                        }
                    }
                    iNewValue = global::SCTLParamView.Properties.Settings.Default.GUI_SplitterDistanceProject;
                    if (iNewValue > 0 && iNewValue >= splitContainerProject.Panel1MinSize && iNewValue < (splitContainerProject.Height - splitContainerProject.Panel2MinSize))
                    {
                        splitContainerProject.SplitterDistance = iNewValue;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public void SetApplicationIcon(Icon tNewIcon)
        {
            this.Icon = tNewIcon;
        }

        /// <summary>
        /// Strips one trailing double quote from the configuration path, builds and opens the INI
        /// path, and when the file exists sets the UI culture from SelectedLanguage. Returns INF
        /// with a found message, or ERR with an invalid-path message after falling back to en-US;
        /// the constructor logs the returned message.
        /// </summary>
        private eErrorType InitializeConfigPath(ref string strConfigPath, ref string strError)
        {
            eErrorType eLogType = eErrorType.ERR;

            // Set the working path
            if (strConfigPath.Length > 0)
            {
                // A path such as C:\cfg" loses its last character and becomes C:\cfg; a quote
                // elsewhere is handled by the replacements below.
                if (strConfigPath[strConfigPath.Length-1] == '"')
                {
                    strConfigPath = strConfigPath.Substring(0, (strConfigPath.Length - 1));
                }
            }
            m_strInputPath = strConfigPath;
            // The INI file is always named SCTL.INI inside the input folder, for example .\cfg
            // becomes .\cfg\SCTL.INI.
            m_strIniFilePath = Path.Combine(m_strInputPath, "SCTL.INI");
            // The first replacement reduces doubled backslashes; the second removes a quote that
            // ended up before a separator, so C:\cfg"\SCTL.INI becomes C:\cfg\SCTL.INI.
            m_strIniFilePath = m_strIniFilePath.Replace("\\\\", "\\");
            m_strIniFilePath = m_strIniFilePath.Replace("\"\\", "\\");
            // The IniFile object is created even when the file is missing; later GetString and
            // GetInt32 calls then return their defaults.
            m_IniFile = new IniFile(m_strIniFilePath);

            // Global content language
            m_resManager = new ComponentResourceManager(this.GetType());

            if (File.Exists(m_strIniFilePath))
            {
                strError = string.Format(Properties.Strings.ConfigPath, m_strIniFilePath);

                // Replace language by the ini file setting, ISO code nn-XX
                m_strActiveLanguage = m_IniFile.GetString("COMMON", "SelectedLanguage", m_strActiveLanguage);
                // Lower-casing makes values such as "DE" and "de" equal for the menu checks and
                // for the help dictionary lookup.
                m_strActiveLanguage = m_strActiveLanguage.ToLower();
                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(m_strActiveLanguage);

                eLogType = eErrorType.INF;
            }
            else
            {
                // Without an INI the UI culture is fixed to en-US and the active language field
                // stays at "en".
                Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");
                strError = string.Format(Properties.Strings.ConfigPathInvalid, m_strIniFilePath);
            }
            return eLogType;
        }

        /// <summary>
        /// Asks for confirmation, settles any open project through warnActiveProject, then asks the
        /// library to switch; only on success is the lower-case code stored in the field and
        /// written to the INI. Returns false on cancel, on a kept project or on a library failure,
        /// and the menu handlers then restore the previous check marks. The form's own texts are
        /// not re-localized here; InitializeConfigPath reads the stored value on the next
        /// construction.
        /// </summary>
        private bool ChangeLanguage(object sender, System.EventArgs e, string strLanguage)
        {
            bool bSuccess = false;
            // Ask to save any unsaved modifications
            DialogResult eResult = MessageBox.Show(this, Properties.Strings.RestartApplication, Properties.Strings.ChangeLanguage, MessageBoxButtons.OKCancel, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            if (eResult == DialogResult.OK)
            {
                bSuccess = warnActiveProject(sender, e);
                if (bSuccess)
                {
                    // The library receives the upper-case code, for example "de" becomes "DE".
                    if (m_SctlDll.SCTL_SelectLanguage(strLanguage.ToUpper()) == E_SCTL_RET.OK)
                    {
                        m_strActiveLanguage = strLanguage.ToLower();
                        m_IniFile.WriteValue("COMMON", "SelectedLanguage", m_strActiveLanguage);
                        bSuccess = true;
                    }
                    else
                    {
                        logMessage(eErrorType.WARN, string.Format(Properties.Strings.ChangingLanguageFailedX0, strLanguage));
                        bSuccess = false;
                    }
                }
            }
            return bSuccess;
        }


        /// <summary>
        /// This function finds and initializes an SCTL Dll
        /// Thereafter the module loader loads the module data
        /// </summary>
        private bool InitializeSCTL(string strConfigPath, string strManufacturer)
        {
            bool bSuccess = false;
            // Now read the shortterm and long term devices
            E_SCTL_RET eStatus;
            int nIndex;
            E_SCTL_RET result;
            int intPos;

            try {
                // Resets the form's project and module state before the library is initialised, so
                // no old description or button survives a new tree.
                this.m_btnAcceptAll = null;
                m_tProject = null;
                m_tModuleDesc = null;

                // The manufacturer must be set before SCTL_Initialize, which then reads
                // configuration and output folders.
                m_SctlDll.SCTL_SetManufacturer(strManufacturer);

                // On failure nothing is added to the tree and the method returns false after
                // logging the status.
                result = m_SctlDll.SCTL_Initialize(strConfigPath, m_strOutputPath, true);
                if (result == E_SCTL_RET.OK) {
                    // Save the manufacturer name
                    m_strManufacturerSelected = strManufacturer;

                    // Pass the login and password after the SCTL object has successfully been initialized
                    m_SctlDll.SCTL_SetUserName(m_strUserName);
                    // User name and password are passed only after a successful initialization;
                    // ValidateParameterValues passes them again before generating a stream.
                    m_SctlDll.SCTL_SetPassword(m_strSafetyPassword);

                    // Let us see if the dll has any manufacturer
                    result = m_SctlDll.SCTL_GetManufacturerList(ref m_ManufacturerList);
                    // A failure here logs a warning and returns false with an empty tree.
                    if (result == E_SCTL_RET.OK) {
                        treeViewDevices.BeginUpdate();

                        // Create our device tree by adding manufacturer information
                        treeViewDevices.CheckBoxes = true;

                        // For each manufacturer the library is switched to it, its devices read,
                        // and a three-level tree built: manufacturer, device, module. The
                        // ToolTipText of each node (the Manufacturer, Device or Module string) is
                        // what later code tests to tell the levels apart, and Name holds the
                        // identifier used for lookups.
                        for (nIndex = 0; nIndex < m_ManufacturerList.Count; nIndex++)  {
                            result = m_SctlDll.SCTL_SelectChangeManufacturer(m_ManufacturerList[nIndex]);
                            // A manufacturer the library cannot select gets no node, and the
                            // selected-manufacturer field is cleared; later manufacturers still
                            // get processed.
                            if (result != E_SCTL_RET.OK) {
                                logMessage(eErrorType.ERR, string.Format(Properties.Strings.SelectingManufacturerFailed, m_ManufacturerList[nIndex]));
                                // Reset member attribute, prev. the downloaded or last file manufacturer
                                m_strManufacturerSelected = "";
                            } else  {
                                // Recorded before reading devices so the field names the
                                // manufacturer the library currently has selected.
                                m_strManufacturerSelected = m_ManufacturerList[nIndex];
                                result = m_SctlDll.SCTL_GetDeviceTypeList(ref m_DeviceList);
                                if (result == E_SCTL_RET.OK) {
                                    // A manufacturer that failed above has no node, so its node follows the ones added
                                    int nNode = this.treeViewDevices.Nodes.Count;
                                    // Name and Text are both the manufacturer string;
                                    // ReadProjectFile later searches by Name.
                                    this.treeViewDevices.Nodes.Add(m_ManufacturerList[nIndex]);
                                    this.treeViewDevices.Nodes[nNode].Name = m_ManufacturerList[nIndex];
                                    this.treeViewDevices.Nodes[nNode].ToolTipText = Properties.Strings.Manufacturer;
                                    // Add symbol
                                    this.treeViewDevices.Nodes[nNode].ImageIndex = 0;
                                    this.treeViewDevices.Nodes[nNode].SelectedImageIndex = 0;
                                    // A manufacturer with no devices keeps its empty node and a
                                    // warning is logged.
                                    if (m_DeviceList.Count > 0) {
                                        for (intPos = 0; intPos < m_DeviceList.Count; intPos++) {
                                            logMessage(eErrorType.INF, string.Format(Properties.Strings.SupportedDevice, m_DeviceList[intPos]));
                                            this.treeViewDevices.Nodes[nNode].Nodes.Add(m_DeviceList[intPos]);
                                            this.treeViewDevices.Nodes[nNode].Nodes[intPos].Name = m_DeviceList[intPos];
                                            this.treeViewDevices.Nodes[nNode].Nodes[intPos].ToolTipText = Properties.Strings.Device;
                                            // Add symbol
                                            this.treeViewDevices.Nodes[nNode].Nodes[intPos].ImageIndex = 0;
                                            this.treeViewDevices.Nodes[nNode].Nodes[intPos].SelectedImageIndex = 0;
                                            // Modules are read per device; the module list is
                                            // replaced on every call, and a failing device is
                                            // logged but keeps its node without children.
                                            eStatus = m_SctlDll.SCTL_GetModuleTypeList(m_DeviceList[intPos], ref m_ModuleList);
                                            if (eStatus == E_SCTL_RET.OK) {
                                                if (m_ModuleList.Count > 0) {
                                                    int nId = 0;
                                                    for (nId = 0; nId < m_ModuleList.Count; nId++)  {
                                                        logMessage(eErrorType.INF, string.Format(Properties.Strings.SupportedModule, m_ModuleList[nId]));
                                                        this.treeViewDevices.Nodes[nNode].Nodes[intPos].Nodes.Add(m_ModuleList[nId]);
                                                        this.treeViewDevices.Nodes[nNode].Nodes[intPos].Nodes[nId].Name = m_ModuleList[nId];
                                                        this.treeViewDevices.Nodes[nNode].Nodes[intPos].Nodes[nId].ToolTipText = Properties.Strings.Module;
                                                        // Add symbol
                                                        this.treeViewDevices.Nodes[nNode].Nodes[intPos].Nodes[nId].ImageIndex = 0;
                                                        this.treeViewDevices.Nodes[nNode].Nodes[intPos].Nodes[nId].SelectedImageIndex = 0;
                                                    }
                                                    // Success needs at least one module under some
                                                    // device: a library that lists manufacturers and
                                                    // devices but no modules makes the method return
                                                    // false, and the constructor then shows the
                                                    // initialization error.
                                                    bSuccess = true;
                                                }
                                            }
                                            else {
                                                logMessage(eErrorType.ERR, Properties.Strings.GetModuleDescrFailedWith + eStatus);
                                            }
                                        }

                                        // After node creation expand the tree
                                        this.treeViewDevices.ExpandAll();
                                        this.treeViewDevices.EndUpdate();

                                    }
                                    else  {
                                        logMessage(eErrorType.WARN, Properties.Strings.NoDevicesFound);
                                    }
                                }
                            }
                        }
                    }
                    else  {
                        logMessage(eErrorType.WARN, Properties.Strings.NoManufacturersFound);
                    }
                }
                else  {
                    logMessage(eErrorType.ERR, Properties.Strings.InitializationFailedWith + result);
                    // Reset member attribute, prev. the downloaded or last file manufacturer
                    m_strManufacturerSelected = "";
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the library or tree are logged and leave bSuccess as it was when
                // the exception occurred.
                logMessage(eErrorType.ERR, Properties.Strings.InitializationException + ex.Message);
            }

            return bSuccess;
        }

        /// <summary>
        /// Cancels the close when warnActiveProject keeps the project open; otherwise writes window
        /// and splitter layout to the user settings, which FormMainDialog_Load reads at the next
        /// start.
        /// </summary>
        private void FormMainDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Ask to save any unsaved modifications
            bool bResult = warnActiveProject(sender, e);
            if (!bResult)
            {
                e.Cancel = true;
                return;
            }

            // A minimized window has no place to come back to: its last saved one stays
            if (this.WindowState != FormWindowState.Minimized)
            {
                Properties.Settings.Default.GUI_FormSize = this.Size;
                Properties.Settings.Default.GUI_State = this.WindowState;
                Properties.Settings.Default.GUI_LocationX = this.Location.X;
                Properties.Settings.Default.GUI_LocationY = this.Location.Y;
            }
            Properties.Settings.Default.GUI_SplitterDistanceMain = this.MainSplitter.SplitterDistance;
            Properties.Settings.Default.GUI_SplitterDistanceVertical = this.mainSplitterVertical.SplitterDistance;
            // A collapsed second panel is skipped, so the last distance saved while the panel was
            // visible stays stored.
            if (!splitContainerParam.Panel2Collapsed)
            {
                Properties.Settings.Default.GUI_SplitterDistanceParam = this.splitContainerParam.SplitterDistance;
            }
            Properties.Settings.Default.GUI_SplitterDistanceProject = this.splitContainerProject.SplitterDistance;
            // Writes all changed user settings in one call after every value has been assigned.
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Tears down in order: stop the log timer, close the child dialogs, detach from the host,
        /// close the project, dispose the library, then dispose the dialogs. closeActiveProject
        /// must run before m_SctlDll.Dispose because it calls SCTL_CloseProject on the library.
        /// </summary>
        private void MainDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Close the download dialog
            try
            {
                // Stop the log timer
                timerMainDlg.Stop();
                // Dialogs are closed first and disposed only after the library is gone; any
                // exception in this sequence is swallowed so the references below are still
                // cleared.
                if (m_dlgParamDetails != null)
                {
                    m_dlgParamDetails.Close();
                }
                if (m_dlgOnlHelp != null)
                {
                    m_dlgOnlHelp.Close();
                }

                if (m_dlgDownloadPlugIn != null)
                {
                    m_dlgDownloadPlugIn.Close();
                }
                if (m_dlgUploadPlugIn != null)
                {
                    m_dlgUploadPlugIn.Close();
                }
                if (_oHost != null)
                {
                    // Removing through new delegate instances works because delegates compare
                    // equal when they point to the same target object and method.
                    _oHost.StartDownload -= new System.EventHandler(_oHost_StartDownload);
                    _oHost.StartUpload -= new System.EventHandler(_oHost_StartUpload);
                    _oHost.logError -= new MsgEventHandler(_oHost_logError);
                }
                // The project was already settled by FormMainDialog_FormClosing, so this only
                // releases the library's project and resets the form state.
                closeActiveProject();
                if (m_SctlDll != null)
                {
                    m_SctlDll.Dispose();
                }
                // Close all dialogs
                if (m_dlgParamDetails != null)
                {
                    m_dlgParamDetails.Dispose();
                }
                if (m_dlgOnlHelp != null)
                {
                    m_dlgOnlHelp.Dispose();
                }
                if (m_dlgDownloadPlugIn != null)
                {
                    m_dlgDownloadPlugIn.Dispose();
                }
                if (m_dlgUploadPlugIn != null)
                {
                    m_dlgUploadPlugIn.Dispose();
                }
            }
            catch (Exception)
            {
            }

            // clean up for garbage collection - for sure it is but just in case that there is any reference left
            m_SctlDll = null;
            // With s_mainDlg null the static helpers above return their defaults instead of
            // touching a closed form.
            s_mainDlg = null;
            m_tParamPrinter = null;
            m_SafeParamViewer = null;
            m_ConfirmList = null;
            m_IniFile = null;
            m_dlgParamDetails = null;
            m_dlgOnlHelp = null;
            m_dlgDownloadPlugIn = null;
            m_dlgUploadPlugIn = null;
        }

        #endregion "Main Form -all handling"
        #region "Menu handling functions"

        /// <summary>
        /// Close raises FormClosing, so the unsaved-project prompt and layout saving apply to this
        /// path too.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Exit
            Close();
        }

        /// <summary>
        /// Reads the folder from the INI rather than from m_strOutputPath, so it does not follow
        /// folder changes made through file dialogs. A value of C:\data\ becomes C:\data\\Logging
        /// and then C:\data\Logging after the backslash reduction.
        /// </summary>
        public string getLoggingPath()
        {
            string strLogginPath = m_IniFile.GetString("COMMON", "ProjectFolderPath", "NO_INI_FILE");
            strLogginPath = m_IniFile.ReplaceEnvironmentVars(strLogginPath);
            strLogginPath += @"\Logging";
            strLogginPath = strLogginPath.Replace(@"\\", @"\");
            return strLogginPath;
        }

        /// <summary>
        /// Reads values back from the parameter viewer into the project only in the ModuleParam
        /// case; the method returns true in every case.
        /// </summary>
        private bool updateUserInputData(eFormTypeShown lastShown)
        {
            switch (lastShown)
            {
                case eFormTypeShown.Nothing:
                    break;

                case eFormTypeShown.ModuleParam:
                    if (m_SafeParamViewer.getModuleParameter(m_tProject))
                    {
                        ;
                    }
                    break;

                case eFormTypeShown.ChannelParam:
                    break;

                default:
                    break;
            }
            return true;
        }
        #endregion "Menu handling functions in main dialog"
        //==================================================================
        // Implementation of the communication handling
        //------------------------------------------------------------------
        #region "Event functions and helper for output display"
        private void copyLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copies only when the log box has a selection; an empty selection leaves the
            // clipboard unchanged.
            if (txtErrorMessages.SelectedRtf.Length > 0) txtErrorMessages.Copy();
        }

        private void clearLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            txtErrorMessages.Clear();
        }

        /// <summary>
        /// The suggested log name is the project file name without extension plus ".log", for
        /// example plant.sctl gives plant.log; an unsaved project uses the UnnamedProject text
        /// instead.
        /// </summary>
        private void saveLogfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            saveLogFileDialog.InitialDirectory = m_strOutputPath;
            saveLogFileDialog.Title = Properties.Strings.SaveLoggingFile;
            saveLogFileDialog.Filter = Properties.Strings.LoggingFilesLog;
            // Add project file name as default
            if (m_strSaveProjFileName == m_strUnsavedFileName)
            {
                saveLogFileDialog.FileName = Properties.Strings.UnnamedProject;
            }
            else
            {
                saveLogFileDialog.FileName = Path.GetFileNameWithoutExtension(m_strSaveProjFileName);
            }
            saveLogFileDialog.FileName += ".log";
            saveLogFileDialog.ShowDialog();
        }

        private void saveLogFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            // Names of four characters or fewer are rejected with an error line; otherwise the log
            // box is written as plain text, losing its colours.
            if (saveLogFileDialog.FileName.Length > 4)
            {
                // project path is used
                txtErrorMessages.SaveFile(saveLogFileDialog.FileName, RichTextBoxStreamType.PlainText);
                txtErrorMessages.Name = saveLogFileDialog.FileName;
            }
            else
            {
                logMessage(eErrorType.ERR, Properties.Strings.InvalidFileName + saveLogFileDialog.FileName);
            }
        }
        #endregion "Event functions and helper for output display"
        #region "Event functions and helpers for custom parameter handling"
        /// <summary>
        /// Before switching tabs, values shown in the previous view are read back into the project;
        /// tab 0 only warns when no module description is loaded.
        /// </summary>
        private void ParamTabCtrl_Selected(object sender, TabControlEventArgs e)
        {
            updateUserInputData(m_LastShown);

            int tabId = e.TabPageIndex;
            if (tabId == 0)
            {
                // Show the ModulParam user interface
                if (m_tModuleDesc != null)
                {
                    // Normal parameter view
                    // Nothing to be done
                }
                else
                {
                    logMessage(eErrorType.WARN, Properties.Strings.NoInputData);
                }
            }
        }

        #endregion "Event functions and helpers for parameter handling"
        #region "Event functions and helpers for project and file handling"

        /// <summary>
        /// Returns true when the caller may go on: no project was open, or it was saved and closed,
        /// or discarded and closed. With modifications it asks Yes/No/Cancel: Yes saves and closes
        /// only if the save cleared both flags, No discards and closes, Cancel keeps everything and
        /// returns false. Without modifications closeProject still asks about edits not yet
        /// committed.
        /// </summary>
        private bool warnActiveProject(object sender, EventArgs e)
        {
            bool bClosed = true;
            if (IsProjectValid())
            {
                if (m_bProjectModified || m_bParameterModified)
                {
                    // Modified project detected, if not sure what to do, use closeProject()
                    string strMessage = string.Format(Properties.Strings.ProjectStillOpenSaveBeforeClosing, m_tProject.m_Description);
                    DialogResult eResult = MessageBox.Show(this, strMessage, Properties.Strings.CloseProject, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (eResult == DialogResult.Yes)
                    {
                        // checkUncommittedChanges returns how many control edits were never
                        // committed and may list each of them in its own message box.
                        int unsavedChanges = checkUncommittedChanges();
                        if (unsavedChanges > 0)
                        {
                            eResult = MessageBox.Show(this, Properties.Strings.CloseProjecLooseChanges, Properties.Strings.CloseProject, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                            if (eResult == DialogResult.Yes)
                            {
                                // saveProject_Click may fall through to Save As, whose dialog does
                                // the actual write in its FileOk handler; a cancelled dialog
                                // leaves the flags set.
                                saveProject_Click(sender, e);
                                // A cancelled or failed save leaves the flags set and the project open
                                bClosed = !(m_bProjectModified || m_bParameterModified);
                                // The flags are reset in close
                                if (bClosed) closeActiveProject();
                            }
                            else
                            {
                                bClosed = false;
                            }
                        }
                        else
                        {
                            saveProject_Click(sender, e);
                            // A cancelled or failed save leaves the flags set and the project open
                            bClosed = !(m_bProjectModified || m_bParameterModified);
                            // The flags are reset in close
                            if (bClosed) closeActiveProject();
                        }
                    }
                    else if (eResult == DialogResult.Cancel)
                    {
                        // Force new call to FormClosing event
                        bClosed = false;
                    }
                    else
                    {
                        // The flags are reset in close
                        closeActiveProject();
                    }
                }
                else
                {
                    // Commit changes and close project
                    bClosed = closeProject();
                }
            }
            return bClosed;
        }

        /// <summary>
        /// Settles the current project, selects the single module when there is only one, then asks
        /// for a description in FormNewProject and creates the project when the dialog returns OK.
        /// </summary>
        private void newProject_Click(object sender, System.EventArgs e)
        {
            // Ask to save any unsaved modifications
            if (!warnActiveProject(sender, e))
            {
                return;
            }

            // If not done so far, preselect the exactly one device and module board
            PreSelectSingleModule();

            // Check if a valid booster type is selected and create a new project
            if ((m_strSelectedDevice != "") && (m_strSelectedModule != "") && (m_tModuleDesc != null) && (m_tModuleDesc.ModulName != null))
            {
                // Cancelling the description dialog leaves the form without a project, since any
                // previous one was closed by warnActiveProject.
                m_tProject = null;
                m_strSaveProjFileName = m_strDefaultProjectFileName;
                richTextBoxProject.Clear();
                richTextBoxProject.Text = Properties.Strings.NoProject;
                string strNewMessage = Properties.Strings.NewProject;
                // The dialog receives the device name, the module's name and ID, and the default
                // description text.
                FormNewProject dlgInput = new FormNewProject(m_strSelectedDevice, m_tModuleDesc.ModulName, m_tModuleDesc.ModulID, strNewMessage);
                DialogResult dlgRes = dlgInput.ShowDialog();
                if (dlgRes == DialogResult.OK)
                {
                    strNewMessage = dlgInput.m_strDescription;
                    CreateNewSctlProject(strNewMessage);
                }
                dlgInput.Dispose();
            }
            else
            {
                string strMessage = Properties.Strings.NoModuleSelected;
                MessageBox.Show(this, strMessage, Properties.Strings.CreateNewProject, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Asks the library to create a project for the selected device and module and keeps it
        /// only if its parameter count equals the module description's; for example 120 project
        /// parameters against 118 described ones logs a plausibility error and discards the
        /// project. On success the tree is disabled so the module cannot change under an open
        /// project, and the import flag is cleared.
        /// </summary>
        private bool CreateNewSctlProject(string strProjectDescription)
        {
            bool bSuccess = false;

            if ((m_strSelectedDevice != "") && (m_strSelectedModule != "") && (m_tModuleDesc != null) && (m_tModuleDesc.ModulName != null))
            {
                // First create a new SCTL project file
                E_SCTL_RET eStatus = m_SctlDll.SCTL_CreateProject(strProjectDescription, m_strSelectedDevice, m_tModuleDesc.ModulName, ref m_tProject);
                if (eStatus == E_SCTL_RET.OK && IsProjectValid())
                {
                    if (m_tProject.m_Parameters.Length != m_tModuleDesc.Parameters.Length)
                    {
                        logMessage(eErrorType.ERR, string.Format(Properties.Strings.PlausabilityErrorNoOfProjectParam, m_tProject.m_Parameters.Length, m_tModuleDesc.Parameters.Length));
                        m_tProject = null;
                    }
                    else
                    {
                        logMessage(eErrorType.INF, Properties.Strings.ProjectSuccessfullyCreated + m_tProject.m_Description);
                        // UpdateProjectInfo sets the save name to the unsaved sentinel, so the
                        // next Save uses the default name or opens Save As.
                        UpdateProjectInfo(m_strUnsavedFileName);
                        this.treeViewDevices.Enabled = false;
                        m_bSafeContainerImportActive = false;
                        bSuccess = true;
                    }
                }
                else
                {
                    logMessage(eErrorType.ERR, Properties.Strings.CreateProjectFailed + eStatus);
                }
            }
            else
            {
                MessageBox.Show(this, Properties.Strings.NoModuleSelected, Properties.Strings.CreateNewProject, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            return bSuccess;
        }

        /// <summary>
        /// The flag blocks a second entry while the first call is still inside warnActiveProject or
        /// the file dialog; it is cleared on both the early return and the normal exit.
        /// </summary>
        private void openProject_Click(object sender, System.EventArgs e)
        {
            if (!m_bSyncOpenProject)
            {
                m_bSyncOpenProject = true;
                // Ask to save any unsaved modifications
                if (!warnActiveProject(sender, e))
                {
                    // Do not show the other warning message
                    m_bSyncOpenProject = false;
                    return;
                }

                // Open an existing SCTL file and load it
                openProjectFileDialog.Multiselect = false;
                // The dialog starts in the current output folder, which may differ from the INI
                // folder after earlier file operations.
                openProjectFileDialog.InitialDirectory = m_strOutputPath;
                openProjectFileDialog.Title = Properties.Strings.OpenProjectFile;
                openProjectFileDialog.Filter = string.Format(Properties.Strings.X0FilesX1, m_strProjectFileExt.ToUpper(), m_strProjectFileExt);
                openProjectFileDialog.FileName = "";
                DialogResult drRes = openProjectFileDialog.ShowDialog();
                if (drRes == DialogResult.OK)
                {
                    ReadProjectFile(openProjectFileDialog.FileName, openProjectFileDialog.SafeFileName);
                }
            }
            m_bSyncOpenProject = false;
        }
        /// <summary>
        /// Loads a project by bare file name after pointing the library at the file's folder, then
        /// finds the manufacturer, device and module nodes matching the project and checks the
        /// module so its description and groups load. A project whose module is missing from the
        /// tree is discarded. Names of four characters or fewer and missing files are rejected
        /// before any state is touched.
        /// </summary>
        private void ReadProjectFile(string strFilePath, string strFileName)
        {
            E_SCTL_RET eStatus;
            // project file selected
            if (strFileName.Length > 4)
            {
                if (File.Exists(strFilePath))
                {
                    // Throw away any existing project data
                    m_tProject = null;
                    // Both flags are cleared before the read, so a failed read does not leave a
                    // stale modified state behind.
                    m_bProjectModified = false;
                    m_bParameterModified = false;

                    m_strSaveProjFileName = m_strDefaultProjectFileName;

                    // Restore all parameters to an unselected view, refresh the project info
                    richTextBoxProject.Clear();
                    richTextBoxProject.Text = Properties.Strings.NoProject;
                    // The tree and group panel are reset before reading, so a failed read leaves
                    // the form with no selection and no groups.
                    UncheckAllNodes(treeViewDevices);
                    ClearControls(groupBoxParam.Controls);

                    // Read the project file
                    string strDirPath;
                    // Get the specified directory by the argument list
                    strDirPath = Path.GetDirectoryName(strFilePath);
                    // Use it if possible
                    if (strDirPath.ToLower() != m_strOutputPath.ToLower())
                    {
                        // The comparison ignores case, so C:\Data and c:\data count as the same
                        // folder and the library is not redirected.
                        m_SctlDll.SCTL_SetOutputPath(strDirPath);
                        m_strOutputPath = strDirPath;
                    }
                    // Call the main function to read the entire project file
                    eStatus = m_SctlDll.SCTL_ReadProjectFile(strFileName, ref m_tProject);
                    // A successful status with a null project is treated as a failure.
                    if (eStatus == E_SCTL_RET.OK && IsProjectValid())
                    {
                        bool bModuleMatch = false;
                        // A project read from disk is not an import, so the export and validation
                        // warning is turned off.
                        m_bSafeContainerImportActive = false;

                        // Sets the save name to the file name read, so a later Save writes back to
                        // the same file.
                        UpdateProjectInfo(strFileName);

                        // The project's manufacturer is recorded so the tree handler does not
                        // switch the library to another manufacturer for it.
                        m_strManufacturerSelected = m_tProject.m_Manufacturer;
                        // Find the manufacturer in the tree and check it using the module-specific results
                        for (int iMan=0; iMan < treeViewDevices.Nodes.Count; iMan++)
                        {
                            if (treeViewDevices.Nodes[iMan].Name == m_tProject.m_Manufacturer)
                            {
                                // Find the device in the tree and check it using the module-specific results
                                for (int iDev=0; iDev < treeViewDevices.Nodes[iMan].Nodes.Count; iDev++)
                                {
                                    if (treeViewDevices.Nodes[iMan].Nodes[iDev].Name == m_tProject.m_DeviceName)
                                    {
                                        // Find the module in the tree and check it using the module-specific results
                                        for (int iMod=0; iMod < treeViewDevices.Nodes[iMan].Nodes[iDev].Nodes.Count; iMod++)
                                        {
                                            if (treeViewDevices.Nodes[iMan].Nodes[iDev].Nodes[iMod].Name == m_tProject.m_ModuleName)
                                            {
                                                // Setting Checked in code raises AfterCheck with
                                                // Action Unknown, which the handler ignores; the
                                                // direct call with a ByMouse argument afterwards is
                                                // what loads the description and builds the group
                                                // buttons.
                                                TreeViewEventArgs tvea = new TreeViewEventArgs(treeViewDevices.Nodes[iMan].Nodes[iDev].Nodes[iMod], TreeViewAction.ByMouse);
                                                treeViewDevices.Nodes[iMan].Nodes[iDev].Nodes[iMod].Checked = true;
                                                treeViewDevices_AfterCheck(treeViewDevices.Nodes[iMan].Nodes[iDev].Nodes[iMod], tvea);
                                                bModuleMatch = true;
                                                break;
                                            }
                                        }
                                    }
                                    // Once a match is found the device and manufacturer loops end
                                    // as well, so only the first matching module is checked.
                                    if (bModuleMatch)
                                    {
                                        break;
                                    }
                                }
                            }
                            if (bModuleMatch)
                            {
                                break;
                            }
                        }
                        if (bModuleMatch)
                        {
                            // Make it innaccessible
                            treeViewDevices.Enabled = false;
                            // Logged only when the module was found; the tree is disabled just
                            // before it to keep the selection fixed.
                            logMessage(eErrorType.INF, string.Format(Properties.Strings.ProjectFileActive, strFileName));
                        }
                        else
                        {
                            // The project is discarded because no module description can be shown
                            // for it.
                            logMessage(eErrorType.ERR, Properties.Strings.UnknownModule + m_tProject.m_ModuleName);
                            m_tProject = null;
                        }
                    }
                    else
                    {
                        logMessage(eErrorType.ERR, string.Format(Properties.Strings.ReadingProjectFileFailed, strFileName, eStatus));
                    }
                }
                else
                {
                    logMessage(eErrorType.ERR, string.Format(Properties.Strings.FileNotFound, strFileName));
                }
            }
        }

        private void openProjectFileDialog_FileOk(object sender, CancelEventArgs e)
        {

        }

        /// <summary>
        /// Only when no project is open and the tree has exactly one manufacturer holding one
        /// device holding one module is that module checked, through the same simulated mouse event
        /// as ReadProjectFile; returns whether it did so.
        /// </summary>
        private bool PreSelectSingleModule()
        {
            bool bFoundModule = false;
            if (!IsProjectValid())
            {
                // The project file does not exist. Create a new one if there is only one module.
                if (treeViewDevices.Nodes.Count == 1)
                {
                    if (treeViewDevices.Nodes[0].Nodes.Count == 1)
                    {
                        if (treeViewDevices.Nodes[0].Nodes[0].Nodes.Count == 1)
                        {
                            // Preselect the single module but don't force to create a project
                            TreeViewEventArgs tvea = new TreeViewEventArgs(treeViewDevices.Nodes[0].Nodes[0].Nodes[0], TreeViewAction.ByMouse);
                            treeViewDevices.Nodes[0].Nodes[0].Nodes[0].Checked = true;
                            treeViewDevices_AfterCheck(treeViewDevices.Nodes[0].Nodes[0].Nodes[0], tvea);
                            bFoundModule = true;
                        }
                    }
                }
            }
            return bFoundModule;
        }

        /// <summary>
        /// Always sets the save name, even without a project; the info box is rebuilt only when a
        /// project exists. The checksum line shows the first CRC as "0x" plus eight upper-case hex
        /// digits, so 0xABC123 prints as 0x00ABC123, and stays empty when the project has no CRC
        /// entries.
        /// </summary>
        private void UpdateProjectInfo(string strFileName)
        {
            // The save file is updated after a project has been opened or finally saved
            m_strSaveProjFileName = strFileName;

            // Refresh the project info
            if (IsProjectValid())
            {
                richTextBoxProject.Clear();
                richTextBoxProject.AppendText(Properties.Strings.ProjectFile);
                richTextBoxProject.AppendText(": ");
                richTextBoxProject.AppendText(strFileName);
                richTextBoxProject.AppendText("\n ");
                richTextBoxProject.AppendText(Properties.Strings.Description);
                richTextBoxProject.AppendText(": ");
                richTextBoxProject.AppendText(m_tProject.m_Description);
                richTextBoxProject.AppendText("\n Version: ");
                richTextBoxProject.AppendText(m_tProject.m_DataSetVersion.ToString());
                richTextBoxProject.AppendText("\n ");
                richTextBoxProject.AppendText(Properties.Strings.User);
                richTextBoxProject.AppendText(": ");
                richTextBoxProject.AppendText(m_tProject.m_UserName);
                richTextBoxProject.AppendText("\n ");
                richTextBoxProject.AppendText(Properties.Strings.Checksum);
                richTextBoxProject.AppendText(": ");
                if (m_tProject.m_CrcValues.Length > 0)
                {
                    richTextBoxProject.AppendText("0x" + m_tProject.m_CrcValues[0].ToString("X8"));
                }
                richTextBoxProject.AppendText("\n ");
                richTextBoxProject.AppendText(Properties.Strings.Device);
                richTextBoxProject.AppendText(": ");
                richTextBoxProject.AppendText(m_tProject.m_DeviceName);
                richTextBoxProject.AppendText("\n ");
                richTextBoxProject.AppendText(Properties.Strings.Module);
                richTextBoxProject.AppendText(": ");
                richTextBoxProject.AppendText(m_tProject.m_ModuleName);
                richTextBoxProject.AppendText("\n\n ");
                richTextBoxProject.AppendText(Properties.Strings.SerialNo);
                richTextBoxProject.AppendText(": ");
                richTextBoxProject.AppendText(m_tProject.m_SerialNumber);
                richTextBoxProject.AppendText("\n UUID: ");
                richTextBoxProject.AppendText(m_tProject.m_UUID);
            }
        }

        /// <summary>
        /// Writes to the current save name, or for an unsaved project to the default name with the
        /// extension added; with neither available it opens Save As. Hidden parameter values are
        /// committed first, and the modified flags are cleared only after a successful write.
        /// </summary>
        private void saveProject_Click(object sender, System.EventArgs e)
        {
            if (IsProjectValid())
            {
                if (m_strSaveProjFileName == m_strUnsavedFileName)
                {
                    if (m_strDefaultProjectFileName.Length > 0 && m_strDefaultProjectFileName != m_strUnsavedFileName)
                    {
                        m_strSaveProjFileName = m_strDefaultProjectFileName;
                        // The extension is added only when ".<extension>" appears nowhere in the
                        // name, ignoring case, so plant becomes plant.sctl while Plant.SCTL is
                        // left as is.
                        if (!m_strSaveProjFileName.ToLower().Contains("." + m_strProjectFileExt))
                        {
                            m_strSaveProjFileName += ".";
                            m_strSaveProjFileName += m_strProjectFileExt;
                        }
                    }
                }
                if (m_strSaveProjFileName != m_strUnsavedFileName)
                {
                    // Commit values for not visible controls
                    if (CommitHiddenParameterValues())
                    {
                        E_SCTL_RET eStatus = m_SctlDll.SCTL_WriteProjectFile(m_strSaveProjFileName, m_tProject, true);
                        if (eStatus == E_SCTL_RET.OK)
                        {
                            UpdateProjectInfo(m_strSaveProjFileName);
                            logMessage(eErrorType.INF, string.Format(Properties.Strings.WritingProjectFileDone, m_strSaveProjFileName));
                            // Any values still pending in controls are reported here; they were
                            // not part of the project that was just written.
                            checkUncommittedChanges();
                            m_bParameterModified = false;
                            m_bProjectModified = false;
                        }
                        else
                        {
                            logMessage(eErrorType.ERR, string.Format(Properties.Strings.WritingProjectFileFailed, m_strSaveProjFileName));
                        }
                    }
                }
                // redirect to "Save as..."
                else
                {
                    saveProjectAs_Click(sender, e);
                }
            }
            else
            {
                // Without a project nothing is written; the error line appears in the log box.
                logMessage(eErrorType.ERR, Properties.Strings.NoProjectAvailable);
            }
        }

        /// <summary>
        /// Counts parameters of the loaded module whose ParamModified flag is set, meaning edited
        /// in a control but not committed to the project. If any exist, asks whether to list them
        /// and then shows one message per value. Returns the count whatever the answer, or 0 with
        /// an error line when no project is open.
        /// </summary>
        private int checkUncommittedChanges()
        {
            int changedValues = 0;
            if (IsProjectValid() && m_tModuleDesc.Parameters != null)
            {
                foreach (ParameterType parameter in m_tModuleDesc.Parameters)
                {
                    if (parameter.ParamModified)
                    {
                        changedValues++;
                    }
                }
                if (changedValues > 0)
                {
                    // The default button is No, so pressing Enter skips the per-value messages.
                    DialogResult eResult = MessageBox.Show(this, (changedValues.ToString()+Properties.Strings.ParameterValuesNotCommitted), Properties.Strings.UncommittedChanges, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (eResult == DialogResult.Yes)
                    {
                        foreach (ParameterType parameter in m_tModuleDesc.Parameters)
                        {
                            if (parameter.ParamModified)
                            {
                                string equation;
                                // Values are formatted by type: Real and String as stored, Digits
                                // or a ValueHex view as "0x" plus upper-case hex (255 gives 0xFF),
                                // other UInt as unsigned decimal, and any remaining type as signed
                                // decimal.
                                if (parameter.ParamType == "Real")
                                {
                                    equation = parameter.fParamValue.ToString();
                                }
                                else if (parameter.ParamType == "String")
                                {
                                    equation = parameter.sParamValue;
                                }
                                else if (parameter.ParamType == "UInt" || parameter.ParamType == "Digits")
                                {
                                    if (parameter.ParamType == "Digits" || parameter.ParamView == "ValueHex")
                                    {
                                        equation = "0x" + ((uint)parameter.ParamValue).ToString("X");
                                    }
                                    else
                                    {
                                        equation = ((uint)parameter.ParamValue).ToString();
                                    }
                                }
                                else // SInt
                                {
                                    equation = parameter.ParamValue.ToString();
                                }
                                MessageBox.Show(string.Format(Properties.Strings.ValueModifiedNotCommitted, parameter.ParamName, equation), Properties.Strings.UncommittedValue, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                    }
                }
            }
            else
            {
                logMessage(eErrorType.ERR, Properties.Strings.NoProjectAvailable);
            }
            return changedValues;
        }

        /// <summary>
        /// Only prepares and shows the dialog; the write happens in saveProjectFileDialog_FileOk
        /// when the user confirms a name.
        /// </summary>
        private void saveProjectAs_Click(object sender, System.EventArgs e)
        {
            if (IsProjectValid())
            {
                saveProjectFileDialog.InitialDirectory = m_strOutputPath;
                saveProjectFileDialog.Title = Properties.Strings.SaveProjectFile;
                saveProjectFileDialog.Filter = string.Format(Properties.Strings.X0FilesX1, m_strProjectFileExt.ToUpper(), m_strProjectFileExt);
                saveProjectFileDialog.FileName = "";
                saveProjectFileDialog.ShowDialog();
            }
            else
            {
                logMessage(eErrorType.ERR, Properties.Strings.NoProjectAvailable);
            }
        }

        /// <summary>
        /// Keeps only the name part of the chosen path, moves the library and the output folder to
        /// the chosen directory, commits hidden values and writes the project. A failed write puts
        /// the save name back to the unsaved sentinel so the next Save asks again.
        /// </summary>
        private void saveProjectFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            if (saveProjectFileDialog.FileName.Length > 4)
            {
                // Extract the file name only, without using the path information
                FileInfo fileInfo = new FileInfo(saveProjectFileDialog.FileName);
                // The save name changes before the project check, so it is replaced even when no
                // project is open.
                m_strSaveProjFileName = fileInfo.Name;

                if (IsProjectValid())
                {
                    string strDirPath;
                    // Get the specified directory by the argument list
                    strDirPath = Path.GetDirectoryName(saveProjectFileDialog.FileName);
                    // Use it if possible
                    if (strDirPath.ToLower() != m_strOutputPath.ToLower())
                    {
                        m_SctlDll.SCTL_SetOutputPath(strDirPath);
                        m_strOutputPath = strDirPath;
                    }
                    // Commit values for not visible controls
                    if (CommitHiddenParameterValues())
                    {
                        E_SCTL_RET eStatus = m_SctlDll.SCTL_WriteProjectFile(m_strSaveProjFileName, m_tProject, true);
                        if (eStatus == E_SCTL_RET.OK)
                        {
                            UpdateProjectInfo(m_strSaveProjFileName);
                            logMessage(eErrorType.INF, string.Format(Properties.Strings.WritingProjectFileDone, m_strSaveProjFileName));
                            checkUncommittedChanges();
                            m_bParameterModified = false;
                            m_bProjectModified = false;
                        }
                        else
                        {
                            logMessage(eErrorType.ERR, string.Format(Properties.Strings.WritingProjectFileFailed, m_strSaveProjFileName));
                            // SCTL dll failed to save the project, refresh the save file name as well
                            m_strSaveProjFileName = m_strUnsavedFileName;
                        }
                    }
                }
                else
                {
                    logMessage(eErrorType.ERR, Properties.Strings.NoProjectAvailable);
                }
            }
        }

        /// <summary>
        /// Tells the library to close the project by its description, clears the group and
        /// parameter views, drops the project and module description, resets flags, names and
        /// selections, and re-enables and unchecks the tree. A library failure is logged, but the
        /// form state is reset anyway. Without a project nothing happens.
        /// </summary>
        private void closeActiveProject()
        {
            if (IsProjectValid())
            {
                E_SCTL_RET eStatus = m_SctlDll.SCTL_CloseProject(m_tProject.m_Description);
                if (!(eStatus == E_SCTL_RET.OK))
                {
                    logMessage(eErrorType.ERR, string.Format(Properties.Strings.CloseProjectFailed, eStatus));
                }
                // Hide all controls in the group control flow panel
                ClearControls(groupBoxParam.Controls);

                // Hide all controls in the TableLayoutPanel and remove
                this.m_btnAcceptAll = null;
                CleanupParameterView(tableLayoutPanelParameter, true);

                m_tProject = null;
                m_tModuleDesc = null;
                m_bProjectModified = false;
                m_bParameterModified = false;
                // If the project was unsaved the old file name is crap
                m_strSaveProjFileName = m_strDefaultProjectFileName;
                m_strSelectedDevice = "";
                m_strSelectedModule = "";
                richTextBoxProject.Clear();
                richTextBoxProject.Text = Properties.Strings.NoProject;

                // Enable and reset the device tree
                this.treeViewDevices.Enabled = true;
                // Unchecking runs after the tree is enabled; the programmatic changes raise
                // AfterCheck with Action Unknown, which the handler ignores.
                UncheckAllNodes(treeViewDevices);
            }
        }

        /// <summary>
        /// Unchecks every root and, through CheckAllChildNodes, every descendant, resetting their
        /// images; CheckAllChildNodes also clears the selected device and module names when it
        /// unchecks their nodes.
        /// </summary>
        private void UncheckAllNodes(TreeView tTree)
        {
            foreach (TreeNode trNode in tTree.Nodes)
            {
                trNode.Checked = false;
                trNode.ImageIndex = 0;
                trNode.SelectedImageIndex = 0;
                if (trNode.Nodes.Count > 0)
                {
                    CheckAllChildNodes(trNode, false);
                }
            }
        }

        /// <summary>
        /// Close goes through the same save prompt as every other project switch; whether the
        /// project ended up closed is not used further here.
        /// </summary>
        private void closeProjectMenuItem_Click(object sender, EventArgs e)
        {
            // Ask to save any unsaved modifications
            bool bResult = warnActiveProject(sender, e);
        }

        /// <summary>
        /// Reached from warnActiveProject when neither modified flag is set; it still asks before
        /// discarding edits pending in controls and returns false when the user keeps them, so the
        /// caller stops.
        /// </summary>
        private bool closeProject()
        {
            bool bSuccess = true;
            int unsavedChanges = checkUncommittedChanges();

            if (unsavedChanges > 0)
            {
                DialogResult eResult = MessageBox.Show(this, Properties.Strings.CloseProjecLooseChanges, Properties.Strings.CloseProject, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (eResult == DialogResult.Yes)
                {
                    closeActiveProject();
                }
                else
                {
                    bSuccess = false;
                }
            }
            else
            {
                closeActiveProject();
            }
            
            return bSuccess;
        }

        /// <summary>
        /// Shows the shared delete dialog with the project filter; deletion happens in
        /// deleteFileDialog_FileOk.
        /// </summary>
        private void deleteProjectMenuItem_Click(object sender, System.EventArgs e)
        {
            // Select a project file to delete
            deleteFileDialog.Multiselect = false;
            deleteFileDialog.InitialDirectory = m_strOutputPath;
            deleteFileDialog.Title = Properties.Strings.DeleteProjectFile;
            deleteFileDialog.Filter = string.Format(Properties.Strings.X0FilesX1, m_strProjectFileExt.ToUpper(), m_strProjectFileExt);
            deleteFileDialog.FileName = "";
            deleteFileDialog.ShowDialog();

        }
        /// <summary>
        /// Reuses the same delete dialog with the binary filter, so container files are also
        /// removed through SCTL_DeleteProjectFile with their bare name.
        /// </summary>
        private void removeSafeContainerFileMenuItem_Click(object sender, EventArgs e)
        {
            // Select a safe container file to delete
            deleteFileDialog.Multiselect = false;
            deleteFileDialog.InitialDirectory = m_strOutputPath;
            deleteFileDialog.Title = Properties.Strings.DeleteSafeContainerFile;
            deleteFileDialog.Filter = Properties.Strings.ParameterFilesBin;
            deleteFileDialog.FileName = "";
            deleteFileDialog.ShowDialog();
        }
        
        /// <summary>
        /// Handles both project and container deletion. Names of four characters or fewer and
        /// missing files are rejected; otherwise the library is moved to the file's folder and
        /// deletes the file by its bare name.
        /// </summary>
        private void deleteFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            if (deleteFileDialog.SafeFileName.Length > 4)
            {
                if (File.Exists(deleteFileDialog.FileName))
                {
                    string strDirPath;
                    // Get the specified directory by the argument list
                    strDirPath = Path.GetDirectoryName(deleteFileDialog.FileName);
                    // Use it if possible
                    if (strDirPath.ToLower() != m_strOutputPath.ToLower())
                    {
                        // Deleting a file in another folder also changes the output folder for
                        // later operations.
                        m_SctlDll.SCTL_SetOutputPath(strDirPath);
                        m_strOutputPath = strDirPath;
                    }

                    E_SCTL_RET eStatus = m_SctlDll.SCTL_DeleteProjectFile(deleteFileDialog.SafeFileName);
                    if (eStatus == E_SCTL_RET.OK)
                    {
                        logMessage(eErrorType.INF, string.Format(Properties.Strings.DeletingFileDone, deleteFileDialog.SafeFileName));
                    }
                    else
                    {
                        logMessage(eErrorType.ERR, string.Format(Properties.Strings.DeletingFileFailed, deleteFileDialog.SafeFileName));
                    }
                }
                else
                {
                    logMessage(eErrorType.ERR, string.Format(Properties.Strings.FileNotFound, deleteFileDialog.SafeFileName));
                }
            }
        }

        /// <summary>
        /// Builds a default binary name and either writes directly or opens the save dialog. The
        /// name comes from DOWNLOAD DefaultBinaryName or, with BinaryFileNameBM set, from a fixed
        /// pattern holding the selected value of the parameter with ident 0x38. Without a project
        /// the method does nothing.
        /// </summary>
        private void exportBinary_Click(object sender, System.EventArgs e)
        {
            int cfgOption;
            int cfgNameFixed;
            int hwVariant;
            if (IsProjectValid())
            {
                if (m_bSafeContainerImportActive)
                {
                    // The warning is only informational; the export continues afterwards.
                    MessageBox.Show(this, Properties.Strings.WarnImportValuesNotApplied, Properties.Strings.Attention, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
                saveBinaryFileDialog.InitialDirectory = GetOutputPath();
                saveBinaryFileDialog.Title = Properties.Strings.SaveBinaryFile;
                // Use the default binary file name without reference to project file
                saveBinaryFileDialog.FileName = m_IniFile.GetString("DOWNLOAD", "DefaultBinaryName", "");
                saveBinaryFileDialog.Filter = string.Format(Properties.Strings.BinaryFilesX0X1, m_strBinaryFileExt, m_strBinaryFileExt);
                cfgOption = m_IniFile.GetInt32("DOWNLOAD", "BinaryFileNameBM", 0);
                if (cfgOption != 0)
                {
                    // Get the HW_VARIANT from the project file and create the name
                    hwVariant = 0;
                    foreach (ProjectParamItem param in m_tProject.m_Parameters)
                    {
                        // The first parameter with ident 0x38 supplies the value; if none exists
                        // the value stays 0.
                        if (param.m_ParamIdent == 0x38)
                        {
                            hwVariant = param.m_iSelectedValue;
                            break;
                        }
                    }
                    // The format X1 sets a minimum of one hex digit, so 10 gives A and 26 gives
                    // 1A.
                    saveBinaryFileDialog.FileName = string.Format("GMM330S{0:X1}.CFG", hwVariant);
                }

                cfgNameFixed = m_IniFile.GetInt32("DOWNLOAD", "BinaryFileNameFixed", 0);
                // With BinaryFileNameFixed set and a non-empty name, the dialog is skipped: the
                // name is placed in the output folder and the FileOk handler is called directly,
                // which reads only the dialog's FileName and ignores both arguments.
                if (cfgNameFixed != 0 && saveBinaryFileDialog.FileName != "")
                {
                    saveBinaryFileDialog.FileName = Path.Combine(GetOutputPath(), saveBinaryFileDialog.FileName);
                    saveBinaryFileDialog_FileOk(null, null);
                }
                else
                {
                    saveBinaryFileDialog.ShowDialog();
                }
            }
        }

        /// <summary>
        /// A path starting with '.' has every ".\" replaced by the current directory plus a
        /// backslash, so with a current directory of C:\app, .\cfg becomes C:\app\cfg. The path
        /// must not be empty, because its first character is read.
        /// </summary>
        private String GetInputPath()
        {
            // Compose actual input path
            string strDir;
            // Check for leading ".\" - relative path
            if (m_strInputPath[0] == '.')
            {
                strDir = Directory.GetCurrentDirectory();
                string strPath = m_strInputPath;
                strDir += @"\";
                strPath = strPath.Replace(@".\", strDir);
                strDir = strPath;
            }
            else
            {
                strDir = m_strInputPath;
            }
            return strDir;
        }

        /// <summary>
        /// Same expansion as GetInputPath, applied to the output folder; the stored field itself is
        /// left unchanged.
        /// </summary>
        private string GetOutputPath()
        {
            // Compose actual output path
            string strDir;
            // Check for leading ".\" - relative path
            if (m_strOutputPath[0] == '.')
            {
                strDir = Directory.GetCurrentDirectory();
                string strPath = m_strOutputPath;
                strDir += @"\";
                strPath = strPath.Replace(@".\", strDir);
                strDir = strPath;
            }
            else
            {
                strDir = m_strOutputPath;
            }
            return strDir;
        }

        /// <summary>
        /// For every parameter that is not both group-visible and visible, commits a value with the
        /// formula "hidden" so the project holds an entry for each parameter the user cannot edit.
        /// String, Real and signed types use their defaults, while UInt and Digits use the current
        /// ParamValue. Stops at the first library failure with an error box and returns false;
        /// returns true otherwise, including when no project or module is loaded.
        /// </summary>
        private bool CommitHiddenParameterValues()
        {
            bool bSuccess = true;
            // Commit values for not visible controls, AFTER iteration succeeded only
            if (IsProjectValid() && (m_tModuleDesc != null) && (m_tModuleDesc.Parameters != null))
            {
                for (int iParamId = 0; iParamId < m_tModuleDesc.Parameters.Length; iParamId++)
                {
                    if (!(m_tModuleDesc.Parameters[iParamId].ParamGroupVisible == true
                         && m_tModuleDesc.Parameters[iParamId].ParamVisible == true))
                    {
                        // Commit the hidden values, and redefine the view
                        string strParamProject;
                        if (m_tModuleDesc.Parameters[iParamId].ParamType == "String")
                        {
                            strParamProject = m_tModuleDesc.Parameters[iParamId].sParamValueDefault;
                        }
                        else if (m_tModuleDesc.Parameters[iParamId].ParamType == "Real")
                        {
                            string strPrecision = CSafeParamViewer.GetFloatPrecision();
                            // Real defaults are formatted with the viewer's precision string, so
                            // the committed text matches what the viewer would show.
                            strParamProject = m_tModuleDesc.Parameters[iParamId].fParamValueDefault.ToString(strPrecision);
                        }
                        else if (m_tModuleDesc.Parameters[iParamId].ParamType == "UInt" || m_tModuleDesc.Parameters[iParamId].ParamType == "Digits")
                        {
                            if (m_tModuleDesc.Parameters[iParamId].ParamType == "Digits" || m_tModuleDesc.Parameters[iParamId].ParamView == "ValueHex")
                            {
                                // Digits, or a ValueHex view, commit as "0x" plus upper-case hex,
                                // for example 4096 becomes 0x1000; other unsigned values commit as
                                // decimal.
                                strParamProject = "0x" + ((uint)m_tModuleDesc.Parameters[iParamId].ParamValue).ToString("X");
                            }
                            else
                            {
                                strParamProject = ((uint)m_tModuleDesc.Parameters[iParamId].ParamValue).ToString();
                            }
                        }
                        else // SInt
                        {
                            strParamProject = m_tModuleDesc.Parameters[iParamId].ParamDefaultValue.ToString();
                        }

                        E_SCTL_RET eStatus = m_SctlDll.SCTL_CommitParamValue(m_tProject, m_tModuleDesc.Parameters[iParamId].ParamName, strParamProject, "hidden");
                        if (eStatus == E_SCTL_RET.OK)
                        {
                            // Each successful hidden commit marks the parameters modified, so
                            // validation leaves the project flagged as changed.
                            m_bParameterModified = true;
                        }
                        else
                        {
                            // Display unhandled status code from SctlDll
                            string strMessage = string.Format(Properties.Strings.CommitFailedForParameter,
                                                              m_tModuleDesc.Parameters[iParamId].ParamName,
                                                              m_tModuleDesc.Parameters[iParamId].ParamIdent.ToString("X4"),
                                                              m_tModuleDesc.Parameters[iParamId].ParamDefaultValue);
                            // The box shows the parameter name, its ident as four hex digits and
                            // its default value.
                            MessageBox.Show(this, strMessage, Properties.Strings.CommitParameters, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            bSuccess = false;
                            break;
                        }
                    }
                }
            }
            return bSuccess;
        }
        /// <summary>
        /// Order matters: the project is validated (plausibility check, hidden commits, stream
        /// generation) before the library writes the container, the container name is then recorded
        /// in the project, and only after that is the checksum appended to the written file. Any
        /// failing step logs an error and skips the later ones.
        /// </summary>
        private void saveBinaryFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            E_SCTL_RET eStatus;
            if (saveBinaryFileDialog.FileName.Length > 4)
            {
                FileInfo fdi = new FileInfo(saveBinaryFileDialog.FileName);
                if (IsProjectValid())
                {
                    string strDirPath;
                    // Get the specified directory by the argument list
                    strDirPath = Path.GetDirectoryName(saveBinaryFileDialog.FileName);
                    // Use it if possible
                    if (strDirPath.ToLower() != m_strOutputPath.ToLower())
                    {
                        // The library is redirected to the chosen folder before writing, because
                        // only the bare name is passed to it.
                        m_SctlDll.SCTL_SetOutputPath(strDirPath);
                        m_strOutputPath = strDirPath;
                    }
                    // First check the integrity of the project
                    // Validate the parameters
                    eStatus = ValidateParameterValues();
                    if (eStatus == E_SCTL_RET.OK)
                    {
                        // Now create the SafeContainer
                        eStatus = m_SctlDll.SCTL_WriteSafeContainer(fdi.Name, m_tProject, true);
                        // The file name is recorded in the project only after the container was
                        // written.
                        if (eStatus == E_SCTL_RET.OK)
                        {
                            // Add a file name which indicates the protected parameters
                            m_tProject.m_ParamFileName = fdi.Name;

                            // And append the complete project file checksum
                            eStatus = m_SctlDll.SCTL_PostAppendCheckSum(fdi.Name, m_tProject);
                            // A failed checksum append leaves the container written without it;
                            // the error line names the file and status.
                            if (eStatus == E_SCTL_RET.OK)
                            {
                                logMessage(eErrorType.INF, string.Format(Properties.Strings.SafeContainerSuccessWritten, fdi.Name));
                            }
                            else
                            {
                                logMessage(eErrorType.ERR, string.Format(Properties.Strings.PostAppendCheckSumFailed, fdi.Name, eStatus));
                            }
                        }
                        else
                        {
                            logMessage(eErrorType.ERR, string.Format(Properties.Strings.WritingBinaryFailed, fdi.Name, eStatus));
                        }
                    }
                    else
                    {
                        // The status logged here comes from ValidateParameterValues, which has
                        // already logged its own plausibility message.
                        logMessage(eErrorType.ERR, string.Format(Properties.Strings.CalculatingChecksumFailed, eStatus));
                    }
                }
                else
                {
                    logMessage(eErrorType.ERR, Properties.Strings.NoProjectAvailable);
                }
            }
        }
        /// <summary>
        /// Opens the modal download dialog. The CRC and serial number are taken together and only
        /// when the first CRC is marked valid; otherwise 0 and an empty serial number are passed.
        /// Exceptions, including those from the dialog, are shown in a box and logged.
        /// </summary>
        public void downloadBinary_Click(object sender, System.EventArgs e)
        {
            uint uProjectCRC = 0;
            string strProjectSerialNo = "";
            try
            {
                // Get the checksum from the project, the PIT1
                if (IsProjectValid())
                {
                    if (m_tProject.m_CrcValues.Length > 0 && m_tProject.m_CrcValuesValid.Length > 0)
                    {
                        if (m_tProject.m_CrcValuesValid[0])
                        {
                            uProjectCRC = m_tProject.m_CrcValues[0];
                            strProjectSerialNo = m_tProject.m_SerialNumber;
                        }
                    }
                }

                FormDownload dlgInput = new FormDownload(m_strOutputPath, strProjectSerialNo, ref m_SctlDll, ref m_IniFile, uProjectCRC, m_strManufacturer);
                dlgInput.Owner = this;
                dlgInput.ShowDialog();
                dlgInput.Dispose();
            }
            catch (Exception ex)
            {
                string strErrorText = string.Format(Properties.Strings.ExceptionCaughtX0, ex.Message);
                MessageBox.Show(this, strErrorText, Properties.Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                logMessage(eErrorType.ERR, strErrorText);
            }
        }

        /// <summary>
        /// Handler: Receives user device selection and loads associated parameter properties
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeViewDevices_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // All intermediate nodes end up to a module board, so we may clear the device if a node is unchecked
            E_SCTL_RET eStatus = E_SCTL_RET.E_NO_GROUPS;

            // Programmatic Checked changes raise this event with Action Unknown; skipping them
            // keeps the unchecking below from re-entering this handler. Code that needs the full
            // handling, such as ReadProjectFile and PreSelectSingleModule, calls it directly with
            // a ByMouse argument.
            if (e.Action != TreeViewAction.Unknown) // Node is selected by mouse or key
            {
                // First phase: enforce a single checked path through the tree, unchecking siblings
                // and other branches and checking the ancestors of the clicked node.
                if (e.Node.Checked == true)
                {
                    // A non-root node was clicked, that is a device or a module.
                    if (e.Node.Parent != null)
                    {
                        // Node is lower boundary in the tree, typically a module, but may be a device
                        // Device is sub item of chassis
                        foreach (TreeNode trNode in e.Node.Parent.Nodes)
                        {
                            // Only one node per level may stay checked: each checked sibling is
                            // unchecked and, if a module description is loaded, the group panel
                            // and parameter table are cleared and the description dropped.
                            if (trNode != e.Node)
                            {
                                if (trNode.Checked)
                                {
                                    trNode.Checked = false;
                                    trNode.ImageIndex = 0;
                                    trNode.SelectedImageIndex = 0;
                                    // The selected node has changed, so reset the parameter list
                                    if (m_tModuleDesc != null)
                                    {
                                        ClearControls(groupBoxParam.Controls);
                                        this.m_btnAcceptAll = null;
                                        CleanupParameterView(tableLayoutPanelParameter, true);
                                        m_tModuleDesc = null;
                                    }
                                }
                                // If there are any children reset them also
                                if (trNode.Nodes.Count > 0)
                                {
                                    CheckAllChildNodes(trNode, false);
                                }
                            }
                        }
                        // Don't forget to check parents recursively here to prevent unchecking a root if the child is not accounted for
                        if (!e.Node.Parent.Checked)
                        {
                            // Ancestors are checked in code, which raises an ignored Unknown
                            // event, and get the checked image.
                            e.Node.Parent.Checked = true;
                            e.Node.Parent.ImageIndex = 1;
                            e.Node.Parent.SelectedImageIndex = 1;
                        }
                        // Note: nested node Parent.Parent may be null (if there is only one manufacturer and/or one device),
                        //       so in every case except Manufacturer, we have to uncheck all other manufacturer nodes
                        if (e.Node.Parent.Parent != null)
                        {
                            // A grandparent exists only when the clicked node is a module.
                            if (!e.Node.Parent.Parent.Checked)
                            {
                                e.Node.Parent.Parent.Checked = true;
                                e.Node.Parent.Parent.ImageIndex = 1;
                                e.Node.Parent.Parent.SelectedImageIndex = 1;
                            }
                            // These rules apply for manufacturer selections
                            if (e.Node.Parent.Parent.ToolTipText == Properties.Strings.Manufacturer)
                            {
                                // Every manufacturer except the clicked module's own is unchecked
                                // together with all of its descendants.
                                foreach (TreeNode trNode in treeViewDevices.Nodes)
                                {
                                    if (trNode != e.Node.Parent.Parent)
                                    {
                                        if (trNode.Checked)
                                        {
                                            trNode.Checked = false;
                                            trNode.ImageIndex = 0;
                                            trNode.SelectedImageIndex = 0;
                                        }
                                        // If there are any children reset them also
                                        if (trNode.Nodes.Count > 0)
                                        {
                                            CheckAllChildNodes(trNode, false);
                                        }
                                    }
                                }
                                // Module or device selection
                                if (e.Node.Parent.ToolTipText == Properties.Strings.Device)
                                {
                                    // Sibling devices of the clicked module's device are
                                    // unchecked, and any loaded description is dropped when one of
                                    // them was checked.
                                    foreach (TreeNode trNode in e.Node.Parent.Parent.Nodes)
                                    {
                                        if (trNode != e.Node.Parent)
                                        {
                                            if (trNode.Checked)
                                            {
                                                trNode.Checked = false;
                                                trNode.ImageIndex = 0;
                                                trNode.SelectedImageIndex = 0;
                                                // The selected node has changed, so reset the parameter list
                                                if (m_tModuleDesc != null)
                                                {
                                                    ClearControls(groupBoxParam.Controls);
                                                    this.m_btnAcceptAll = null;
                                                    CleanupParameterView(tableLayoutPanelParameter, true);
                                                    m_tModuleDesc = null;
                                                }
                                            }
                                            // If there are any children reset them also
                                            if (trNode.Nodes.Count > 0)
                                            {
                                                CheckAllChildNodes(trNode, false);
                                            }
                                        }
                                    }
                                }
                                // New project always with new manufacturer
                                if (e.Node.Parent.Parent.Checked)
                                {
                                    // The library switches manufacturer only when the checked one
                                    // differs from the one it has; m_strManufacturer then follows
                                    // the result, empty after a failure.
                                    string strManufacturer = e.Node.Parent.Parent.Text;
                                    if (strManufacturer != m_strManufacturerSelected)
                                    {
                                        eStatus = m_SctlDll.SCTL_SelectChangeManufacturer(strManufacturer);
                                        if (eStatus == E_SCTL_RET.OK)
                                        {
                                            m_strManufacturerSelected = strManufacturer;
                                        }
                                        else
                                        {
                                            logMessage(eErrorType.ERR, string.Format(Properties.Strings.SelectingManufacturerFailed, strManufacturer));
                                            // Reset member attribute, prev. the downloaded or last file manufacturer
                                            m_strManufacturerSelected = "";
                                        }
                                    }
                                    // Save the current setting, also taken by Boot Loader and Download procedures
                                    m_strManufacturer = m_strManufacturerSelected;
                                }
                            }
                        }
                        else
                        {
                            // If there is only one manufacturer (this is the standard case)
                            foreach (TreeNode trNode in treeViewDevices.Nodes)
                            {
                                // The clicked node is a device under a root; every other root and
                                // its subtree is unchecked.
                                if (trNode != e.Node.Parent)
                                {
                                    if (trNode.Checked)
                                    {
                                        trNode.Checked = false;
                                        trNode.ImageIndex = 0;
                                        trNode.SelectedImageIndex = 0;
                                    }
                                    // If there are any children reset them also
                                    if (trNode.Nodes.Count > 0)
                                    {
                                        CheckAllChildNodes(trNode, false);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // A root was clicked: every other root and its whole subtree is unchecked.
                        foreach (TreeNode trNode in treeViewDevices.Nodes)
                        {
                            if (trNode != e.Node)
                            {
                                if (trNode.Checked)
                                {
                                    trNode.Checked = false;
                                    trNode.ImageIndex = 0;
                                    trNode.SelectedImageIndex = 0;
                                }
                                // If there are any children reset them also
                                if (trNode.Nodes.Count > 0)
                                {
                                    CheckAllChildNodes(trNode, false);
                                }
                            }
                        }
                    }
                    // The clicked node gets the checked image after its relatives were adjusted.
                    e.Node.ImageIndex = 1;
                    e.Node.SelectedImageIndex = 1;
                }
                else // e.Node.Checked false
                {
                    // Unchecking clears every descendant, and CheckAllChildNodes also clears the
                    // selected device and module names that were under this node.
                    this.CheckAllChildNodes(e.Node, false);
                    e.Node.ImageIndex = 0;
                    e.Node.SelectedImageIndex = 0;
                }

                // Second phase: act on the level of the clicked node, told apart by its
                // ToolTipText.
                if (e.Node.ToolTipText == Properties.Strings.Device)
                {
                    // Device selected
                    if (e.Node.Checked)
                    {
                        // The device's Name becomes the selected device; modules are chosen
                        // separately below.
                        m_strSelectedDevice = e.Node.Name;
                    }
                    else
                    {
                        // Unchecking a device drops both selections and any loaded description
                        // with its views.
                        m_strSelectedDevice = "";
                        m_strSelectedModule = "";
                        // The selected node has changed, so reset the parameter list
                        if (m_tModuleDesc != null)
                        {
                            ClearControls(groupBoxParam.Controls);
                            this.m_btnAcceptAll = null;
                            CleanupParameterView(tableLayoutPanelParameter, true);
                            m_tModuleDesc = null;
                        }
                    }
                }
                else if (e.Node.ToolTipText == Properties.Strings.Module)
                {
                    // Module selected
                    if (e.Node.Checked)
                    {
                        // A loaded description for a different module, compared by node Text, is
                        // dropped together with the views so it can be replaced below.
                        if (m_tModuleDesc != null)
                        {
                            // Check if the selected module corresponds to the parameter groups
                            if (m_tModuleDesc.ModulName != e.Node.Text)
                            {
                                // The selected node has changed, so reset the parameter list
                                ClearControls(groupBoxParam.Controls);
                                this.m_btnAcceptAll = null;
                                CleanupParameterView(tableLayoutPanelParameter, true);
                                m_tModuleDesc = null;
                            }
                            else
                            {
                                // Store the module name only
                                m_strSelectedModule = e.Node.Text;
                            }
                        }
                        // Loads the description using the parent device's text and the module
                        // text. On failure the node is unchecked again and the module selection
                        // cleared; either way the group panel and table are emptied so the button
                        // list below can be rebuilt.
                        if (m_tModuleDesc == null)
                        {
                            logMessage(eErrorType.INF, string.Format(Properties.Strings.LoadingParameters, e.Node.Text));
                            // Load new parameters io. dlls
                            eStatus = m_SctlDll.SCTL_GetModuleDescription(e.Node.Parent.Text, e.Node.Text, ref m_tModuleDesc);
                            if (eStatus == E_SCTL_RET.OK)
                            {
                                logMessage(eErrorType.INF, Properties.Strings.ReadyForDisplay);
                            }
                            else
                            {
                                logMessage(eErrorType.ERR, string.Format(Properties.Strings.LoadingModuleDataFailed, e.Node.Text));
                                e.Node.Checked = false;
                                e.Node.ImageIndex = 0;
                                e.Node.SelectedImageIndex = 0;
                                m_strSelectedModule = "";
                            }
                            // The selected node has changed, so reset the parameter list
                            ClearControls(groupBoxParam.Controls);
                            this.m_btnAcceptAll = null;
                            CleanupParameterView(tableLayoutPanelParameter, true);
                        }
                        else
                        {
                            // The description already belongs to this module, so only the
                            // ancestors and the device selection are restored.
                            if (!e.Node.Parent.Checked)
                            {
                                e.Node.Parent.Checked = true;
                                e.Node.Parent.ImageIndex = 1;
                                e.Node.Parent.SelectedImageIndex = 1;
                            }
                            if (!e.Node.Parent.Parent.Checked)
                            {
                                e.Node.Parent.Parent.Checked = true;
                                e.Node.Parent.Parent.ImageIndex = 1;
                                e.Node.Parent.Parent.SelectedImageIndex = 1;
                            }
                            m_strSelectedDevice = e.Node.Parent.Name;
                        }

                        // Create the group controls
                        if (m_tModuleDesc != null && groupBoxParam.Controls.Count == 0)
                        {
                            // Define external sorted list as dictionary
                            Dictionary<string, string> dictParamGroups = new Dictionary<string, string>();
                            // We need groups with visible parameters only !!, remove empty groups
                            m_SafeParamViewer.getParamGroups(m_tModuleDesc, ref dictParamGroups, false);
                            // The group list is ordered by key, the internal group name, not by
                            // the displayed text.
                            var sortGroupList = new SortedDictionary<string, string>(dictParamGroups);
                            
                            // Create controls
                            ClearControls(groupBoxParam.Controls);
                            // Top-down flow without wrapping gives a single column: a header
                            // label, one radio button per group, a spacer label and the Accept All
                            // button.
                            this.groupBoxParam.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
                            this.groupBoxParam.WrapContents = false;
                            this.m_btnAcceptAll = null;

                            System.Windows.Forms.Label lblDummy = new System.Windows.Forms.Label();
                            lblDummy.Text = Properties.Strings.ParameterGroups;
                            lblDummy.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
                            lblDummy.Dock = System.Windows.Forms.DockStyle.Top;
                            groupBoxParam.Controls.Add(lblDummy);

                            foreach (KeyValuePair<string, string> pair in sortGroupList)
                            {
                                RadioButton rbGroupButton = new RadioButton();
                                rbGroupButton.Text = pair.Value;
                                // The Name carries the group identifier that GetNamedGroupButton
                                // matches and DisplayParameterTable uses to find html\<name>.html.
                                rbGroupButton.Name = pair.Key;   // Name is internal identifier
                                // A single ampersand marks a mnemonic in button text, so " & " is
                                // doubled and the text then shows "Inputs & Outputs" unchanged
                                // instead of underlining a letter.
                                if (rbGroupButton.Text.Contains(" & "))
                                {
                                    rbGroupButton.Text = rbGroupButton.Text.Replace(" & ", " && ");
                                }
                                rbGroupButton.AutoSize = true;
                                // Every group button shares one handler, which decides from the
                                // sender which group to show.
                                rbGroupButton.CheckedChanged += new System.EventHandler(this.rbGroupSelect_CheckedChanged);
                                groupBoxParam.Controls.Add(rbGroupButton);
                            }
                            // Display an empty space before the next block, acceptance button
                            System.Windows.Forms.Label lblDummy2 = new System.Windows.Forms.Label();
                            lblDummy2.Text = "        ";
                            groupBoxParam.Controls.Add(lblDummy2);

                            // Add the Auto Accept button to this list also
                            m_btnAcceptAll = new System.Windows.Forms.Button();
                            m_btnAcceptAll.Text = Properties.Strings.AcceptAll;
                            m_btnAcceptAll.Dock = System.Windows.Forms.DockStyle.Bottom;
                            m_btnAcceptAll.Click += new System.EventHandler(this.btnAcceptAll_Click);
                            // The button starts disabled; the viewer turns it on through
                            // enableAcceptAllButton.
                            m_btnAcceptAll.Enabled = false;
                            if (m_iHideAcceptAllButton != 0)
                            {
                                this.m_btnAcceptAll.Visible = false;
                            }
                            groupBoxParam.Controls.Add(this.m_btnAcceptAll);

                            if (m_btnAcceptAll.BackColor != System.Drawing.SystemColors.Control)
                            {
                                m_btnAcceptAll.BackColor = System.Drawing.SystemColors.Control;
                            }

                            // After the buttons exist, the device and manufacturer nodes are
                            // checked so the tree shows the full path of the loaded module.
                            if (!e.Node.Parent.Checked)
                            {
                                e.Node.Parent.Checked = true;
                                e.Node.Parent.ImageIndex = 1;
                                e.Node.Parent.SelectedImageIndex = 1;
                            }
                            if (!e.Node.Parent.Parent.Checked)
                            {
                                e.Node.Parent.Parent.Checked = true;
                                e.Node.Parent.Parent.ImageIndex = 1;
                                e.Node.Parent.Parent.SelectedImageIndex = 1;
                            }
                            // Store the module name only
                            m_strSelectedModule = e.Node.Text;
                            m_strSelectedDevice = e.Node.Parent.Name;
                        }
                    }
                    else // m_Checked false
                    {
                        // Unchecking a module clears only the module name; the loaded description
                        // stays until another module is chosen or the device is unchecked.
                        m_strSelectedModule = "";
                    }
                }
            }
        }

        /// <summary>
        /// Works on a copy of the collection, because disposing a control removes it from its
        /// parent's collection while the loop is running; the final Clear empties the collection.
        /// </summary>
        private void ClearControls(Control.ControlCollection tControls)
        {
            foreach (Control item in tControls.Cast<Control>().ToList())
            {
                item.Hide();
                item.Dispose();
            }
            tControls.Clear();
        }

        /// <summary>
        /// The custom view shows the confirm dialog for the checked group; otherwise the viewer
        /// accepts all parameters of its current table itself.
        /// </summary>
        private void btnAcceptAll_Click(object sender, EventArgs e)
        {
            if (m_bParameterCustomView)
            {
                AcceptAllParametersCustom();
            }
            else
            {
                m_SafeParamViewer.acceptAllParameters();
            }
        }

        /// <summary>
        /// Returns [name, current value as text, ""] for each visible parameter of the group in
        /// description order; the third element is always empty. Formatting matches
        /// checkUncommittedChanges except that Real goes through Convert.ToString under the current
        /// culture, which the constructor set to en-US, so 1.5 becomes "1.5".
        /// </summary>
        public List<string[]> GetGroupParameterList(string strGroupName)
        {
            List<string[]> ListOfParameters = new List<string[]>();
            if (m_tModuleDesc != null)
            {
                for (int i = 0; i < m_tModuleDesc.Parameters.Length; i++)
                {
                    ParameterType pParam = m_tModuleDesc.Parameters[i];
                    if (pParam.ParamGroupName == strGroupName && pParam.ParamVisible)
                    {
                        string[] sStrings = new string[3];
                        sStrings[0] = pParam.ParamName;
                        sStrings[2] = "";
                        if (pParam.ParamType == "Real")
                        {
                            sStrings[1] = Convert.ToString(pParam.fParamValue);
                        }
                        else if (pParam.ParamType == "String")
                        {
                            sStrings[1] = pParam.sParamValue;
                        }
                        else if (pParam.ParamType == "UInt" || pParam.ParamType == "Digits")
                        {
                            if (pParam.ParamType == "Digits" || pParam.ParamView == "ValueHex")
                            {
                                sStrings[1] = "0x" + ((uint)pParam.ParamValue).ToString("X");
                            }
                            else
                            {
                                sStrings[1] = Convert.ToString((uint)pParam.ParamValue);
                            }
                        }
                        else // SInt
                        {
                            sStrings[1] = Convert.ToString(pParam.ParamValue);
                        }
                        ListOfParameters.Add(sStrings);
                    }
                }
            }
            return ListOfParameters;
        }
        /// <summary>
        /// Shows the checked group's values in the confirm dialog, then redraws that group's table
        /// so it reflects commits or revokes made there. Without a checked group or a project
        /// nothing happens.
        /// </summary>
        private void AcceptAllParametersCustom()
        {
            RadioButton pActiveButton = GetActiveGroupButton();
            if (pActiveButton != null && IsProjectValid())
            {
                List<string[]> sParameterList = GetGroupParameterList(pActiveButton.Name);
                ShowConfirmDialog(sParameterList, pActiveButton.Text);
                DisplayParameterTable(pActiveButton.Name, pActiveButton.Text);
            }
        }

        /// <summary>
        /// Returns the first checked radio button in the group panel, or null when none is checked;
        /// the exact-type test leaves out controls derived from RadioButton.
        /// </summary>
        private RadioButton GetActiveGroupButton()
        {
            RadioButton rbActiveButton = null;
            foreach (Control child in this.groupBoxParam.Controls)
            {
                if (child.GetType() == typeof(RadioButton))
                {
                    rbActiveButton = (RadioButton)child;
                    if (rbActiveButton.Checked)
                    {
                        break;
                    }
                    else
                    {
                        rbActiveButton = null;
                    }
                }
            }
            return rbActiveButton;
        }
        /// <summary>
        /// Returns the radio button whose Name equals the group identifier, or null when none
        /// matches.
        /// </summary>
        private RadioButton GetNamedGroupButton(string strGroupName)
        {
            RadioButton rbActiveButton = null;
            foreach (Control child in this.groupBoxParam.Controls)
            {
                if (child.GetType() == typeof(RadioButton))
                {
                    if (child.Name == strGroupName)
                    {
                        rbActiveButton = (RadioButton)child;
                        break;
                    }
                }
            }
            return rbActiveButton;
        }

        /// <summary>
        /// Sets the text of the first label named "ParameterGroups" in the group panel; other
        /// labels are left alone.
        /// </summary>
        private void RenameGroupBoxParam(string strName)
        {
            foreach (Control child in this.groupBoxParam.Controls)
            {
                if (child.GetType() == typeof(System.Windows.Forms.Label))
                {
                    if (child.Name == "ParameterGroups")
                    {
                        System.Windows.Forms.Label ctrl = (System.Windows.Forms.Label)child;
                        ctrl.Text = strName;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Fires for both the newly checked and the previously checked button, and only the checked
        /// one acts. The group is shown only when project and description name the same module and
        /// hold the same number of parameters; 118 against 120 fails. Otherwise the button is
        /// unchecked, which raises this handler again with Checked false and ends there.
        /// </summary>
        private void rbGroupSelect_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rbGroup = (RadioButton)sender;

            if (rbGroup.Checked)
            {
                bool acceptable = true;
                if (m_tModuleDesc != null)
                {
                    if (IsProjectValid())
                    {
                        if (m_tProject.m_ModuleName != m_tModuleDesc.ModulName)
                        {
                            logMessage(eErrorType.ERR, string.Format(Properties.Strings.PlausabilityErrorProjectModule, m_tProject.m_ModuleName, m_tModuleDesc.ModulName));
                            acceptable = false;
                        }
                        else
                        {
                            if (m_tProject.m_Parameters.Length != m_tModuleDesc.Parameters.Length)
                            {
                                logMessage(eErrorType.ERR, string.Format(Properties.Strings.PlausabilityErrorNoOfProjectParam, m_tProject.m_Parameters.Length, m_tModuleDesc.Parameters.Length));
                                acceptable = false;
                            }
                        }
                        if (acceptable)
                        {
                            DisplayParameterTable(rbGroup.Name, rbGroup.Text);
                        }
                    }
                    else
                    {
                        MessageBox.Show(this, Properties.Strings.NoProjectAvailableCreateProject, Properties.Strings.ShowParameters, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        acceptable = false;
                    }
                }
                else
                {
                    logMessage(eErrorType.ERR, Properties.Strings.PlausabilityErrorModuleDataIsNULL);
                    acceptable = false;
                }
                if (!acceptable)
                {
                    rbGroup.Checked = false;
                }
            }
        }

        /// <summary>
        /// Renders one group through the viewer as a single-element sorted set of (name,
        /// description). After a successful render the details dialog is hidden and, unless the
        /// user switched it off, reopened with html\&lt;group name&gt;.html from the input folder
        /// when that file exists.
        /// </summary>
        private void DisplayParameterTable(string strGroupName, string strGroupDesc)
        {
            // Process the standard panel: Refresh the local parameter groups in the dialog
            SortedSet<Tuple<string, string>> sortedParamGroups = new SortedSet<Tuple<string, string>>();
            sortedParamGroups.Add(new Tuple<string, string>(strGroupName, strGroupDesc));

            // Create the display in the form
            if (m_SafeParamViewer.showModuleParameter(tableLayoutPanelParameter, m_tModuleDesc, m_tProject, sortedParamGroups, m_iShowStoredLabel, m_iShowFirstRowParamID))
            {
                m_dlgParamDetails.Hide();
                if (!m_dlgParamDetails.GetHideState())
                {
                    string strHelpURL = Path.Combine(m_strInputPath, "html", strGroupName + ".html");
                    if (File.Exists(strHelpURL))
                    {
                        // Automatically assign the prefix the selected parameter group
                        if (strHelpURL[0] == '.')
                        {
                            string strDir = Directory.GetCurrentDirectory();
                            strDir += @"\";
                            strHelpURL = strHelpURL.Replace(@".\", strDir);
                        }
                        m_dlgParamDetails.SetParamURL(strHelpURL);
                        m_dlgParamDetails.UpdateDialog(strGroupDesc);
                        m_dlgParamDetails.Show();
                    }
                }
            }
        }

        /// <summary>
        /// Callback for the viewer and the confirm list: asks the library to commit the textual
        /// value with its formula into the project. On success it logs the value, marks the
        /// parameters modified and returns true; on failure it logs the library's last error text,
        /// if any, as a warning. Also returns false without a project or library.
        /// </summary>
        public bool CommitParamValue(string ParamName, string ParamValue, string Formula)
        {
            // Commit a concrete value for an installed project.
            bool bSuccess = false;
            if ((IsProjectValid() == true) && (m_SctlDll != null))
            {
                E_SCTL_RET eStatus = m_SctlDll.SCTL_CommitParamValue(m_tProject, ParamName, ParamValue, Formula);
                if (eStatus == E_SCTL_RET.OK)
                {
                    logMessage(eErrorType.INF, string.Format(Properties.Strings.CommittedValue, ParamName, ParamValue));
                    m_bParameterModified = true;
                    bSuccess = true;
                }
                else
                {
                    string strError = null;
                    m_SctlDll.SCTL_GetLastErrorMessage(ref strError);
                    if (strError != null)
                    {
                        if (strError.Length > 0)
                        {
                            logMessage(eErrorType.WARN, string.Format("{0}: {1}", ParamName, strError));
                        }
                    }
                }
            }
            return bSuccess;
        }
        /// <summary>
        /// Asks the library to withdraw a committed value; success marks the parameters modified,
        /// failure logs the library's last error text as a warning. Returns false without a project
        /// or library.
        /// </summary>
        public bool RevokeParamValue(string ParamName)
        {
            bool bSuccess = false;
            if ((IsProjectValid() == true) && (m_SctlDll != null))
            {
                E_SCTL_RET eStatus = m_SctlDll.SCTL_RevokeParamValue(m_tProject, ParamName);
                if (eStatus == E_SCTL_RET.OK)
                {
                    m_bParameterModified = true;
                    bSuccess = true;
                }
                else
                {
                    string strError = null;
                    m_SctlDll.SCTL_GetLastErrorMessage(ref strError);
                    if (strError != null)
                    {
                        if (strError.Length > 0)
                        {
                            logMessage(eErrorType.WARN, strError);
                        }
                    }
                }
            }
            return bSuccess;
        }

        /// <summary>
        /// Static so it can be handed to the viewer as a plain callback; it acts on the single form
        /// instance and skips the change while no Accept All button exists.
        /// </summary>
        public static void enableAcceptAllButton(bool bEnabled)
        {
            if (s_mainDlg.m_btnAcceptAll != null)
            {
                s_mainDlg.m_btnAcceptAll.Enabled = bEnabled;
            }
        }

        /// <summary>
        /// Reports false while no Accept All button exists.
        /// </summary>
        public static bool getAcceptAllButtonState()
        {
            bool bEnabled = false;
            if (s_mainDlg.m_btnAcceptAll != null)
            {
                bEnabled = s_mainDlg.m_btnAcceptAll.Enabled;
            }
            return bEnabled;
        }

        #endregion "Event functions and helpers for project and file handling"
        #region "Event functions and helpers for GUI implementation"

        private void aboutMenuItem_Click(object sender, EventArgs e)
        {
            // About
            showAboutDialog(this, m_SctlDll);
        }

        public static void showAboutDialog(Form tParent, iSCTL tSctlDll)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            string s = "";

            // Override by the MSBuild for SCTL application
            Assembly entry_exe = Assembly.GetEntryAssembly();
            if (entry_exe != null)
            {
                assembly = entry_exe;
            }

            if (assembly != null)
            {
                string strAssemblyManufacturer = ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyCompanyAttribute), false)).Company;
                string strAssemblyVersionText = ((AssemblyTitleAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyTitleAttribute), false)).Title;
                string strAssemblyCopyright = ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute), false)).Copyright;
                string strAssemblyVersionNo = ((AssemblyFileVersionAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyFileVersionAttribute), false)).Version;
                string strAssemblyDescript = ((AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyDescriptionAttribute), false)).Description;
                s += strAssemblyDescript;
                s += Environment.NewLine;
                s += strAssemblyVersionText;
                s += " ";
                s += Properties.Strings.Version;
                s += ": ";
                s += strAssemblyVersionNo;
                s += Environment.NewLine;
                s += strAssemblyCopyright;
            }
            // Append version of the GUI dll
            Assembly sctl_assembly = Assembly.GetAssembly(typeof(CSafeParamViewer));
            if (sctl_assembly != null)
            {
                string strAssemblyVersionNo = ((AssemblyFileVersionAttribute)Attribute.GetCustomAttribute(sctl_assembly, typeof(AssemblyFileVersionAttribute), false)).Version;
                s += Environment.NewLine;
                s += Environment.NewLine;
                s += Properties.Strings.SCTLGuiDllVersion;
                s += strAssemblyVersionNo;
            }

            // Append version of SCTLDll
            string strDllVersionNo = null;
            if (tSctlDll != null)
            {
                E_SCTL_RET iStatus = tSctlDll.SCTL_GetVersionInfo(ref strDllVersionNo);
                if (iStatus == E_SCTL_RET.OK && strDllVersionNo != null)
                {
                    s += Environment.NewLine;
                    s += Properties.Strings.SCTLDLLVersion;
                    s += strDllVersionNo;
                }
            }

            // Create a reference to the about dialog, pass the parent and the version text
            FormAbout dlgInput = new FormAbout(s);
            dlgInput.ShowDialog(tParent);
            dlgInput.Dispose();
        }

        /// <summary>
        /// Returns "en" while no form exists, otherwise the active lower-case language code.
        /// </summary>
        public static string GetActiveLanguage()
        {
            // Replace by member attribute
            string strLang = "en";
            if (s_mainDlg != null)
            {
                strLang = s_mainDlg.m_strActiveLanguage;
            }
            return strLang;
        }

        /// <summary>
        /// The help file name defaults to SCTLParamView_&lt;LANG&gt;.chm, for example
        /// SCTLParamView_DE.chm, and can be overridden by OnlineHelpFile in section
        /// LANGUAGE_&lt;LANG&gt;. The language comes from the INI, falling back to the active
        /// language.
        /// </summary>
        private void viewHelpMenuItem_Click(object sender, EventArgs e)
        {
            string strSection = "COMMON";
            string strActHelpFile;
            string strActLanguage;
            string strHelpPath;

            // View help file: the help file content depends on the selected language
            strActLanguage = m_IniFile.GetString(strSection, "SelectedLanguage", m_strActiveLanguage);
            strActLanguage = strActLanguage.ToUpper();
            strSection = "LANGUAGE_" + strActLanguage;
            strActHelpFile = string.Format("{0}_{1}.chm", "SCTLParamView", strActLanguage);
            strActHelpFile = m_IniFile.GetString(strSection, "OnlineHelpFile", strActHelpFile);
            strHelpPath = Path.Combine(GetInputPath(), strActHelpFile);
            if (File.Exists(strHelpPath))
            {
                try
                {
                    // Names are tested with Contains in this order: ".chm" opens the Windows help
                    // viewer, then ".htm" (which also matches ".html") opens a reusable details
                    // dialog, and any other name is started as a process.
                    if (strActHelpFile.ToLower().Contains(".chm"))
                    {
                        Help.ShowHelp(this, @"file://" + strHelpPath);
                    }
                    else if (strActHelpFile.ToLower().Contains(".htm"))
                    {
                        // Instantiate Help-Form if necessary
                        if (m_dlgOnlHelp == null)
                        {
                            // Help Viewer is created here the first time
                            m_dlgOnlHelp = new FormParamDetails(this);
                            // Size, title and position are set only when the dialog is first
                            // created; later calls only change the displayed page.
                            m_dlgOnlHelp.Text = strActHelpFile;
                            m_dlgOnlHelp.Width = this.Width;
                            m_dlgOnlHelp.Height = this.Height;
                            m_dlgOnlHelp.StartPosition = FormStartPosition.CenterParent;
                            m_dlgOnlHelp.ShowHideState(false);
                        }
                        m_dlgOnlHelp.SetParamURL(strHelpPath);
                        m_dlgOnlHelp.Show();
                    }
                    else
                    {
                        Process process = new Process();
                        process.StartInfo.FileName = strHelpPath;
                        process.Start();
                    }
                }
                catch (Exception ex)
                {
                    logMessage(eErrorType.ERR, string.Format(Properties.Strings.ExceptionCaughtX0, ex.Message));
                }
            }
            else
            {
                logMessage(eErrorType.ERR, string.Format(Properties.Strings.FileNotFound, strHelpPath));
            }
        }

        /// <summary>
        /// Yes prints values read from a chosen container into a separate ProjectDataSet, leaving
        /// the open project untouched; No prints the open project and asks whether to include
        /// generated values. Without a project a warning box is shown.
        /// </summary>
        private void tsbPrintParam_Click(object sender, EventArgs e)
        {
            if (IsProjectValid())
            {
                DialogResult drPrintSource = MessageBox.Show(this, Properties.Strings.SelectSafeContainerPrint, Properties.Strings.SelectSourceFile, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (drPrintSource == DialogResult.Yes)
                {
                    // Take the parameter values from the safe container file and show them
                    ProjectDataSet tNewProject = new ProjectDataSet();
                    // The container's values are read into this new ProjectDataSet filled by Copy,
                    // not into m_tProject.
                    tNewProject.Copy(m_tProject);
                    if (readSafeContainerFile(tNewProject, m_tModuleDesc, ref tNewProject.m_ParamFileName))
                    {
                        m_tParamPrinter.printParameterList(m_tModuleDesc, tNewProject, true, m_iShowFirstRowParamID);
                    }
                    tNewProject = null;
                }
                else
                {
                    bool bPrintAll = false;
                    // The default button is No, so pressing Enter prints without the generated
                    // values.
                    drPrintSource = MessageBox.Show(this, Properties.Strings.PrintAllParametersInclusiveGeneratedValues, Properties.Strings.PrintReport, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (drPrintSource == DialogResult.Yes)
                    {
                        bPrintAll = true;
                    }
                    try
                    {
                        m_tParamPrinter.printParameterList(m_tModuleDesc, m_tProject, bPrintAll, m_iShowFirstRowParamID);
                    }
                    catch (Exception ex)
                    {
                        logMessage(eErrorType.ERR, "Printing caused exception: " + ex.Message);
                    }
                }
            }
            else
            {
                MessageBox.Show(this, Properties.Strings.PleaseOpenOrCreateAProjectFirst, Properties.Strings.ParameterPrinting, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Opens one search dialog per table panel found in the parameter area, one after another;
        /// an empty area shows a warning instead.
        /// </summary>
        private void findMenuItem_Click(object sender, EventArgs e)
        {
            // Take all parameters and provide the selected values to find-dialog, allow selection by group and name
            if (tableLayoutPanelParameter.Controls.Count > 0)
            {
                foreach (Control table in tableLayoutPanelParameter.Controls)
                {
                    if (table.GetType() == typeof(TableLayoutPanel) || table.GetType() == typeof(ExTableLayoutPanel))
                    {
                        FormFindParam dlgFind = new FormFindParam((TableLayoutPanel)table);
                        dlgFind.ShowDialog(this);
                        dlgFind.Dispose();
                    }
                }
            }
            else
            {
                MessageBox.Show(this, Properties.Strings.ParameterViewIsEmpty, Properties.Strings.ParameterSearch, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Reuses FormNewProject to edit the description; the project changes only through
        /// SCTL_ChangeProjectName, and on success the project is marked modified and the info box
        /// refreshed.
        /// </summary>
        private void changeDescriptionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if ((m_strSelectedDevice != "") && (m_strSelectedModule != "") && (m_tModuleDesc != null) && IsProjectValid())
            {
                string strProject = m_tProject.m_Description;
                FormNewProject dlgInput = new FormNewProject(m_strSelectedDevice, m_tModuleDesc.ModulName, m_tModuleDesc.ModulID, strProject);
                dlgInput.Text = Properties.Strings.RenameProject;
                DialogResult dlgRes = dlgInput.ShowDialog();
                if (dlgRes == DialogResult.OK)
                {
                    strProject = dlgInput.m_strDescription;
                    if (m_SctlDll.SCTL_ChangeProjectName(m_tProject, strProject) == E_SCTL_RET.OK)
                    {
                        m_bProjectModified = true;
                        UpdateProjectInfo(m_strSaveProjFileName);
                    }
                }
                dlgInput.Dispose();
            }
        }

        /// <summary>
        /// Reuses FormNewProject with a serial-number label. Nothing happens unless a device,
        /// module, description and project are all present.
        /// </summary>
        private void setSerialNumberToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if ((m_strSelectedDevice != "") && (m_strSelectedModule != "") && (m_tModuleDesc != null) && IsProjectValid())
            {
                string strSerial = m_tProject.m_SerialNumber;
                FormNewProject dlgInput = new FormNewProject(m_strSelectedDevice, m_tModuleDesc.ModulName, m_tModuleDesc.ModulID, strSerial);
                dlgInput.Text = Properties.Strings.SetSerialNumber;
                dlgInput.SetDescriptionLabel(Properties.Strings.SerialNumber);
                DialogResult dlgRes = dlgInput.ShowDialog();
                if (dlgRes == DialogResult.OK)
                {
                    strSerial = dlgInput.m_strDescription;
                    // SCTL_SetSerialNumber receives no project, so the project's field is updated
                    // here directly after the library accepts the value.
                    if (m_SctlDll.SCTL_SetSerialNumber(strSerial) == E_SCTL_RET.OK)
                    {
                        // Change without active control will not be seen here
                        m_tProject.m_SerialNumber = strSerial;
                        m_bProjectModified = true;
                        UpdateProjectInfo(m_strSaveProjFileName);
                    }
                }
                dlgInput.Dispose();
            }
        }

        /// <summary>
        /// Shows FormLogin, prefilled with the Windows user unless EnterUserName is set, and takes
        /// password, qualified status and, in that mode, the user name from it. A wrong password
        /// closes the application; a cancelled dialog leaves the user unqualified with an empty
        /// password. The export and remove-container commands follow the result.
        /// </summary>
        private void loginSafety()
        {
            string strPasswordGroup = "Safety Password";
            // Assign the user name from system, may be overridden now
            m_strUserName = Environment.UserName;
            string strUserName = Environment.UserName;

            int iOption = m_IniFile.GetInt32("COMMON", "EnterUserName", 0);
            if (iOption != 0)
            {
                // Suppress the auto-login for a personified access
                strUserName = "";
                strPasswordGroup = "EnterUserName";
            }
            FormLogin dlgInput = new FormLogin(m_SctlDll, strUserName, m_strManufacturer, strPasswordGroup, 6, 16, false, 2);

            // Prepare for unsuccessful login
            m_strSafetyPassword = "";
            // The previous login is revoked before the dialog, so cancelling drops any earlier
            // qualification.
            m_bSafetyQualifiedUser = false;
            DialogResult dlgRes = dlgInput.ShowDialog();
            if (dlgRes == DialogResult.OK)
            {
                m_bSafetyQualifiedUser = dlgInput.IsPasswordValid();
                if (m_bSafetyQualifiedUser)
                {
                    m_strSafetyPassword = dlgInput.GetPassword();
                    if (iOption != 0)
                    {
                        m_strUserName = dlgInput.GetUserName();
                    }
                }
                else
                {
                    // Force new login by calling the app again
                    MessageBox.Show(this, "Wrong password input. The tool will exit now.", "Login failed", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    Close();
                    Application.Exit();
                    return;
                }
                // The library receives the new password only after a confirmed dialog.
                if (m_SctlDll != null)
                {
                    m_SctlDll.SCTL_SetPassword(m_strSafetyPassword);
                }
            }
            dlgInput.Dispose();

            // Only the export and removal commands depend on qualification; validation, saving and
            // download do not.
            if (m_bSafetyQualifiedUser)
            {
                // Show the export menu item if the user is qualified
                exportSafeContainerMenuItem.Enabled = true;
                removeSafeContainerFileMenuItem.Enabled = true;
                tsbDeviceExport.Enabled = true;
                logMessage(eErrorType.INF, Properties.Strings.PasswordVerifiedFullAccess);
            }
            else
            {
                // Show the export menu item disabled if the user is NOT qualified
                exportSafeContainerMenuItem.Enabled = false;
                removeSafeContainerFileMenuItem.Enabled = false;
                tsbDeviceExport.Enabled = false;
                logMessage(eErrorType.WARN, Properties.Strings.InvalidPasswordAccessLimited);
            }
        }

        private void loginToolStripMenuItem_Click(object sender, EventArgs e)
        {
            loginSafety();
        }

        /// <summary>
        /// CheckOnClick toggles the item before this runs, so every branch sets both check marks
        /// explicitly; a declined or failed change puts the mark back on German.
        /// </summary>
        private void englishToolStripMenuItem_Click(object sender, EventArgs e)
        { 
            if (GetActiveLanguage() == "en")
            {
                germanToolStripMenuItem.Checked = false;
                englishToolStripMenuItem.Checked = true;
            }
            else
            {
                if (ChangeLanguage(sender, e, "en"))
                {
                    germanToolStripMenuItem.Checked = false;
                    englishToolStripMenuItem.Checked = true;
                }
                else
                {
                    englishToolStripMenuItem.Checked = false;
                    germanToolStripMenuItem.Checked = true;
                }
            }
        }

        /// <summary>
        /// Mirror of the English handler; a declined or failed change puts the mark back on
        /// English.
        /// </summary>
        private void germanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (GetActiveLanguage() == "de")
            {
                englishToolStripMenuItem.Checked = false;
                germanToolStripMenuItem.Checked = true;
            }
            else
            {
                if (ChangeLanguage(sender, e, "de"))
                {
                    englishToolStripMenuItem.Checked = false;
                    germanToolStripMenuItem.Checked = true;
                }
                else
                {
                    germanToolStripMenuItem.Checked = false;
                    englishToolStripMenuItem.Checked = true;
                }
            }
        }

        /// <summary>
        /// Colours the first control whose Name matches the group and tags it: LightGreen sets
        /// "Committed", Red sets "Error", any other colour leaves the Tag as it was.
        /// </summary>
        private void SetParamGroupBackColor(string strGroupName, Color tNewColor)
        {
            // Find it by looking at the name
            foreach (Control child in this.groupBoxParam.Controls)
            {
                if (child.Name == strGroupName)
                {
                    child.BackColor = tNewColor;
                    if (tNewColor == Color.LightGreen)
                    {
                        child.Tag = "Committed";
                    }
                    else if (tNewColor == Color.Red)
                    {
                        child.Tag = "Error";
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Unchecks every radio button in the panel and resets its background to the panel's
        /// colour.
        /// </summary>
        private void UncheckAllGroupButtons(Panel tPanel)
        {
            // Find it by looking at the type
            foreach (Control child in tPanel.Controls)
            {
                if (child.GetType() == typeof(RadioButton))
                {
                    ((RadioButton)child).Checked = false;
                    child.BackColor = tPanel.BackColor;
                    SetGroupButtonBackColor((System.Windows.Forms.RadioButton)child);
                }
            }
        }

        /// <summary>
        /// Sets every descendant to the given state and image, depth first. When unchecking, a
        /// device node whose Name is the selected device clears both the device and module
        /// selections, and a module node whose Name is the selected module clears the module
        /// selection.
        /// </summary>
        private void CheckAllChildNodes(TreeNode treeNode, bool bChecked)
        {
            foreach (TreeNode child in treeNode.Nodes)
            {
                child.Checked = bChecked;
                if (bChecked)
                {
                    child.ImageIndex = 1;
                    child.SelectedImageIndex = 1;
                }
                else
                {
                    child.ImageIndex = 0;
                    child.SelectedImageIndex = 0;
                    if (child.ToolTipText == Properties.Strings.Device)
                    {
                        if (child.Name == m_strSelectedDevice)
                        {
                            m_strSelectedDevice = "";
                            m_strSelectedModule = "";
                        }
                    }
                    else if (child.ToolTipText == Properties.Strings.Module)
                    {
                        if (child.Name == m_strSelectedModule)
                        {
                            m_strSelectedModule = "";
                        }
                    }
                }
                if (child.Nodes.Count > 0)
                {
                    CheckAllChildNodes(child, bChecked);
                }
            }
        }

        /// <summary>
        /// Resets the parameter table by letting the viewer lay it out afresh.
        /// </summary>
        private void CleanupParameterView(TableLayoutPanel tlpParent, bool bDispose)
        {
            m_SafeParamViewer.formatParameterView(tlpParent);
        }
        #endregion "Event functions for GUI implementation"
        #region "Event functions and helpers for parameter calculation"

        /// <summary>
        /// The status returned is used only by the export path; here the result is visible through
        /// the log lines.
        /// </summary>
        private void validateParameterMenuItem_Click(object sender, EventArgs e)
        {
            ValidateParameterValues();
        }

        /// <summary>
        /// Returns E_INVALID_PROJECT without a project. Otherwise runs the plausibility check, then
        /// passes user name and password to the library, commits hidden values and generates the
        /// parameter stream; on success the first CRC is logged when marked valid. Any other status
        /// is logged as a plausibility failure.
        /// </summary>
        private E_SCTL_RET ValidateParameterValues()
        {
            E_SCTL_RET iStatus = E_SCTL_RET.E_INVALID_PROJECT;

            if (IsProjectValid())
            {
                if (m_bSafeContainerImportActive)
                {
                    MessageBox.Show(this, Properties.Strings.WarnImportValuesNotApplied, Properties.Strings.Attention, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }

                // The plausibility check runs before hidden values are committed, so it sees only
                // what the user entered.
                iStatus = m_SctlDll.SCTL_DoPlausibilityCheck(m_tProject);
                if (iStatus == E_SCTL_RET.OK)
                {
                    // Final name defined now - pass the login and password again
                    m_SctlDll.SCTL_SetUserName(m_strUserName);
                    m_SctlDll.SCTL_SetPassword(m_strSafetyPassword);

                    // Commit values for not visible controls, AFTER iteration succeeded only
                    if (CommitHiddenParameterValues())
                    {
                        // Generate the parameter stream
                        iStatus = m_SctlDll.SCTL_GenerateParameterStream(m_tProject);
                        if (iStatus == E_SCTL_RET.OK)
                        {
                            // A newly generated stream changes the project's CRC, so the project
                            // is marked modified.
                            m_bParameterModified = true;
                        }
                    }
                }

                // Display warnings, the download might fail or report stored data invalid
                if (iStatus == E_SCTL_RET.OK)
                {
                    // Show the generated CRC value
                    if (m_tProject.m_CrcValues.Length > 0 && m_tProject.m_CrcValuesValid.Length > 0)
                    {
                        // An OK status with an invalid or missing CRC is logged as an error but
                        // still returned as OK.
                        if (m_tProject.m_CrcValuesValid[0])
                        {
                            logMessage(eErrorType.INF, string.Format(Properties.Strings.CRCCalculationSuccessful, m_tProject.m_CrcValues[0].ToString("X8")));
                        }
                        else
                        {
                            logMessage(eErrorType.ERR, Properties.Strings.CRCValueIsNotValid);
                        }
                    }
                    else
                    {
                        logMessage(eErrorType.ERR, Properties.Strings.CRCCalculationInternalError);
                    }
                }
                else
                {
                    logMessage(eErrorType.ERR, string.Format(Properties.Strings.ParameterPlausibilityCheckFailed, iStatus));
                }
            }
            return iStatus;
        }
        #endregion "Event functions and helpers for parameter calculation"
        #region "Import safe container file -hidden by default"

        private void importSafeContainerExpertToolStripMenuItem_Click(object sender, EventArgs e)
        {
            importSafeContainerFile();
        }
        /// <summary>
        /// Replaces the open project's values with those of a chosen container, resets group
        /// buttons and table, renames the description to "imported file &lt;name&gt;" and shows
        /// &lt;name&gt;.&lt;extension&gt; as the project file; for unit7.bin the info box shows
        /// unit7.bin.sctl. It then sets the flag that makes validation and export warn.
        /// </summary>
        private void importSafeContainerFile()
        {
            if (IsProjectValid() && m_tModuleDesc != null)
            {
                if (readSafeContainerFile(m_tProject, m_tModuleDesc, ref m_tProject.m_ParamFileName))
                {
                    // Refresh the group list by force remove from group panel
                    UncheckAllGroupButtons(groupBoxParam);
                    CleanupParameterView(tableLayoutPanelParameter, true);

                    // Reset the description text with a new name
                    m_tProject.m_Description = "imported file " + m_tProject.m_ParamFileName;

                    // Display the name of the safe container with the extension for the project file
                    string strFileName = string.Format("{0}.{1}", m_tProject.m_ParamFileName, m_strProjectFileExt);

                    // Reset the user interface
                    UpdateProjectInfo(strFileName);

                    // Display warning on every saveSafeContainer() AND validate call
                    MessageBox.Show(this, Properties.Strings.WarnImportValuesNotApplied, Properties.Strings.Attention, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    m_bSafeContainerImportActive = true;
                }
            }
            else
            {
                logMessage(eErrorType.ERR, Properties.Strings.PlausabilityErrorModuleDataIsNULL);
            }
        }

        /// <summary>
        /// Lets the user pick a binary in the output folder, imports it through BinaryReader,
        /// adopts the reader's output folder and extracts the values into the given project;
        /// returns true only when import and extraction both succeed. strFileName is set as soon as
        /// a file is chosen, even if the import then fails. Exceptions are shown in a box, not
        /// rethrown.
        /// </summary>
        private bool readSafeContainerFile(ProjectDataSet tProject, ModuleDescription tModuleDesc, ref string strFileName)
        {
            bool bSuccess = false;
            string strPath = "";
            try
            {
                if (tProject != null)
                {
                    OpenFileDialog dlgOpen = new OpenFileDialog();
                    dlgOpen.InitialDirectory = GetOutputPath();
                    dlgOpen.Title = Properties.Strings.OpenBinaryFile;
                    dlgOpen.FileName = "";
                    dlgOpen.Filter = string.Format(Properties.Strings.BinaryFilesX0X1, m_strBinaryFileExt, m_strBinaryFileExt);
                    DialogResult dlgRes = dlgOpen.ShowDialog();
                    strPath = dlgOpen.FileName;
                    if (dlgRes == DialogResult.OK)
                    {
                        strFileName = dlgOpen.SafeFileName;
                        SCTLParamView.BinaryReader tReader = new SCTLParamView.BinaryReader(m_strOutputPath, m_SctlDll);
                        E_SCTL_RET iStatus = tReader.ImportSafeContainer(strPath, dlgOpen.SafeFileName);
                        // The library reads and writes in the folder of the file now
                        m_strOutputPath = tReader.m_strOutputPath;
                        // The output folder is adopted before the status check, so even a failed
                        // import moves later file operations to the reader's folder.
                        if (iStatus == E_SCTL_RET.OK)
                        {
                            if (tReader.ExtractByteStream(tProject, tModuleDesc, m_IniFile))
                            {
                                bSuccess = true;
                            }
                        }
                        else
                        {
                            string strErrorText = string.Format(Properties.Strings.ImportBinaryFileFailed, strPath, iStatus);
                            MessageBox.Show(this, strErrorText, Properties.Strings.OpenBinaryFile, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        }
                        tReader = null;
                    }
                    dlgOpen.Dispose();
                    dlgOpen = null;
                }
                else
                {
                    MessageBox.Show(this, Properties.Strings.NoProjectAvailableCreateProject, Properties.Strings.OpenBinaryFile, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    logMessage(eErrorType.ERR, Properties.Strings.NoProjectAvailable);
                }
            }
            catch (Exception ex)
            {
                string strErrorText = string.Format(Properties.Strings.ImportBinaryFileFailed, strPath, ex.Message);
                MessageBox.Show(this, strErrorText, Properties.Strings.OpenBinaryFile, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
            return bSuccess;
        }
        #endregion "Import safe container file from device -hidden by default"

        #region "Custom parameter view handling"

        /// <summary>
        /// Fills FormConfirmList with the group's values and shows it modally. Any result other
        /// than Yes revokes each parameter whose control is checked in the list, behind a progress
        /// splash, and returns false; Yes returns true with nothing further done here.
        /// </summary>
        private bool ShowConfirmDialog(List<string[]> lstInputValues, string strGroupDescription)
        {
            bool bConfirmed = true;
            FormConfirmList dlgList;

            try
            {
                // Waiting Cursor
                Cursor.Current = Cursors.WaitCursor;

                dlgList = new FormConfirmList();

                // The confirm list gets the dialog's button switch each time, because a new dialog
                // is created per call.
                m_ConfirmList.SetConfirmButtonFunc(dlgList.enableConfirmButton);

                m_ConfirmList.formatParameterView(dlgList.GetParameterPanel());
                m_ConfirmList.showModuleParameter(dlgList.GetParameterPanel(), m_tModuleDesc, m_tProject, lstInputValues, strGroupDescription);
                
                // Default cursor
                Cursor.Current = Cursors.Default;

                // Show dialog, decission parameter needed => change to correct parameters or reset all parameters
                DialogResult dlgRes = dlgList.ShowDialog();

                // Nothing comitted yet, work on highlighted parameters if rejection is desired
                if (dlgRes != System.Windows.Forms.DialogResult.Yes)
                {
                    SplashBusy frmSplash = new SplashBusy();
                    frmSplash.Show();
                    frmSplash.SetInfoText(Properties.Strings.RevokingParameters);
                    CLogger.logMessageExt(Utilities.eErrorType.WARN, string.Format(Properties.Strings.RevokingAllParametersOfTheGroupX0, strGroupDescription));
                    int iProgress = 0;
                    int i = 0;
                    try
                    {
                        List<CGenericBaseControl> paramList = m_ConfirmList.getParamCtrlList();
                        // Progress is ((1000 / count) * i) / 10 in integer arithmetic: with 30
                        // controls 1000 / 30 is 33, so the tenth item (i = 9) shows 29 percent.
                        // With more than 1000 controls the step is 0.
                        foreach (CGenericBaseControl ctrl in paramList)
                        {
                            // Progress in percent
                            iProgress = ((1000 / paramList.Count) * i) / 10;
                            frmSplash.SetProgress(iProgress);
                            if (ctrl.getCheckedFlag())
                            {
                                RevokeParamValue(ctrl.getName());
                            }
                            i++;
                        }
                    }
                    finally
                    {
                        // The splash is closed even when a revoke throws; the exception then
                        // reaches the outer catch and the method returns false.
                        frmSplash.Close();
                    }
                    bConfirmed = false;
                }
                dlgList.Dispose();
            }
            catch (Exception ex)
            {
                bConfirmed = false;
                logMessage(Utilities.eErrorType.ERR, "Function ShowConfirmDialog caused an exception: " + ex.Message);
            }

            // User changed the complete or a partial group, value(s) saved in project source
            return bConfirmed;
        }

        /// <summary>
        /// Matches the button's background to the group panel's colour.
        /// </summary>
        private void SetGroupButtonBackColor(RadioButton rbGroup)
        {
            rbGroup.BackColor = groupBoxParam.BackColor;
        }

        #endregion "Custom parameter view handling"

        /// <summary>
        /// Layout of the parameter table is suspended while the user drags the window and resumed
        /// when the drag ends, so the table is laid out once instead of on every size step.
        /// </summary>
        private void FormMainDialog_ResizeBegin(object sender, EventArgs e)
        {
            tableLayoutPanelParameter.SuspendLayout();
        }

        private void FormMainDialog_ResizeEnd(object sender, EventArgs e)
        {
            tableLayoutPanelParameter.ResumeLayout();
        }

        /// <summary>
        /// Loads the /SCTL/HelpText entries, each with a Control attribute and Options/Display
        /// children carrying Language and Type attributes and the display text. Any error, such as
        /// a missing file or attribute or a duplicate control or language, stops reading with an
        /// error box and keeps the entries read so far.
        /// </summary>
        private void ReadSctlHelpTexts(string strFileName)
        {
            string strFullName = Path.Combine(GetInputPath(), strFileName);

            m_dictHelpDisplay = new Dictionary<string, HelpCtrlEntry>();
            // Initialize the Xml object to work with
            try
            {
                // read xml file for item object
                XmlDocument doc = new XmlDocument();
                // With no resolver set, DTDs or entities referenced by the file are not fetched.
                doc.XmlResolver = null;
                doc.Load(strFullName);

                XmlNodeList oItems = doc.SelectNodes("/SCTL/HelpText");
                foreach (XmlNode oItem in oItems)
                {
                    HelpCtrlEntry oEntry = new HelpCtrlEntry();
                    oEntry.ControlName = oItem.Attributes.GetNamedItem("Control").Value;
                    XmlNode oOptions = oItem.SelectSingleNode("Options");
                    XmlNodeList oDisplays = oOptions.SelectNodes("Display");
                    foreach (XmlNode oDisplay in oDisplays)
                    {
                        HelpOption oOption = new HelpOption();
                        oOption.Language = oDisplay.Attributes.GetNamedItem("Language").Value;
                        oOption.Type = oDisplay.Attributes.GetNamedItem("Type").Value;
                        oOption.Display = oDisplay.InnerText;
                        oEntry.dictLanguage.Add(oOption.Language, oOption);
                    }
                    m_dictHelpDisplay.Add(oEntry.ControlName, oEntry);
                }
            }
            catch (Exception ex)
            {
                string strErrorText = string.Format(Properties.Strings.ReadingHelpFileFailed, strFullName, ex.Message);
                MessageBox.Show(this, strErrorText, Properties.Strings.ReadHelpStrings, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Looks the entry up by control name and then by active language, reading through
        /// s_mainDlg; a missing key throws, is caught, and the result becomes a text entry saying
        /// no help exists for the control.
        /// </summary>
        public HelpOption GetControlHelpDisplay(string strCtrlName)
        {
            HelpOption oEntry = null;

            if (s_mainDlg != null)
            {
                if (s_mainDlg.m_dictHelpDisplay != null)
                {
                    try
                    {
                        oEntry = s_mainDlg.m_dictHelpDisplay[strCtrlName].dictLanguage[s_mainDlg.m_strActiveLanguage];
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            if (oEntry == null)
            {
                oEntry = new HelpOption();
                oEntry.Display = "No help for control " + strCtrlName;
                oEntry.Type = "text";
            }
            return oEntry;
        }

        /// <summary>
        /// Shows a control's help by type: "text" in a message box, "html" as a page from the input
        /// folder's html subfolder in a modal details dialog, "picture" from the Images subfolder,
        /// and any other type as an error box. A missing html file is only logged.
        /// </summary>
        public static void ShowParameterHelp(string strCtrlName)
        {
            if (s_mainDlg != null)
            {
                HelpOption oEntry = s_mainDlg.GetControlHelpDisplay(strCtrlName);
                if (oEntry.Type == "text")
                {
                    MessageBox.Show(s_mainDlg, oEntry.Display, Properties.Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                }
                else if (oEntry.Type == "html")
                {
                    // Instantiate Help-Form if necessary
                    try
                    {
                        string strHelpURL = Path.Combine(s_mainDlg.GetInputPath(), "html", oEntry.Display);
                        FormParamDetails oDlg = new FormParamDetails(s_mainDlg);
                        if (File.Exists(strHelpURL))
                        {
                            // Check for leading ".\" - relative path
                            if (strHelpURL[0] == '.')
                            {
                                string strDir = Directory.GetCurrentDirectory();
                                // Compose target display path ourselves
                                strDir += @"\";
                                strHelpURL = strHelpURL.Replace(@".\", strDir);
                            }
                            oDlg.SetParamURL(strHelpURL);
                            oDlg.UpdateDialog(Properties.Strings.Description);
                            oDlg.StartPosition = FormStartPosition.CenterParent;
                            oDlg.ShowHideState(false);
                            oDlg.ShowDialog();
                        }
                        else
                        {
                            // Don't use a modal form for error display
                            CLogger.logMessageExt(eErrorType.ERR, string.Format(Properties.Strings.FileNotFound, strHelpURL));
                        }
                        oDlg.Dispose();
                        oDlg = null;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(s_mainDlg, ex.Message, Properties.Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    }
                }
                else if (oEntry.Type == "picture")
                {
                    // Instantiate Help-Form if necessary
                    try
                    {
                        string strHelpPicture = Path.Combine(s_mainDlg.GetInputPath(), "Images", oEntry.Display);
                        PictureInfoBox dlgPic = new PictureInfoBox(strHelpPicture);
                        dlgPic.ShowDialog();
                        dlgPic.Dispose();
                        dlgPic = null;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(s_mainDlg, ex.Message, Properties.Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    }
                }
                else
                {
                    MessageBox.Show(s_mainDlg, string.Format(Properties.Strings.HelpTypeNotSupported, oEntry.Type), Properties.Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
            }
        }

        /// <summary>
        /// Parses "#" followed by hex (#1F gives 31), "0x" prefixed hex (0x1F gives 31, since
        /// base-16 conversion accepts that prefix) or plain decimal; an empty string gives 0 and
        /// text that does not parse throws.
        /// </summary>
        public static UInt32 HexDecValue2Uint(String strHex)
        {
            UInt32 uiValue = 0;
            if (strHex.Length > 1)
            {
                if (strHex[0] == '#')
                    uiValue = Convert.ToUInt32(strHex.Substring(1, strHex.Length - 1), 16);
                else if (strHex[0] == '0' && strHex[1] == 'x')
                    uiValue = Convert.ToUInt32(strHex, 16);
                else
                    uiValue = Convert.ToUInt32(strHex);
            }
            else if (strHex.Length > 0)
            {
                uiValue = Convert.ToUInt32(strHex);
            }
            return uiValue;
        }

        /// <summary>
        /// Drains the whole CLogger queue on each tick, printing messages in the order they were
        /// queued.
        /// </summary>
        private void timerMainDlg_Tick(object sender, EventArgs e)
        {
            m_ulTickCount++;
            LogMessage pNextMessage;
            do
            {
                pNextMessage = CLogger.dequeNextMessage();
                if (pNextMessage != null)
                {
                    printMessage(pNextMessage.m_type, pNextMessage.m_msg);
                }
            }
            while (pNextMessage != null);
        }
        #region "Log message handling"
        /// <summary>
        /// Only enqueues the message; it reaches the log box at the next timer tick.
        /// </summary>
        public void logMessage(eErrorType type, string msg)
        {
            CLogger.logMessageExt(type, msg);
        }

        // New line
        private void printMessage(eErrorType type, string msg)
        {
            // Severities below the trace threshold return before anything is appended, so they add
            // no blank line either.
            Color color = Color.Green;
            string strPrefix = "";
            switch (type)
            {
                case eErrorType.TST:
                    if (m_nTraceLevel < 5) return;        // no line feed if suppressed
                    strPrefix = "TST ";
                    color = Color.Black;
                    break;
                case eErrorType.INF:
                    if (m_nTraceLevel < 4) return;        // no line feed if suppressed
                    strPrefix = "INF ";
                    color = Color.Green;
                    break;
                case eErrorType.WARN:
                    if (m_nTraceLevel < 3) return;        // no line feed if suppressed
                    strPrefix = "WARN ";
                    color = Color.Blue;
                    break;
                case eErrorType.ERR:
                    if (m_nTraceLevel < 2) return;        // no line feed if suppressed
                    strPrefix = "ERR ";
                    color = Color.Red;
                    break;
                case eErrorType.FAT:
                    strPrefix = "FAT ";
                    color = Color.DarkRed;
                    break;
                case eErrorType.EXP_ERR:
                case eErrorType.SYS_ERR:
                    strPrefix = "EXP ";
                    color = Color.Purple;
                    break;
            }
            DateTime timeStp = DateTime.Now;
            // The timestamp uses month and day without leading zeros and a 24-hour clock, followed
            // by the message and a line feed.
            strPrefix += string.Format("{0:yyyy-M-d HH:mm:ss} ", timeStp);
            strPrefix += msg;
            strPrefix += '\n';

            // Append reaches into view, we need to scroll up
            txtErrorMessages.SuspendLayout();
            
            // The text length before appending marks where the new line starts, so only that range
            // is selected and coloured.
            int start = txtErrorMessages.TextLength;

            txtErrorMessages.AppendText(strPrefix);

            txtErrorMessages.Select(start, strPrefix.Length);
            txtErrorMessages.SelectionColor = color;
            // Scrolling to the caret keeps the newest line in view.
            txtErrorMessages.ScrollToCaret();
            txtErrorMessages.ResumeLayout();
        }
        /// <summary>
        /// Changes which severities printMessage shows from then on; lines already printed stay.
        /// </summary>
        public void setTraceLevel(int traceLevel)
        {
            m_nTraceLevel = traceLevel;
        }

        #endregion "Log message handling"
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.RichTextBox txtErrorMessages;
        private System.Windows.Forms.SplitContainer MainSplitter;
        private System.Windows.Forms.Timer timerMainDlg;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripMessages;
        private System.Windows.Forms.ToolStripMenuItem copyLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearLogToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog openProjectFileDialog;
        private System.Windows.Forms.SplitContainer mainSplitterVertical;
        private System.Windows.Forms.TabControl ParamTabCtrl;
        private System.Windows.Forms.TabPage tabPara;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelParameter;
        private System.Windows.Forms.ImageList imageListMain;
        private System.Windows.Forms.SplitContainer splitContainerParam;
        private System.Windows.Forms.SplitContainer splitContainerProject;
        private System.Windows.Forms.RichTextBox richTextBoxProject;
        private System.Windows.Forms.SaveFileDialog saveBinaryFileDialog;
        private System.Windows.Forms.SaveFileDialog saveProjectFileDialog;
        private System.Windows.Forms.MenuStrip msEditor;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteProjectMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem findMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportSafeContainerMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem downloadContainerMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewHelpMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem aboutMenuItem;
        private System.Windows.Forms.ToolStrip tsEditor;
        private System.Windows.Forms.ToolStripButton tsbNewProject;
        private System.Windows.Forms.ToolStripButton tsbOpenFile;
        private System.Windows.Forms.ToolStripButton tsbSaveFile;
        private System.Windows.Forms.ToolStripButton tsbCloseProject;
        private System.Windows.Forms.ToolStripButton tsbPrintParam;
        private System.Windows.Forms.ToolStripButton tsbValidateParam;
        private System.Windows.Forms.ToolStripButton tsbDeviceExport;
        private System.Windows.Forms.ToolStripButton tsbDeviceDownload;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem validateParameterMenuItem;
        private System.Windows.Forms.OpenFileDialog deleteFileDialog;
        private System.Windows.Forms.ToolStripMenuItem closeProjectMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeSafeContainerFileMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveLogfileToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveLogFileDialog;
        private System.Windows.Forms.ToolTip toolTipMainDlg;
        private System.Windows.Forms.StatusStrip statusStripProject;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelProject;
        private System.Windows.Forms.ContextMenuStrip contextMenuDesc;
        private System.Windows.Forms.ToolStripMenuItem changeDescriptionToolStripMenuItem;
        private System.Windows.Forms.FlowLayoutPanel groupBoxParam;
        private System.Windows.Forms.ToolStripButton tsbViewHelp;
        private System.Windows.Forms.ToolStripMenuItem setSerialNumberToolStripMenuItem;
        private System.Windows.Forms.TableLayoutPanel tlpDevices;
        private System.Windows.Forms.ToolStripButton tsbAbout;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem englishToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem germanToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loginToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importSafeContainerExpertToolStripMenuItem;

        /// <summary>
        /// Disposes the designer-created components when disposing; the controls themselves are
        /// released by the base Form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout: each ApplyResources call looks up the control's texts and layout
        /// under the current UI culture, which InitializeConfigPath set before this runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMainDialog));
            this.MainSplitter = new System.Windows.Forms.SplitContainer();
            this.mainSplitterVertical = new System.Windows.Forms.SplitContainer();
            this.splitContainerProject = new System.Windows.Forms.SplitContainer();
            this.tlpDevices = new System.Windows.Forms.TableLayoutPanel();
            this.statusStripProject = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelProject = new System.Windows.Forms.ToolStripStatusLabel();
            this.richTextBoxProject = new System.Windows.Forms.RichTextBox();
            this.contextMenuDesc = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.changeDescriptionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setSerialNumberToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ParamTabCtrl = new System.Windows.Forms.TabControl();
            this.tabPara = new System.Windows.Forms.TabPage();
            this.splitContainerParam = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanelParameter = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxParam = new System.Windows.Forms.FlowLayoutPanel();
            this.txtErrorMessages = new System.Windows.Forms.RichTextBox();
            this.contextMenuStripMessages = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveLogfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timerMainDlg = new System.Windows.Forms.Timer(this.components);
            this.openProjectFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.imageListMain = new System.Windows.Forms.ImageList(this.components);
            this.saveBinaryFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.saveProjectFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.msEditor = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeProjectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteProjectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.findMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.validateParameterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.exportSafeContainerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadContainerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeSafeContainerFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importSafeContainerExpertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.germanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loginToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewHelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsEditor = new System.Windows.Forms.ToolStrip();
            this.tsbNewProject = new System.Windows.Forms.ToolStripButton();
            this.tsbOpenFile = new System.Windows.Forms.ToolStripButton();
            this.tsbSaveFile = new System.Windows.Forms.ToolStripButton();
            this.tsbCloseProject = new System.Windows.Forms.ToolStripButton();
            this.tsbValidateParam = new System.Windows.Forms.ToolStripButton();
            this.tsbDeviceExport = new System.Windows.Forms.ToolStripButton();
            this.tsbDeviceDownload = new System.Windows.Forms.ToolStripButton();
            this.tsbPrintParam = new System.Windows.Forms.ToolStripButton();
            this.tsbViewHelp = new System.Windows.Forms.ToolStripButton();
            this.tsbAbout = new System.Windows.Forms.ToolStripButton();
            this.deleteFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveLogFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.toolTipMainDlg = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.MainSplitter)).BeginInit();
            this.MainSplitter.Panel1.SuspendLayout();
            this.MainSplitter.Panel2.SuspendLayout();
            this.MainSplitter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainSplitterVertical)).BeginInit();
            this.mainSplitterVertical.Panel1.SuspendLayout();
            this.mainSplitterVertical.Panel2.SuspendLayout();
            this.mainSplitterVertical.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerProject)).BeginInit();
            this.splitContainerProject.Panel1.SuspendLayout();
            this.splitContainerProject.Panel2.SuspendLayout();
            this.splitContainerProject.SuspendLayout();
            this.statusStripProject.SuspendLayout();
            this.contextMenuDesc.SuspendLayout();
            this.ParamTabCtrl.SuspendLayout();
            this.tabPara.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerParam)).BeginInit();
            this.splitContainerParam.Panel1.SuspendLayout();
            this.splitContainerParam.Panel2.SuspendLayout();
            this.splitContainerParam.SuspendLayout();
            this.contextMenuStripMessages.SuspendLayout();
            this.msEditor.SuspendLayout();
            this.tsEditor.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainSplitter
            // 
            resources.ApplyResources(this.MainSplitter, "MainSplitter");
            this.MainSplitter.Name = "MainSplitter";
            // 
            // MainSplitter.Panel1
            // 
            this.MainSplitter.Panel1.Controls.Add(this.mainSplitterVertical);
            // 
            // MainSplitter.Panel2
            // 
            this.MainSplitter.Panel2.Controls.Add(this.txtErrorMessages);
            // 
            // mainSplitterVertical
            // 
            resources.ApplyResources(this.mainSplitterVertical, "mainSplitterVertical");
            this.mainSplitterVertical.Name = "mainSplitterVertical";
            // 
            // mainSplitterVertical.Panel1
            // 
            this.mainSplitterVertical.Panel1.Controls.Add(this.splitContainerProject);
            // 
            // mainSplitterVertical.Panel2
            // 
            this.mainSplitterVertical.Panel2.Controls.Add(this.ParamTabCtrl);
            // 
            // splitContainerProject
            // 
            resources.ApplyResources(this.splitContainerProject, "splitContainerProject");
            this.splitContainerProject.Name = "splitContainerProject";
            // 
            // splitContainerProject.Panel1
            // 
            this.splitContainerProject.Panel1.Controls.Add(this.tlpDevices);
            this.splitContainerProject.Panel1.Controls.Add(this.statusStripProject);
            // 
            // splitContainerProject.Panel2
            // 
            this.splitContainerProject.Panel2.Controls.Add(this.richTextBoxProject);
            // 
            // tlpDevices
            // 
            this.tlpDevices.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.tlpDevices, "tlpDevices");
            this.tlpDevices.Name = "tlpDevices";
            this.toolTipMainDlg.SetToolTip(this.tlpDevices, resources.GetString("tlpDevices.ToolTip"));
            // 
            // statusStripProject
            // 
            resources.ApplyResources(this.statusStripProject, "statusStripProject");
            this.statusStripProject.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelProject});
            this.statusStripProject.Name = "statusStripProject";
            this.statusStripProject.SizingGrip = false;
            // 
            // toolStripStatusLabelProject
            // 
            this.toolStripStatusLabelProject.Name = "toolStripStatusLabelProject";
            resources.ApplyResources(this.toolStripStatusLabelProject, "toolStripStatusLabelProject");
            // 
            // richTextBoxProject
            // 
            this.richTextBoxProject.ContextMenuStrip = this.contextMenuDesc;
            resources.ApplyResources(this.richTextBoxProject, "richTextBoxProject");
            this.richTextBoxProject.Name = "richTextBoxProject";
            this.richTextBoxProject.ReadOnly = true;
            this.toolTipMainDlg.SetToolTip(this.richTextBoxProject, resources.GetString("richTextBoxProject.ToolTip"));
            // 
            // contextMenuDesc
            // 
            this.contextMenuDesc.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.changeDescriptionToolStripMenuItem,
            this.setSerialNumberToolStripMenuItem});
            this.contextMenuDesc.Name = "contextMenuDesc";
            resources.ApplyResources(this.contextMenuDesc, "contextMenuDesc");
            // 
            // changeDescriptionToolStripMenuItem
            // 
            this.changeDescriptionToolStripMenuItem.Image = global::SCTLParamView.Properties.Resources.text_replace;
            this.changeDescriptionToolStripMenuItem.Name = "changeDescriptionToolStripMenuItem";
            resources.ApplyResources(this.changeDescriptionToolStripMenuItem, "changeDescriptionToolStripMenuItem");
            this.changeDescriptionToolStripMenuItem.Click += new System.EventHandler(this.changeDescriptionToolStripMenuItem_Click);
            // 
            // setSerialNumberToolStripMenuItem
            // 
            this.setSerialNumberToolStripMenuItem.Image = global::SCTLParamView.Properties.Resources.calendar1_add;
            this.setSerialNumberToolStripMenuItem.Name = "setSerialNumberToolStripMenuItem";
            resources.ApplyResources(this.setSerialNumberToolStripMenuItem, "setSerialNumberToolStripMenuItem");
            this.setSerialNumberToolStripMenuItem.Click += new System.EventHandler(this.setSerialNumberToolStripMenuItem_Click);
            // 
            // ParamTabCtrl
            // 
            this.ParamTabCtrl.Controls.Add(this.tabPara);
            resources.ApplyResources(this.ParamTabCtrl, "ParamTabCtrl");
            this.ParamTabCtrl.Name = "ParamTabCtrl";
            this.ParamTabCtrl.SelectedIndex = 0;
            // 
            // tabPara
            // 
            resources.ApplyResources(this.tabPara, "tabPara");
            this.tabPara.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tabPara.Controls.Add(this.splitContainerParam);
            this.tabPara.Name = "tabPara";
            // 
            // splitContainerParam
            // 
            resources.ApplyResources(this.splitContainerParam, "splitContainerParam");
            this.splitContainerParam.Name = "splitContainerParam";
            // 
            // splitContainerParam.Panel1
            // 
            this.splitContainerParam.Panel1.Controls.Add(this.tableLayoutPanelParameter);
            // 
            // splitContainerParam.Panel2
            // 
            this.splitContainerParam.Panel2.Controls.Add(this.groupBoxParam);
            // 
            // tableLayoutPanelParameter
            // 
            resources.ApplyResources(this.tableLayoutPanelParameter, "tableLayoutPanelParameter");
            this.tableLayoutPanelParameter.Name = "tableLayoutPanelParameter";
            this.toolTipMainDlg.SetToolTip(this.tableLayoutPanelParameter, resources.GetString("tableLayoutPanelParameter.ToolTip"));
            // 
            // groupBoxParam
            // 
            resources.ApplyResources(this.groupBoxParam, "groupBoxParam");
            this.groupBoxParam.BackColor = System.Drawing.Color.White;
            this.groupBoxParam.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.groupBoxParam.Name = "groupBoxParam";
            this.toolTipMainDlg.SetToolTip(this.groupBoxParam, resources.GetString("groupBoxParam.ToolTip"));
            // 
            // txtErrorMessages
            // 
            this.txtErrorMessages.BackColor = System.Drawing.SystemColors.Info;
            this.txtErrorMessages.ContextMenuStrip = this.contextMenuStripMessages;
            this.txtErrorMessages.DetectUrls = false;
            resources.ApplyResources(this.txtErrorMessages, "txtErrorMessages");
            this.txtErrorMessages.Name = "txtErrorMessages";
            this.txtErrorMessages.ReadOnly = true;
            this.toolTipMainDlg.SetToolTip(this.txtErrorMessages, resources.GetString("txtErrorMessages.ToolTip"));
            // 
            // contextMenuStripMessages
            // 
            this.contextMenuStripMessages.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyLogToolStripMenuItem,
            this.clearLogToolStripMenuItem,
            this.saveLogfileToolStripMenuItem});
            this.contextMenuStripMessages.Name = "contextMenuStripMessages";
            resources.ApplyResources(this.contextMenuStripMessages, "contextMenuStripMessages");
            // 
            // copyLogToolStripMenuItem
            // 
            this.copyLogToolStripMenuItem.Image = global::SCTLParamView.Properties.Resources.Copy;
            resources.ApplyResources(this.copyLogToolStripMenuItem, "copyLogToolStripMenuItem");
            this.copyLogToolStripMenuItem.Name = "copyLogToolStripMenuItem";
            this.copyLogToolStripMenuItem.Click += new System.EventHandler(this.copyLogToolStripMenuItem_Click);
            // 
            // clearLogToolStripMenuItem
            // 
            this.clearLogToolStripMenuItem.Image = global::SCTLParamView.Properties.Resources.Rubber_icon;
            resources.ApplyResources(this.clearLogToolStripMenuItem, "clearLogToolStripMenuItem");
            this.clearLogToolStripMenuItem.Name = "clearLogToolStripMenuItem";
            this.clearLogToolStripMenuItem.Click += new System.EventHandler(this.clearLogToolStripMenuItem_Click);
            // 
            // saveLogfileToolStripMenuItem
            // 
            this.saveLogfileToolStripMenuItem.Image = global::SCTLParamView.Properties.Resources.document_save_as;
            this.saveLogfileToolStripMenuItem.Name = "saveLogfileToolStripMenuItem";
            resources.ApplyResources(this.saveLogfileToolStripMenuItem, "saveLogfileToolStripMenuItem");
            this.saveLogfileToolStripMenuItem.Click += new System.EventHandler(this.saveLogfileToolStripMenuItem_Click);
            // 
            // timerMainDlg
            // 
            this.timerMainDlg.Tick += new System.EventHandler(this.timerMainDlg_Tick);
            // 
            // openProjectFileDialog
            // 
            resources.ApplyResources(this.openProjectFileDialog, "openProjectFileDialog");
            this.openProjectFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.openProjectFileDialog_FileOk);
            // 
            // imageListMain
            // 
            this.imageListMain.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListMain.ImageStream")));
            this.imageListMain.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListMain.Images.SetKeyName(0, "question.bmp");
            this.imageListMain.Images.SetKeyName(1, "checked.bmp");
            // 
            // saveBinaryFileDialog
            // 
            resources.ApplyResources(this.saveBinaryFileDialog, "saveBinaryFileDialog");
            this.saveBinaryFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.saveBinaryFileDialog_FileOk);
            // 
            // saveProjectFileDialog
            // 
            resources.ApplyResources(this.saveProjectFileDialog, "saveProjectFileDialog");
            this.saveProjectFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.saveProjectFileDialog_FileOk);
            // 
            // msEditor
            // 
            this.msEditor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.deviceToolStripMenuItem,
            this.settingsToolStripMenuItem,
            this.helpToolStripMenuItem});
            resources.ApplyResources(this.msEditor, "msEditor");
            this.msEditor.Name = "msEditor";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.closeProjectMenuItem,
            this.deleteProjectMenuItem,
            this.toolStripSeparator1,
            this.printToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Image = global::SCTLParamView.Properties.Resources.NewDocument;
            resources.ApplyResources(this.newToolStripMenuItem, "newToolStripMenuItem");
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newProject_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Image = global::SCTLParamView.Properties.Resources.OpenFolder;
            resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openProject_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Image = global::SCTLParamView.Properties.Resources.Save;
            resources.ApplyResources(this.saveToolStripMenuItem, "saveToolStripMenuItem");
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveProject_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Image = global::SCTLParamView.Properties.Resources.document_save_as;
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            resources.ApplyResources(this.saveAsToolStripMenuItem, "saveAsToolStripMenuItem");
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveProjectAs_Click);
            // 
            // closeProjectMenuItem
            // 
            this.closeProjectMenuItem.Image = global::SCTLParamView.Properties.Resources.page_text_close;
            this.closeProjectMenuItem.Name = "closeProjectMenuItem";
            resources.ApplyResources(this.closeProjectMenuItem, "closeProjectMenuItem");
            this.closeProjectMenuItem.Click += new System.EventHandler(this.closeProjectMenuItem_Click);
            // 
            // deleteProjectMenuItem
            // 
            this.deleteProjectMenuItem.Image = global::SCTLParamView.Properties.Resources.Trash_can;
            this.deleteProjectMenuItem.Name = "deleteProjectMenuItem";
            resources.ApplyResources(this.deleteProjectMenuItem, "deleteProjectMenuItem");
            this.deleteProjectMenuItem.Click += new System.EventHandler(this.deleteProjectMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Image = global::SCTLParamView.Properties.Resources.Print;
            resources.ApplyResources(this.printToolStripMenuItem, "printToolStripMenuItem");
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.tsbPrintParam_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Image = global::SCTLParamView.Properties.Resources.system_exit;
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.toolStripSeparator4,
            this.findMenuItem,
            this.toolStripSeparator5,
            this.selectAllToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
            // 
            // copyToolStripMenuItem
            // 
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            this.copyToolStripMenuItem.Image = global::SCTLParamView.Properties.Resources.Copy;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            // 
            // pasteToolStripMenuItem
            // 
            resources.ApplyResources(this.pasteToolStripMenuItem, "pasteToolStripMenuItem");
            this.pasteToolStripMenuItem.Image = global::SCTLParamView.Properties.Resources.Paste;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // findMenuItem
            // 
            this.findMenuItem.Image = global::SCTLParamView.Properties.Resources.Find;
            resources.ApplyResources(this.findMenuItem, "findMenuItem");
            this.findMenuItem.Name = "findMenuItem";
            this.findMenuItem.Click += new System.EventHandler(this.findMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // selectAllToolStripMenuItem
            // 
            resources.ApplyResources(this.selectAllToolStripMenuItem, "selectAllToolStripMenuItem");
            this.selectAllToolStripMenuItem.Image = global::SCTLParamView.Properties.Resources.MultiSelect;
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            // 
            // deviceToolStripMenuItem
            // 
            this.deviceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.validateParameterMenuItem,
            this.toolStripSeparator2,
            this.exportSafeContainerMenuItem,
            this.downloadContainerMenuItem,
            this.removeSafeContainerFileMenuItem,
            this.importSafeContainerExpertToolStripMenuItem});
            this.deviceToolStripMenuItem.Name = "deviceToolStripMenuItem";
            resources.ApplyResources(this.deviceToolStripMenuItem, "deviceToolStripMenuItem");
            // 
            // validateParameterMenuItem
            // 
            this.validateParameterMenuItem.Image = global::SCTLParamView.Properties.Resources.Warnung;
            this.validateParameterMenuItem.Name = "validateParameterMenuItem";
            resources.ApplyResources(this.validateParameterMenuItem, "validateParameterMenuItem");
            this.validateParameterMenuItem.Click += new System.EventHandler(this.validateParameterMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // exportSafeContainerMenuItem
            // 
            this.exportSafeContainerMenuItem.Image = global::SCTLParamView.Properties.Resources.harddisk;
            resources.ApplyResources(this.exportSafeContainerMenuItem, "exportSafeContainerMenuItem");
            this.exportSafeContainerMenuItem.Name = "exportSafeContainerMenuItem";
            this.exportSafeContainerMenuItem.Click += new System.EventHandler(this.exportBinary_Click);
            // 
            // downloadContainerMenuItem
            // 
            this.downloadContainerMenuItem.Image = global::SCTLParamView.Properties.Resources.device;
            resources.ApplyResources(this.downloadContainerMenuItem, "downloadContainerMenuItem");
            this.downloadContainerMenuItem.Name = "downloadContainerMenuItem";
            this.downloadContainerMenuItem.Click += new System.EventHandler(this.downloadBinary_Click);
            // 
            // removeSafeContainerFileMenuItem
            // 
            this.removeSafeContainerFileMenuItem.Image = global::SCTLParamView.Properties.Resources.remove;
            this.removeSafeContainerFileMenuItem.Name = "removeSafeContainerFileMenuItem";
            resources.ApplyResources(this.removeSafeContainerFileMenuItem, "removeSafeContainerFileMenuItem");
            this.removeSafeContainerFileMenuItem.Click += new System.EventHandler(this.removeSafeContainerFileMenuItem_Click);
            // 
            // importSafeContainerExpertToolStripMenuItem
            // 
            this.importSafeContainerExpertToolStripMenuItem.Image = global::SCTLParamView.Properties.Resources.upload;
            this.importSafeContainerExpertToolStripMenuItem.Name = "importSafeContainerExpertToolStripMenuItem";
            resources.ApplyResources(this.importSafeContainerExpertToolStripMenuItem, "importSafeContainerExpertToolStripMenuItem");
            this.importSafeContainerExpertToolStripMenuItem.Click += new System.EventHandler(this.importSafeContainerExpertToolStripMenuItem_Click);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.englishToolStripMenuItem,
            this.germanToolStripMenuItem,
            this.loginToolStripMenuItem});
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            resources.ApplyResources(this.settingsToolStripMenuItem, "settingsToolStripMenuItem");
            // 
            // englishToolStripMenuItem
            // 
            this.englishToolStripMenuItem.CheckOnClick = true;
            resources.ApplyResources(this.englishToolStripMenuItem, "englishToolStripMenuItem");
            this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
            this.englishToolStripMenuItem.Click += new System.EventHandler(this.englishToolStripMenuItem_Click);
            // 
            // germanToolStripMenuItem
            // 
            this.germanToolStripMenuItem.CheckOnClick = true;
            this.germanToolStripMenuItem.Image = global::SCTLParamView.Properties.Resources.flag_de;
            this.germanToolStripMenuItem.Name = "germanToolStripMenuItem";
            resources.ApplyResources(this.germanToolStripMenuItem, "germanToolStripMenuItem");
            this.germanToolStripMenuItem.Click += new System.EventHandler(this.germanToolStripMenuItem_Click);
            // 
            // loginToolStripMenuItem
            // 
            this.loginToolStripMenuItem.Image = global::SCTLParamView.Properties.Resources.user_password;
            this.loginToolStripMenuItem.Name = "loginToolStripMenuItem";
            resources.ApplyResources(this.loginToolStripMenuItem, "loginToolStripMenuItem");
            this.loginToolStripMenuItem.Click += new System.EventHandler(this.loginToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewHelpMenuItem,
            this.toolStripSeparator3,
            this.aboutMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            // 
            // viewHelpMenuItem
            // 
            this.viewHelpMenuItem.Image = global::SCTLParamView.Properties.Resources.help_content2;
            this.viewHelpMenuItem.Name = "viewHelpMenuItem";
            resources.ApplyResources(this.viewHelpMenuItem, "viewHelpMenuItem");
            this.viewHelpMenuItem.Click += new System.EventHandler(this.viewHelpMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // aboutMenuItem
            // 
            this.aboutMenuItem.Image = global::SCTLParamView.Properties.Resources.help_contents;
            resources.ApplyResources(this.aboutMenuItem, "aboutMenuItem");
            this.aboutMenuItem.Name = "aboutMenuItem";
            this.aboutMenuItem.Click += new System.EventHandler(this.aboutMenuItem_Click);
            // 
            // tsEditor
            // 
            this.tsEditor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbNewProject,
            this.tsbOpenFile,
            this.tsbSaveFile,
            this.tsbCloseProject,
            this.tsbValidateParam,
            this.tsbDeviceExport,
            this.tsbDeviceDownload,
            this.tsbPrintParam,
            this.tsbViewHelp,
            this.tsbAbout});
            resources.ApplyResources(this.tsEditor, "tsEditor");
            this.tsEditor.Name = "tsEditor";
            // 
            // tsbNewProject
            // 
            this.tsbNewProject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbNewProject.Image = global::SCTLParamView.Properties.Resources.NewDocument;
            resources.ApplyResources(this.tsbNewProject, "tsbNewProject");
            this.tsbNewProject.Name = "tsbNewProject";
            this.tsbNewProject.Click += new System.EventHandler(this.newProject_Click);
            // 
            // tsbOpenFile
            // 
            this.tsbOpenFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbOpenFile.Image = global::SCTLParamView.Properties.Resources.OpenFolder;
            resources.ApplyResources(this.tsbOpenFile, "tsbOpenFile");
            this.tsbOpenFile.Name = "tsbOpenFile";
            this.tsbOpenFile.Click += new System.EventHandler(this.openProject_Click);
            // 
            // tsbSaveFile
            // 
            this.tsbSaveFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSaveFile.Image = global::SCTLParamView.Properties.Resources.Save;
            resources.ApplyResources(this.tsbSaveFile, "tsbSaveFile");
            this.tsbSaveFile.Name = "tsbSaveFile";
            this.tsbSaveFile.Click += new System.EventHandler(this.saveProject_Click);
            // 
            // tsbCloseProject
            // 
            this.tsbCloseProject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbCloseProject.Image = global::SCTLParamView.Properties.Resources.page_text_close;
            resources.ApplyResources(this.tsbCloseProject, "tsbCloseProject");
            this.tsbCloseProject.Name = "tsbCloseProject";
            this.tsbCloseProject.Click += new System.EventHandler(this.closeProjectMenuItem_Click);
            // 
            // tsbValidateParam
            // 
            this.tsbValidateParam.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbValidateParam.Image = global::SCTLParamView.Properties.Resources.Warnung;
            resources.ApplyResources(this.tsbValidateParam, "tsbValidateParam");
            this.tsbValidateParam.Name = "tsbValidateParam";
            this.tsbValidateParam.Click += new System.EventHandler(this.validateParameterMenuItem_Click);
            // 
            // tsbDeviceExport
            // 
            this.tsbDeviceExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDeviceExport.Image = global::SCTLParamView.Properties.Resources.harddisk;
            resources.ApplyResources(this.tsbDeviceExport, "tsbDeviceExport");
            this.tsbDeviceExport.Name = "tsbDeviceExport";
            this.tsbDeviceExport.Click += new System.EventHandler(this.exportBinary_Click);
            // 
            // tsbDeviceDownload
            // 
            this.tsbDeviceDownload.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDeviceDownload.Image = global::SCTLParamView.Properties.Resources.device;
            resources.ApplyResources(this.tsbDeviceDownload, "tsbDeviceDownload");
            this.tsbDeviceDownload.Name = "tsbDeviceDownload";
            this.tsbDeviceDownload.Click += new System.EventHandler(this.downloadBinary_Click);
            // 
            // tsbPrintParam
            // 
            this.tsbPrintParam.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPrintParam.Image = global::SCTLParamView.Properties.Resources.Print;
            resources.ApplyResources(this.tsbPrintParam, "tsbPrintParam");
            this.tsbPrintParam.Name = "tsbPrintParam";
            this.tsbPrintParam.Click += new System.EventHandler(this.tsbPrintParam_Click);
            // 
            // tsbViewHelp
            // 
            this.tsbViewHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbViewHelp, "tsbViewHelp");
            this.tsbViewHelp.Name = "tsbViewHelp";
            this.tsbViewHelp.Click += new System.EventHandler(this.viewHelpMenuItem_Click);
            // 
            // tsbAbout
            // 
            this.tsbAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAbout.Image = global::SCTLParamView.Properties.Resources.help_contents;
            resources.ApplyResources(this.tsbAbout, "tsbAbout");
            this.tsbAbout.Name = "tsbAbout";
            this.tsbAbout.Click += new System.EventHandler(this.aboutMenuItem_Click);
            // 
            // deleteFileDialog
            // 
            resources.ApplyResources(this.deleteFileDialog, "deleteFileDialog");
            this.deleteFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.deleteFileDialog_FileOk);
            // 
            // saveLogFileDialog
            // 
            resources.ApplyResources(this.saveLogFileDialog, "saveLogFileDialog");
            this.saveLogFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.saveLogFileDialog_FileOk);
            // 
            // toolTipMainDlg
            // 
            this.toolTipMainDlg.AutoPopDelay = 5000;
            this.toolTipMainDlg.InitialDelay = 100;
            this.toolTipMainDlg.ReshowDelay = 100;
            // 
            // FormMainDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.MainSplitter);
            this.Controls.Add(this.tsEditor);
            this.Controls.Add(this.msEditor);
            this.Name = "FormMainDialog";
            this.toolTipMainDlg.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMainDialog_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainDialog_FormClosed);
            this.Load += new System.EventHandler(this.FormMainDialog_Load);
            this.ResizeBegin += new System.EventHandler(this.FormMainDialog_ResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.FormMainDialog_ResizeEnd);
            this.MainSplitter.Panel1.ResumeLayout(false);
            this.MainSplitter.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MainSplitter)).EndInit();
            this.MainSplitter.ResumeLayout(false);
            this.mainSplitterVertical.Panel1.ResumeLayout(false);
            this.mainSplitterVertical.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainSplitterVertical)).EndInit();
            this.mainSplitterVertical.ResumeLayout(false);
            this.splitContainerProject.Panel1.ResumeLayout(false);
            this.splitContainerProject.Panel1.PerformLayout();
            this.splitContainerProject.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerProject)).EndInit();
            this.splitContainerProject.ResumeLayout(false);
            this.statusStripProject.ResumeLayout(false);
            this.statusStripProject.PerformLayout();
            this.contextMenuDesc.ResumeLayout(false);
            this.ParamTabCtrl.ResumeLayout(false);
            this.tabPara.ResumeLayout(false);
            this.splitContainerParam.Panel1.ResumeLayout(false);
            this.splitContainerParam.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerParam)).EndInit();
            this.splitContainerParam.ResumeLayout(false);
            this.contextMenuStripMessages.ResumeLayout(false);
            this.msEditor.ResumeLayout(false);
            this.msEditor.PerformLayout();
            this.tsEditor.ResumeLayout(false);
            this.tsEditor.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

}
