// Stand-in for the DGVPrinter print helper, outside code that no package registry serves. It is
// written from its callers: PrintPreviewDataGridView lays out a DataGridView's column headers,
// rows and cell colours with title, subtitle, footer, margins and page numbers on a PrintDocument
// and shows it in a PrintPreviewDialog.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace DGVPrinterHelper
{
    /// <summary>
    /// This stub's DGVCellDrawingEventArgs is empty, whereas the DGVPrinter class carries the
    /// graphics, drawing bounds, cell style, row, column and a Handled flag in it.
    /// </summary>
    public class DGVCellDrawingEventArgs : EventArgs
    {
    }

    public class DGVPrinter
    {
        public enum RowHeightSetting { DataHeight, CellHeight }

        public enum ColumnWidthSetting { DataWidth, CellWidth }

        public class ImbeddedImage
        {
            public Image theImage;

            /// <summary>
            /// In this stub upperleft always returns the top-left margin corner and ignores the
            /// page width and height; DGVPrinter's ImbeddedImage places the image from its
            /// alignment and location settings.
            /// </summary>
            public Point upperleft(int pagewidth, int pageheight, Margins margins)
            {
                return new Point(margins.Left, margins.Top);
            }
        }

        public string Title = "";
        public Font TitleFont = new Font("Tahoma", 12, FontStyle.Bold);
        public float TitleSpacing;
        public StringAlignment TitleAlignment = StringAlignment.Center;
        public string SubTitle = "";
        public Font SubTitleFont = new Font("Tahoma", 10, FontStyle.Bold);
        public float SubTitleSpacing;
        public StringAlignment SubTitleAlignment = StringAlignment.Center;
        public string Footer { get; set; } = "";
        public Font FooterFont = new Font("Tahoma", 8);
        public StringAlignment FooterAlignment = StringAlignment.Center;
        public float FooterSpacing;
        public bool PageNumbers = true;
        public bool PageNumberInHeader;
        public bool PrintRowHeaders;
        public StringAlignment HeaderCellAlignment = StringAlignment.Near;
        public DataGridViewCellStyle RowHeaderCellStyle;
        public RowHeightSetting RowHeight = RowHeightSetting.DataHeight;
        public ColumnWidthSetting ColumnWidth = ColumnWidthSetting.CellWidth;
        public Icon PreviewDialogIcon;
        public Margins PrintMargins { get; } = new Margins(60, 60, 40, 40);
        public PageSettings PageSettings { get; } = new PageSettings();

        private DataGridView m_dgvPrint;
        private int m_iNextRow;
        private int m_iPage;

        public void PrintPreviewDataGridView(DataGridView dgvPrint)
        {
            m_dgvPrint = dgvPrint;
            using (PrintDocument tDocument = new PrintDocument())
            using (PrintPreviewDialog dlgPreview = new PrintPreviewDialog())
            {
                tDocument.DefaultPageSettings.Landscape = PageSettings.Landscape;
                tDocument.DefaultPageSettings.Margins = PrintMargins;
                tDocument.BeginPrint += (s, e) => { m_iNextRow = 0; m_iPage = 0; };
                tDocument.PrintPage += PrintPage;
                dlgPreview.Document = tDocument;
                if (PreviewDialogIcon != null)
                    dlgPreview.Icon = PreviewDialogIcon;
                dlgPreview.ShowDialog();
            }
        }

        private void PrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rcArea = e.MarginBounds;
            Font tFont = m_dgvPrint.DefaultCellStyle.Font ?? m_dgvPrint.Font;
            m_iPage++;
            string strPage = PageNumbers ? "Page " + m_iPage : "";
            float fTop = rcArea.Top;
            fTop = DrawLine(g, Title, TitleFont, TitleAlignment, rcArea, fTop) + TitleSpacing;
            if (SubTitle.Length > 0)
                fTop = DrawLine(g, SubTitle, SubTitleFont, SubTitleAlignment, rcArea, fTop) + SubTitleSpacing;
            if (PageNumberInHeader)
                fTop = DrawLine(g, strPage, FooterFont, StringAlignment.Far, rcArea, fTop);
            float fFooterHeight = g.MeasureString(Footer + strPage, FooterFont, rcArea.Width).Height + FooterSpacing;
            float fBottom = rcArea.Bottom - fFooterHeight;

            List<string[]> lstRows = m_dgvPrint.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                .Select(r => Cells(r.HeaderCell.Value, r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToList();
            string[] astrHeader = Cells("", m_dgvPrint.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderCell.Value));
            float[] afWidth = new float[astrHeader.Length];
            for (int iCol = 0; iCol < afWidth.Length; iCol++)
            {
                int iGridCol = PrintRowHeaders ? iCol - 1 : iCol;
                afWidth[iCol] = (ColumnWidth == ColumnWidthSetting.CellWidth && iGridCol >= 0)
                    ? m_dgvPrint.Columns[iGridCol].Width
                    : lstRows.Select(r => r[iCol]).Concat(new[] { astrHeader[iCol] }).Max(s => g.MeasureString(s, tFont).Width) + 8;
            }
            float fScale = Math.Min(1F, rcArea.Width / afWidth.Sum());
            float fRowHeight = tFont.GetHeight(g) + 6;
            if (RowHeight == RowHeightSetting.CellHeight)
                fRowHeight = Math.Max(fRowHeight, m_dgvPrint.RowTemplate.Height);

            fTop = DrawRow(g, astrHeader, afWidth, fScale, fTop, fRowHeight, tFont, null, rcArea.Left, HeaderCellAlignment);
            while (m_iNextRow < lstRows.Count && fTop + fRowHeight <= fBottom)
            {
                DataGridViewRow tRow = m_dgvPrint.Rows[m_iNextRow];
                Color[] aColors = new Color[astrHeader.Length];
                for (int iCol = 0; iCol < tRow.Cells.Count; iCol++)
                    aColors[PrintRowHeaders ? iCol + 1 : iCol] = tRow.Cells[iCol].Style.BackColor;
                fTop = DrawRow(g, lstRows[m_iNextRow], afWidth, fScale, fTop, fRowHeight, tFont, aColors, rcArea.Left, StringAlignment.Near);
                m_iNextRow++;
            }
            DrawLine(g, (Footer + "    " + (PageNumberInHeader ? "" : strPage)).Trim(), FooterFont, FooterAlignment, rcArea, fBottom + FooterSpacing);
            e.HasMorePages = m_iNextRow < lstRows.Count;
        }

        private string[] Cells(object oRowHeader, IEnumerable<object> lstValues)
        {
            IEnumerable<object> lstCells = PrintRowHeaders ? new[] { oRowHeader }.Concat(lstValues) : lstValues;
            return lstCells.Select(v => Convert.ToString(v) ?? "").ToArray();
        }

        private static float DrawLine(Graphics g, string strText, Font tFont, StringAlignment eAlignment, Rectangle rcArea, float fTop)
        {
            if (string.IsNullOrEmpty(strText))
                return fTop;
            SizeF tSize = g.MeasureString(strText, tFont, rcArea.Width);
            g.DrawString(strText, tFont, Brushes.Black, new RectangleF(rcArea.Left, fTop, rcArea.Width, tSize.Height), new StringFormat { Alignment = eAlignment });
            return fTop + tSize.Height;
        }

        private static float DrawRow(Graphics g, string[] astrCells, float[] afWidth, float fScale, float fTop, float fHeight, Font tFont, Color[] aColors, float fLeft, StringAlignment eAlignment)
        {
            StringFormat tFormat = new StringFormat { Alignment = eAlignment, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter };
            for (int iCol = 0; iCol < astrCells.Length; iCol++)
            {
                RectangleF rcCell = new RectangleF(fLeft, fTop, afWidth[iCol] * fScale, fHeight);
                if (aColors != null && !aColors[iCol].IsEmpty)
                    g.FillRectangle(new SolidBrush(aColors[iCol]), rcCell);
                g.DrawRectangle(Pens.Black, rcCell.X, rcCell.Y, rcCell.Width, rcCell.Height);
                g.DrawString(astrCells[iCol], tFont, Brushes.Black, rcCell, tFormat);
                fLeft += rcCell.Width;
            }
            return fTop + fHeight;
        }
    }
}
