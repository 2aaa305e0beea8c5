/*
 * Builds a DataGridView that is never shown, holding one row per module parameter, and opens it in
 * a DGVPrinter print preview. The constructor creates the printer once and applies fixed page
 * settings. printParameterList formats the eight columns first, then fills the rows, then sets the
 * title, subtitle and footer, and finally opens the preview. Each row's text comes from a
 * parameter control built by CSafeParamViewer.createParameterControl and read through its getters.
 * printHeader and printFooter are virtual, so subclasses can change the page text while keeping
 * the same table.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SCTL;
using System.Resources;
using SCTLParamView.Properties;

namespace SCTLParamView
{
    public class CParameterListPrinter
    {
        /// <summary>
        /// Used when firstRowParamID is 1, e.g. ident 26 gives "0x001A".
        /// </summary>
        public static String s_strParamIdentFormat = "0x{0:X4}";

        /// <summary>
        /// Created in the constructor and reused by every printParameterList call.
        /// </summary>
        private DGVPrinterHelper.DGVPrinter m_DGVPrinter = null;
            
        public CParameterListPrinter()
        {
            m_DGVPrinter = new DGVPrinterHelper.DGVPrinter();
            bool bLandscape = true;
            configPrinterSettings(bLandscape);
        }

        /// <summary>
        /// firstRowParamID picks the first column: 0 gives a running number under "No.", 1 the hex
        /// ident, 2 the decimal ident; any nonzero value titles the column "ID". With bGenerated
        /// false, parameters marked auto or generated are left out.
        /// </summary>
        public void printParameterList(ModuleDescription ModuleDesc, ProjectDataSet ProjectData, bool bGenerated, int firstRowParamID)
        {
            // If either argument is null, nothing is printed and nothing is reported.
            if        (          ModuleDesc   != null  
                     &&  (       ProjectData  != null
                        )       )
            {
                // The grid is never added to a form; it only serves as the data source for the
                // printer.
                DataGridView    dgvPrintTable        = new DataGridView();                        
                dgvPrintTable.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;

                dgvPrintTable.Name                        = "dgvPrintParam";
                dgvPrintTable.ReadOnly                    = true;

                // Must run before copyParameterList, because it sets ColumnCount and each new row
                // is sized from it.
                formatParamTable(dgvPrintTable, firstRowParamID);
                copyParameterList(dgvPrintTable, ModuleDesc, ProjectData, bGenerated, firstRowParamID);

                printHeader(ProjectData, m_DGVPrinter);
                m_DGVPrinter.HeaderCellAlignment  = System.Drawing.StringAlignment.Near;

                m_DGVPrinter.RowHeaderCellStyle = dgvPrintTable.RowHeadersDefaultCellStyle;
                m_DGVPrinter.RowHeight = DGVPrinterHelper.DGVPrinter.RowHeightSetting.CellHeight;

                printFooter(ProjectData, m_DGVPrinter);

                // If copyParameterList stopped early on a null control, the preview still opens
                // with the rows added up to that point.
                m_DGVPrinter.PrintPreviewDataGridView(dgvPrintTable);
            }
        }

        protected virtual void printHeader(ProjectDataSet ProjectData, DGVPrinterHelper.DGVPrinter printer)
        {
            // Filled with the module name, project file name and description, in that order.
            printer.Title        = String.Format(Strings.ModuleX0ProjectX1VersionX2, ProjectData.m_ModuleName, ProjectData.m_ProjectFileName, ProjectData.m_Description);
            printer.TitleFont    = new System.Drawing.Font("Tahoma", 10, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            printer.TitleSpacing = (float)(20);
            printer.TitleAlignment = System.Drawing.StringAlignment.Near;

            // A non-empty parameter file name gives a subtitle with that name, the data set
            // version and the first CRC value, so m_CrcValues needs at least one element.
            // Otherwise the subtitle is blank, in a small font with no spacing.
            if ((ProjectData.m_ParamFileName.Length > 0))
            {
                printer.SubTitle = String.Format(Strings.UserX0ComputerX1UUIDX2, ProjectData.m_ParamFileName, ProjectData.m_DataSetVersion.ToString(), ProjectData.m_CrcValues[0]);
                printer.SubTitleFont = new System.Drawing.Font("Tahoma", 10, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
                printer.SubTitleSpacing = (float)(20);
                printer.SubTitleAlignment = System.Drawing.StringAlignment.Near;
            }
            else
            {
                printer.SubTitle = "";
                printer.SubTitleFont = new System.Drawing.Font("Tahoma", 6, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
                printer.SubTitleSpacing = (float)(0);
            }
        }

        protected virtual void printFooter(ProjectDataSet ProjectData, DGVPrinterHelper.DGVPrinter printer)
        {
            // The footer joins the manufacturer, the current local time as dd.MM.yyyy HH:mm:ss,
            // the user label with the Windows user name, and the signature text, each part
            // separated by four spaces.
            printer.Footer  = ProjectData.m_Manufacturer;
            printer.Footer += "    ";
            printer.Footer += DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss");
            printer.Footer += "    ";
            printer.Footer += Strings.User;
            printer.Footer += ": ";
            printer.Footer += Environment.UserName;
            printer.Footer += "    ";
            printer.Footer += Strings.CertifiedSignature;

            printer.FooterAlignment = System.Drawing.StringAlignment.Near;
        }

        /// <summary>
        /// Margins are in hundredths of an inch. Landscape is set both on the page settings and on
        /// the printer's default page settings.
        /// </summary>
        private void configPrinterSettings(bool bLandscape)
        {
            m_DGVPrinter.PageNumbers             = true;
            m_DGVPrinter.PageNumberInHeader      = false;
            m_DGVPrinter.PrintRowHeaders         = false;

            m_DGVPrinter.PrintMargins.Top         = 40;
            m_DGVPrinter.PrintMargins.Bottom      = 40;
            m_DGVPrinter.PrintMargins.Left        = 50;
            m_DGVPrinter.PrintMargins.Right       = 40;

            m_DGVPrinter.FooterSpacing           = (float)(5);

            m_DGVPrinter.PageSettings.Landscape  = bLandscape;
            m_DGVPrinter.PageSettings.PrinterSettings.DefaultPageSettings.Landscape = bLandscape;
                  
            // This is a local constant false, so only the DataWidth branch runs.
            bool bFitColumnsWidthOnOnePage = false;
            if (bFitColumnsWidthOnOnePage)
                m_DGVPrinter.ColumnWidth = DGVPrinterHelper.DGVPrinter.ColumnWidthSetting.CellWidth;
            else
                m_DGVPrinter.ColumnWidth = DGVPrinterHelper.DGVPrinter.ColumnWidthSetting.DataWidth;

            // Converts the bitmap resource to an icon handle for the preview window.
            System.Drawing.Icon icon = System.Drawing.Icon.FromHandle(
                Properties.Resources.d_print.GetHicon());
            m_DGVPrinter.PreviewDialogIcon = icon;
        }

        private void formatParamTable(DataGridView dgvPrintTable, int firstRowParamID)
        {
            dgvPrintTable.RowHeadersWidth                  = 20;
            dgvPrintTable.EnableHeadersVisualStyles        = false;

            dgvPrintTable.ColumnHeadersDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dgvPrintTable.RowHeadersDefaultCellStyle.Alignment    = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;

            dgvPrintTable.AutoSizeColumnsMode              = DataGridViewAutoSizeColumnsMode.None;

            // Titles the first column "ID" for any nonzero firstRowParamID and "No." for 0.
            String strIndexColHeaderTitle; 
            if (firstRowParamID != 0)
                strIndexColHeaderTitle = "ID";
            else
                strIndexColHeaderTitle = Strings.NumberDot;      // "No."
            
            // The order of these eight titles must match the order in which copyParameterList
            // fills newRow.
            String[] strColumnsTitle = {strIndexColHeaderTitle, Strings.Name, Strings.Value, Strings.Unit, Strings.Min, Strings.Max, Strings.Type, Strings.Committed};

            dgvPrintTable.ColumnCount = strColumnsTitle.Length;

            int iCol = 0;
            foreach (DataGridViewColumn col in dgvPrintTable.Columns)
            {
                col.HeaderCell.Value     = strColumnsTitle[iCol];
                col.AutoSizeMode         = DataGridViewAutoSizeColumnMode.None;
                col.SortMode             = DataGridViewColumnSortMode.NotSortable;
                iCol++;
            }
 
            dgvPrintTable.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dgvPrintTable.CellBorderStyle          = DataGridViewCellBorderStyle.Single;
            dgvPrintTable.GridColor                = System.Drawing.Color.Black;
            dgvPrintTable.SelectionMode            = DataGridViewSelectionMode.CellSelect;
            dgvPrintTable.MultiSelect              = false;
            dgvPrintTable.ReadOnly                 = true;

            // Runs once, before any rows exist, so the widths come from the headers. With
            // AutoSizeMode None they are not recalculated as rows are added.
            dgvPrintTable.AutoResizeColumns();
        }

        private void copyParameterList(DataGridView dgvPrintTable, ModuleDescription      ModuleDesc, ProjectDataSet    ProjectData, bool bGenerated, int firstRowParamID)
        {
            CGenericBaseControl      paramCtrl       = null;
            // Serves only as a host for the controls that createParameterControl creates. It stays
            // hidden and its layout is suspended, so adding controls does not trigger layout
            // passes.
            TableLayoutPanel         source_tlp      = new TableLayoutPanel();
            SplashBusy               busy            = new SplashBusy();
            int                      progress        = 0;
            // Counts the parameters that reach the table, so it excludes the skipped auto or
            // generated ones.
            int                      hiddenParamsCnt = 0;
            // Row index of the row being added, equal to the number of rows already in the table.
            int                      printListIndex  = 0;

             // ensure that the loading of the dataGridView is complete before the visible property is set to true.
            source_tlp.Visible = false;
            source_tlp.SuspendLayout();

            busy.Show();
            busy.SetInfoText(Strings.LoadingParametersForPrinting);

            // The same index addresses ModuleDesc.Parameters and ProjectData.m_Parameters, so the
            // two arrays are matched by position. With no parameters the loop does not run, which
            // avoids a division by zero below.
            for (int iPara = 0; iPara < ModuleDesc.Parameters.Length; iPara++)
            {
                String[]           newRow    = new String[dgvPrintTable.ColumnCount];      
                ParameterType      modDes    = ModuleDesc.Parameters[iPara];

                // The integer division runs left to right, truncating at each step. With 200
                // parameters and iPara 100: 1000/200=5, 5*100=500, 500/10=50. With 300 parameters
                // and iPara 150: 1000/300=3, then 450/10=45. Above 1000 parameters the first step
                // gives 0, so progress stays 0.
                progress  = 1000 / ModuleDesc.Parameters.Length * iPara / 10;
                busy.SetProgress(progress);

                if ((!bGenerated))
                {
                    // reduce the page count for the printer
                    ProjectParamItem projData  = null;
                    // A parameter is skipped only when the project has an entry at the same index
                    // with the same ident and an "auto" or "generated" formula. Parameters beyond
                    // the project array are always printed.
                    if (iPara < ProjectData.m_Parameters.Length)
                    {
                        projData  = ProjectData.m_Parameters[iPara];
                        // if we have autogenerated parameters in the set (either marked "auto" as formula or param labeled generated) don't display them
                        if ((modDes.ParamIdent == projData.m_ParamIdent) && ((projData.m_sParamFormula == "auto") || (projData.m_sParamFormula == "generated")))
                            continue;
                    }
                }

                hiddenParamsCnt++;      // we start with 1

                String strIndex;
                // For ident 300, mode 1 gives "0x012C", mode 2 gives "300", and any other mode
                // gives the running count.
                if (firstRowParamID == 1)
                    strIndex = String.Format(s_strParamIdentFormat, modDes.ParamIdent);
                else
                    if (firstRowParamID == 2)
                        strIndex = Convert.ToString(modDes.ParamIdent);
                    else
                        strIndex = Convert.ToString(hiddenParamsCnt);

                source_tlp.ColumnCount  = 8;
                // The control is placed into source_tlp, and every value printed below is read
                // from it.
                paramCtrl               = CSafeParamViewer.createParameterControl(source_tlp, ProjectData, modDes, iPara, strIndex);
                // On a null control, the parameter name is logged as an error, the splash is
                // closed, and the loop stops. Rows added so far remain in the table.
                if (paramCtrl == null)
                {
                    Utilities.CLogger.logMessageExt(Utilities.eErrorType.ERR, String.Format(Strings.NULLPointerWhenPrinting, modDes.ParamName));
                    busy.Close();
                    return;
                }

                // After the eight writes below, i is 8, so i-1 addresses the last column,
                // Committed.
                int i = 0;

                newRow[i++] = paramCtrl.getNumber();
                newRow[i++] = paramCtrl.getName();
                newRow[i++] = paramCtrl.getStrValueCtrlText();
                newRow[i++] = paramCtrl.getStrUnit();
                newRow[i++] = paramCtrl.getStrMin();
                newRow[i++] = paramCtrl.getStrMax();
                newRow[i++] = paramCtrl.getStrType();
                if (paramCtrl.getCheckedFlag())
                    newRow[i++] = Strings.Yes;
                else
                    newRow[i++] = Strings.No;

                // The string[] is passed directly as the params object[], so each string becomes
                // one cell value.
                dgvPrintTable.Rows.Add(newRow);

                // if parameter is commited set color to green
                if (paramCtrl.getCheckedFlag())
                    dgvPrintTable.Rows[printListIndex].Cells[i-1].Style.BackColor = System.Drawing.Color.PaleGreen;

                // The row header gets a 1-based row number, although configPrinterSettings turns
                // off printing of row headers.
                dgvPrintTable.Rows[printListIndex].HeaderCell.Value = Convert.ToString(printListIndex + 1);

                printListIndex++;
            } //end of param for loop

            // Closed only after all parameters have been processed; the early return above closes
            // it separately.
            busy.Close();
        }
    } // end of class
}
