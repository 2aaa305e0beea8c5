/*
 * Builds a table of parameter rows inside a WinForms TableLayoutPanel and tracks whether each row
 * has been accepted. showModuleParameter first clears the panel through formatParameterView and
 * then adds one sub-panel with a header row through addSubPanel. For each input entry whose name
 * matches a module parameter, it creates a row control with createParameterControl and keeps it in
 * m_lstCtrl. The checks, acceptAllParameters and the scroll handlers all walk that list, and the
 * scroll handlers enable the confirm button once the view reaches the bottom and no row is left
 * unchecked. Commit and revoke calls go through static delegates, so one registration serves every
 * instance, while the confirm-button callback is held per instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SCTL;
using System.Reflection;
using System.Globalization;
using System.Drawing;
using Utilities;
using SCTLParamView.Properties;


namespace SCTLParamView
{
    public class CConfirmParamList
    {
        /// <summary>
        /// Every row control created by showModuleParameter; formatParameterView calls cleanUp on
        /// each and empties the list, so it only holds the rows of the latest view.
        /// </summary>
        private List<CGenericBaseControl> m_lstCtrl = new List<CGenericBaseControl>();
        /// <summary>
        /// Callback that switches the confirm button; it stays null until SetConfirmButtonFunc is
        /// called, and every use checks for null, so without it no button update happens.
        /// </summary>
        private enableConfirmButton _enableConfirmButton = null;

        #region delegate definitions
        /// <summary>
        /// Receives the parameter name, the new value text and the formula; CommitParamValue passes
        /// its bool result back unchanged.
        /// </summary>
        public delegate bool CommitParamValueDelegate(String ParamName, string ParamValue, string Formula);
        /// <summary>
        /// Static, so a delegate set through any instance replaces the one used by all instances.
        /// </summary>
        private static CommitParamValueDelegate _CommitParamValue = null;

        /// <summary>
        /// Receives only the parameter name; RevokeParamValue returns its bool result.
        /// </summary>
        public delegate bool RevokeParamValueDelegate(String ParamName);
        private static RevokeParamValueDelegate _RevokeParamValue = null;

        /// <summary>
        /// Called with true to enable and false to disable the confirm button.
        /// </summary>
        public delegate void enableConfirmButton(bool bEnable);

        #endregion

        public void SetConfirmButtonFunc(enableConfirmButton enableConfirmButtonFunc)
        {
            _enableConfirmButton = enableConfirmButtonFunc;
        }

        /// <summary>
        /// Replaces the shared commit delegate for all instances; after passing null,
        /// CommitParamValue returns false.
        /// </summary>
        public void SetCommitParamValueFunc(CommitParamValueDelegate CommitParamValueFunc)
        {
            _CommitParamValue = CommitParamValueFunc;
        }

        /// <summary>
        /// Replaces the shared revoke delegate for all instances; after passing null,
        /// RevokeParamValue returns false.
        /// </summary>
        public void SetRevokeParamValueFunc(RevokeParamValueDelegate RevokeParamValueFunc)
        {
            _RevokeParamValue = RevokeParamValueFunc;

        }

        /// <summary>
        /// Returns the live list, not a copy, so callers that add or remove entries change what the
        /// checks and acceptAllParameters see.
        /// </summary>
        public List<CGenericBaseControl> getParamCtrlList()
        {
            return m_lstCtrl;
        }

        // helper function for updateLocalValue
        protected int updateItem<T>(ref T item, String name) where T : IComparable, IFormattable, IConvertible, new()
        {
            // Finds the first control with the given name and copies its value only when that
            // control reports a modification; the 1 or 0 result lets callers add up how many items
            // changed.
            int iIdx = m_lstCtrl.FindIndex(CGenericBaseControl.CompareByName(name));
            if (iIdx != -1 && m_lstCtrl[iIdx].isModified())
            {
                item = (m_lstCtrl[iIdx] as CConfirmRowControl<T>).getActValue();
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Float-Epsilon.
        /// </summary>
        private static float m_fEpsilon = 0.00001F;

        /// <summary>
        /// Format for float-view.
        /// </summary>
        private static String m_strFloatPrecision = "N4";

        /// <summary>
        /// Formats a parameter ident as four upper-case hex digits, so ident 26 gives "ID=0x001A"
        /// for the row tooltip.
        /// </summary>
        public static String s_strParamIdentToolTipFormat = "ID=0x{0:X4}";
        /// <summary>
        /// Same four-digit hex form without the prefix, e.g. 26 gives "0x001A".
        /// </summary>
        public static String s_strUnitLabelFormat = "0x{0:X4}";

        /// <summary>
        /// Get the actual precision setting for float-views.
        /// </summary>
        /// <returns>c# standard-format-string used to format floats in according views.</returns>
        public static String GetFloatPrecision()
        {
            return m_strFloatPrecision;
        }

        /// <summary>
        /// Set (dynamically) the #decimalplaces based on actual float-epsilon.
        /// This function will set the float-precision settings.
        /// </summary>
        /// <param name="fEpsilon">The new float-epsilon.</param>
        public static void SetFloatEpsilon(float fEpsilon)
        {
            m_fEpsilon = fEpsilon;

            // The cast truncates the reciprocal; the loop then counts how many times it can be
            // divided by 10 before it drops to a single digit, and that count becomes the number
            // of decimal places.
            int iDigitsEps = (int)(1.0F / fEpsilon);

            int iDecimalPlaces = 0;

            while (iDigitsEps > 9)
            {
                iDigitsEps /= 10;
                iDecimalPlaces++;
            }

            // Example: an epsilon of 0.0625 gives 16 and one division, so "N1"; an epsilon of
            // 1/256 gives 256 and two divisions, so "N2". Only controls created afterwards pick up
            // the new format, since createParameterControl reads it when it builds a row.
            m_strFloatPrecision = "N" + iDecimalPlaces;
        }

        public static float GetFloatEpsilon()
        {
            return m_fEpsilon;
        }

        /// <summary>
        /// Reset the Display to be empty
        /// </summary>
        /// <param name="tlpParent">The tablepanelLayout that is reformatted</param>
        public void formatParameterView(TableLayoutPanel tlpParent)
        {

            // Layout stays suspended while the children are removed, so the panel does not lay
            // itself out again after each removal.
            tlpParent.SuspendLayout();
            foreach (Control cCtrl in tlpParent.Controls)
            {
                // Each child sub-panel is hidden, stripped of its own controls and disposed before
                // the collection itself is cleared.
                cCtrl.Hide();
                cCtrl.Controls.Clear();
                cCtrl.Dispose();
            }

            tlpParent.Controls.Clear();
            foreach (CGenericBaseControl tCtrl in m_lstCtrl)
            {
                // Row controls get cleanUp before the list is emptied, so every control added by
                // showModuleParameter is released here.
                tCtrl.cleanUp();
            }
            m_lstCtrl.Clear();


            // AutoSize with GrowAndShrink lets the outer panel fit its single sub-panel, while
            // scrolling is left to the sub-panel, which sets AutoScroll itself.
            tlpParent.AutoSize = true;
            tlpParent.AutoScroll = false;
            tlpParent.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tlpParent.BorderStyle = BorderStyle.None;

            // Clear any columns and rows that might be in the TableLayoutPanel already.
            tlpParent.RowStyles.Clear();
            tlpParent.ColumnStyles.Clear();

            tlpParent.ResumeLayout();
        }

        /// <summary>
        /// This will add a new sub-panel within the given Table Panel Layout.
        /// The given sub-panel is about the full width of the original. The panel itself gets a header.
        /// Important: the new sub-panel uses the scrollintelligence inside.
        /// </summary>
        /// <param name="tlpParent">containing this subpanel. </param>
        /// <param name="name"> of the subpanel</param>
        /// <param name="colidx">Column index where the new panel is placed in the parent</param>
        /// <param name="rowidx">Row index where the new panle is placed in the parent</param>
        /// <returns>The newly created panel</returns>
        public TableLayoutPanel addSubPanel(TableLayoutPanel tlpParent, String name, int colidx, int rowidx)
        {
            // Grows the parent grid so the requested cell exists; e.g. colidx 0 in a parent with 0
            // columns sets ColumnCount to 1. Counts are never reduced here.
            if ((colidx + 1) > tlpParent.ColumnCount)
            {
                tlpParent.ColumnCount = colidx+1;
            }
            if ((rowidx + 1) > tlpParent.RowCount)
            {
                tlpParent.RowCount = rowidx+1;
            }

            ExTableLayoutPanel tlpSubPanel;
            tlpSubPanel = new ExTableLayoutPanel();
 
            // Six columns for ID, name, input value, equals sign, stored value and committed flag;
            // the percentages add up to 100.
            tlpSubPanel.ColumnCount = 6;
            tlpSubPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10.0F));
            tlpSubPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30.0F));
            tlpSubPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20.0F));
            tlpSubPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 5.0F));
            tlpSubPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20.0F));
            tlpSubPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 15.0F));

            tlpSubPanel.Name = name;
            tlpSubPanel.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            tlpSubPanel.Dock = DockStyle.Fill;
            tlpSubPanel.RowCount = 1;
            tlpSubPanel.AutoSize = false;
            tlpSubPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            // Right padding is set to the vertical scrollbar width, which keeps room for the
            // scrollbar that AutoScroll can show.
            tlpSubPanel.Padding = new Padding(tlpSubPanel.Padding.Left, tlpSubPanel.Padding.Top, SystemInformation.VerticalScrollBarWidth, tlpSubPanel.Padding.Bottom);
            tlpSubPanel.AutoScroll = true;

            // add a scrollbar-handler
            tlpSubPanel.Scroll += tableLayoutPanel_Scroll;
            // The page, size and wheel handlers all forward to tableLayoutPanel_Scroll, so
            // scrolling, resizing or wheel input can each enable the confirm button; the hover
            // handler only moves focus.
            tlpSubPanel.PageScrolled += tableLayoutPanel_PageScrolled;
            tlpSubPanel.SizeChanged += tableLayoutPanel_SizeChanged;
            tlpSubPanel.MouseWheel += tableLayoutPanel_MouseWheel;
            tlpSubPanel.MouseHover += tableLayoutPanel_MouseHover;
 
            
            tlpSubPanel.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tlpSubPanel.BorderStyle = BorderStyle.FixedSingle;


            // Column cursor for the header row; each label takes the next column, filling columns
            // 0 to 5 of row 0.
            int _col = 0;
            Label lblID = new Label();
            lblID.Font= new Font("Tahoma",9,FontStyle.Regular);
            lblID.Text = Strings.ID;
            lblID.TextAlign = ContentAlignment.MiddleLeft;
            lblID.Anchor = AnchorStyles.Left;
            lblID.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpSubPanel.Controls.Add(control: lblID, column: _col++, row: 0);
            Label lblModuleHeader = new Label();
            lblModuleHeader.Font = new Font("Tahoma", 9, FontStyle.Bold);
            lblModuleHeader.Text = name;
            lblModuleHeader.TextAlign = ContentAlignment.MiddleLeft;
            lblModuleHeader.Anchor = AnchorStyles.Left;
            lblModuleHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpSubPanel.Controls.Add(control: lblModuleHeader, column: _col++, row: 0);


            Label lblInput = new Label();
            lblInput.Font = new Font("Tahoma", 9, FontStyle.Regular);
            lblInput.Text = Strings.InputValue;
            lblInput.TextAlign = ContentAlignment.MiddleLeft;
            lblInput.Anchor = AnchorStyles.Left;
            lblInput.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpSubPanel.Controls.Add(control: lblInput, column: _col++, row: 0);
            Label lblAssign = new Label();
            lblAssign.Font = new Font("Tahoma", 9, FontStyle.Regular);
            lblAssign.Text = Strings.Equal;
            lblAssign.TextAlign = ContentAlignment.MiddleLeft;
            lblAssign.Anchor = AnchorStyles.Left;
            lblAssign.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpSubPanel.Controls.Add(control: lblAssign, column: _col++, row: 0);

            Label lblCurrentHeader = new Label();
            lblCurrentHeader.Font = new Font("Tahoma", 9, FontStyle.Regular);
            lblCurrentHeader.Text = Strings.StoredValue;
            lblCurrentHeader.TextAlign = ContentAlignment.MiddleLeft;
            lblCurrentHeader.Anchor = AnchorStyles.Left;
            lblCurrentHeader.Dock = DockStyle.Fill;
            tlpSubPanel.Controls.Add(lblCurrentHeader, _col++, 0);

            Label lblCommitted = new Label();
            lblCommitted.Font = new Font("Tahoma", 9, FontStyle.Regular);
            lblCommitted.Text = Strings.Committed;
            lblCommitted.TextAlign = ContentAlignment.MiddleLeft;
            lblCommitted.Anchor = AnchorStyles.Left;
            lblCommitted.Dock = DockStyle.Fill;
            tlpSubPanel.Controls.Add(lblCommitted, _col++, 0);

            // The sub-panel is placed at the requested cell once its header is complete, and the
            // caller gets it back to add parameter rows.
            tlpParent.Controls.Add(control: tlpSubPanel, column: colidx, row: rowidx);

            return tlpSubPanel;
        }

        /// <summary>
        /// Handle Scroll-Bar-Events
        /// Check if we are at bottom. Because actually we might set the confirm-button anew.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eScroll"></param>
        private void tableLayoutPanel_Scroll(Object sender, ScrollEventArgs eScroll)
        {
            // The cast requires the sender to be a TableLayoutPanel; besides the events,
            // showModuleParameter passes each child of the outer panel here directly with null
            // args.
            TableLayoutPanel tlpCtrl = (TableLayoutPanel)sender;
            if (tlpCtrl.VerticalScroll != null)
            {
                if (tlpCtrl.VerticalScroll.Visible)
                {
                    if (tlpCtrl.VerticalScroll.Maximum != 100)              // this skipps all intial states
                    {
                        // Bottom test: with Maximum 500 and Height 200, the button can be enabled
                        // once Value reaches 300.
                        if (tlpCtrl.VerticalScroll.Value >= (tlpCtrl.VerticalScroll.Maximum - tlpCtrl.Height))
                        {
                            if (_enableConfirmButton != null)
                            {
                                // Enabling needs every row's checked flag set; this handler only
                                // ever enables the button and never disables it.
                                if (0 == checkUncommitted(false))
                                {
                                    _enableConfirmButton(true);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // With no visible scrollbar there is nothing to scroll, so only the checked
                    // flags decide.
                    if (_enableConfirmButton != null)
                    {
                        if (0 == checkUncommitted(false))
                        {
                            _enableConfirmButton(true);
                        }
                    }
                }
            }
            else
            {
                // Same rule when VerticalScroll is null: only the checked flags decide.
                if (_enableConfirmButton != null)
                {
                    if (0 == checkUncommitted(false))
                    {
                        _enableConfirmButton(true);
                    }
                }
            }
        }
        private void tableLayoutPanel_MouseWheel(Object sender, MouseEventArgs e)
        {
            // Wheel input reruns the bottom check with null args, which the check never reads.
            tableLayoutPanel_Scroll(sender, null);
        }

        private void tableLayoutPanel_MouseHover(Object sender, EventArgs e)
        {
            // Hovering over the sub-panel, or over a Label placed directly inside one, focuses
            // that sub-panel; the exact type comparisons mean that subclasses of Label or
            // ExTableLayoutPanel do not match.
            Control cCtrl = (Control)sender;
            TableLayoutPanel tlpCtrl;
            if (cCtrl.GetType() == typeof(ExTableLayoutPanel))
            {
                tlpCtrl = (TableLayoutPanel)sender;
                tlpCtrl.Focus();
            }
            else if (cCtrl.Parent != null)
            {
                if (cCtrl.GetType() == typeof(Label))
                {
                    if (cCtrl.Parent.GetType() == typeof(ExTableLayoutPanel))
                    {
                        tlpCtrl = (TableLayoutPanel)cCtrl.Parent;
                        tlpCtrl.Focus();

                    }
                }
            }
        }

        private void tableLayoutPanel_SizeChanged(Object sender, EventArgs eSize)
        {
            // A resize can change whether the scrollbar shows or whether the view sits at the
            // bottom, so the check is rerun.
            tableLayoutPanel_Scroll(sender, null);
        }
        private void tableLayoutPanel_PageScrolled(Object sender, EventArgs eSize)
        {
            tableLayoutPanel_Scroll(sender, null);
        }

        /// <summary>
        /// ParamType value that selects the float row control in createParameterControl.
        /// </summary>
        private const String L_PARAM_TYPE_REAL = "Real";

        /// <summary>
        /// Shows all the parameters in the specified module. If a parameter exists in the
        /// current module with the same name, show the value.
        /// </summary>
        /// <param name="tlpPara">Parent Table Layout Panel to visualize the parameter</param>
        /// <param name="ModuleDesc">Module Definition describing the parameters</param>
        /// <param name="ProjectData">Project data containing infomration about the parameters</param>
        /// <returns>success-flag</returns>
        public bool showModuleParameter(TableLayoutPanel tlpPara, ModuleDescription ModuleDesc, ProjectDataSet ProjectData, List<string[]> lstInputValues, string strTitle)
        {            
            // Stays false unless at least one input entry matched a parameter; a caught exception
            // also leaves it false.
            bool bRetVal = false;
            CultureInfo ciEN = new CultureInfo("en-US");
            try
            {
                int iColorRowFocusedTrans = 0;
                // The old rows and the control list are cleared first, so a null ModuleDesc still
                // leaves an empty view.
                formatParameterView(tlpPara);

                if (ModuleDesc == null) return false;

                // The panel is hidden and its layout suspended while rows are added, then resumed
                // and shown once at the end.
                tlpPara.Hide();
                tlpPara.SuspendLayout();


                int iParam;
                int iCountOfParameterControls = 0;

                // setup a Panel with caption for each group of parameters
                TableLayoutPanel tlpGroupPanel = addSubPanel(tlpPara, strTitle, 0, 0);
                tlpGroupPanel.SuspendLayout();

                // One 100% row and one 100% column let the single sub-panel fill the outer panel.
                tlpPara.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
                tlpPara.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));


                int iGroupProgress = 0;
                // read all the known attributes
                int iControlIdx = 0;
                CGenericBaseControl baseCtrl = null;
                ParameterType buttonParam;
                // Each entry holds the parameter name at [0], the value text at [1] and an
                // optional formula at [2]; entries with fewer than two elements are skipped.
                foreach (string[] paraGroupInput in lstInputValues)
                {
                    // Integer arithmetic: with 4 entries and 2 controls so far it is (250 * 2) /
                    // 10 = 50. With no entries the loop body never runs, so there is no division
                    // by zero.
                    iGroupProgress = ((1000 / lstInputValues.Count) * iCountOfParameterControls) / 10;
                    if (paraGroupInput.Length > 1)
                    {
                        // Linear search for the first parameter with the same name; iParam is that
                        // parameter's index, which createParameterControl uses to find the
                        // matching project item.
                        for (iParam = 0; iParam < ModuleDesc.Parameters.Length; iParam++)
                        {
                            buttonParam = ModuleDesc.Parameters[iParam];
                            if (paraGroupInput[0] == buttonParam.ParamName)
                            {
                                iControlIdx++;
                                // Counted on each name match, even if createParameterControl
                                // returned null; iControlIdx starts at 1 for the first row.
                                iCountOfParameterControls++;

                                baseCtrl = createParameterControl(tlpGroupPanel, ProjectData, buttonParam, iParam, iControlIdx);

                                if (baseCtrl != null)
                                {
                                    // be sure that the parameter-control is added to the internal-list
                                    m_lstCtrl.Add(baseCtrl);

                                    if (paraGroupInput.Length > 2 && (paraGroupInput[2] != null))
                                    {//Is it a Formula
                                        // The formula is applied before the value text is set.
                                        baseCtrl.updateFormula(paraGroupInput[2]);
                                    }

                                    // Rows whose value text is accepted by setTextBoxValue are
                                    // pre-marked as checked.
                                    if (baseCtrl.setTextBoxValue(paraGroupInput[1]))
                                    {
                                        // enforce for updates only
                                        baseCtrl.setCheckedFlag(true);
                                    }
                                }
                                break;
                            }
                        }

                        // The search runs to the end only when no name matched, so iParam equals
                        // the parameter count exactly for an unknown name.
                        if (iParam >= ModuleDesc.Parameters.Length)
                        {

                            System.Windows.Forms.MessageBox.Show(Strings.TheParameterNameIsNotSupported + paraGroupInput[0], Strings.UnknownParamerter, MessageBoxButtons.OK, MessageBoxIcon.Hand);

                        }
                    }
                }


                if (tlpGroupPanel != null)
                {
                    if (tlpGroupPanel.Controls.Count > 0)
                    {
                        // Row just past the existing content: 18 controls in 6 columns give row 4,
                        // where an empty label is placed.
                        int iNewRow = (tlpGroupPanel.Controls.Count / tlpGroupPanel.ColumnCount) + 1;

                        Label dummyControl = new Label();
                        tlpGroupPanel.Controls.Add(control: dummyControl, column: 0, row: iNewRow);

                        // add a mouse-over handler for all labels
                        foreach (Control cCtrl in tlpGroupPanel.Controls)
                        {
                            if (cCtrl.GetType() == typeof(Label))
                            {
                                cCtrl.MouseHover += tableLayoutPanel_MouseHover;
                            }
                        }
                    }
                    tlpGroupPanel.ResumeLayout();
                }

                tlpPara.ResumeLayout();
                tlpPara.Show();

                // be sure that just in case no update is availble in the confirm-param-list, we disable the apply-all-button
                if (_enableConfirmButton != null)
                    _enableConfirmButton(false);

                // The button is disabled first; the bottom check then runs on each child panel and
                // can enable it again if every row is already checked.
                foreach (TableLayoutPanel cCtrl in tlpPara.Controls)
                {
                    tableLayoutPanel_Scroll(cCtrl, null);
                }

                if (iCountOfParameterControls > 0)
                {
                    bRetVal = true;
                }

            }
            catch (Exception e)
            {
                // The error is shown in a message box and the panel is made visible again, because
                // it may still be hidden from the earlier Hide call.
                MessageBox.Show(e.Message.ToString(), "showModuleParameter");
                tlpPara.Show();

            }

            return bRetVal;
        }

        /// <summary>
        /// Creates one row control in the sub-panel for a module parameter and chooses its value
        /// type from ParamType; the project item at the same index supplies accepted values and the
        /// formula only when its ident matches.
        /// </summary>
        public static CGenericBaseControl createParameterControl(TableLayoutPanel tlpGroupPanel, ProjectDataSet ProjectData, ParameterType tParam, int iParamIdx, int iNumber)
        {
            CGenericBaseControl baseCtrl = null;

            ProjectParamItem tProjParam = null;

            bool bAccepted = false;

            String strToolTip = String.Format(s_strParamIdentToolTipFormat, tParam.ParamIdent);

            if (ProjectData != null)
            {
                // The project item is looked up by the module parameter's index and used only when
                // the idents agree; otherwise the row shows the module description's own values.
                if (iParamIdx < ProjectData.m_Parameters.Length)
                {
                    if (tParam.ParamIdent == ProjectData.m_Parameters[iParamIdx].m_ParamIdent)
                    {
                        tProjParam = ProjectData.m_Parameters[iParamIdx];
                        bAccepted = tProjParam.m_Accepted;
                        if (tProjParam.m_Accepted)
                        {
                            // Accepted project values overwrite the value fields of tParam itself,
                            // so the caller's ParameterType object keeps them after this call.
                            tParam.ParamValue = tProjParam.m_iSelectedValue;
                            tParam.fParamValue = tProjParam.m_fSelectedValue;
                            tParam.sParamValue = tProjParam.m_sSelectedValue;
                        }
                    }
                }
            }


            // "Real" rows use float and the current float format string; every other type gets an
            // empty format.
            if (tParam.ParamType == L_PARAM_TYPE_REAL)
            {
                baseCtrl = new CConfirmRowControl<float>(tlpGroupPanel, tParam, tProjParam, tParam
                                                                                           .fParamValue, tParam
                                                                                           .fParamValueMin, tParam
                                                                                           .fParamValueMax,tParam
                                                                                           .ParamName, tParam
                                                                                           .ParamUnit, m_strFloatPrecision,tParam
                                                                                           .ParamType, tParam.ParamView,
                                                         true, bAccepted,strToolTip);
            }
            else if (tParam.ParamType == "String")
            {
                // String rows wrap the string value and the integer bounds, converted to text, in
                // CDummyString.
                CDummyString tVal = new CDummyString(tParam.sParamValue);
                CDummyString tMin = new CDummyString(tParam.ParamValueMin.ToString());
                CDummyString tMax = new CDummyString(tParam.ParamValueMax.ToString());

                baseCtrl = new CConfirmRowControl<CDummyString>(tlpGroupPanel, tParam, tProjParam,tVal,
                                                                                                tMin, tMax, tParam
                                                                                                     .ParamName, tParam
                                                                                                     .ParamUnit, "", tParam
                                                                                                     .ParamType, 
                                                              tParam.ParamView, true, bAccepted,strToolTip);
                
            }
            else if (tParam.ParamType == "Variant")
            {
                long tval = tParam.ParamValue;
                // The bounds start inverted so the first variant type replaces both; e.g. an Int
                // type with -10..10 and a UInt type with 0..200 give -10..200.
                long tvalMin = 4294967295L;
                long tvalMax = -2147483648L;

                for (int iVarGIdx = 0; iVarGIdx < tParam.VariantGroup.VariantTypes.Length; iVarGIdx++)
                {
                    ParameterVariantType tCurTypeLimit = tParam.VariantGroup.VariantTypes[iVarGIdx];
                    if (tCurTypeLimit.VariantType == "UInt")
                    {
                        // UInt limits are compared after a uint cast; the other types are compared
                        // as their stored values.
                        if ((uint)tCurTypeLimit.VariantValueMin < tvalMin)  tvalMin = (uint)tCurTypeLimit.VariantValueMin;
                        if ((uint)tCurTypeLimit.VariantValueMax > tvalMax) tvalMax = (uint)tCurTypeLimit.VariantValueMax;
                    }
                    else
                    {
                        if (tCurTypeLimit.VariantValueMin < tvalMin) tvalMin = tCurTypeLimit.VariantValueMin;
                        if (tCurTypeLimit.VariantValueMax > tvalMax) tvalMax = tCurTypeLimit.VariantValueMax;
                    }
                }

                // Variant rows hold a long value with the merged bounds and are shown as decimal
                // UInt.
                baseCtrl = new CConfirmRowControl<long>(tlpGroupPanel, tParam, tProjParam, tval,
                                                                                           tvalMin, tvalMax, tParam
                                                                                                                .ParamName, tParam
                                                                                                                .ParamUnit, "", "UInt", "ValueDec",
                                                              true, bAccepted,strToolTip);
            }
            else
            {
                String strType = tParam.ParamType;
                String strView = tParam.ParamView;
                // Digits parameters are handled as UInt and shown in hex.
                if (strType == "Digits")
                {
                    strType = "UInt";
                    strView = "ValueHex";
                }

                if (strType == "UInt")
                {
                    // UInt values and bounds are cast to uint; every remaining type becomes an
                    // Int32 row.
                    baseCtrl = new CConfirmRowControl<UInt32>(tlpGroupPanel, tParam, tProjParam, (uint)tParam.ParamValue,
                                                                                          (uint)tParam.ParamValueMin, (uint)tParam
                                                                                                                         .ParamValueMax, tParam
                                                                                                                                       .ParamName, tParam
                                                                                                                                       .ParamUnit, "", strType, strView,
                                                              true, bAccepted,strToolTip);
                }
                else
                {
                        
                    baseCtrl = new CConfirmRowControl<Int32>(tlpGroupPanel, tParam, tProjParam, tParam
                                                                                           .ParamValue, tParam
                                                                                           .ParamValueMin, tParam
                                                                                           .ParamValueMax,tParam
                                                                                           .ParamName, tParam
                                                                                           .ParamUnit, "", strType, strView,
                                                         true, bAccepted,strToolTip);
                }
            }
            // The formula is set only when a matching project item was found.
            if (tProjParam != null)
            {
                baseCtrl.setFormula(tProjParam.m_sParamFormula);
            }


            return baseCtrl;
        }

        /// <summary>
        /// Returns false when no commit delegate is registered; otherwise it returns the delegate's
        /// result.
        /// </summary>
        public static bool CommitParamValue(String ParamName, String ParamValue, String Formula)
        {
            bool bRetVal = false;
            if(_CommitParamValue != null)
            {
                bRetVal = _CommitParamValue.Invoke(ParamName, ParamValue, Formula);
            }
            return bRetVal;
        }

        /// <summary>
        /// Returns false when no revoke delegate is registered; otherwise it returns the delegate's
        /// result.
        /// </summary>
        public static bool RevokeParamValue(String ParamName)
        {
            bool bRetVal = false;
            if (_RevokeParamValue != null)
            {
                bRetVal = _RevokeParamValue.Invoke(ParamName);
            }
            return bRetVal;
        }

        /// <summary>
        /// This button accepts all the controls that are watched.
        /// It first iterates and checks if all controls have been accepted.  If one or some are disabled,
        /// A warning message is displayed and the checked state is not toggled.  If all are accepted, all the check boxes
        /// are toggled.
        /// 
        /// Another round over all parameters Check which parameters needs to be written. 
        /// Calling from Confirm Button
        /// </summary>
        /// <returns>True if no errors on "Accept All" </returns>
        public bool acceptAllParameters()
        {
            try
            {
                // The wait cursor covers both passes, and the finally block restores the default
                // cursor even on an early return.
                Cursor.Current = Cursors.WaitCursor;

				int iCtrlCount = 0;

                CGenericBaseControl baseCtrl;
                CheckBox chkCtrl;
                // The first pass changes nothing: the first row with a disabled checkbox produces
                // a warning, focuses that row's text box and ends with false, so no row gets
                // checked while any row cannot be.
                foreach (CGenericBaseControl curCtrl in getParamCtrlList())
                {
                    // Start with warnings
                    baseCtrl = curCtrl;
                    chkCtrl = baseCtrl.getCheckBox();
                    if (chkCtrl != null)
                    {
                        if (!chkCtrl.Enabled)
                        {
                            //We cannot accept values
                            MessageBox.Show(Strings.ParameterValueNotApplied, baseCtrl.getName(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            if (baseCtrl.getTextBox() != null)
                            {
                                baseCtrl.getTextBox().Focus();
                            }
                            return false;
                            
                        }
                    }

                }
                // Now do it for real
                foreach (CGenericBaseControl curCtrl in getParamCtrlList())
                {
                    baseCtrl = curCtrl;
                    chkCtrl = baseCtrl.getCheckBox();
                    if (chkCtrl != null)
                    {
                        // Only unchecked boxes are counted and set; the value is read back, and if
                        // it is still unchecked the method returns false, leaving the rows checked
                        // earlier in this loop checked.
                        if (!chkCtrl.Checked)
                        {
                            iCtrlCount++;
                            chkCtrl.Checked = true;
                            if (!chkCtrl.Checked)
                            {
                                return false;
                            }
                        }
                    }
                }
                // When nothing was newly checked, this is logged as information and the method
                // still returns true.
                if (iCtrlCount == 0)
                {
                    Utilities.CLogger.logMessageExt(Utilities.eErrorType.INF, Strings.NothingToCommit);

                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return true;
        }


        /// <summary>
        /// Check only the modified flags.
        /// This indicates that the parmaeter has been changed but not committed in the UI.
        /// </summary>
        /// <param name="bShowWarnings"></param>
        /// <returns></returns>
        public int checkUncommittedChanges(bool bShowWarnings)
        {
            // Counts the rows with unsaved edits (isModified); with bShowWarnings each one also
            // shows a blocking message box.
            int iUncommittedChanges = 0;
            foreach (CGenericBaseControl curCtrl in getParamCtrlList())
            {
                if (curCtrl.isModified())
                {
                    if (bShowWarnings)
                    {
                        MessageBox.Show(String.Format(Strings.ParameterValueNotCommittedWarn, curCtrl.getStrNewValue()), curCtrl.getName(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    iUncommittedChanges++;
                }
            }
            return iUncommittedChanges;
        }

        /// <summary>
        /// Check only the checked flags.
        /// This indicates that the parmaeter has not been applied/accepted in the UI.
        /// </summary>
        /// <param name="bShowWarnings"></param>
        /// <returns></returns>
        public int checkUncommitted(bool bShowWarnings)
        {
            // Counts the rows whose checked flag is not set; the scroll check calls this with
            // false and enables the confirm button only on 0.
            int iUncommittedChanges = 0;

            foreach (CGenericBaseControl curCtrl in getParamCtrlList())
            {
                bool bIsChecked = curCtrl.getCheckedFlag();
                if (!bIsChecked)
                {
                    if (bShowWarnings)
                    {
                        MessageBox.Show(String.Format(Strings.ParameterValueNotCommittedWarn, curCtrl.getStrNewValue()), curCtrl.getName(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    iUncommittedChanges++;
                }
            }
            return iUncommittedChanges;
        }

        /// <summary>
        /// Count the visible parameters of a group and how many of them are not accepted in the project.
        /// </summary>
        /// <param name="tModuleDesc"></param>
        /// <param name="tProject"></param>
        /// <param name="strGroupName"></param>
        /// <returns>Number of parameters in the group and number of uncommitted ones.</returns>
        public static Tuple<int, int> CountUncommittedGroup(ModuleDescription tModuleDesc, ProjectDataSet tProject, string strGroupName)
        {
            int iGroup = 0;
            int iUncommitted = 0;

            // Null inputs, or arrays of different length, return (0, 0), since the two arrays are
            // paired by index.
            if ((null != tModuleDesc) && (null != tProject))
            {
                if (tProject.m_Parameters.Length == tModuleDesc.Parameters.Length)
                {
                    for (int iParam = 0; iParam < tModuleDesc.Parameters.Length; iParam++)
                    {
                        ParameterType tParamInfo = tModuleDesc.Parameters[iParam];

                        if (tParamInfo.ParamGroupName == strGroupName)
                        {
                            if (tParamInfo.ParamVisible)
                            {
                                // Each visible group member counts as uncommitted at first and is
                                // taken back only if the project item at the same index has the
                                // same ident and is accepted; e.g. three visible members with one
                                // accepted give (3, 2).
                                ++iGroup;
                                ++iUncommitted;


                                if (tParamInfo.ParamIdent == tProject.m_Parameters[iParam].m_ParamIdent)
                                {
                                    ProjectParamItem tPItem = tProject.m_Parameters[iParam];
                                    if (tPItem.m_Accepted)
                                    {
                                        --iUncommitted;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return new Tuple<int, int>(iGroup, iUncommitted);
        }

        /// <summary>
        /// Count Uncommited items in ".poj"
        /// "poj" not contains all value so can't be used for "NOT COMMITED" things.
        /// </summary>
        /// <param name="tModuleDesc"></param>
        /// <param name="tProject"></param>
        /// <param name="lstInputValues"></param>
        /// <returns></returns>
        public static int CountUncommitted(ModuleDescription tModuleDesc, ProjectDataSet tProject, List<string[]> lstInputValues)
        {
            
            // Starts at the number of input entries, short ones included, which are never matched;
            // it stays there if either argument is null or the lengths differ.
            int iUncommitted = lstInputValues.Count;

            if((null != tModuleDesc) && (null != tProject))
            {
                if (tProject.m_Parameters.Length == tModuleDesc.Parameters.Length)
                {
                    int iParam;
                    foreach (string[] paraGroupInput in lstInputValues)
                    {
                        if (paraGroupInput.Length > 1)
                        {
                            for (iParam = 0; iParam < tModuleDesc.Parameters.Length; iParam++)
                            {
                                ParameterType tParamInfo = tModuleDesc.Parameters[iParam];
                                if (paraGroupInput[0] == tParamInfo.ParamName)
                                {
                                    // A matched entry is taken off only when the idents agree and
                                    // the project item is accepted; e.g. 5 entries of which 2
                                    // match accepted items give 3.
                                    if (tParamInfo.ParamIdent == tProject.m_Parameters[iParam].m_ParamIdent)
                                    {
                                        ProjectParamItem tPItem = tProject.m_Parameters[iParam];
                                        if (tPItem.m_Accepted)
                                        {
                                            --iUncommitted;
                                        }
                                    }
                                    // Stops at the first name match, whether or not that item was
                                    // accepted.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return iUncommitted;
        }
    }
}
