/*
 * Holds the state and helpers shared by every parameter entry control. Subclasses supply value
 * access, update, takeOver and event wiring. This base keeps the value text box or combo box, the
 * acceptance check box, the tooltip and descriptive strings such as number, name, unit and type.
 * Formula changes raise the modified flag here. cleanUp detaches the stored handlers and disposes
 * the controls when an entry is discarded.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace SCTLParamView
{
	public abstract class CGenericBaseControl
	{
    // Public interface
    public abstract string getStrActValue();
		public abstract string getStrNewValue();
    public abstract string getStrStoredValue();
    public abstract string getStrValueCtrlText();
    public abstract string getStrMin();
    public abstract string getStrMax();
    public abstract void takeOver();
		public abstract bool update(string NewVal, bool Checked);

    public bool isModified() { return m_bModified; }
    public bool isSelectable() { return m_bChecked ? true : false; }

    public string getNumber() { return m_Number; }
    public string getName() { return m_Name; }
    public bool getCheckedFlag() { return m_bChecked; }
    /// <summary>
    /// Writes the check box's Checked state, not m_bChecked, so getCheckedFlag does not change
    /// inside this call; m_Accepted must already exist.
    /// </summary>
    public void setCheckedFlag(bool bState) { m_Accepted.Checked = bState; }
    public TextBox getTextBox() { return m_ValueTextBox; }
    public CheckBox getCheckBox() { return m_Accepted; }
    public string getStrUnit() { return m_Unit; }
    public string getStrType() { return m_Type; }
    public string getView() { return m_View; }

    /// <summary>
    /// Unlike updateFormula, this stores the formula without marking the entry as modified.
    /// </summary>
    public void setFormula(string strFormula)
    {
      m_Formula = strFormula;
    }

    public void updateFormula(string strFormula)
    {
      // Only a different string raises m_bModified. Passing the current formula leaves the flag as
      // it was, and nothing here ever clears it.
      if (m_Formula != strFormula)
      {
        m_bModified = true;
        m_Formula = strFormula;
      }
    }

    /// <summary>
    /// Builds a predicate for searches such as List.Find. The test is exact ordinal equality, so
    /// "Speed" does not match "speed".
    /// </summary>
    public static System.Predicate<CGenericBaseControl> CompareByName(string name)
    {
      return lhs => lhs.m_Name == name;
    }

    protected abstract void addEventHandler();
    public abstract bool setTextBoxValue(string NewVal);

    /// <summary>
    /// An empty tooltip adds nothing. Otherwise each existing value control gets its own ToolTip
    /// with a 50 ms initial delay and a 10 ms reshow delay. The last one created is kept in
    /// m_ttHint for cleanUp.
    /// </summary>
    protected void addToolTip(string toolTip)
    {
      // prepare tool tip
      if (toolTip.Length > 0)
      {
        if (m_ValueTextBox != null)
        {
          System.Windows.Forms.ToolTip tt = m_ttHint = new System.Windows.Forms.ToolTip();
          tt.InitialDelay = 50;
          tt.ReshowDelay = 10;
          tt.SetToolTip(m_ValueTextBox, toolTip);
        }
        if (m_ValueComboBox != null)
        {
          System.Windows.Forms.ToolTip tt = m_ttHint = new System.Windows.Forms.ToolTip();
          tt.InitialDelay = 50;
          tt.ReshowDelay = 10;
          tt.SetToolTip(m_ValueComboBox, toolTip);
        }
      }
    }

    protected TextBox m_ValueTextBox = null;
    protected ComboBox m_ValueComboBox = null;
    protected CheckBox m_Accepted = null;
    protected KeyEventHandler m_evhKeyUp = null;
    protected EventHandler m_evhTextChanged = null;
    protected MouseEventHandler m_evhMouseClick = null;
    protected EventHandler m_evhSelectedIndexChanged = null;
    protected EventHandler m_evhCheck = null;
    protected ToolTip m_ttHint = null;

    protected string m_Number;
    protected string m_Name;
    protected string m_Unit;
    protected string m_Value;
    protected string m_Precision;
    protected string m_Type;
    protected string m_View;
    protected string m_Formula;

		protected bool m_bNewFlag;
		protected bool m_bChecked;
		protected bool m_bModified;
		protected bool m_bReadOnly;
		protected bool m_bInputChanged;
    protected bool m_bIgnoreTextChanged;

    /// <summary>
    /// Handlers are removed before their controls are disposed, and every reference is set to null,
    /// so a second call finds nothing left to release.
    /// </summary>
    public virtual void cleanUp()
    {
      if (m_evhKeyUp != null && m_ValueTextBox != null)
        m_ValueTextBox.KeyUp -= m_evhKeyUp;
      m_evhKeyUp = null;

      if (m_evhTextChanged != null && m_ValueTextBox != null)
        m_ValueTextBox.TextChanged -= m_evhTextChanged;
      m_evhTextChanged = null;

      if (m_evhMouseClick != null && m_ValueTextBox != null)
        m_ValueTextBox.MouseClick -= m_evhMouseClick;
      m_evhMouseClick = null;

      if (m_evhSelectedIndexChanged != null && m_ValueComboBox != null)
        m_ValueComboBox.SelectedIndexChanged -= m_evhSelectedIndexChanged;
      m_evhSelectedIndexChanged = null;

      if (m_ValueTextBox != null)
        m_ValueTextBox.Dispose(); 
      m_ValueTextBox = null;

      if (m_ValueComboBox != null)
        m_ValueComboBox.Dispose();
      m_ValueComboBox = null;

      if (m_Accepted != null)
        m_Accepted.Dispose();
      m_Accepted = null;

      if (m_ttHint != null)
      {
        m_ttHint.Active = false;
        m_ttHint.Dispose();
        m_ttHint = null;
      }
    }

    // Convert UTF-8 strings to strings with diacritics
    public string RemoveDiacritics(string accentedStr)
    {
      // Repairs text in which UTF-8 bytes were read as single-byte characters, turning each
      // special character into a pair starting with Ã or Â; "GrÃ¶ÃŸe" becomes "Größe". Text
      // without either lead character is returned unchanged.
      string result = accentedStr;
      if (result.Contains("Ã") || result.Contains("Â"))
      {
        result = result.Replace("Ã¤", "ä");
        result = result.Replace("Ã¶", "ö");
        result = result.Replace("Ã¼", "ü");
        result = result.Replace("ÃŸ", "ß");
        result = result.Replace("Ã„", "Ä");
        result = result.Replace("Ã–", "Ö");
        result = result.Replace("Ãœ", "Ü");
        result = result.Replace("Â°", "°");
        result = result.Replace("Ã˜", "Ø");
        result = result.Replace("Âµ", "µ");
        result = result.Replace("Â±", "±");
        result = result.Replace("Â®", "®");
      }
      return result;
    }
  }
}
