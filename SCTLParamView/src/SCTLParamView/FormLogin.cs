using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Win32;
using Utilities;
using SCTLParamView.Properties;

namespace SCTLParamView
{
    public partial class FormLogin : Form
    {
        /// <summary>
        /// This may stay null. Then stored passwords are neither decrypted nor written, and OK only
        /// compares against the current password already held.
        /// </summary>
        private SCTL.iSCTL                  m_SctlDll = null;

        int         m_iMinLength = 6;
        int         m_iMaxLength = 15;
        bool        m_bAddNumber = true;
        int         m_iMinNameLen = 8;

        string      m_strUserName = "";
        string      m_strEnteredPassword = "";
        string      m_strConfirmedPassword = "";
        /// <summary>
        /// Holds the decrypted stored password, which OK compares the entry against. It starts as
        /// "unknown" until a stored value is read.
        /// </summary>
        string      m_strCurrentPassword = "unknown";
        string      m_strAccessMode = "";

        bool        m_bPasswordValid = false;
        bool        m_bConfirmPassword = false;

        /// <summary>
        /// Registry root HKCU\SOFTWARE\&lt;company&gt;\&lt;assembly name&gt;. Per-user passwords
        /// live in its Users subkey. Otherwise the password is the value named by the access mode.
        /// </summary>
        public  string          m_strRegKey = "";

        /// <summary>
        /// constructor for the form.
        /// </summary>
        /// <param name="tSctl">reference to sctl interface</param>
        /// <param name="strUser">default user name</param>
        /// <param name="strCompany">company name used for finding registry key</param>
        /// <param name="strAccessMode">application name as "Admin","Engineer","Bootloader"</param>
        /// <param name="iPwMinLen">min password length</param>
        /// <param name="iPwMaxLen">max password length</param>
        /// <param name="bAddNumber">add number to password</param>
        /// <param name="iNameMinLen">min user name length</param>
        public FormLogin(   SCTL.iSCTL tSctl, string strUser, String strCompany,string strAccessMode,
                            int iPwMinLen, int iPwMaxLen, 
                            bool bAddNumber, int iNameMinLen)

        {
            InitializeComponent();

            m_SctlDll = tSctl;


            //user name
            this.textBoxUserName.MaxLength = 15;
            this.textBoxUserName.Text = strUser;
            // A longer name is cut to the 15-character box limit, e.g. a 20-character name keeps
            // its first 15.
            if (this.textBoxUserName.Text.Length > this.textBoxUserName.MaxLength)
            {
                this.textBoxUserName.Text = this.textBoxUserName.Text.Substring(0, this.textBoxUserName.MaxLength);
            }
            m_strUserName = this.textBoxUserName.Text;

            m_strAccessMode = strAccessMode;

            //password
            this.textBoxPassword.Text = m_strEnteredPassword;
            this.textBoxConfirm.Text = m_strConfirmedPassword;

            m_bAddNumber = bAddNumber;
            m_iMinNameLen = iNameMinLen;
            m_iMinLength = iPwMinLen;
            m_iMaxLength = iPwMaxLen;
            // The password limit is capped at 15, the same cap as the user name box.
            if (m_iMaxLength > 15)
            {
                m_iMaxLength = 15;
            }

            this.textBoxPassword.MaxLength = m_iMaxLength;
            this.textBoxConfirm.MaxLength = m_iMaxLength;
            // With a number appended, the counted maximum drops to 13 but the boxes allow two more
            // characters, so input never exceeds 15. E.g. iPwMaxLen 20 gives boxes of 15 and a
            // tooltip maximum of 13, while iPwMaxLen 10 gives boxes of 12.
            if (m_bAddNumber)
            {
                if (m_iMaxLength > 13)
                {
                    m_iMaxLength = 13;
                }
                textBoxPassword.MaxLength = m_iMaxLength + 2;
                textBoxConfirm.MaxLength = m_iMaxLength + 2;
            }

            String s = String.Format(Properties.Strings.CurrentUserNameWithMinX0Characters, m_iMinNameLen);
            this.toolTipLogin.SetToolTip(this.textBoxUserName, s);
            // The tooltip shows the maximum after clamping, not the value passed in.
            s = String.Format(Properties.Strings.EnterPasswordWithX0ToX1Characters, m_iMinLength, m_iMaxLength);
            this.toolTipLogin.SetToolTip(this.textBoxPassword, s);


            //
            // registry setup
            //
            m_strRegKey = "HKEY_CURRENT_USER\\SOFTWARE\\";
            m_strRegKey += strCompany;
            m_strRegKey += "\\";
            m_strRegKey += Assembly.GetExecutingAssembly().GetName().Name;
            
            string strPassword = "";

            // Name-entry mode: the name box becomes editable and the confirm row stays hidden
            // until a name is looked up.
            if ( m_strAccessMode == "EnterUserName")
            {
                this.textBoxUserName.Enabled = true;
                this.textBoxUserName.ReadOnly = false;
                this.textBoxUserName.BackColor = SystemColors.Window;
                this.textBoxConfirm.Visible = false;
                this.textBoxConfirm.Enabled = false;
                this.labelConfirm.Visible = false;

                try
                {

                    //
                    // check if registry is available
                    string strRegKacUsers = m_strRegKey;
                    strRegKacUsers += "\\Users";
                    // Writing an empty Default value creates the Users key if it is absent. If the
                    // write throws, the password read below is skipped.
                    Registry.SetValue(  strRegKacUsers, "Default", "");
                    try
                    {
                        string strRegKey = m_strRegKey;
                        strRegKey += "\\Users";

                        strPassword = (string)Registry.GetValue(strRegKey, m_strUserName, "");
                        if (null != m_SctlDll && strPassword.Length > 0)
                        {
                            m_strCurrentPassword = m_SctlDll.SCTL_DecryptFromAsciiHex(strPassword);
                        }
                    }
                    catch (Exception)
                    {
                        
                    }
                }
                catch (Exception)
                {
                    //this dll disappened from the register
                }

                // a default user without a stored password sets one, as a typed name does
                textBoxUserName_TextChanged(this, EventArgs.Empty);
            }
            else
            {
                //
                // read current password
                try
                {
                    // Without a user name, the password is the value named by the access mode,
                    // directly under the root.
                    strPassword = (string)Registry.GetValue(m_strRegKey, this.m_strAccessMode, "");
                }
                catch (Exception)
                {
                    //this dll disappened from the register
                }
                
                // A stored value shorter than twice the minimum length counts as no password. E.g.
                // with a minimum of 6, anything under 12 characters forces a new one.
                if (null == strPassword || strPassword.Length < (m_iMinLength*2))
                {
                    //
                    // we need to set a password. We have no current password
                    Text = Strings.SetNewPassword;
                    m_bConfirmPassword = true;
                    // OK stays disabled until the confirm text matches.
                    btnOK.Enabled = false;
                }
                else
                {
                    //unpack the current password
                    if ( null != m_SctlDll)
                    {
                        m_strCurrentPassword = m_SctlDll.SCTL_DecryptFromAsciiHex(strPassword);
                        btnOK.Enabled = true;
                    }
                    m_bConfirmPassword = false;
                }

                this.labelConfirm.Visible = m_bConfirmPassword;
                this.textBoxConfirm.Visible = m_bConfirmPassword;
                // The confirm box starts disabled. A password of minimum length enables it.
                this.textBoxConfirm.Enabled = false;
            }
        }


        //
        // expose these values after processing
        //
        public string GetUserName()
        {
          return m_strUserName;
        }

        public string GetPassword()
        {
            return m_strEnteredPassword;
        }

        // return true if password is valid, false if it is not.
        public bool IsPasswordValid()
        {
            return m_bPasswordValid;
        }


        //
        // event handlers
        //


        //
        // key up
        private void textBoxPassword_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                CLogger.logMessageExt(eErrorType.EXP_ERR, String.Format(Strings.ExceptionCaughtX0, ex.Message));
            }
        }

        //
        // user has modified text by keyboard or by software
        //
        private void textBoxPassword_TextChanged(object sender, EventArgs e)
        {
            try
            {
                m_strEnteredPassword = textBoxPassword.Text;


                // In name-entry mode, OK needs both a long enough name and a long enough password.
                if ( m_strAccessMode == "EnterUserName")
                {
                    //new entry
                    if (this.textBoxUserName.Text.Length >= m_iMinNameLen
                        && this.textBoxPassword.Text.Length >= m_iMinLength)
                    {
                        this.btnOK.Enabled = true;
                    }
                    else
                    {
                        this.btnOK.Enabled = false;
                    }

                    m_strEnteredPassword = textBoxPassword.Text;
                }

                if (m_bConfirmPassword)
                {
                    if ((m_strEnteredPassword.Length >= m_iMinLength))
                    {
                        textBoxConfirm.Enabled = true;
                    }
                    else
                    {
                        textBoxConfirm.Enabled = false;
                    }

                    // This runs after the length check so that a mismatch overrides an enable made
                    // there.
                    if (m_strConfirmedPassword != m_strEnteredPassword)
                    {
                        //ok is only enabled if passwords match
                        btnOK.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.logMessageExt(eErrorType.EXP_ERR, String.Format(Strings.ExceptionCaughtX0, ex.Message));
            }
        }


        /// <summary>
        /// confirm password changed.
        /// tis is only active if we are setting a password
        /// enable button if password matchs
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxConfirm_TextChanged(object sender, EventArgs e)
        {
            m_strConfirmedPassword = textBoxConfirm.Text;
            // There is no length check here. The confirm box is only enabled once the entry
            // reaches the minimum length.
            if (m_strConfirmedPassword == m_strEnteredPassword)
            {
                btnOK.Enabled = true;
            }
            else
            {
                //ok only enabled if passwords match
                btnOK.Enabled = false;
            }
        }


        /// <summary>
        /// this event is sent whenever a close event is sent.
        /// close was clicked in the border, or a cancel or ok click
        /// </summary>
        private void FormLogin_FormClosing(object sender, FormClosingEventArgs e)
        {

        }

        //
        // okay clicked
        // if were setting a new password, record new password.
        // this is done on any ok event, only when confirm passowrd is enabled, as we need 
        // to set a new password
        private void btnOK_Click(object sender, EventArgs e)
        {
            // By default the target is the value named by the access mode under the root key.
            string      strRegUser = this.m_strAccessMode;
            string      strRegKey = m_strRegKey;
            string      strData = "";

            // This is cleared on every click. The button's DialogResult closes the dialog either
            // way, so callers must check IsPasswordValid.
            m_bPasswordValid = false;

            //are we changing the user ?
            if (m_strAccessMode == "EnterUserName")
            {
                // The password for the typed name is re-read from Users. The current password is
                // cleared first so a failed read cannot match an earlier user's.
                strRegUser = m_strUserName;

                //read the user password

                m_strCurrentPassword = "";

                try
                {
                    strRegKey += "\\Users";
                    strData = (string)Registry.GetValue(strRegKey, m_strUserName, "");

                    if (null != m_SctlDll && strData.Length > 0)
                    {
                        m_strCurrentPassword = m_SctlDll.SCTL_DecryptFromAsciiHex(strData);
                    }
                }
                catch (Exception)
                {
                }
            }

            // When setting a password, the confirmed text is encrypted and stored, then becomes
            // current, so the check below passes when entry and confirm agree. Without the
            // interface nothing is stored.
            if (m_bConfirmPassword)
            {
                if (null != m_SctlDll)
                {
                    strData = m_SctlDll.SCTL_EncryptToAsciiHex(m_strConfirmedPassword);
                    Registry.SetValue(strRegKey, strRegUser, strData);

                    m_strCurrentPassword = m_strConfirmedPassword;
                }
            }


            // Exact, case-sensitive comparison.
            if (m_strCurrentPassword == m_strEnteredPassword)
            {
                m_bPasswordValid = true;
            }
        }

        //
        // when the user name has been changed, read the password status, as we need to enter the password if not set up
        //
        private void textBoxUserName_TextChanged(object sender, EventArgs e)
        {
            m_strUserName = this.textBoxUserName.Text;

            //set enabled state
            if (this.m_strUserName.Length >= m_iMinNameLen
                && this.textBoxPassword.Text.Length >= m_iMinLength)
            {
                this.btnOK.Enabled = true;
            }
            else
            {
                this.btnOK.Enabled = false;
            }

            //
            // if user name has changed, no password will be set
            //
            if (this.m_strUserName.Length >= m_iMinNameLen)
            {
                m_strCurrentPassword = "";

                try
                {
                    string strRegKey = m_strRegKey + "\\Users";

                    string strCurrPw = (string)Registry.GetValue(strRegKey, m_strUserName, "");

                    //
                    // we need to set a password. We have no current password
                    //

                    if (null == strCurrPw || strCurrPw.Length < (m_iMinLength*2))
                    {
                        Text = Strings.SetNewPassword;
                        m_bConfirmPassword = true;
                    }
                    else
                    {
                        //unpack the current password

                        if (null != m_SctlDll)
                        {
                            m_strCurrentPassword = m_SctlDll.SCTL_DecryptFromAsciiHex(strCurrPw);
                        }
                        m_bConfirmPassword = false;
                    }

                    this.labelConfirm.Visible = m_bConfirmPassword;
                    this.textBoxConfirm.Visible = m_bConfirmPassword;
                    this.textBoxConfirm.Enabled = false;

                    // The same confirm-box and OK rules as the password handler, applied to the
                    // new name's state.
                    if (m_bConfirmPassword)
                    {
                        if ((m_strEnteredPassword.Length >= m_iMinLength))
                        {
                            textBoxConfirm.Enabled = true;
                        }

                        if (m_strConfirmedPassword != m_strEnteredPassword)
                        {
                            //ok only enabled if passwords match
                            btnOK.Enabled = false;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        //
        // load event has happened 
        // set the focus on text box if necessary
        //
        private void FormLogin_Shown(object sender, EventArgs e)
        {
            // Shown runs once the form is visible, so the focus call takes effect and the user can
            // type a name first.
            if (m_strAccessMode == "EnterUserName")
            {
                this.textBoxUserName.Focus();
            }
        }

    }
}
