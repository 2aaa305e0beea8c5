/*
 * Builds and drives one row of a WinForms TableLayoutPanel in which the user confirms a single
 * parameter value of type T. Typed input goes through setTextBoxValue and update, which parse it,
 * check limits and store a candidate in m_ValNew; takeOver copies that candidate into m_ValRef and
 * into the live ParameterType. Ticking the checkbox commits the active value through
 * CConfirmParamList and then compares the live parameter with the stored project values, revoking
 * or restoring on mismatch. The flags m_bModified, m_bNewFlag and m_bChecked are shared by all
 * these paths and decide what each step does.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using SCTL;
using SCTLParamView;
using Utilities;

namespace SCTLParamView
{
    /// <summary>
    /// T is either a numeric type or a wrapper whose TypeCode is Object (built through
    /// CDummyString); the constraints let values be compared, converted and formatted in en-US.
    /// </summary>
    public class CConfirmRowControl<T> : CGenericBaseControl where T : IComparable, IConvertible, IFormattable, new()
    {
        /// <summary>
        /// Live parameter record that takeOver, ValidateCommittedValue and Restore write into.
        /// </summary>
        protected ParameterType m_tPara;
        /// <summary>
        /// Stored project values, read back by ValidateCommittedValue, Restore and
        /// getStrStoredValue.
        /// </summary>
        protected ProjectParamItem m_tProjPara;

        /// <summary>
        /// Active value, shown in the text box and returned by getActValue; it changes only in
        /// takeOver, ValidateCommittedValue and Restore.
        /// </summary>
        protected T m_ValRef;
        /// <summary>
        /// Candidate produced by update or setEnumValue; it differs from m_ValRef only until
        /// takeOver runs.
        /// </summary>
        protected T m_ValNew;
        /// <summary>
        /// For numeric T these are inclusive value bounds; for a TypeCode.Object T they are
        /// converted to ints and used as string length bounds in checkLimits.
        /// </summary>
        protected T m_Min;
        protected T m_Max;
        
        #region Data
        // user input label
        private Label m_NameLabel;
        /// <summary>
        /// Shows the raw text the user typed. It starts as a red "?" until update writes the input
        /// and copies the name label's colour.
        /// </summary>
        private Label m_InpValueLabel;
        private Label m_EqualLabel;
        private Label m_UnitLabel;
        private Label m_MinLabel;
        private Label m_MaxLabel;
        private Label m_TypeLabel;
        #endregion

        /// <summary>
        /// The text box's default back colour, captured before any green or red is applied so later
        /// code can return to it.
        /// </summary>
        private readonly Color m_BackColor;

        public CConfirmRowControl(TableLayoutPanel tlp, ParameterType tPara, ProjectParamItem tProjParam,
                                  T ValRef, T Min, T Max,
                                  string Name, string Unit, string Precision, string sType, string sView,
                                  bool ReadOnly, bool Accepted, string toolTip)
        {
            m_tPara = tPara;
            m_tProjPara = tProjParam;

            m_ValRef = ValRef;
            m_ValNew = m_ValRef;
            m_Min = Min;
            m_Max = Max;

            // A row not yet accepted counts as new, so ticking the box commits it even when
            // nothing was modified.
            m_bNewFlag = !Accepted;
            m_bChecked = Accepted;
            m_bModified = false;
            m_bInputChanged = false;
            m_bIgnoreTextChanged = false;
            m_bReadOnly = ReadOnly;

            m_Formula = "";

            // The ToCharArray copies throw if any of these string arguments is null.
            m_Name = new string(Name.ToCharArray());
            m_Unit = new string(Unit.ToCharArray());
            m_Precision = new string(Precision.ToCharArray());
            m_Type = new string(sType.ToCharArray());
            m_View = new string(sView.ToCharArray());

            //
            // m_InpValueLabel is a label where the typed user input content can be shown.
            //
            m_InpValueLabel = new Label();
            m_InpValueLabel.Text = "?";
            m_InpValueLabel.BackColor = Color.Red;
            m_InpValueLabel.Font = new System.Drawing.Font(m_InpValueLabel.Font.FontFamily, m_InpValueLabel.Font.Size, System.Drawing.FontStyle.Bold);
            m_InpValueLabel.TextAlign = ContentAlignment.MiddleLeft;
            m_InpValueLabel.Anchor = AnchorStyles.Left;
            m_InpValueLabel.Dock = DockStyle.Fill;
            // true (size as text) || false (size as grid)
            bool BAUERBASTLER = false;
            m_InpValueLabel.AutoSize = BAUERBASTLER;

            //
            // create label and fill in content
            //
            m_NameLabel = new Label();
            m_NameLabel.Text = Name;
            m_NameLabel.TextAlign = ContentAlignment.MiddleLeft;
            m_NameLabel.Anchor = AnchorStyles.Left;
            m_NameLabel.Dock = DockStyle.Fill;
            m_NameLabel.AutoSize = BAUERBASTLER;
            
            // The tooltip is attached to the name label only, with short show delays of 50 ms and
            // 10 ms.
            m_ttHint = new ToolTip();
            m_ttHint.InitialDelay = 50;
            m_ttHint.ReshowDelay  = 10;
            m_ttHint.SetToolTip(m_NameLabel, toolTip);

            m_EqualLabel = new Label();
            m_EqualLabel.Text = "=";
            m_EqualLabel.TextAlign = ContentAlignment.MiddleCenter;
            m_EqualLabel.Anchor = AnchorStyles.Left;
            m_EqualLabel.Dock = DockStyle.Fill;
            m_NameLabel.AutoSize = BAUERBASTLER;
            
            m_UnitLabel = new Label();
            // The unit column shows ParamIdent through a format string taken from
            // CConfirmParamList, not the Unit argument.
            m_UnitLabel.Text = string.Format(CConfirmParamList.s_strUnitLabelFormat, this.m_tPara.ParamIdent);
            m_UnitLabel.TextAlign = ContentAlignment.MiddleLeft;
            m_UnitLabel.Anchor = AnchorStyles.Left;
            m_UnitLabel.Dock = DockStyle.Fill;
            m_UnitLabel.AutoSize = BAUERBASTLER;

            m_MinLabel = new Label();
            // getStrMin and getStrMax format through toString and overwrite the shared m_Value as
            // a side effect.
            m_MinLabel.Text = getStrMin();
            m_MinLabel.TextAlign = ContentAlignment.MiddleLeft;
            m_MinLabel.Anchor = AnchorStyles.Left;
            m_MinLabel.Dock = DockStyle.Fill;
            m_MinLabel.AutoSize = BAUERBASTLER;

            m_MaxLabel = new Label();
            m_MaxLabel.Text = getStrMax();
            m_MaxLabel.TextAlign = ContentAlignment.MiddleLeft;
            m_MaxLabel.Anchor = AnchorStyles.Left;
            m_MaxLabel.Dock = DockStyle.Fill;
            m_MaxLabel.AutoSize = BAUERBASTLER;

            m_TypeLabel = new Label();
            m_TypeLabel.Text = sType;
            m_TypeLabel.TextAlign = ContentAlignment.MiddleLeft;
            m_TypeLabel.Anchor = AnchorStyles.Left;
            m_TypeLabel.Dock = DockStyle.Fill;
            m_TypeLabel.AutoSize = BAUERBASTLER;

            // Create TextBox for 'parameter' values.
            m_ValueTextBox = new TextBox();                     // Create TextBox object
            m_ValueTextBox.Font = new System.Drawing.Font(m_ValueTextBox.Font.FontFamily, m_ValueTextBox.Font.Size, System.Drawing.FontStyle.Bold);
            // The box starts with the formatted active value, so hex view rows show "0x…" text
            // from the start.
            m_ValueTextBox.Text = getStrActValue();
            m_ValueTextBox.TextAlign = HorizontalAlignment.Left;
            m_ValueTextBox.Anchor = AnchorStyles.Left;
            m_ValueTextBox.Dock = DockStyle.Fill;
            m_ValueTextBox.AutoSize = BAUERBASTLER;
            m_ValueTextBox.AllowDrop = true;
            m_ValueTextBox.ReadOnly = ReadOnly;
            // Captured before the PaleGreen below, so it holds the plain default colour.
            m_BackColor = m_ValueTextBox.BackColor;

            // An accepted row is locked and green regardless of the ReadOnly argument.
            if (m_bChecked)
            {
                m_ValueTextBox.ReadOnly = true;
                m_ValueTextBox.BackColor = Color.PaleGreen;
            }

            // "Variant" rows keep the ReadOnly setting from above, while "Digits" rows are always
            // read-only.
            if(m_Type == "Variant")
            {
            }

            else if(m_Type == "Digits")
            {
                m_ValueTextBox.ReadOnly = true;
            }

            //
            // m_Accepted is a checkbox which indicates that the user has accepted the value of the parameter.
            //
            m_Accepted = new CheckBox();
            m_Accepted.Checked = Accepted;
            if (m_Accepted.Checked)
            {
                m_Accepted.Text = Properties.Strings.Yes;
            }
            else
            {
                m_Accepted.Text = Properties.Strings.No;
            }
            m_Accepted.Anchor = AnchorStyles.Left;
            m_Accepted.Dock = DockStyle.Fill;
            m_Accepted.AutoSize = BAUERBASTLER;

            // Must run after m_Accepted exists; addEventHandler skips the subscription when the
            // checkbox is null.
            addEventHandler();

            // calculate next row to insert
            int iRow = tlp.Controls.Count / tlp.ColumnCount + 1;

            // Fills columns 0 to 5 in order: ident/unit, name, raw input, "=", value box, accept
            // checkbox.
            int col = 0;
            tlp.Controls.Add(m_UnitLabel, col++, iRow);
            tlp.Controls.Add(m_NameLabel, col++, iRow);
            tlp.Controls.Add(m_InpValueLabel, col++, iRow);
            tlp.Controls.Add(m_EqualLabel, col++, iRow);
            tlp.Controls.Add(m_ValueTextBox, col++, iRow);
            tlp.Controls.Add(m_Accepted, col++, iRow);
            // The checkbox starts disabled, and the code here only ever sets Enabled to false.
            m_Accepted.Enabled = false;
        }

        /// <summary>
        /// Runs base cleanup first, then disposes each label and the checkbox and nulls the fields;
        /// the null checks let a repeated call skip fields that are already cleared.
        /// </summary>
        public override void cleanUp()
        {
            base.cleanUp();

            if (m_InpValueLabel != null) m_InpValueLabel.Dispose();
            m_InpValueLabel = null;
            if (m_EqualLabel != null) m_EqualLabel.Dispose();
            m_EqualLabel = null;
            if (m_NameLabel != null) m_NameLabel.Dispose();
            m_NameLabel = null;
            if (m_UnitLabel != null) m_UnitLabel.Dispose();
            m_UnitLabel = null;
            if (m_MinLabel != null) m_MinLabel.Dispose();
            m_MinLabel = null;
            if (m_MaxLabel != null) m_MaxLabel.Dispose();
            m_MaxLabel = null;
            if (m_TypeLabel != null) m_TypeLabel.Dispose();
            m_TypeLabel = null;
            if (m_Accepted != null) m_Accepted.Dispose();
            m_Accepted = null;
        }

        /// <summary>
        /// Keeps the handler in m_evhCheck as well as subscribing it, so the same delegate instance
        /// stays reachable.
        /// </summary>
        protected override void addEventHandler()
        {
            m_evhCheck = new EventHandler(checkBox_Checked);
            if (m_Accepted != null) m_Accepted.CheckedChanged += m_evhCheck;
        }

        /// <summary>
        /// Returns the accepted value, not the pending candidate in m_ValNew.
        /// </summary>
        public T getActValue()
        {
            return m_ValRef;
        }

        /// <summary>
        /// Parses NewVal through update. If the candidate changed, the row is un-accepted, takeOver
        /// commits it to m_tPara, and the box shows the reformatted active value. If the candidate
        /// did not change, the colour reflects the accepted state and the text is normalised. On
        /// failure the box turns red, the text reverts and the checkbox is disabled.
        /// </summary>
        public override bool setTextBoxValue(string NewVal)
        {
            bool bSetRes = update(NewVal, true);
            if (bSetRes)
            {
                if (m_bModified)
                {
                    // Unticking fires checkBox_Checked's unchecked branch, which revokes an
                    // earlier commit before takeOver writes the new value.
                    if (m_Accepted.Checked)
                    {
                        m_Accepted.Checked = false;
                    }
                    takeOver();
                    m_ValueTextBox.BackColor = m_BackColor;
                    // When typed hex differs from the formatted value only in letter case (for
                    // example "0xff" vs "0xFF"), the rewrite is flagged through
                    // m_bIgnoreTextChanged.
                    if (m_View == "ValueHex")
                    {
                        if (NewVal.ToLower() != getStrActValue().ToLower())
                        {
                            m_ValueTextBox.Text = getStrActValue();
                        }
                        else
                        {
                            m_bIgnoreTextChanged = true;
                            m_ValueTextBox.Text = getStrActValue();
                        }
                    }
                    else
                    {
                        m_ValueTextBox.Text = getStrActValue();
                    }
                }
                else
                {
                    // The value is unchanged, so the colour only follows whether the row is
                    // already accepted.
                    if (m_bChecked)
                    {
                        m_ValueTextBox.BackColor = Color.PaleGreen;
                    }
                    else
                    {
                        m_ValueTextBox.BackColor = m_BackColor;
                    }
                    // For hex rows the text is rewritten only when it differs from the formatted
                    // active value. An exact match such as "0xFF" is left untouched.
                    if (m_View == "ValueHex")
                    {
                        if (NewVal != getStrActValue())
                        {
                            // Both sides are parsed to Int64, with base 16 when "0x" is present
                            // and base 10 otherwise. For example, typed "255" against "0xFF" gives
                            // 255 == 255, so the rewrite is flagged as ignorable; a numeric
                            // mismatch is logged as a warning instead.
                            if (NewVal.ToLower() != getStrActValue().ToLower())
                            {
                                Int64 dwNewVal;
                                if (NewVal.Contains("0x"))
                                {
                                    dwNewVal = Convert.ToInt64(NewVal, 16);
                                }
                                else
                                {
                                    dwNewVal = Convert.ToInt64(NewVal);
                                }
                                Int64 dwVal;
                                if (getStrActValue().Contains("0x"))
                                {
                                    dwVal = Convert.ToInt64(getStrActValue(), 16);
                                }
                                else
                                {
                                    dwVal = Convert.ToInt64(getStrActValue());
                                }
                                if (dwNewVal == dwVal)
                                {
                                    m_bIgnoreTextChanged = true;
                                }
                                else
                                {
                                    CLogger.logMessageExt(eErrorType.WARN, string.Format(Properties.Strings.ParameterMaliciousValue, m_Name, getStrActValue(), NewVal));
                                }
                                m_ValueTextBox.Text = getStrActValue();
                            }
                            else
                            {
                                m_bIgnoreTextChanged = true;
                                m_ValueTextBox.Text = getStrActValue();
                            }
                        }
                    }
                    else
                    {
                        m_ValueTextBox.Text = getStrActValue();
                    }
                    // nothing changed here
                    //  * but user input may be completed with a different value 
                    //    at the same time, e.g. '0' instead of '00'
                    AdaptDisplayToUserInput();
                }
            }
            else
            {
                // Failed input turns the box red, shows the last active value again and disables
                // the checkbox.
                m_ValueTextBox.BackColor = Color.Red;
                m_ValueTextBox.Text = getStrActValue();
                m_Accepted.Enabled = false;
            }

            return bSetRes;
        }

        /// <summary>
        /// Scans ItemTypes in order and takes the first item whose display text or numeric value
        /// string equals NewVal. For example, with items {0:"Off", 1:"On"}, both "On" and "1" give
        /// 1. A null or empty list always counts as invalid input.
        /// </summary>
        private bool setEnumValue(string NewVal)
        {
            int iNewVal = 0;
            int iIndex = -1;

            if (m_tPara.ItemTypes != null)
            {
                if (m_tPara.ItemTypes.Length > 0)
                {
                    for (int i = 0; i < m_tPara.ItemTypes.Length; i++)
                    {
                        if (NewVal == m_tPara.ItemTypes[i].ParamItemValueText)
                        {
                            iNewVal = m_tPara.ItemTypes[i].ParamItemValue;
                            iIndex = i;
                            break;
                        }
                        else if (NewVal == m_tPara.ItemTypes[i].ParamItemValue.ToString())
                        {
                            iNewVal = m_tPara.ItemTypes[i].ParamItemValue;
                            iIndex = i;
                            break;
                        }
                    }
                }
            }

            if(iIndex >= 0)
            {
                CultureInfo ci = new CultureInfo("en-US");
                // The item value goes through its string form into T using en-US rules, so any
                // numeric T can hold it.
                T NewValue = (T)Convert.ChangeType(iNewVal.ToString(), typeof(T), ci);

                // Only a different value marks the row modified, and takeOver runs right away for
                // enum rows.
                if (NewValue.CompareTo(m_ValNew) != 0)
                {
                    m_ValNew = NewValue;
                    m_bModified = true;
                    takeOver();
                }
            }
            else
            {
                // Unknown enum input is reported in a message box, and false makes the caller turn
                // the box red.
                MessageBox.Show(string.Format(Properties.Strings.InvalidInput, m_Name, NewVal),
                     Properties.Strings.ProcessingFailed, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return (iIndex >= 0);
        }

        /// <summary>
        /// Handles both directions of the accept checkbox. Ticking commits a modified or new value
        /// by name, verifies the stored result, and locks the row green on success. Unticking
        /// revokes a previous commit and unlocks the box.
        /// </summary>
        private void checkBox_Checked(object sender, EventArgs e)
        {
            if ((sender as CheckBox).Checked)
            {
                m_bChecked = true;
                (sender as CheckBox).Text = Properties.Strings.Yes;
                if (m_bModified || m_bNewFlag)
                {
                    // The active value string and m_Formula are committed; a failed commit falls
                    // through to Restore, which reloads the stored project values.
                    m_bChecked = CConfirmParamList.CommitParamValue(m_Name, getStrActValue(), m_Formula);
                    if (m_bChecked)
                    {
                        // A commit can succeed and still store a different value. In that case it
                        // is revoked, and only a successful revoke marks the row as new again.
                        m_bChecked = ValidateCommittedValue();
                        if (!m_bChecked)
                        {
                            if (CConfirmParamList.RevokeParamValue(m_Name))
                            {
                                m_bChecked = false;
                                m_bNewFlag = true;
                            }
                        }
                    }
                    else
                    {
                        Restore();
                    }
                }
                // On acceptance the box first shows the approved value, then the user's own
                // notation where possible. After that all pending-change flags are cleared,
                // including ParamModified.
                if (m_bChecked)
                {
                    SynchronizeUserInput();
                    AdaptDisplayToUserInput();
                    if (m_ValueTextBox != null)
                    {
                        m_ValueTextBox.ReadOnly = true;
                        m_ValueTextBox.BackColor = Color.PaleGreen;
                    }
                    m_bModified = false;
                    m_bNewFlag = false;
                    m_bInputChanged = false;
                    m_tPara.ParamModified = false;
                }
                else
                {
                    (sender as CheckBox).Checked = m_bChecked;
                    (sender as CheckBox).Text = Properties.Strings.No;
                    // The Checked = false assignment above re-enters this handler through its
                    // unchecked branch, which resets the box colour; the red set here therefore
                    // comes after that nested reset.
                    if (m_ValueTextBox != null)
                    {
                        m_ValueTextBox.BackColor = Color.Red;
                        m_ValueTextBox.Text = getStrActValue();
                        m_Accepted.Enabled = false;
                    }
                }
            }
            else
            {
                (sender as CheckBox).Text = Properties.Strings.No;
                // A commit is revoked only if one was accepted; when RevokeParamValue returns
                // false, m_bChecked stays true.
                if (m_bChecked)
                {
                    if (CConfirmParamList.RevokeParamValue(m_Name))
                    {
                        m_bChecked = false;
                        m_bNewFlag = true;
                    }
                }
                if (m_ValueTextBox != null)
                {
                    // "Digits" rows stay read-only; all other rows return to the ReadOnly setting
                    // from the constructor.
                    if(m_Type != "Digits")
                    {
                        m_ValueTextBox.ReadOnly = m_bReadOnly;
                    }
                    m_ValueTextBox.BackColor = m_BackColor;
                }
            }
        }

        /// <summary>
        /// The type code of m_ValRef decides the mode. A numeric T is checked against an inclusive
        /// range: with Min 0 and Max 100, 100 passes and 101 fails. An Object T has its string
        /// length checked: with Min 1 and Max 8, a 9-character value fails. Any violation shows a
        /// warning and returns false.
        /// </summary>
        public bool checkLimits(T ValTemp)
        {
            if (m_ValRef.GetTypeCode() != TypeCode.Object)
            {
                if (ValTemp.CompareTo(m_Min) < 0 || ValTemp.CompareTo(m_Max) > 0)
                {
                    MessageBox.Show(string.Format(Properties.Strings.OutOfRange, m_Name, m_Min, m_Max),
                        Properties.Strings.LimitViolation, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            else
            {
                int iLength = ValTemp.ToString().Length;
                int iMinLength = Convert.ToInt32(m_Min.ToString());
                int iMaxLength = Convert.ToInt32(m_Max.ToString());
                if (iLength < iMinLength || iLength > iMaxLength)
                {
                    MessageBox.Show(string.Format(Properties.Strings.LengthOutOfRange, m_Name, m_Min, m_Max),
                        Properties.Strings.LimitViolation, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Parses NewVal into a candidate. Enum views delegate to setEnumValue. Other numeric views
        /// turn a "0x" prefix into decimal, check the float format, convert to T and check limits.
        /// String-like T goes through CDummyString. Any exception is logged without a dialog and
        /// gives false; m_bModified is set here but never cleared.
        /// </summary>
        public override bool update(string NewVal, bool Checked)
        {
            try
            {
                CultureInfo ci = new CultureInfo("en-US");

                // show user input in dedicated label
                this.m_InpValueLabel.Text = NewVal;
                // Copying the name label's colour removes the initial red from the input label.
                this.m_InpValueLabel.BackColor = this.m_NameLabel.BackColor;

                if (m_ValRef.GetTypeCode() != TypeCode.Object)
                {
                    if (m_View == "Enum")
                    {
                        return setEnumValue(NewVal); // conversions may come
                    }
                    else if (m_View == "ValueHex")
                    {
                        // avoid 'parse error' for hex values
                        if (NewVal.Length > 2)
                        {
                            // Only inputs longer than two characters that begin with lowercase
                            // "0x" are converted. For example, "0x1F" becomes "31", while a bare
                            // "0x" stays as it is and then fails the float check.
                            if (NewVal[0] == '0' && NewVal[1] == 'x')
                            {
                                Int64 dwVal = Convert.ToInt64(NewVal, 16);
                                NewVal = dwVal.ToString();
                            }
                        }
                    }
                    else
                    {
                        if (NewVal.Length > 2)
                        {
                            if (NewVal[0] == '0' && NewVal[1] == 'x')
                            {
                                Int64 dwVal = Convert.ToInt64(NewVal, 16);
                                NewVal = dwVal.ToString();
                            }
                        }
                    }

                    float result;
                    // Format check only, in en-US as the conversion below, and without group
                    // separators, so a decimal comma is refused; the parsed float is discarded.
                    if(float.TryParse(NewVal, NumberStyles.Float, ci, out result))
                    {
                        // do nothing
                    }
                    else
                    {
                        MessageBox.Show(string.Format(Properties.Strings.InvalidInput, m_Name, NewVal),
                            Properties.Strings.ConversionFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                    
                    // Text that passes the float check can still fail this conversion into T, for
                    // example "1.5" for an Int32 T or "3000000000" for an Int32 T. The exception
                    // is caught below and the input is rejected.
                    T ValTemp = (T)Convert.ChangeType(NewVal, typeof(T), ci);
                    if (!checkLimits(ValTemp)) return false;

                    // Re-entering the current candidate leaves m_bModified as it was.
                    if (ValTemp.CompareTo(m_ValNew) != 0)
                    {
                        m_ValNew = ValTemp;
                        m_bModified = true;
                    }
                }
                else
                {
                    CDummyString helper = new CDummyString(NewVal);
                    T ValTemp = (T)Convert.ChangeType(helper, typeof(T), ci);
                    if (!checkLimits(ValTemp)) return false;

                    if (ValTemp.CompareTo(m_ValNew) != 0)
                    {
                        m_ValNew = ValTemp;
                        m_bModified = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Conversion failures are only logged, with name, input and exception message.
                CLogger.logMessageExt(eErrorType.EXP_ERR, string.Format(Properties.Strings.ValueCausedException, m_Name, NewVal, ex.Message));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Does nothing unless the candidate was modified. Otherwise it copies m_ValNew into
        /// m_ValRef and writes it into the field of m_tPara that matches ParamType, then sets
        /// ParamModified. The (int) casts of the UInt and Variant paths keep only the low 32 bits
        /// in an unchecked context, so 4294967295 becomes -1.
        /// </summary>
        public override void takeOver()
        {
            CultureInfo ci = new CultureInfo("en-US");
            if (m_bModified)
            {
                m_ValRef = m_ValNew;
                if (m_tPara.ParamType == "Real")
                {
                    m_tPara.fParamValue = m_ValRef.ToSingle(ci);
                }
                else if (m_tPara.ParamType == "String")
                {
                    m_tPara.sParamValue = getStrActValue();
                }
                else if (m_tPara.ParamType == "UInt")
                {
                    m_tPara.ParamValue = (int)(m_ValRef.ToUInt32(ci));
                }
                else if (m_tPara.ParamType == "Variant")
                {
                    Int64 iVal = m_ValRef.ToInt64(ci);
                    m_tPara.ParamValue = (int)iVal;
                }
                else
                {
                    m_tPara.ParamValue = m_ValRef.ToInt32(ci);
                }
                m_tPara.ParamModified = true;
            }
        }

        /// <summary>
        /// All getStr* methods store their result in the shared m_Value, so it always holds
        /// whatever was formatted last.
        /// </summary>
        public override string getStrActValue()
        {
            m_Value = toString(m_ValRef, m_Precision, m_Type, m_View);
            return m_Value;
        }

        public override string getStrNewValue()
        {
            m_Value = toString(m_ValNew, m_Precision, m_Type, m_View);
            return m_Value;
        }

        /// <summary>
        /// Formats the stored project value taken from the float, string or int field chosen by
        /// ParamType, using the same display rules as the active value.
        /// </summary>
        public override string getStrStoredValue()
        {
            CultureInfo ci = new CultureInfo("en-US");

            string StrStoredValue;
            T ValStored;

            if (m_tPara.ParamType == "Real") 
            {
                ValStored = (T)Convert.ChangeType(m_tProjPara.m_fSelectedValue, typeof(T), ci);
                StrStoredValue = toString(ValStored, m_Precision, m_Type, m_View);
            }

            else if (m_tPara.ParamType == "String") // use my own type
            {
                CDummyString helper = new CDummyString(m_tProjPara.m_sSelectedValue);
                ValStored = (T)Convert.ChangeType(helper, typeof(T), ci);
                StrStoredValue = toString(ValStored, m_Precision, m_Type, m_View);
            }

            else
            {
                ValStored = (T)Convert.ChangeType(m_tProjPara.m_iSelectedValue, typeof(T), ci);
                StrStoredValue = toString(ValStored, m_Precision, m_Type, m_View);
            }

            return StrStoredValue;
        }

        public override string getStrValueCtrlText()
        {
            return getStrActValue();
        }

        public override string getStrMin()
        {
            m_Value = toString(m_Min, m_Precision, m_Type, m_View);
            return m_Value;
        }

        public override string getStrMax()
        {
            m_Value = toString(m_Max, m_Precision, m_Type, m_View);
            return m_Value;
        }


        /// <summary>
        /// Hex view prints "0x" plus uppercase hex, so 255 becomes "0xFF". Real rows with a
        /// precision are formatted, parsed back and printed with "G", so 2.5 with "F2" becomes
        /// "2.50" and then "2.5". Without a precision Real rows use "G" directly. All other types
        /// use the default ToString of the current culture.
        /// </summary>
        private string toString(T inValue, string precision, string type, string view)
        {
            string outValue;
            CultureInfo ci = new CultureInfo("en-US");

            if (view == "ValueHex")
            {
                outValue = string.Format("0x{0}", inValue.ToString("X", ci));
            }
            else if (m_tPara.ParamType == "Real")
            {
                if (precision.Length > 0)
                {
                    outValue = inValue.ToString(precision, ci);
                    outValue = ((T)Convert.ChangeType(outValue, typeof(T), ci)).ToString("G", ci);
                }
                else
                {
                    outValue = inValue.ToString("G", ci);
                }
            }
            else
            {
                outValue = inValue.ToString();
            }
            return outValue;
        }

        // called after ParamValue has been changed to verify whether it was accepted exactly
        private void SynchronizeUserInput()
        {
            // Runs after acceptance. It replaces any differing text with the approved value and
            // flags case-only hex differences through m_bIgnoreTextChanged.
            if (m_ValueTextBox != null)
            {
                // differences? display the approved value instead of the user input
                if (m_ValueTextBox.Text != getStrActValue())
                {
                    if (m_View == "ValueHex")
                    {
                        if (m_ValueTextBox.Text.ToLower() != getStrActValue().ToLower())
                        {
                            m_ValueTextBox.Text = getStrActValue();
                        }
                        else
                        {
                            m_bIgnoreTextChanged = true;
                            m_ValueTextBox.Text = getStrActValue();
                        }
                    }
                    else
                    {
                        m_ValueTextBox.Text = getStrActValue();
                    }
                }
            }
        }

        /// <summary>
        /// Puts back the user's notation once the box holds the normalised value. Hex rows whose
        /// input had no "0x" show decimal again, so typed "255" returns from "0xFF" to "255". Enum
        /// rows whose input matched an item's text show that text.
        /// </summary>
        private void AdaptDisplayToUserInput()
        {
            if (m_ValueTextBox != null)
            {
                if (m_ValueTextBox.Text != this.m_InpValueLabel.Text)
                {
                    if(m_View == "ValueHex")
                    {
                        if( ! this.m_InpValueLabel.Text.Contains( "0x") )
                        {
                            // The "ValueDec" view is not "ValueHex", so toString falls through to
                            // its Real or default branch.
                            m_ValueTextBox.Text = toString(m_ValRef, m_Precision, m_Type, "ValueDec"); 
                        }
                    }
                    else if (m_View == "Enum")
                    {
                        if(m_tPara.ItemTypes != null)
                        {
                            if (m_tPara.ItemTypes.Length > 0)
                            {
                                for (int i = 0; i < m_tPara.ItemTypes.Length; i++)
                                {
                                    if (this.m_InpValueLabel.Text == m_tPara.ItemTypes[i].ParamItemValueText)
                                    {
                                        m_ValueTextBox.Text = m_tPara.ItemTypes[i].ParamItemValueText;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Compares the live m_tPara values with the stored project values after a commit. Real
        /// values may differ by at most the epsilon from CConfirmParamList; strings and integers
        /// must match exactly. A mismatch stops with a dialog, is logged and returns false.
        /// </summary>
        private bool ValidateCommittedValue()
        {
            CultureInfo ci = new CultureInfo("en-US");

            // check whether the new value ended up in the given value and type

            bool result = true;

            string sError = "";

            if (m_tPara.ParamType == "Real")
            {
                float diff = Math.Abs((m_tPara.fParamValue - m_tProjPara.m_fSelectedValue));
                float epsilon = CConfirmParamList.GetFloatEpsilon();
                // A difference within epsilon but not zero only logs a warning and shows the
                // stored value. For example, with an epsilon of 0.001, 1.2345 against 1.2350 is
                // adapted rather than rejected.
                if (diff > epsilon)
                {
                    sError = string.Format(Properties.Strings.ParameterWrongStorageValue, m_Name, m_tProjPara.m_fSelectedValue, m_tPara.fParamValue);
                }
                else if (m_tPara.fParamValue != m_tProjPara.m_fSelectedValue)
                {
                    CLogger.logMessageExt(eErrorType.WARN, string.Format(Properties.Strings.PrecisionAdapted, m_Name, m_tPara.fParamValue, m_tProjPara.m_fSelectedValue));
                    m_ValRef = (T)Convert.ChangeType(m_tProjPara.m_fSelectedValue, typeof(T), ci); // update display
                }
            }

            else if (m_tPara.ParamType == "String")
            {
                if (m_tPara.sParamValue != m_tProjPara.m_sSelectedValue)
                {
                    sError = string.Format(Properties.Strings.ParameterWrongStorageValue, m_Name, m_tProjPara.m_sSelectedValue, m_tPara.sParamValue);
                }
            }

            else // int or bool
            {
                if (m_tPara.ParamValue != m_tProjPara.m_iSelectedValue)
                {
                    sError = string.Format(Properties.Strings.ParameterWrongStorageValue, m_Name, m_tProjPara.m_iSelectedValue, m_tPara.ParamValue);
                }
            }

            if (sError.Length > 0)
            {
                MessageBox.Show(sError, Properties.Strings.SafetyError, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                CLogger.logMessageExt(eErrorType.ERR, sError);
                result = false;
            }

            // not required, update "silently"
            m_tPara.ParamValue = m_tProjPara.m_iSelectedValue;
            m_tPara.fParamValue = m_tProjPara.m_fSelectedValue;
            m_tPara.sParamValue = m_tProjPara.m_sSelectedValue;

            return result;
        }

        /// <summary>
        /// Resets the three live fields of m_tPara and m_ValRef from the stored project values,
        /// picking the source field by ParamType; m_ValNew and the flags are left as they are.
        /// </summary>
        public void Restore()
        {
            CultureInfo ci = new CultureInfo("en-US");

            m_tPara.ParamValue = m_tProjPara.m_iSelectedValue;
            m_tPara.fParamValue = m_tProjPara.m_fSelectedValue;
            m_tPara.sParamValue = m_tProjPara.m_sSelectedValue;

            if (m_tPara.ParamType == "Real")
            {
                m_ValRef = (T)Convert.ChangeType(m_tProjPara.m_fSelectedValue.ToString(ci), typeof(T), ci);
            }
            else if (m_tPara.ParamType == "String")
            {
                m_ValRef = (T)Convert.ChangeType(new CDummyString(m_tProjPara.m_sSelectedValue), typeof(T), ci);
            }
            else if (m_tPara.ParamType == "UInt" || m_tPara.ParamType == "Digits" || m_tPara.ParamType == "Variant")
            {
                // The int is reinterpreted as UInt32 before conversion, so a stored -1 becomes
                // 4294967295.
                UInt32 val = (UInt32)m_tProjPara.m_iSelectedValue;
                m_ValRef = (T)Convert.ChangeType(val.ToString(), typeof(T), ci);
            }
            else
            {
                m_ValRef = (T)Convert.ChangeType(m_tProjPara.m_iSelectedValue.ToString(), typeof(T), ci);
            }
        }
    }
}
