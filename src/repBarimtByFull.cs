/*
 * Prints the return document whose id is full_id. OnBeginPrint resets the line counter and loads a
 * Header table and a Lines table into one DataSet, picking the header table by the is_OF_DB
 * setting. OnPrintPage draws the title and the first header row, then numbered lines. The
 * printedLines field carries the position from page to page, so a long list continues on the next
 * page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using PluginInterface;

namespace Pos_Move_Butsaalt
{
    /// <summary>
    /// Буцаалтын баримт: the printable document of full_id, its header and its lines.
    /// </summary>
    public class repBarimtByFull : PrintDocument
    {
        public string full_id = String.Empty;
        DataSet dataSet = new DataSet();
        int printedLines;

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            // Reset before loading so that each print job starts again from the first line and its
            // first page draws the title and header.
            printedLines = 0;
            FormPlugin.DBRes.AddParam(new SqlParameter("@th_id", SqlDbType.NVarChar, 200)).Value = full_id;
            if (FormPlugin.DefaultSettings.is_OF_DB)
                FormPlugin.DBRes.Fill(dataSet, "select * from th_Move_Butsaalt_Portal_u_RenvoVik l where l.[th_Move_Butsaalt_id]=@th_id", "Header");
            else
                FormPlugin.DBRes.Fill(dataSet, "select * from th_Move_Butsaalt l where l.[th_Move_Butsaalt_id]=@th_id", "Header");
            FormPlugin.DBRes.AddParam(new SqlParameter("@th_id", SqlDbType.NVarChar, 200)).Value = full_id;
            FormPlugin.DBRes.Fill(dataSet, "fetch_sp_08_Select_Move_Butsaalt_u1_u_RenvoVik", "Lines", CommandType.StoredProcedure);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            using (Font font = new Font(FontFamily.GenericSansSerif, 9f))
            using (Font title = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold))
            {
                // h is one text line's height plus 2 for spacing, and every header and body line
                // moves y down by it.
                float x = e.MarginBounds.Left, y = e.MarginBounds.Top, h = font.GetHeight(e.Graphics) + 2;
                if (printedLines == 0)
                {
                    e.Graphics.DrawString("Буцаалтын баримт №" + full_id, title, Brushes.Black, x, y);
                    y += title.GetHeight(e.Graphics) + 6;
                    if (dataSet.Tables["Header"].Rows.Count > 0)
                    {
                        DataRow r = dataSet.Tables["Header"].Rows[0];
                        e.Graphics.DrawString("Дугаар: " + r["Butsaalt1Num"] + "    Огноо: " + r["Butsaalt1DT"] + "    ДДТД: " + r["bill_num"], font, Brushes.Black, x, y);
                        y += h;
                        e.Graphics.DrawString("Тайлбар: " + r["Notes"], font, Brushes.Black, x, y);
                        y += h * 2;
                    }
                }
                DataTable lines = dataSet.Tables["Lines"];
                // A line is drawn only while a full line still fits above the bottom margin; for
                // example, with y starting at 100, h 16 and the bottom at 1000, drawing goes on
                // while y is below 984, so 56 lines fit.
                while (printedLines < lines.Rows.Count && y + h < e.MarginBounds.Bottom)
                {
                    // The post-increment makes the number printed before each line start at 1.
                    DataRow line = lines.Rows[printedLines++];
                    e.Graphics.DrawString(printedLines + ". " + line["Notes"] + "    " + line["Dinero"] + " x    " + line["TotalSum"], font, Brushes.Black, x, y);
                    y += h;
                }
                // Setting HasMorePages makes the print system call OnPrintPage again, which
                // resumes at printedLines without the title.
                e.HasMorePages = printedLines < lines.Rows.Count;
            }
        }
    }
}
