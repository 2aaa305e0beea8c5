/*
 * Builds and manages a Windows Forms parameter table: a parent TableLayoutPanel holds one
 * scrollable child grid per parameter group, and each visible parameter of a ModuleDescription
 * becomes a typed label/text-box control kept in m_lstCtrl. showModuleParameter drives the flow:
 * formatParameterView disposes the previous view, addSubPanel builds each group's header row with
 * widths from configColumnStyles, and createParameterControl picks the value type from the
 * parameter's type string and overlays accepted project values. acceptAllParameters,
 * checkUncommittedChanges and updateItem read only the control list, so a show call must rebuild
 * it first. Scroll, wheel, resize and hover handlers on each grid re-measure wrapped label rows
 * and enable the accept-all callback once a grid reaches its end or has no scrollbar. The commit
 * and revoke handlers and the float settings are static, so every viewer instance shares them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SCTL;
using SCTLParamView.Properties;
using System.Security.Cryptography;
using Utilities;

namespace SCTLParamView
{
    /// <summary>
    /// Holds the controls of the current view in m_lstCtrl. That list is replaced each time a view
    /// is built, and all later reads and commits go through it.
    /// </summary>
    public class CSafeParamViewer
    {
        #region Attributes

        /// <summary>
        /// Signature of the handler that CommitParamValue forwards to. Its bool result is passed
        /// back to the caller unchanged.
        /// </summary>
        public delegate bool CommitParamValueDelegate(string ParamName, string ParamValue, string Formula);
        public delegate bool RevokeParamValueDelegate(string ParamName);
        /// <summary>
        /// Callback that lets the owning form enable or disable its accept-all button.
        /// showModuleParameter passes false, and the scroll logic passes only true.
        /// </summary>
        public delegate void enableAcceptAllButton(bool bEnable);

        /// <summary>
        /// Parameter controls of the current view, in creation order, which is group order and then
        /// parameter order. formatParameterView cleans up and empties it.
        /// </summary>
        private List<CGenericBaseControl>   m_lstCtrl   = new List<CGenericBaseControl>();
        /// <summary>
        /// Percent widths for the nine possible columns: ID or number, name, value, stored, unit,
        /// min, max, type and committed. Slot 3 is skipped when no stored column is shown.
        /// </summary>
        private int[] m_aiTableColumnWidth = new int[9];
        /// <summary>
        /// When true, configColumnStyles keeps the widths from SetTableColumnWith; when false, it
        /// recomputes the defaults for each sub-panel.
        /// </summary>
        private bool m_bCustomColumnWith = false;
        private enableAcceptAllButton       _enableAcceptAllButton  = null;

        public static bool s_bCompatibleTextRenderingDefault = false;
        /// <summary>
        /// Static, so the handler set through any instance is the one used by all instances; the
        /// last setter wins.
        /// </summary>
        private static CommitParamValueDelegate _CommitParamValue = null;
        private static RevokeParamValueDelegate _RevokeParamValue = null;

        public static string s_strParamIdentToolTipFormat = "ID=0x{0:X4}";
        public static string s_strParamIdentFormat = "0x{0:X4}";
        /// <summary>
        /// Tolerance for float values. SetFloatEpsilon keeps it in step with m_strFloatPrecision,
        /// the "N" format passed to float controls.
        /// </summary>
        private static float m_fEpsilon = 0.00001f;
        private static String m_strFloatPrecision = "N4";
        public static int s_giHideParamIdentToolTip = 0;
        /// <summary>
        /// While true, hovering over a grid or its labels does not move focus there. addSubPanel
        /// and every scroll event reset it to false.
        /// </summary>
        private static bool s_gbMouseHoverKeepFocus = false;
        #endregion

        #region Methods

        public void SetAcceptButtonFunc(enableAcceptAllButton enableAcceptAllButtonFunc)
        {
            _enableAcceptAllButton = enableAcceptAllButtonFunc;
        }

        /// <summary>
        /// Sets the static handler, so this one call affects CommitParamValue for every viewer
        /// instance.
        /// </summary>
        public void SetCommitParamValueFunc(CommitParamValueDelegate CommitParamValueFunc)
        {
            _CommitParamValue = CommitParamValueFunc;
        }

        /// <summary>
        /// Sets the static handler shared by all instances, in the same way as the commit handler.
        /// </summary>
        public void SetRevokeParamValueFunc(RevokeParamValueDelegate RevokeParamValueFunc)
        {
            _RevokeParamValue = RevokeParamValueFunc;
        }

        public List<CGenericBaseControl> getParamCtrlList()
        {
            return m_lstCtrl;
        }

        /// <summary>
        /// Copies a modified control's current value into item and returns 1, or returns 0 and
        /// leaves item untouched, so a caller can add up the results to count changes. The control
        /// found by name must really be a CLabelTextBoxControl&lt;T&gt; of the same T. Otherwise
        /// the cast through object throws InvalidCastException.
        /// </summary>
        protected int updateItem<T>(ref T item, string name) where T : IComparable, IFormattable, IConvertible, new()
        {
            // FindIndex returns the first match, so if two controls share a name, only the first
            // one is ever read.
            int nCtrlIdx = m_lstCtrl.FindIndex(CGenericBaseControl.CompareByName(name));
            if (nCtrlIdx != -1)
            {
                if (m_lstCtrl[nCtrlIdx].isModified())
                {
                    item = ((CLabelTextBoxControl<T>)(object)m_lstCtrl[nCtrlIdx]).getActValue();
                    return 1;
                }
            }

            return 0;
        }
        public static String GetFloatPrecision()
        {
            return m_strFloatPrecision;
        }

        public static void KeepFocus(bool bState)
        {
            s_gbMouseHoverKeepFocus = bState;
        }


        /// <summary>
        /// Derives the display precision from the epsilon by counting how often 1/epsilon can be
        /// divided by ten before it drops below ten. Example: 0.0078125 gives 128, then 12 then 1,
        /// so two divisions and "N2"; 0.125 gives 8, no division and "N0".
        /// </summary>
        public static void SetFloatEpsilon(float fEpsilon)
        {
            m_fEpsilon = fEpsilon;

            // The cast truncates toward zero, so the digit count comes from the integer part of
            // 1/epsilon.
            int iTemp = (int)(1.0f / fEpsilon);
            int iCount = 0;

            while (iTemp > 9)
            {
                iTemp /= 10;
                iCount++;
            }

            m_strFloatPrecision = "N" + iCount;
        }

        public static float GetFloatEpsilon()
        {
            return m_fEpsilon;
        }

        /// <summary>
        /// Empties the parent panel and the control list and resets the panel's layout settings.
        /// The show methods call it first, so an earlier view never mixes with a new one.
        /// </summary>
        public void formatParameterView(TableLayoutPanel tlpParent)
        {
            tlpParent.SuspendLayout();

            // Child panels are disposed, with the labels and boxes they hold, before the control
            // list is cleaned up. After this call, no control from an earlier view stays referenced.
            // A disposed panel leaves tlpParent.Controls, so a copy of it is walked.
            foreach (Control ctrl in tlpParent.Controls.Cast<Control>().ToList())
            {
                ctrl.Hide();
                ctrl.Dispose();
            }

            // Removes whatever entries the dispose loop above left behind.
            tlpParent.Controls.Clear();

            foreach (CGenericBaseControl ctrl in m_lstCtrl)
            {
                // Each control releases its own resources before the list is emptied. Skipping
                // this and clearing only the list would leave those resources unreleased.
                ctrl.cleanUp();
            }
            m_lstCtrl.Clear();

            // GrowAndShrink with AutoSize lets the parent fit its group panels. Scrolling happens
            // inside each group panel, which addSubPanel sets to AutoScroll.
            tlpParent.AutoSize = true;
            tlpParent.AutoScroll = false;       // false causes Tooltips to flicker
            tlpParent.AutoSizeMode = AutoSizeMode.GrowAndShrink;

            tlpParent.BorderStyle = BorderStyle.None;

            tlpParent.RowStyles.Clear();
            tlpParent.ColumnStyles.Clear();

            tlpParent.ResumeLayout();
        }


        /// <summary>
        /// Creates one group grid at (colidx, rowidx) of the parent and fills its row 0 with header
        /// labels. It returns the grid so that parameter controls can be added below the header.
        /// storedLabel != 0 adds the Stored column, for 9 columns instead of 8. firstRowParamID !=
        /// 0 sets the first header to the ID caption instead of the number caption.
        /// </summary>
        public TableLayoutPanel addSubPanel(TableLayoutPanel tlpParent, String name, int colidx, int rowidx, int storedLabel, int firstRowParamID)
        {
            int iLabelIdx = 0;
            Font fontName = new Font("Tahoma", 9.0f, FontStyle.Regular);
            Font fontTH = new Font("Tahoma", 9.0f, FontStyle.Bold);
            Label lblName;

            // Grows the parent grid when the target cell lies outside it, so Controls.Add at
            // colidx/rowidx does not fall outside the declared table.
            if (colidx + 1 > tlpParent.ColumnCount)
            {
                tlpParent.ColumnCount = colidx + 1;
            }

            if (rowidx + 1 > tlpParent.RowCount)
            {
                tlpParent.RowCount = rowidx + 1;
            }

            //create new tablelayoutpanel
            ExTableLayoutPanel tlpChild = new ExTableLayoutPanel();

            // setColumnWidth
            configColumnStyles(tlpChild, storedLabel, firstRowParamID);

            tlpChild.Name       = name;
            tlpChild.Anchor     = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tlpChild.Dock       = DockStyle.Fill;
            // One AutoSize row style for the header. tableLayoutPanel_ResizeCells later switches
            // row styles to Absolute heights when wrapped text needs more space.
            tlpChild.RowCount   = 1;

            tlpChild.RowStyles.Clear();
            tlpChild.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tlpChild.AutoSize       = false;
            tlpChild.AutoSizeMode   = AutoSizeMode.GrowAndShrink;
            Padding p               = tlpChild.Padding;
            tlpChild.Padding        = new Padding(p.Left, p.Top, SystemInformation.VerticalScrollBarWidth, p.Bottom);      // Reserve space for bar to avoid flicker

            tlpChild.AutoScroll = true;

            // Every grid event ends in tableLayoutPanel_Scroll, either directly or through
            // SizeChanged, so the accept-all state is checked after any scroll, wheel, page or
            // size change.
            tlpChild.Scroll                 += new System.Windows.Forms.ScrollEventHandler(tableLayoutPanel_Scroll);
            tlpChild.PageScrolled           += new System.EventHandler(tableLayoutPanel_PageScrolled);
            tlpChild.SizeChanged            += new System.EventHandler(tableLayoutPanel_SizeChanged);
            tlpChild.MouseWheel             += new System.Windows.Forms.MouseEventHandler(tableLayoutPanel_MouseWheel);
            tlpChild.MouseHover             += new System.EventHandler(tableLayoutPanel_MouseHover);

            // A newly built panel starts with hover-focus active, whatever KeepFocus set before.
            s_gbMouseHoverKeepFocus = false;

            tlpChild.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tlpChild.BorderStyle = BorderStyle.FixedSingle;

            Label GroupTitelLabel = new Label();
            GroupTitelLabel.Font = new Font("Tahoma", 9.0f, FontStyle.Regular);
            if (firstRowParamID != 0)
            {
                GroupTitelLabel.Text = Strings.ID;
            }
            else
            {
                GroupTitelLabel.Text = Strings.NumberDot;
            }
            GroupTitelLabel.TextAlign = ContentAlignment.MiddleLeft;
            GroupTitelLabel.Anchor = AnchorStyles.Left;
            GroupTitelLabel.Dock = DockStyle.Fill;
            // iLabelIdx advances once per header, so the headers fill columns 0..7, or 0..8 with
            // the Stored column, in the same order as the width slots in configColumnStyles.
            tlpChild.Controls.Add(GroupTitelLabel, iLabelIdx++, 0);

            lblName = new Label();
            lblName.Font = fontTH;
            lblName.Text = name;
            lblName.TextAlign = ContentAlignment.MiddleLeft;
            lblName.Anchor = AnchorStyles.Left;
            lblName.Dock = DockStyle.Fill;
            tlpChild.Controls.Add(lblName, iLabelIdx++, 0);

            Label ValueLabel = new Label();
            ValueLabel.Font = fontName;
            ValueLabel.Text = Strings.Value;
            ValueLabel.TextAlign = ContentAlignment.MiddleLeft;
            ValueLabel.Anchor = AnchorStyles.Left;
            ValueLabel.Dock = DockStyle.Fill;
            tlpChild.Controls.Add(ValueLabel, iLabelIdx++, 0);


            if (storedLabel != 0)
            {
                Label StoredLabel = new Label();
                StoredLabel.Font = fontName;
                StoredLabel.Text = Strings.Stored;
                StoredLabel.TextAlign = ContentAlignment.MiddleLeft;
                StoredLabel.Anchor = AnchorStyles.Left;
                StoredLabel.Dock = DockStyle.Fill;
                tlpChild.Controls.Add(StoredLabel, iLabelIdx++, 0);
            }

            Label UnitLabel = new Label();
            UnitLabel.Font = fontName;
            UnitLabel.Text = Strings.Unit;
            UnitLabel.TextAlign = ContentAlignment.MiddleLeft;
            UnitLabel.Anchor = AnchorStyles.Left;
            UnitLabel.Dock = DockStyle.Fill;
            tlpChild.Controls.Add(UnitLabel, iLabelIdx++, 0);

            Label MinLabel = new Label();
            MinLabel.Font = fontName;
            MinLabel.Text = Strings.Min;
            MinLabel.TextAlign = ContentAlignment.MiddleLeft;
            MinLabel.Anchor = AnchorStyles.Left;
            MinLabel.Dock = DockStyle.Fill;
            tlpChild.Controls.Add(MinLabel, iLabelIdx++, 0);

            Label MaxLabel = new Label();
            MaxLabel.Font = fontName;
            MaxLabel.Text = Strings.Max;
            MaxLabel.TextAlign = ContentAlignment.MiddleLeft;
            MaxLabel.Anchor = AnchorStyles.Left;
            MaxLabel.Dock = DockStyle.Fill;
            tlpChild.Controls.Add(MaxLabel, iLabelIdx++, 0);

            Label TypeLabel = new Label();
            TypeLabel.Font = fontName;
            TypeLabel.Text = Strings.Type;
            TypeLabel.TextAlign = ContentAlignment.MiddleLeft;
            TypeLabel.Anchor = AnchorStyles.Left;
            TypeLabel.Dock = DockStyle.Fill;
            tlpChild.Controls.Add(TypeLabel, iLabelIdx++, 0);

            Label CommitLabel = new Label();
            CommitLabel.Font = fontName;
            CommitLabel.Text = Strings.Committed;
            CommitLabel.TextAlign = ContentAlignment.MiddleLeft;
            CommitLabel.Anchor = AnchorStyles.Left;
            CommitLabel.Dock = DockStyle.Fill;
            tlpChild.Controls.Add(CommitLabel, iLabelIdx++, 0);

            tlpParent.Controls.Add(tlpChild, colidx, rowidx);
            return tlpChild;
        }

        /// <summary>
        /// Adds exactly ColumnCount percent styles: eight slots, or nine when the Stored slot 3 is
        /// included. Header labels and control cells then line up with the width table.
        /// </summary>
        private void configColumnStyles(ExTableLayoutPanel tlpChild, int storedLabel, int firstRowParamID)
        {
            if (!m_bCustomColumnWith)
            {
                // Default widths depend on both flags, so they are recomputed for each panel
                // unless custom widths were set.
                SetDefaultColumnWidth(storedLabel, firstRowParamID);
            }

            if (storedLabel != 0)
            {
                tlpChild.ColumnCount = 9;
            }
            else
            {
                tlpChild.ColumnCount = 8;
            }

            tlpChild.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, m_aiTableColumnWidth[0]));
            tlpChild.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, m_aiTableColumnWidth[1]));
            tlpChild.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, m_aiTableColumnWidth[2]));


            if (storedLabel != 0)
            {
                tlpChild.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, m_aiTableColumnWidth[3]));
            }

            tlpChild.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, m_aiTableColumnWidth[4]));
            tlpChild.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, m_aiTableColumnWidth[5]));
            tlpChild.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, m_aiTableColumnWidth[6]));
            tlpChild.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, m_aiTableColumnWidth[7]));
            tlpChild.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, m_aiTableColumnWidth[8]));
        }

        /// <summary>
        /// Parses separator-delimited integer widths, such as "8;23;18;9;8;8;8;8;10" with ';'. Each
        /// value is clamped to 4..30, so "2" becomes 4 and "45" becomes 30. Fewer than nine values,
        /// or any value int.Parse rejects, restores the defaults. Values past the ninth are stored
        /// but never read.
        /// </summary>
        public void SetTableColumnWith(String strColumWidth, char cSeparator)
        {
            try
            {
                m_aiTableColumnWidth = Array.ConvertAll(strColumWidth.Split(cSeparator), new Converter<String, int>((s)=>int.Parse(s)));
                if (m_aiTableColumnWidth.Length < 9)
                {
                    // A fresh zero array is filled by SetDefaultColumnWidth the next time a panel
                    // is configured, because the custom flag is now false.
                    m_aiTableColumnWidth = new int[9];
                    m_bCustomColumnWith = false;
                }
                else
                {
                    for (int i = 0; i < m_aiTableColumnWidth.Length; i++)
                    {
                        if (m_aiTableColumnWidth[i] < 4)
                        {
                            m_aiTableColumnWidth[i] = 4;
                        }
                        else if (m_aiTableColumnWidth[i] > 30)
                        {
                            m_aiTableColumnWidth[i] = 30;
                        }
                    }
                    m_bCustomColumnWith = true;
                }
            }
            catch (Exception)
            {
                m_aiTableColumnWidth = new int[9];
                m_bCustomColumnWith = false;
            }
        }

        /// <summary>
        /// Each of the four layouts adds up to 100 percent. Example: with Stored and ID columns,
        /// 8+23+18+9+8+8+8+8+10 = 100. Without Stored, slot 3 is set to 0 and configColumnStyles
        /// skips it anyway.
        /// </summary>
        private void SetDefaultColumnWidth(int storedLabel, int firstRowParamID)
        {
            if (storedLabel != 0)
            {
                if (firstRowParamID != 0)
                {
                    m_aiTableColumnWidth[0] = 8;    // Set to 7 for "0xHHHH" instead of "#330" because of larger otherwise.
                    m_aiTableColumnWidth[1] = 23;   // description
                    m_aiTableColumnWidth[2] = 18;   // value
                    m_aiTableColumnWidth[3] = 9;    // stored
                    m_aiTableColumnWidth[4] = 8;    // unit 
                    m_aiTableColumnWidth[5] = 8;    // min
                    m_aiTableColumnWidth[6] = 8;    // max
                }
                else
                {
                    m_aiTableColumnWidth[0] = 4;    // Set to 7 for "0xHHHH" instead of "#330" because of larger otherwise.
                    m_aiTableColumnWidth[1] = 26;   // description
                    m_aiTableColumnWidth[2] = 18;   // value
                    m_aiTableColumnWidth[3] = 9;    // stored
                    m_aiTableColumnWidth[4] = 9;    // unit 
                    m_aiTableColumnWidth[5] = 8;    // min
                    m_aiTableColumnWidth[6] = 8;    // max
                }
            }
            else
            {
                if (firstRowParamID != 0)
                {
                    m_aiTableColumnWidth[0] = 8;    // Set to 7 for "0xHHHH" instead of "#330" because of larger otherwise.
                    m_aiTableColumnWidth[1] = 26;   // description
                    m_aiTableColumnWidth[2] = 18;   // value
                    m_aiTableColumnWidth[3] = 0;    // stored, hidden
                    m_aiTableColumnWidth[4] = 12;    // unit 
                    m_aiTableColumnWidth[5] = 9;    // min
                    m_aiTableColumnWidth[6] = 9;    // max
                }
                else
                {
                    m_aiTableColumnWidth[0] = 6;    // Set to 7 for "0xHHHH" instead of "#330" because of larger otherwise.
                    m_aiTableColumnWidth[1] = 26;   // description
                    m_aiTableColumnWidth[2] = 18;   // value
                    m_aiTableColumnWidth[3] = 0;    // stored, hidden
                    m_aiTableColumnWidth[4] = 12;    // unit 
                    m_aiTableColumnWidth[5] = 10;    // min
                    m_aiTableColumnWidth[6] = 10;    // max
                }
            }

            m_aiTableColumnWidth[7] = 8;    // type
            m_aiTableColumnWidth[8] = 10;    // committed
        }

        /// <summary>
        /// Reports to the owner that the grid's end has been reached, or that it has no vertical
        /// scrollbar. The callback gets only true here; showModuleParameter is where it gets false.
        /// eScroll is never read, because other handlers pass null.
        /// </summary>
        private void tableLayoutPanel_Scroll(object sender, ScrollEventArgs eScroll)
        {
            TableLayoutPanel tableLayoutPanel = (TableLayoutPanel)sender;

            s_gbMouseHoverKeepFocus = false;

            if (HaveVerticalScroll(tableLayoutPanel))
            {
                if (tableLayoutPanel.VerticalScroll.Maximum != 100)     // to avoid disabling AcceptAll Button with GridView created in GUI interface Designer 
                {
                    // Near-end test on the scroll range. Example: Maximum 1200 and Height 400
                    // enable the callback once Value reaches 800.
                    if (tableLayoutPanel.VerticalScroll.Value >= (tableLayoutPanel.VerticalScroll.Maximum - tableLayoutPanel.Height))
                    {
                        if (_enableAcceptAllButton != null) _enableAcceptAllButton(true);
                    }
                }
            }
            else
            {
                if (_enableAcceptAllButton != null) _enableAcceptAllButton(true);
            }
        }

        /// <summary>
        /// Returns false for a null panel or a hidden scrollbar. Callers use it to choose between
        /// the near-end check and enabling at once.
        /// </summary>
        private static bool HaveVerticalScroll(TableLayoutPanel tlpPanel)
        {
            bool bState = false;

            if (tlpPanel != null)
            {
                if (tlpPanel.VerticalScroll != null)
                {
                    if (tlpPanel.VerticalScroll.Visible)
                    {
                        bState = true;
                    }
                }
            }

            return bState;
        }


        /// <summary>
        /// The wheel moves the view without always raising Scroll, so the end check is repeated
        /// here.
        /// </summary>
        private void tableLayoutPanel_MouseWheel(object sender, MouseEventArgs e)
        {
            tableLayoutPanel_Scroll(sender, null);
        }

        /// <summary>
        /// Moves focus to the grid the pointer rests on, unless KeepFocus(true) is active. It is
        /// registered both on the grids and on their plain labels. For a label, focus moves only
        /// when its grid has a scrollbar. Exact type checks leave out subclasses of Label and of
        /// ExTableLayoutPanel.
        /// </summary>
        private void tableLayoutPanel_MouseHover(object sender, EventArgs e)
        {
            if (s_gbMouseHoverKeepFocus == false)
            {
                Control ctrl = (Control)sender;
                if (ctrl.GetType() == typeof(ExTableLayoutPanel))
                {
                    TableLayoutPanel tlp = (TableLayoutPanel)sender;
                    tlp.Focus();                //Needed for some Windows 7 and Windows Vista configurations for scrolling with mouse or cursor key
                }
                else if (ctrl.Parent != null)
                {
                    if (ctrl.Parent.GetType() == typeof(ExTableLayoutPanel))
                    {
                        TableLayoutPanel tlp = (TableLayoutPanel)ctrl.Parent;
                        if (HaveVerticalScroll(tlp))
                        {
                            if (ctrl.GetType() == typeof(Label))
                            {
                                tlp.Focus();                //Needed for some Windows 7 and Windows Vista configurations for scrolling with mouse or cursor key
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Row heights are re-measured with layout suspended, so the new heights are applied in one
        /// pass. The scroll check runs afterwards because a resize can show or hide the scrollbar.
        /// </summary>
        private void tableLayoutPanel_SizeChanged(object sender, EventArgs eSize)
        {
            TableLayoutPanel tableLayoutPanel = (TableLayoutPanel)sender;

            tableLayoutPanel.SuspendLayout();

            tableLayoutPanel_ResizeCells(sender, null);

            tableLayoutPanel.ResumeLayout();

            tableLayoutPanel_Scroll(sender, null);
        }
        private void tableLayoutPanel_PageScrolled(object sender, EventArgs eSize)
        {
            tableLayoutPanel_Scroll(sender, null);
        }

        /// <summary>
        /// Fills the two parallel lists with each visible group once, in order of first appearance.
        /// The description comes from that group's first visible parameter. The lists are cleared
        /// first, and nothing happens if any argument is null.
        /// </summary>
        public void getParamGroups(ModuleDescription ModuleDesc, ref List<String> lstGroupName, ref List<String> lstGroupDesc)
        {
            if ((ModuleDesc != null) && (lstGroupName != null) && (lstGroupDesc != null))
            {
                // Create HashSet for storing parameter group entries
                HashSet<String> arrGroupName = new HashSet<string>();

                lstGroupName.Clear();
                lstGroupDesc.Clear();

                if (ModuleDesc.Parameters != null)
                {
                    for (int idx = 0; idx < ModuleDesc.Parameters.Length; idx++)
                    {
                        if (ModuleDesc.Parameters[idx].ParamGroupVisible)
                        {
                            // HashSet.Add returns false for a name seen before, so duplicate
                            // groups are skipped.
                            if (arrGroupName.Add(ModuleDesc.Parameters[idx].ParamGroupName))
                            {
                                lstGroupName.Add(ModuleDesc.Parameters[idx].ParamGroupName);
                                lstGroupDesc.Add(ModuleDesc.Parameters[idx].ParamGroupDesc);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each later write overwrites the same key. Forward order therefore keeps the description
        /// of a group's last visible parameter, and reverse order keeps that of its first.
        /// </summary>
        public void getParamGroups(ModuleDescription ModuleDesc, ref Dictionary<String, String> dictParamGroups, bool ReverseOrder)
        {
            if ((ModuleDesc != null) && (dictParamGroups != null))
            {
                dictParamGroups.Clear();

                if (ModuleDesc.Parameters != null)
                {
                    if (ReverseOrder)
                    {
                        for (int idx = ModuleDesc.Parameters.Length - 1; idx >= 0; idx--)
                        {
                            if (ModuleDesc.Parameters[idx].ParamGroupVisible)
                            {
                                dictParamGroups[ModuleDesc.Parameters[idx].ParamGroupName] = ModuleDesc.Parameters[idx].ParamGroupDesc;
                            }
                        }
                    }
                    else
                    {
                        foreach (ParameterType param in ModuleDesc.Parameters)
                        {
                            if (param.ParamGroupVisible)
                            {
                                dictParamGroups[param.ParamGroupName] = param.ParamGroupDesc;
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Rebuilds the whole table: it clears the old view, then adds one grid per entry of
        /// setGroupList. Item1 selects parameters by group name and Item2 is the panel title.
        /// Returns true only if at least one parameter control was shown; a null ModuleDesc or any
        /// exception gives false.
        /// </summary>
        public bool showModuleParameter(TableLayoutPanel tlpPara, ModuleDescription ModuleDesc, ProjectDataSet ProjectData,
            SortedSet<Tuple<String, String>> setGroupList, int storedLabel, int firstRowParamID)
        {
            bool    bGUIDisplayed   = false;
            SplashBusy splash       = new SplashBusy();

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                int iLoadProgress = 0;

                splash.Show();
                splash.SetInfoText(Strings.LoadingParametersToTable);

                // The old view is cleared before the null check, so a null description still
                // leaves an empty table.
                formatParameterView(tlpPara);

                if (ModuleDesc == null)
                {
                    splash.Close();
                    splash.Dispose();
                    Cursor.Current = Cursors.Default;
                    return false;
                }

                // The parent stays hidden and suspended while all groups are built, so it is laid
                // out once and never shown half-filled.
                tlpPara.Hide();
                tlpPara.SuspendLayout();

                int idx;
                int rGroup              = 0;
                int iParamPos           = 0;
                TableLayoutPanel tlpChild  = null;
                CGenericBaseControl ctrl;
                ParameterType param;
                String strParamNumber;

                foreach (Tuple<String, String> groupToShow in setGroupList)
                {
                    tlpChild    = addSubPanel(tlpPara, groupToShow.Item2, 0, rGroup, storedLabel, firstRowParamID);
                    tlpChild.SuspendLayout();

                    rGroup++;

                    // Equal share per group; for example, 4 groups get 25 percent of the height
                    // each.
                    tlpPara.RowStyles.Add(new RowStyle(SizeType.Percent, 100.0F/setGroupList.Count));
                    tlpPara.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100.0F));

                    int iColIdx = 0;
                    ctrl        = null;
                    // Every group scans the full parameter array and keeps only matching, visible
                    // entries, so a parameter appears in at most one panel of this call.
                    for (idx = 0; idx < ModuleDesc.Parameters.Length; idx++)
                    {
                        // Integer progress in percent over all parameters shown so far, not per
                        // group. Example: 200 parameters give 1000/200 = 5, and at iParamPos 40
                        // this is 5*40/10 = 20. With more than 1000 parameters, 1000/Length is 0
                        // and the bar stays at 0 until the 99 below.
                        iLoadProgress = (1000 / ModuleDesc.Parameters.Length * iParamPos) / 10;
                        splash.SetProgress(iLoadProgress);

                        param       = ModuleDesc.Parameters[idx];
                        if (param.ParamGroupName == groupToShow.Item1 && param.ParamVisible)
                        {
                            iColIdx++;
                            iParamPos++;
                            
                            // 1 gives a hex ident through s_strParamIdentFormat, so ident 26
                            // becomes "0x001A". 2 gives the decimal ident. Any other value gives
                            // the running number within this group, starting at 1.
                            if (firstRowParamID == 1)
                            {
                                strParamNumber = String.Format(s_strParamIdentFormat, param.ParamIdent);
                            }
                            else if (firstRowParamID == 2)
                            {
                                strParamNumber = Convert.ToString(param.ParamIdent);
                            }
                            else
                            {
                                strParamNumber = Convert.ToString(iColIdx);
                            }

                            ctrl = createParameterControl(tlpChild, ProjectData, param, idx, strParamNumber);
                            
                            if (ctrl != null)
                            {
                                m_lstCtrl.Add(ctrl);
                            }
                        }
                    }
                    splash.SetProgress(99);

                    // Add empty last row to work around mouse wheel webbing issue
                    if (tlpChild != null)
                    {
                        // The row index comes from the control count. Example: 9 columns and 27
                        // controls give 27/9+1 = 4, a row past the last filled one.
                        if (tlpChild.Controls.Count > 0)
                        {
                            int lastRow = tlpChild.Controls.Count / tlpChild.ColumnCount + 1;
                            var lastRowCell = new Label();
                            tlpChild.Controls.Add(lastRowCell, 0, lastRow);

                            foreach (Control C in tlpChild.Controls)
                            {
                                if (C.GetType() == typeof(Label))
                                {
                                    // Only plain labels get the hover handler, so resting on any
                                    // label of a scrollable grid can move focus to that grid.
                                    C.MouseHover    += new EventHandler(tableLayoutPanel_MouseHover);
                                }
                            }
                        }
                        tlpChild.ResumeLayout();
                    }
                }
                tlpPara.ResumeLayout();
                tlpPara.Show();
                splash.Close();
                splash.Dispose();

                // The button starts disabled. The loop below then enables it if any grid has no
                // scrollbar or already shows its end.
                if (_enableAcceptAllButton != null) _enableAcceptAllButton(false);

                // Every child of the parent was added by addSubPanel, so the cast to
                // TableLayoutPanel holds after formatParameterView.
                foreach (TableLayoutPanel tlpGroup in tlpPara.Controls)
                {
                    tableLayoutPanel_Scroll(tlpGroup, null);
                }

                if (iParamPos > 0)
                {
                    bGUIDisplayed = true;
                }

            }
            catch (Exception ee)
            {
                // If the splash was already closed before the failure, IsDisposed keeps it from
                // being closed a second time.
                if (!splash.IsDisposed)
                {
                    splash.Close();
                    splash.Dispose();
                }
                Cursor.Current = Cursors.Default;
                MessageBox.Show(ee.Message, "showModuleParameter");
                // Makes the parent visible again after an exception, since it may have been hidden
                // during the build.
                tlpPara.Show();
            }

            Cursor.Current = Cursors.Default;
            return bGUIDisplayed;
        }

        /// <summary>
        /// Builds one control for a parameter and returns it to the caller, which keeps it in the
        /// list. Project values replace the description's values only when the same index exists in
        /// ProjectData and the idents match there. Otherwise pItem stays null and isCommitted stays
        /// false.
        /// </summary>
        public static CGenericBaseControl createParameterControl(TableLayoutPanel tlpGroupPanel, ProjectDataSet ProjectData,
            ParameterType tParam, int iParamIdx, String strNumber)
        {
            CGenericBaseControl ctrl        = null;
            ProjectParamItem pItem          = null;
            bool isCommitted                = false;
            string strToolTip = "";

            // When s_giHideParamIdentToolTip is non-zero the tooltip stays empty.
            if (s_giHideParamIdentToolTip == 0)
            {
                strToolTip          = string.Format(s_strParamIdentToolTipFormat, tParam.ParamIdent);
            }

            if (ProjectData != null)
            {
                if (iParamIdx < ProjectData.m_Parameters.Length)        // parameter index valid
                {
                    if (tParam.ParamIdent == ProjectData.m_Parameters[iParamIdx].m_ParamIdent)      // ParamIdent valid
                    {
                        pItem                   = ProjectData.m_Parameters[iParamIdx];
                        isCommitted             = pItem.m_Accepted;

                        if (pItem.m_Accepted)   // Abfrage des Param. ist im File als komplettiert gekennzeichnet -> Oberflaeche entsprechend updaten
                        {
                            // Accepted project values are written into tParam, so the control
                            // below starts from the committed value instead of the default.
                            tParam.ParamValue   = pItem.m_iSelectedValue;
                            tParam.fParamValue  = pItem.m_fSelectedValue;
                            tParam.sParamValue  = pItem.m_sSelectedValue;
                        }
                    }
                }
            }

            // Type names are compared exactly and case-sensitively. Any name not listed falls
            // through to the signed integer branch.
            if (tParam.ParamType == "Real") // Floating point parameter
            {
                ctrl = new CLabelTextBoxControl<float>(tlpGroupPanel, strNumber, tParam, pItem,
                    tParam.fParamValue, tParam.fParamValueMin, tParam.fParamValueMax,
                    tParam.ParamName, tParam.ParamUnit, m_strFloatPrecision, tParam.ParamType, tParam.ParamView, false, isCommitted, strToolTip);
            }
            else if (tParam.ParamType == "String") // String parameter
            {
                CDummyString strValue = new CDummyString(tParam.sParamValue);
                // A string parameter's min and max are shown as the text of the numeric
                // ParamValueMin and ParamValueMax fields.
                CDummyString strValueMin = new CDummyString(tParam.ParamValueMin.ToString());
                CDummyString strValueMax = new CDummyString(tParam.ParamValueMax.ToString());

                ctrl = new CLabelTextBoxControl<CDummyString>(tlpGroupPanel, strNumber, tParam, pItem,
                    strValue, strValueMin, strValueMax,
                    tParam.ParamName, tParam.ParamUnit, "", tParam.ParamType, tParam.ParamView, false, isCommitted, strToolTip);
            }
            else if (tParam.ParamType == "Variant")
            {
                long lValue         = tParam.ParamValue;
                // Starting values sit outside any narrowed range: the minimum starts at 4294967295
                // and the maximum at int.MinValue, widened to long. The loop then keeps the
                // smallest minimum and largest maximum over all variant types. With no variants,
                // min stays above max.
                long lValueMin      = 0xFFFFFFFF;
                long lValueMax      = unchecked((int)0x80000000);

                for (int variant = 0; variant < tParam.VariantGroup.VariantTypes.Length; variant++)
                {
                    SCTL.ParameterVariantType toolType = tParam.VariantGroup.VariantTypes[variant];
                    if (toolType.VariantType == "UInt")
                    {
                        // UInt variant bounds are cast to uint before comparing, so they are
                        // compared as unsigned values instead of signed.
                        if ((uint)toolType.VariantValueMin < lValueMin) lValueMin = (uint)toolType.VariantValueMin;
                        if ((uint)toolType.VariantValueMax > lValueMax) lValueMax = (uint)toolType.VariantValueMax;
                    }
                    else
                    {
                        if (toolType.VariantValueMin < lValueMin) lValueMin = toolType.VariantValueMin;
                        if (toolType.VariantValueMax > lValueMax) lValueMax = toolType.VariantValueMax;
                    }
                }

                ctrl = new CLabelTextBoxControl<long>(tlpGroupPanel, strNumber, tParam, pItem, lValue, lValueMin, lValueMax,
                    tParam.ParamName, tParam.ParamUnit, "", tParam.ParamType, tParam.ParamView, false, isCommitted, strToolTip);
            }
            else // iInteger parameter
            {
                // "Digits" shares the unsigned path, so its value, min and max are cast to uint.
                if (tParam.ParamType == "UInt" || tParam.ParamType == "Digits")
                {
                    ctrl = new CLabelTextBoxControl<uint>(tlpGroupPanel, strNumber, tParam, pItem,
                    (uint)tParam.ParamValue, (uint)tParam.ParamValueMin, (uint)tParam.ParamValueMax, tParam.ParamName, tParam.ParamUnit, "",
                    tParam.ParamType, tParam.ParamView, false, isCommitted, strToolTip);
                }
                else // Signed Integer parameter
                {
                    ctrl = new CLabelTextBoxControl<int>(tlpGroupPanel, strNumber, tParam, pItem,
                    tParam.ParamValue, tParam.ParamValueMin, tParam.ParamValueMax, tParam.ParamName, tParam.ParamUnit, "",
                    tParam.ParamType, tParam.ParamView, false, isCommitted, strToolTip);
                }
            }

            return ctrl;
        }

        /// <summary>
        /// Passes the call on to the handler registered for all instances. Returns false when no
        /// handler has been registered.
        /// </summary>
        public static bool CommitParamValue(string ParamName, string ParamValue, string Formula)
        {
            bool bRes = false;

            if (_CommitParamValue != null)
            {
                bRes = _CommitParamValue(ParamName, ParamValue, Formula);
            }

            return bRes;
        }

        /// <summary>
        /// Same forwarding as CommitParamValue; false also means no handler is registered.
        /// </summary>
        public static bool RevokeParamValue(string ParamName)
        {
            bool bRes = false;

            if (_RevokeParamValue != null)
            {
                bRes = _RevokeParamValue(ParamName);
            }

            return bRes;
        }

        /// <summary>
        /// Runs two passes so that nothing is accepted if any control is not ready. Returns false
        /// at the first control with a disabled check box, or when a check is undone. Returns true
        /// otherwise, including when every box was already checked. The finally block restores the
        /// cursor on every return path.
        /// </summary>
        public bool acceptAllParameters()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                int iParamCnt = 0;

                // Step 1: Check whether all controls are applied
                foreach (CGenericBaseControl ctrl in m_lstCtrl)
                {
                    // A disabled check box marks a value that has not been applied yet. The
                    // warning names that control and focuses its text box, and no box has been
                    // changed at this point.
                    CheckBox chkBox    = ctrl.getCheckBox();
                    if (chkBox != null)
                    {
                        if (!chkBox.Enabled)
                        {
                            MessageBox.Show(Strings.ParameterValueNotApplied, ctrl.getName(),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            
                            if (ctrl.getTextBox() != null)
                            {
                                ctrl.getTextBox().Focus();
                            }
                            return false;
                        }
                    }
                }

                // Step 2: Check and accept non-accepted parameter controls
                foreach (CGenericBaseControl ctrl in m_lstCtrl)
                {
                    CheckBox chkBox    = ctrl.getCheckBox();
                    if (chkBox != null)
                    {
                        if (!chkBox.Checked)
                        {
                            iParamCnt++;
                            // Setting Checked can run the check box's event handlers, which may
                            // undo it. Reading it back tells whether the accept went through.
                            chkBox.Checked       = true;
                            if (!chkBox.Checked)    // Update of ParamCheckBox was cancelled
                            {
                                // Boxes checked earlier in this loop stay checked; only the
                                // remaining ones are left untouched.
                                return false;
                            }
                        }
                    }
                }

                if (iParamCnt == 0)
                {
                    CLogger.logMessageExt(eErrorType.INF, Strings.NothingToCommit);
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            return true;
        }

        public bool getModuleParameter(ProjectDataSet Project)
        {
            try
            {
                if (m_lstCtrl.Count == 0)
                {
                    return false;
                }

                if (Project == null)
                {
                    return false;
                }

                int iParamCnt = 0;

                return (iParamCnt > 0);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "getModuleParameter");
            }

            return false;
        }

        /// <summary>
        /// Clears the view and shows a single group panel at cell (0,0), with no Stored column and
        /// the number header. It holds one string control, built from a new, empty ParameterType
        /// and ProjectParamItem.
        /// </summary>
        public bool showChannelParameter(TableLayoutPanel tlpPara)
        {
            try
            {
                formatParameterView(tlpPara);

                TableLayoutPanel tlpChild = addSubPanel(tlpPara, Strings.ChannelParameter, 0, 0, 0, 0);

                tlpPara.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                tlpPara.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100.0F));

                tlpPara.Hide();

                CDummyString value  = new CDummyString("Test");
                ParameterType param = new ParameterType();
                ProjectParamItem pItem = new ProjectParamItem();

                m_lstCtrl.Add(new CLabelTextBoxControl<CDummyString>(tlpChild, "0", param, pItem, value,
                    (CDummyString)"", (CDummyString)"", "Param ID", "", "", "", "", true, true, ""));

                tlpPara.Show();

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "showChannelParameter");
                
            }

            return false;
        }

        /// <summary>
        /// Counts modified controls. When bShowWarnings is true, each one shows its own modal
        /// warning with its new value. Returns 0 when nothing is modified or the list is empty.
        /// </summary>
        public int checkUncommittedChanges(bool      bShowWarnings)
        {
            int iParamUncommitted    = 0;

            foreach (CGenericBaseControl ctrl in m_lstCtrl)
            {
                if (ctrl.isModified())
                {
                    if (bShowWarnings)
                    {
                        MessageBox.Show(
                            String.Format(Strings.ParameterValueNotCommittedWarn, ctrl.getStrNewValue()), ctrl.getName(),
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    iParamUncommitted++;
                }
            }

            return iParamUncommitted;
        }

        /// <summary>
        /// Compares the MD5 of the file's bytes with the expected value by exact, case-sensitive
        /// string equality. CalculateMD5Hash gives lowercase hex, so the expected value must be
        /// lowercase too. On mismatch it shows an error box and returns false.
        /// </summary>
        public static bool VerifyExecutableFile(string strExeFile, string strMD5CheckSum)
        {
            bool isFileOk = true;
            string strMyMd5 = "error";

            try
            {
                byte[] fileBytes = System.IO.File.ReadAllBytes(strExeFile);
                // If the file cannot be read, strMyMd5 stays "error", so any hex checksum fails to
                // match and the error box is shown.
                strMyMd5 = CalculateMD5Hash(fileBytes);
            }
            catch { }

            if (strMD5CheckSum != strMyMd5)
            {
                string strMessage = String.Format(Strings.ApplicationFileX0IsModified, strExeFile);

                MessageBox.Show(strMessage, Strings.FileCorruption,
                   MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                isFileOk = false;
            }

            return isFileOk;
        }

        public static string CalculateMD5Hash(byte[] abData)
        {
            // step 1, calculate MD5 hash from input            
            MD5 md5             = MD5.Create();
            // MD5 produces 16 bytes, so the loop below gives 32 characters.
            byte[] hash         = md5.ComputeHash(abData);

            // step 2, convert byte array to hex string            
            StringBuilder strBld = new StringBuilder();

            for (int i = 0; i < hash.Length; i++)
            {
                // "x2" writes each byte as two lowercase hex digits with a leading zero, so 10
                // becomes "0a".
                strBld.Append(hash[i].ToString("x2"));
            }

            return strBld.ToString();
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Adjusts each row to fit wrapped text in its name, min, max, unit and stored labels. Each
        /// label's text is measured on a copy at the same width, and the row style switches to an
        /// Absolute height. Nothing happens when s_bCompatibleTextRenderingDefault is set, and any
        /// exception ends the pass quietly.
        /// </summary>
        private void tableLayoutPanel_ResizeCells(object sender, EventArgs eSize)
        {
            if (s_bCompatibleTextRenderingDefault)
            {
                return;
            }

            Form frmTemp = null;
            try
            {
                TableLayoutPanel tableLayoutPanel = (TableLayoutPanel)sender;

                int idx;
                // The Tag holds, per row, the name of the label that last set that row's height.
                // It is created on the first call, sized to the row styles present then.
                if (tableLayoutPanel.Tag == null)
                {
                    tableLayoutPanel.Tag = new String[tableLayoutPanel.RowStyles.Count];
                    for (idx = 0; idx < tableLayoutPanel.RowStyles.Count; idx++)
                    {
                        ((string[])tableLayoutPanel.Tag)[idx] = "";
                    }
                }
                string[]    arAddedLabels       = (String[])tableLayoutPanel.Tag;

                int iRowLast    = -1;
                int iHeightC    = 0;
                int iHeightL    = 0;
                // A hidden form is used only to host a temporary label, so AutoSize can report the
                // wrapped text height at the real column width. The form is disposed after the
                // loop, also when the loop throws.
                frmTemp         = new Form();

                // Measure needed height
                frmTemp.Width       = tableLayoutPanel.Width;
                // The temporary label wraps at lbl.Width, because MaximumSize sets that width as
                // its limit and AutoSize grows only the height.
                frmTemp.Height      = tableLayoutPanel.Height;

                foreach (Control ctrl in tableLayoutPanel.Controls)
                {
                    if (ctrl.Name != null)
                    {
                        if (ctrl.Name == "m_NameLabel" || ctrl.Name == "m_MinLabel"
                         || ctrl.Name == "m_MaxLabel" || ctrl.Name == "m_UnitLabel" || ctrl.Name == "m_StoredLabel")
                        {
                            Label lbl       = (Label)ctrl;
                            TableLayoutPanelCellPosition C = tableLayoutPanel.GetCellPosition(lbl);

                            // Check whether row available, e.g. not in name and unit colum in last generated row in MouseHover event
                            if (tableLayoutPanel.RowStyles.Count > C.Row)
                            {
                                // A separate label is measured so that resizing it does not
                                // disturb the real cell layout.
                                Label lblTemp       = new Label();
                                lblTemp.Font        = lbl.Font; // same font
                                lblTemp.AutoSize    = true;
                                lblTemp.TextAlign   = ContentAlignment.MiddleLeft;
                                lblTemp.MaximumSize = new Size(lbl.Width, tableLayoutPanel.Height);
                                lblTemp.MinimumSize = new Size(lbl.Width, lblTemp.Height);
                                lblTemp.Width       = lbl.Width;
                                lblTemp.Text        = lbl.Text;
                                lblTemp.Update();

                                frmTemp.Controls.Add(lblTemp);

                                // The row's base height is read once per row. Later labels in the
                                // same row compare against iHeightC as updated below, not against
                                // the style again.
                                if (C.Row != iRowLast)
                                {
                                    iHeightC        = (int)tableLayoutPanel.RowStyles[C.Row].Height;
                                    // An AutoSize row style reports height 0, so the label's
                                    // current height stands in.
                                    if (iHeightC == 0)
                                    {
                                        iHeightC    = lbl.Height;
                                    }
                                    iRowLast        = C.Row;
                                }
                                // Resizes only if the text is taller than the row or more than 8
                                // px shorter. Example: row 20, measured 34 gives 38 Absolute.
                                // Later the text measures 16 and 16+8 < 38, so 20 is a candidate.
                                if (lblTemp.Height > iHeightC || lblTemp.Height + 8 < iHeightC)
                                {
                                    iHeightL                                = lblTemp.Height + 4;
                                    // A taller value always applies. A smaller one applies only if
                                    // this same label set the row before, so one label cannot
                                    // shrink a row that another label needs.
                                    if (iHeightL > iHeightC || arAddedLabels[C.Row] == ctrl.Name)
                                    {
                                        iHeightC                                = iHeightL;
                                        tableLayoutPanel.RowStyles[C.Row].SizeType  = SizeType.Absolute;
                                        tableLayoutPanel.RowStyles[C.Row].Height    = iHeightC;
                                        arAddedLabels[C.Row]                        = ctrl.Name;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Disposing the form also disposes the temporary labels added to its Controls.
                if (frmTemp != null) frmTemp.Dispose();
            }
        }


        /** 
         * Robustly sets and returns the label's fontsize to the specified size  
         * margin .........Int, Margin between text and label border 
         * min_size .......Minimum Size 
         * max_size .......Maximum Size 
         * */
        public static float GetFontSize(Label label, String text, int margin, float min_size, float max_size)
        {
            // Binary search for the largest size that fits. Empty text returns min_size without
            // measuring.
            if (text.Length == 0) return min_size;
            // parameter für binary search 
            int height      = label.DisplayRectangle.Width - margin;
            // The search tests measured width against height (display width minus margin) and
            // measured height against width (display height minus margin), as the locals are
            // named.
            int width       = label.DisplayRectangle.Height - margin;
            using (Graphics g = label.CreateGraphics())
            {
                // iterative label size computing 
                while (max_size - min_size > 0.1f)
                {
                    float mid = (min_size + max_size) / 2;
                    using (Font font = new Font(label.Font.FontFamily, mid))
                    {
                        SizeF size = g.MeasureString(text, font);
                        // A size that fits becomes the new lower bound, so min_size is always the
                        // largest tested size that fit, or the original minimum if none did.
                        if (size.Width > height || size.Height > width) max_size = mid;
                        else min_size = mid;
                    }
                }

                return min_size;
            }
        }
        #endregion

    }
}
