/*
 * Builds and drives one editable parameter row in a WinForms TableLayoutPanel, generic over a
 * numeric or string-like value type T. The constructor creates the labels, a value editor and an
 * accept checkbox, then places them into the next table row. A combo box is used for enum views; a
 * text box is used otherwise. Typed input flows from textBox_KeyUp through setTextBoxValue and
 * update, which parse and check limits, and then takeOver, which writes the value into m_tPara.
 * Ticking the accept box commits through CSafeParamViewer and verifies the stored copy in
 * m_tProjPara; unticking revokes it. All conversions use the en-US culture.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using Utilities;
using SCTLParamView.Properties;

namespace SCTLParamView
{
  /// <summary>
  /// T must be IConvertible and IFormattable. When its TypeCode is Object, it is treated as a
  /// string-like value: m_Min and m_Max then bound the text length rather than the value.
  /// </summary>
  public class CLabelTextBoxControl<T> : CGenericBaseControl
    where T : IComparable, IFormattable, IConvertible, new()
  {

    //================ instance fields ====================

    protected SCTL.ParameterType m_tPara;
    /// <summary>
    /// Holds the stored values (m_fSelectedValue, m_sSelectedValue, m_iSelectedValue).
    /// getStrStoredValue displays them and ValidateCommittedValue checks against them.
    /// </summary>
    protected SCTL.ProjectParamItem m_tProjPara;
    /// <summary>
    /// The accepted, displayed value. takeOver copies m_ValNew into it, and ValidateCommittedValue
    /// may adjust it for Real precision.
    /// </summary>
    protected T m_ValRef;
    /// <summary>
    /// The pending value set by update or by a combo selection. It is compared against this value,
    /// so m_bModified is raised only by a real change.
    /// </summary>
    protected T m_ValNew;
    /// <summary>
    /// Inclusive numeric bounds for numeric T, or minimum and maximum text length for string-like T
    /// (see checkLimits).
    /// </summary>
    protected T m_Min;
    protected T m_Max;

    private Label m_NumberLabel;
    private Label m_NameLabel;
    private Label m_UnitLabel;
    private Label m_MinLabel;
    private Label m_MaxLabel;
    private Label m_TypeLabel;
    /// <summary>
    /// Always created, but only placed in the table when it has more than 8 columns.
    /// checkBox_Checked still refreshes its text either way.
    /// </summary>
    private Label m_StoredLabel;

    /// <summary>
    /// The editor's default background, captured before any PaleGreen highlight so unticking can
    /// restore it.
    /// </summary>
    private readonly Color m_BackColor;

    /// <summary>
    /// Static switches shared by every row. The tooltip text reads the extended flag once at
    /// construction; getStrMin and getStrMax read the enum flag on each call.
    /// </summary>
    public static bool s_gShowMinMaxAsEnum = false;
    public static bool s_gShowToolTipsExtended = false;

    //============= constructors, de-constructors =============

    public CLabelTextBoxControl(
      TableLayoutPanel tlp     // dynamical table to expand
      , string Number     // Parameter number
      , SCTL.ParameterType tPara
      , SCTL.ProjectParamItem tProjParam
      , T ValRef // Parameters reference value
      , T Min    // Parameters minimum value
      , T Max    // Parameters maximum value
      , string Name     // Parameters name
      , string Unit     // Parameters measurement unit
      , string Precision     // Parameters floatingpoint precision
      , string sType
      , string sView
      , bool ReadOnly
      , bool Accepted
      , string toolTip
    )
    {
      m_tPara = tPara;
      m_tProjPara = tProjParam;
      m_ValRef = ValRef;
      // Starting the pending value equal to the reference means untouched input never counts as
      // modified.
      m_ValNew = m_ValRef;
      m_Min = Min;
      m_Max = Max;

      // A row that is not yet accepted counts as new, so its first tick commits even without an
      // edit.
      m_bNewFlag = !Accepted;
      m_bChecked = Accepted;
      m_bModified = false;
      m_bInputChanged = false;
      m_bIgnoreTextChanged = false;
      m_bReadOnly = ReadOnly;

      // Passed unchanged to CommitParamValue.
      m_Formula = "";

      m_Number = Number;
      m_Name = Name;
      m_Unit = Unit;
      m_Precision = Precision;
      m_Type = sType;
      m_View = sView;

      // Create controls
      m_NumberLabel = new Label();
      m_NameLabel = new Label();
      m_UnitLabel = new Label();
      m_MinLabel = new Label();
      m_MaxLabel = new Label();
      m_TypeLabel = new Label();
      m_StoredLabel = new Label();
      m_Accepted = new CheckBox();

      // With AutoSize off, Dock Fill lets each cell size the control.
      const bool autoSize = false;

      m_NumberLabel.Text = m_Number;
      m_NumberLabel.TextAlign = ContentAlignment.MiddleLeft;
      m_NumberLabel.Anchor = AnchorStyles.Left;
      m_NumberLabel.Dock = DockStyle.Fill;
      m_NumberLabel.AutoSize = autoSize;
      m_NumberLabel.Name = "m_NumberLabel";

      m_NameLabel.Text = RemoveDiacritics(m_Name); // remove all locale specific characters
      // A single & in a Label text marks a mnemonic; doubling it shows a literal ampersand.
      m_NameLabel.Text = m_NameLabel.Text.Replace(" & ", " && ");
      m_NameLabel.TextAlign = ContentAlignment.MiddleLeft;
      m_NameLabel.Anchor = AnchorStyles.Left;
      m_NameLabel.Dock = DockStyle.Fill;
      m_NameLabel.AutoSize = autoSize;
      m_NameLabel.Name = "m_NameLabel";

      m_UnitLabel.Text = RemoveDiacritics(m_Unit); // remove all locale specific characters
      m_UnitLabel.TextAlign = ContentAlignment.MiddleLeft;
      m_UnitLabel.Anchor = AnchorStyles.Left;
      m_UnitLabel.Dock = DockStyle.Fill;
      m_UnitLabel.AutoSize = autoSize;
      m_UnitLabel.Name = "m_UnitLabel";

      // getStrMin and getStrMax read m_tPara, m_Precision, m_Type and m_View, so these fields must
      // be set before this point.
      m_MinLabel.Text = getStrMin();
      m_MinLabel.TextAlign = ContentAlignment.MiddleLeft;
      m_MinLabel.Anchor = AnchorStyles.Left;
      m_MinLabel.Dock = DockStyle.Fill;
      m_MinLabel.AutoSize = autoSize;
      m_MinLabel.Name = "m_MinLabel";

      m_MaxLabel.Text = getStrMax();
      m_MaxLabel.TextAlign = ContentAlignment.MiddleLeft;
      m_MaxLabel.Anchor = AnchorStyles.Left;
      m_MaxLabel.Dock = DockStyle.Fill;
      m_MaxLabel.AutoSize = autoSize;
      m_MaxLabel.Name = "m_MaxLabel";

      m_TypeLabel.Text = sType;
      m_TypeLabel.TextAlign = ContentAlignment.MiddleLeft;
      m_TypeLabel.Anchor = AnchorStyles.Left;
      m_TypeLabel.Dock = DockStyle.Fill;
      m_TypeLabel.AutoSize = autoSize;
      m_TypeLabel.Name = "m_TypeLabel";

      // Example: with the extended flag on and an empty tooltip, the hint becomes " # Name # Min:
      // 0 # Max: 10". The hint is attached only to the name label.
      if (toolTip.Length > 0 || s_gShowToolTipsExtended)
      {
        m_ttHint = new ToolTip();
        m_ttHint.InitialDelay = 50;
        m_ttHint.ReshowDelay = 10;

        if (s_gShowToolTipsExtended)
        {
          toolTip += " # ";
          toolTip += RemoveDiacritics(m_Name);
          toolTip += " # Min: ";
          toolTip += m_MinLabel.Text;
          toolTip += " # Max: ";
          toolTip += m_MaxLabel.Text;
        }

        m_ttHint.SetToolTip(m_NameLabel, toolTip);
      }

      // Nine columns are number, name, value, stored, unit, min, max, type and accept. Without the
      // stored column there are eight, so the stored label appears only when the table has more.
      if (0 < tlp.ColumnCount - 8)
      {
        m_StoredLabel.Text = getStrStoredValue();
        m_StoredLabel.TextAlign = ContentAlignment.MiddleLeft;
        m_StoredLabel.Anchor = AnchorStyles.Left;
        m_StoredLabel.Dock = DockStyle.Fill;
        m_StoredLabel.AutoSize = autoSize;
        m_StoredLabel.BackColor = System.Drawing.Color.FloralWhite;
        m_StoredLabel.Name = "m_StoredLabel";
      }

      // Variant and Digits types always get a text box, even in an Enum view.
      if ((this.m_Type != "Variant") &&
          (this.m_Type != "Digits") &&
          (this.m_View == "Enum")) // enum...
        {
          m_ValueComboBox = new ComboBox();

          m_ValueComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
          m_ValueComboBox.FlatStyle = FlatStyle.Popup;
          m_ValueComboBox.Anchor = AnchorStyles.Left;
          m_ValueComboBox.Dock = DockStyle.Fill;
          m_ValueComboBox.AutoSize = autoSize;
          m_ValueComboBox.Name = "m_ValueComboBox";

          m_BackColor = m_ValueComboBox.BackColor;

          // Stays -1 when no item value equals m_ValRef, leaving the combo with no selection.
          int comboIndex = -1;

          CultureInfo cultureInfoRef = new CultureInfo("en-US");
          if (this.m_tPara.ItemTypes != null)
            if (this.m_tPara.ItemTypes.Length > 0)
              for (int j = 0; j < this.m_tPara.ItemTypes.Length; j++)
              {
                m_ValueComboBox.Items.Add(this.m_tPara.ItemTypes[j].ParamItemValueText);
                if (this.m_tPara.ItemTypes[j].ParamItemValue == this.m_ValRef.ToInt32(cultureInfoRef))
                  comboIndex = j;
              }

          if (comboIndex >= 0)
            m_ValueComboBox.SelectedIndex = comboIndex;

          // An accepted row starts locked and green. checkBox_Checked reverses this on untick.
          if (m_bChecked)
          {
            m_ValueComboBox.Enabled = false;
            m_ValueComboBox.BackColor = System.Drawing.Color.PaleGreen;
          }
        }
        else // numbers...
        {
          m_ValueTextBox = new TextBox();
          // getStrActValue also refreshes m_Value, which textBox_KeyUp compares the typed text
          // against.
          m_ValueTextBox.Text = getStrActValue();
          m_ValueTextBox.TextAlign = HorizontalAlignment.Left;
          m_ValueTextBox.Anchor = AnchorStyles.Left;
          m_ValueTextBox.Dock = DockStyle.Fill;
          m_ValueTextBox.AutoSize = autoSize;
          m_ValueTextBox.AllowDrop = true;
          m_ValueTextBox.ReadOnly = ReadOnly;
          m_ValueTextBox.Name = "m_ValueTextBox";

          // Digits values are edited only through the dialog opened in textBox_MouseClick.
          if (this.m_Type == "Digits")
          {
            m_ValueTextBox.ReadOnly = true;
          }

          m_BackColor = m_ValueTextBox.BackColor;

          if (m_bChecked)
          {
            m_ValueTextBox.ReadOnly = true;
            m_ValueTextBox.BackColor = System.Drawing.Color.PaleGreen;
          }
        }

      m_Accepted.Checked = Accepted;
      m_Accepted.Text = Strings.Accept;
      m_Accepted.Anchor = AnchorStyles.Left;
      m_Accepted.Dock = DockStyle.Fill;
      m_Accepted.AutoSize = autoSize;
      m_Accepted.Name = "m_Accepted";

      // Handlers are attached only after SelectedIndex, Text and Checked have their initial
      // values, so building the row fires none of them.
      addEventHandler();

      //===================================================

      int rowIndex = tlp.Controls.Count / tlp.ColumnCount + 1;
      int colIndex = 0;

      // The column order is number, name, value, stored when present, unit, min, max, type,
      // accept. colIndex advances once per added control.
      tlp.Controls.Add(m_NumberLabel, colIndex++, rowIndex);
      tlp.Controls.Add(m_NameLabel, colIndex++, rowIndex);
      if (m_ValueComboBox != null)
        tlp.Controls.Add(m_ValueComboBox, colIndex++, rowIndex);
      else if (m_ValueTextBox != null)
        tlp.Controls.Add(m_ValueTextBox, colIndex++, rowIndex);
      if (0 < tlp.ColumnCount - 8)
        tlp.Controls.Add(m_StoredLabel, colIndex++, rowIndex);
      tlp.Controls.Add(m_UnitLabel, colIndex++, rowIndex);
      tlp.Controls.Add(m_MinLabel, colIndex++, rowIndex);
      tlp.Controls.Add(m_MaxLabel, colIndex++, rowIndex);
      tlp.Controls.Add(m_TypeLabel, colIndex++, rowIndex);
      tlp.Controls.Add(m_Accepted, colIndex++, rowIndex);

      // Each added row sizes to its content.
      tlp.RowStyles.Add(new RowStyle(SizeType.AutoSize));
    }

    /// <summary>
    /// Each field is set to null whether or not it was disposed, so a second call disposes nothing
    /// twice.
    /// </summary>
    public override void cleanUp()
    {
      base.cleanUp();

      if (m_NumberLabel != null) m_NumberLabel.Dispose(); m_NumberLabel = null;
      if (m_NameLabel != null) m_NameLabel.Dispose(); m_NameLabel = null;
      if (m_UnitLabel != null) m_UnitLabel.Dispose(); m_UnitLabel = null;
      if (m_MinLabel != null) m_MinLabel.Dispose(); m_MinLabel = null;
      if (m_MaxLabel != null) m_MaxLabel.Dispose(); m_MaxLabel = null;
      if (m_TypeLabel != null) m_TypeLabel.Dispose(); m_TypeLabel = null;
      if (m_StoredLabel != null) m_StoredLabel.Dispose(); m_StoredLabel = null;
      if (m_Accepted != null) m_Accepted.Dispose(); m_Accepted = null;
    }

    //=================== general instance methods ==================

    protected override void addEventHandler()
    {
      // Only the editor that was actually created gets handlers. A text box gets key, mouse and
      // text handlers; a combo gets only the selection handler.
      if (m_ValueTextBox != null)
      {
        this.m_evhKeyUp = new KeyEventHandler(this.textBox_KeyUp);
        m_ValueTextBox.KeyUp += this.m_evhKeyUp;
        this.m_evhMouseClick = new MouseEventHandler(this.textBox_MouseClick);
        m_ValueTextBox.MouseClick += this.m_evhMouseClick;
        this.m_evhTextChanged = new EventHandler(this.textBox_TextChanged);
        m_ValueTextBox.TextChanged += this.m_evhTextChanged;
      }

      if (m_ValueComboBox != null)
      {
        this.m_evhSelectedIndexChanged = new EventHandler(this.comboBox_SelectedIndexChanged);
        m_ValueComboBox.SelectedIndexChanged += this.m_evhSelectedIndexChanged;
      }

      // The handler object is created even when there is no checkbox.
      this.m_evhCheck = new EventHandler(this.checkBox_Checked);
      if (m_Accepted != null)
        m_Accepted.CheckedChanged += this.m_evhCheck;
    }

    /// <summary>
    /// Returns the accepted reference value, not a pending one.
    /// </summary>
    public T getActValue()
    {
      return m_ValRef;
    }

    /// <summary>
    /// Return commits the text through setTextBoxValue and releases the focus hold. Any other key
    /// that leaves the text different from the last formatted value marks it pending (yellow,
    /// accept disabled).
    /// </summary>
    private void textBox_KeyUp(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        setTextBoxValue(((TextBox)sender).Text);
        CSafeParamViewer.KeepFocus(false);
      }
      else if (((TextBox)sender).Text != m_Value)
      {
        ((TextBox)sender).BackColor = System.Drawing.Color.LightYellow;
        m_Accepted.Enabled = false;
        m_bInputChanged = true;
        CSafeParamViewer.KeepFocus(true);
      }
    }

    /// <summary>
    /// update parses and range-checks the text. On success a modified value is taken over, and the
    /// text is rewritten in canonical form. In the hex view, m_bIgnoreTextChanged is raised only
    /// when the rewrite differs by letter case alone, so the TextChanged it causes is swallowed.
    /// </summary>
    public override bool setTextBoxValue(string NewVal)
    {
      bool result = update(NewVal, true);

      if (result)
      {
        m_Accepted.Enabled = true;

        if (m_bModified)
        {
          takeOver();
          m_ValueTextBox.BackColor = m_BackColor;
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
          // Nothing changed, yet the text may still differ. Example: value 10 shown as "0xA" and
          // the user types "10". update finds no change, the strings differ beyond case, so a
          // warning is logged and "0xA" restored.
          m_ValueTextBox.BackColor = m_BackColor;
          if (m_View == "ValueHex")
          {
            if (NewVal != getStrActValue())
            {
              if (NewVal.ToLower() != getStrActValue().ToLower())
              {
                CLogger.logMessageExt(eErrorType.WARN, string.Format(Strings.ParameterMaliciousValue, m_Name, getStrActValue(), NewVal));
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
        }
      }
      else
      {
        // update has already shown its message box. The text falls back to the accepted value and
        // accept stays disabled.
        m_ValueTextBox.BackColor = System.Drawing.Color.Red;
        m_ValueTextBox.Text = getStrActValue();
        m_Accepted.Enabled = false;
      }

      return result;
    }

    /// <summary>
    /// m_bIgnoreTextChanged is a one-shot flag: it swallows exactly one change event and resets.
    /// </summary>
    private void textBox_TextChanged(object sender, EventArgs e)
    {
      if (m_bIgnoreTextChanged)
      {
        m_bIgnoreTextChanged = false;
      }
      else
      {
        // Digits text changes only through the dialog, so it is never marked yellow. Accept is
        // disabled only while the row is not ticked.
        if (this.m_Type != "Digits")
        {
          ((TextBox)sender).BackColor = System.Drawing.Color.LightYellow;
          if (!m_Accepted.Checked)
          {
            m_Accepted.Enabled = false;
          }
        }

        m_bInputChanged = true;
      }
      // The focus hold is requested even for a swallowed event.
      CSafeParamViewer.KeepFocus(true);
    }

    /// <summary>
    /// For Digits, opens a modal FormDigitView with the tick state, m_tPara by reference and the
    /// value as UInt32. A changed result is written into the text, and a Return key-up is simulated
    /// so the normal commit path runs.
    /// </summary>
    private void textBox_MouseClick(object sender, MouseEventArgs e)
    {
      if (this.m_Type == "Digits")
      {
        CultureInfo cultureInfoRef = new CultureInfo("en-US");
        FormDigitView digitDlg = new FormDigitView(this.m_bChecked, ref this.m_tPara, this.m_ValRef.ToUInt32(cultureInfoRef));
        DialogResult res = digitDlg.ShowDialog();
        if (res == DialogResult.OK)
        {
          UInt32 newValue = digitDlg.getModifiedValue();
          if (newValue != this.m_ValRef.ToUInt32(cultureInfoRef))
          {
            KeyEventArgs dummyEventArgs = new KeyEventArgs(Keys.Return);
            ((TextBox)sender).Text = digitDlg.getModifiedValue().ToString();
            textBox_KeyUp(sender, dummyEventArgs);
          }
        }
        // Disposed after ShowDialog, since a modal form is not disposed on close.
        digitDlg.Dispose();

        //Digit takeOver must be done in textBox_KeyUp()
      }
      else
      {
        CSafeParamViewer.KeepFocus(true);
      }
    }

    /// <summary>
    /// Maps the selected text back to its item value. The first matching text wins when texts
    /// repeat.
    /// </summary>
    private void comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      ComboBox cb = (ComboBox)sender;
      string selItem = (string)cb.SelectedItem;

      int selVal = 0;
      int selIndex = -1;
      if (this.m_tPara.ItemTypes != null)
        if (this.m_tPara.ItemTypes.Length > 0)
        {
          for (int i = 0; i < this.m_tPara.ItemTypes.Length; i++)
            if (selItem == this.m_tPara.ItemTypes[i].ParamItemValueText)
            {
              selVal = this.m_tPara.ItemTypes[i].ParamItemValue;
              selIndex = i;
              break;
            }
        }

      if (selIndex >= 0)
      {
        CultureInfo cultureInfoRef = new CultureInfo("en-US");
        // The integer goes through its string form into T. Example: 3 becomes "3", then T's 3.
        T newVal = (T)Convert.ChangeType(selVal.ToString(), typeof(T), cultureInfoRef);
        if (newVal.CompareTo(m_ValNew) != 0)
        {
          m_ValNew = newVal;
          m_bModified = true;

          // Unlike the text box, a selection is taken over at once, with no Return step.
          takeOver();
        }
      }
      else
      {
        MessageBox.Show(string.Format(Strings.InvalidInput, this.m_Name, selItem), Strings.ProcessingFailed, MessageBoxButtons.OK, MessageBoxIcon.Stop);
      }
    }

    private void checkBox_Checked(object sender, System.EventArgs e)
    {
      // Re-enables the box in case an earlier failure disabled it.
      if (!m_Accepted.Enabled)
      {
        m_Accepted.Enabled = true;
      }

      if (((CheckBox)sender).Checked)
      {
        // If the row is neither modified nor new, it becomes ticked with no commit call.
        m_bChecked = true;

        if (m_bModified || m_bNewFlag)
        {
          // A commit that succeeds is then verified against the stored copy. On a mismatch the
          // commit is revoked, and a successful revoke marks the row new again.
          m_bChecked = CSafeParamViewer.CommitParamValue(m_Name, getStrActValue(), m_Formula);
          if (m_bChecked)
          {
            m_bChecked = ValidateCommittedValue();
            if (!m_bChecked)
            {
              if (CSafeParamViewer.RevokeParamValue(m_Name))
              {
                m_bChecked = false;
                m_bNewFlag = true;
              }
            }
          }
        }

        if (m_bChecked)
        {
          // Brings the text box in line with m_ValRef, which ValidateCommittedValue may have
          // adjusted.
          SynchronizeUserInput();

          if (m_ValueTextBox != null)
          {
            m_ValueTextBox.ReadOnly = true;
            m_ValueTextBox.BackColor = System.Drawing.Color.PaleGreen;
          }
          if (m_ValueComboBox != null)
          {
            m_ValueComboBox.Enabled = false;
            m_ValueComboBox.BackColor = System.Drawing.Color.PaleGreen;
          }

          m_bModified = false;
          m_bNewFlag = false;
          m_bInputChanged = false;

          // The accepted value no longer counts as a pending change for m_tPara.
          m_tPara.ParamModified = false;
        }
        else
        {
          // if something went wrong:
          ((CheckBox)sender).Checked = m_bChecked;
          if (m_ValueTextBox != null)
          {
            m_ValueTextBox.BackColor = System.Drawing.Color.Red;
            m_Accepted.Enabled = false;
          }
          if (m_ValueComboBox != null)
          {
            m_ValueComboBox.BackColor = System.Drawing.Color.Red;
            m_Accepted.Enabled = false;
          }
        }
      }
      else
      {
        // Revokes only a value that was actually ticked. A failed revoke keeps m_bChecked true.
        if (m_bChecked)
        {
          if (CSafeParamViewer.RevokeParamValue(m_Name))
          {
            m_bChecked = false;
            m_bNewFlag = true;
          }
        }

        if (m_ValueTextBox != null)
        {
          // Digits stays read-only; other text boxes go back to the ReadOnly state given at
          // construction.
          if (this.m_Type != "Digits")
          {
            m_ValueTextBox.ReadOnly = m_bReadOnly;
          }
          m_ValueTextBox.BackColor = m_BackColor;
        }
        if (m_ValueComboBox != null)
        {
          m_ValueComboBox.Enabled = !m_bReadOnly;
          m_ValueComboBox.BackColor = m_BackColor;
        }
      }

      // Refreshed after every tick or untick to show the value now stored.
      m_StoredLabel.Text = getStrStoredValue();

      CSafeParamViewer.KeepFocus(false);
    }

    public bool checkLimits(T ValTemp)
    {
      // Numeric T uses an inclusive range. Example: min 0 and max 100 accept 100 and reject 101. A
      // message box explains each rejection.
      if (m_ValRef.GetTypeCode() != TypeCode.Object)
      {
        if (ValTemp.CompareTo(m_Min) < 0 || ValTemp.CompareTo(m_Max) > 0)
        {
          MessageBox.Show(string.Format(Strings.OutOfRange, m_Name, m_Min, m_Max), Strings.LimitViolation,
            MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return false;
        }
      }
      else
      {
        // String-like T compares text length with the limits read as integers. Example: limits 1
        // and 8 reject "" and accept "abcdefgh".
        int len = ValTemp.ToString().Length;

        int min = Convert.ToInt32(m_Min.ToString());
        int max = Convert.ToInt32(m_Max.ToString());

        if (len < min || len > max)
        {
          MessageBox.Show(string.Format(Strings.LengthOutOfRange, m_Name, m_Min, m_Max), Strings.LimitViolation,
            MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// True only for a lowercase "0x" prefix followed by at least one hex digit and nothing else.
    /// Example: "0x1A" is true; "0X1A", "1A", "0x" and "0x1G" are false.
    /// </summary>
    public static bool IsHexNumber(string strInput)
    {
      bool result = false;
      if (strInput.Length > 0)
      {
        int start = 0;

        if (strInput.Length > 2)
          if (strInput[0] == '0' && strInput[1] == 'x')
          {
            result = true;
            start = 2;
          }

        if (result) // must be a sequence of [0-9] or [a-f] or [A-F] only...
        {
          if ((strInput.Contains("-"))
          || (strInput.Contains("+"))
          || (strInput.Contains("."))
          || (strInput.Contains(",")))
          {
            result = false;
          }
          else
          {
            for (int i = start; i < strInput.Length; i++)
            {
              if ((strInput[i] < '0' || strInput[i] > '9')
              && (strInput[i] < 'a' || strInput[i] > 'f')
              && (strInput[i] < 'A' || strInput[i] > 'F'))
              {
                result = false;
                break;
              }
            }
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Sets m_ValNew and m_bModified only for a valid, in-range, changed value; it never clears
    /// m_bModified. Conversion errors, such as "2.5" for an integer T or a value beyond T's range,
    /// throw inside ChangeType. They are caught, logged and reported as false.
    /// </summary>
    public override bool update(string NewVal, bool Checked)
    {
      try
      {
        CultureInfo cultureInfoRef = new CultureInfo("en-US");

        if (m_ValRef.GetTypeCode() != TypeCode.Object)
        {
          //probably a number

          if (IsHexNumber(NewVal))
          {
            // Convert.ToInt64 with base 16 accepts the "0x" prefix. Example: "0x1A" becomes "26"
            // before the numeric checks.
            NewVal = Convert.ToInt64(NewVal, 16).ToString();
          }

          //determine if numeric and tell user if it is not

          float num;
          // This float parse only tests that the text looks numeric, in en-US as the conversion
          // of the value actually kept, and without group separators, so a decimal comma is refused.
          if (float.TryParse(NewVal,
            System.Globalization.NumberStyles.Float,
            cultureInfoRef, out num))
          {
            //check limits
            T newVal = (T)Convert.ChangeType(NewVal, typeof(T), cultureInfoRef);
            if (checkLimits(newVal))
            {
              if (newVal.CompareTo(m_ValNew) != 0)
              {
                m_ValNew = newVal;
                m_bModified = true;
              }
            }
            else
              return false;
          }
          else
          {
            MessageBox.Show(string.Format(Strings.InvalidInput, this.m_Name, NewVal), Strings.ConversionFailed,
              MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
          }
        }
        else
        {
          // probably a cstring  

          CDummyString ds = new CDummyString(NewVal);
          // The text is wrapped in a CDummyString before conversion into T.
          T newVal = (T)Convert.ChangeType(ds, typeof(T), cultureInfoRef);
          if (checkLimits(newVal))
          {
            if (newVal.CompareTo(m_ValNew) != 0)
            {
              m_ValNew = newVal;
              m_bModified = true;
            }
          }
          else
            return false;
        }
      }
      catch (Exception e)
      {
        CLogger.logMessageExt(eErrorType.EXP_ERR, string.Format(Strings.ValueCausedException, m_Name, NewVal, e.Message));
        return false;
      }
      return true;
    }

    /// <summary>
    /// Does nothing unless m_bModified is set; it leaves the flag raised until the row is accepted.
    /// The change is logged only when the formatted old and new strings differ.
    /// </summary>
    public override void takeOver()
    {
      CultureInfo cultureInfoRef = new CultureInfo("en-US");

      if (m_bModified)
      {
        if (getStrActValue() != getStrNewValue())
        {
          string str = string.Format(Strings.ModifiedX0FromX1ToX2X3, m_Name, getStrActValue(), getStrNewValue(), m_Unit);
          CLogger.logMessageExt(eErrorType.INF, str);
        }

        // overwrite the reference value by the value clicked by the user (new ValRef)
        m_ValRef = m_ValNew;

        // ParamType selects which m_tPara field receives the value.
        if (m_tPara.ParamType == "Real")
        {
          m_tPara.fParamValue = m_ValRef.ToSingle(cultureInfoRef);
        }
        else if (m_tPara.ParamType == "String")
        {
          m_tPara.sParamValue = getStrActValue();
        }
        else if (m_tPara.ParamType == "UInt" || m_tPara.ParamType == "Digits")
        {
          // The unsigned value is cast to int without checking. Example: 4294967295 is stored as
          // -1.
          m_tPara.ParamValue = (int)m_ValRef.ToUInt32(cultureInfoRef);
        }
        else if (m_tPara.ParamType == "Variant")
        {
          long tmp = m_ValRef.ToInt64(cultureInfoRef);
          // Only the low 32 bits of the Int64 value are kept.
          m_tPara.ParamValue = (int)tmp;
        }
        else
        {
          m_tPara.ParamValue = m_ValRef.ToInt32(cultureInfoRef);
        }

        m_tPara.ParamModified = true; // write back the ref value to the corresponding parameter reference in the beholder
      }
    }

    public override string getStrActValue()
    {
      // Also caches the result in m_Value; getStrNewValue, getStrMin and getStrMax overwrite the
      // same field.
      m_Value = toString(m_ValRef, m_Precision, m_Type, m_View);
      return m_Value;
    }

    /// <summary>
    /// Reads the stored value for this ParamType from m_tProjPara, converts it into T and formats
    /// it the same way as the accepted value.
    /// </summary>
    public override string getStrStoredValue()
    {
      CultureInfo cultureInfoRef = new CultureInfo("en-US");

      string strValue;
      T val;
      if (m_tPara.ParamType == "Real")
      {
        val = (T)Convert.ChangeType(m_tProjPara.m_fSelectedValue, typeof(T), cultureInfoRef);
        strValue = toString(val, m_Precision, m_Type, m_View);
      }
      else if (m_tPara.ParamType == "String")
      {
        CDummyString ds = new CDummyString(m_tProjPara.m_sSelectedValue);
        val = (T)Convert.ChangeType(ds, typeof(T), cultureInfoRef);
        strValue = toString(val, m_Precision, m_Type, m_View);
      }
      else if (m_tPara.ParamType == "UInt" || m_tPara.ParamType == "Digits")
      {
        // The stored int is reinterpreted as unsigned. Example: -1 displays as 4294967295.
        UInt32 tmp = (UInt32)m_tProjPara.m_iSelectedValue;
        val = (T)Convert.ChangeType(tmp, typeof(T), cultureInfoRef);
        strValue = toString(val, m_Precision, m_Type, m_View);
      }
      else if (m_tPara.ParamType == "Variant")
      {
        long tmp = m_tProjPara.m_iSelectedValue;
        val = (T)Convert.ChangeType(tmp, typeof(T), cultureInfoRef);
        strValue = toString(val, m_Precision, m_Type, m_View);
      }
      else
      {
        val = (T)Convert.ChangeType(m_tProjPara.m_iSelectedValue, typeof(T), cultureInfoRef);
        strValue = toString(val, m_Precision, m_Type, m_View);
      }

      return strValue;
    }

    public override string getStrNewValue()
    {
      m_Value = toString(m_ValNew, m_Precision, m_Type, m_View);
      return m_Value;
    }

    public override string getStrValueCtrlText()
    {
      string strText;

      // A combo row shows the item text and its number. Example: "On (1)".
      if (m_ValueComboBox != null)
      {
        strText = m_ValueComboBox.Text;
        strText += " (";
        strText += getStrActValue();
        strText += ")";
      }
      else
      {
        strText = getStrActValue();
      }

      return strText;
    }

    public override string getStrMin()
    {
      m_Value = toString(m_Min, m_Precision, m_Type, m_View);

      // With the static flag on, an enum row shows its first item's text instead of the numeric
      // minimum.
      if (s_gShowMinMaxAsEnum)
      {
        if (this.m_View == "Enum") // enum...
          if ((this.m_Type != "Variant") && (this.m_Type != "Digits"))
            if (this.m_tPara.ItemTypes != null)
              if (this.m_tPara.ItemTypes.Length > 0)
              {
                m_Value = this.m_tPara.ItemTypes[0].ParamItemValueText;
              }
      }

      return m_Value;
    }

    public override string getStrMax()
    {
      m_Value = toString(m_Max, m_Precision, m_Type, m_View);

      // Likewise shows the last item's text instead of the numeric maximum.
      if (s_gShowMinMaxAsEnum)
      {
        if (this.m_View == "Enum") // enum...
          if ((this.m_Type != "Variant") && (this.m_Type != "Digits"))
            if (this.m_tPara.ItemTypes != null)
              if (this.m_tPara.ItemTypes.Length > 0)
              {
                m_Value = this.m_tPara.ItemTypes[this.m_tPara.ItemTypes.Length - 1].ParamItemValueText;
              }
      }

      return m_Value;
    }

    private string toString(T inValue, string precision, string type, string view)
    {
      string strVal;

      CultureInfo cultureInfoRef = new CultureInfo("en-US");

      // The hex view uses uppercase digits after a lowercase "0x". Example: 255 becomes "0xFF".
      if (view == "ValueHex")
      {
        strVal = string.Format("0x{0}", inValue.ToString("X", cultureInfoRef));
      }
      else
        if (this.m_tPara.ParamType == "Real") // manual tweaking for real values
        {
          // Formats with the precision, parses back and reformats with "G", which drops trailing
          // zeros. Example: precision "F3" turns 1.5 into "1.500" and then "1.5".
          if (precision.Length != 0)
          {
            strVal = inValue.ToString(precision, cultureInfoRef);
            T fFormattedVal = (T)Convert.ChangeType(strVal, typeof(T), cultureInfoRef);
            // now put it back to a string (also for the caller...)
            strVal = fFormattedVal.ToString("G", cultureInfoRef);
          }
          else
          {
            strVal = inValue.ToString("G", cultureInfoRef);
          }
        }
        else
        {
          // Uses T's own ToString, not the en-US culture.
          strVal = inValue.ToString();
        }

      return strVal;
    }

    private void SynchronizeUserInput()
    {
      // Applies the same hex-case rule as setTextBoxValue, so a case-only rewrite does not mark
      // the text pending.
      if (m_ValueTextBox != null)
      {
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
    /// Compares what takeOver wrote into m_tPara with the stored values in m_tProjPara after a
    /// commit. Any mismatch shows an error box, is logged and returns false.
    /// </summary>
    private bool ValidateCommittedValue()
    {
      CultureInfo cultureInfoRef = new CultureInfo("en-US");

      bool result = true;
      String strError = "";

      if (m_tPara.ParamType == "Real")
      {
        // Example: written 0.1, stored 0.1000001. If the difference is within GetFloatEpsilon,
        // only a warning is logged and m_ValRef adopts the stored value.
        float eps = Math.Abs(m_tPara.fParamValue - m_tProjPara.m_fSelectedValue);
        float fMaxEps = CSafeParamViewer.GetFloatEpsilon();
        if (eps > fMaxEps)
        {
          strError = string.Format(Strings.ParameterWrongStorageValue, m_Name, m_tProjPara.m_fSelectedValue, m_tPara.fParamValue);
        }
        else if (m_tPara.fParamValue != m_tProjPara.m_fSelectedValue)
        {
          CLogger.logMessageExt(eErrorType.WARN, string.Format(Strings.PrecisionAdapted, m_Name, m_tPara.fParamValue, m_tProjPara.m_fSelectedValue));
          m_ValRef = (T)Convert.ChangeType(m_tProjPara.m_fSelectedValue, typeof(T), cultureInfoRef);
        }
      }
      else if (m_tPara.ParamType == "String")
      {
        if (m_tPara.sParamValue != m_tProjPara.m_sSelectedValue)
        {
          strError = string.Format(Strings.ParameterWrongStorageValue, m_Name, m_tProjPara.m_sSelectedValue, m_tPara.sParamValue);
        }
      }
      else if (m_tPara.ParamType == "UInt") // unsigned int
      {
        if (m_tPara.ParamValue != m_tProjPara.m_iSelectedValue)
        {
          // Both values are printed as unsigned so they read like the entered value.
          strError = string.Format(Strings.ParameterWrongStorageValue, m_Name, (uint)m_tProjPara.m_iSelectedValue, (uint)m_tPara.ParamValue);
        }
      }
      else if (m_tPara.ParamType == "Variant")
      {
        long tmp = m_tProjPara.m_iSelectedValue;
        // For Variant, the stored value converted into T is compared with m_ValRef rather than
        // with m_tPara.
        if (((T)Convert.ChangeType(tmp, typeof(T), cultureInfoRef)).CompareTo(m_ValRef) != 0)
        {
          strError = string.Format(Strings.WrongVisualization, m_Name, tmp, m_ValRef);
        }
      }
      else
      {
        // Digits and all remaining types compare the integer fields directly.
        if (m_tPara.ParamValue != m_tProjPara.m_iSelectedValue)
        {
          strError = string.Format(Strings.ParameterWrongStorageValue, m_Name, m_tProjPara.m_iSelectedValue, m_tPara.ParamValue);
        }
      }

      if (strError.Length > 0)
      {
        System.Windows.Forms.MessageBox.Show(strError, Strings.SafetyError, MessageBoxButtons.OK, MessageBoxIcon.Stop);
        CLogger.logMessageExt(eErrorType.ERR, strError);
        result = false;
      }

      // Whatever the result, m_tPara is overwritten with all three stored values, so it mirrors
      // the stored state afterwards.
      m_tPara.ParamValue = m_tProjPara.m_iSelectedValue;
      m_tPara.fParamValue = m_tProjPara.m_fSelectedValue;
      m_tPara.sParamValue = m_tProjPara.m_sSelectedValue;

      return result;
    }
  }
}
