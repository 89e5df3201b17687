// Stand-in for the host's PluginForms reports, written from this code's calls: PMain.http_cashClick
// fills line_id, account_id_cash, PrintAmount, Note and date of one of six cash slips (income
// "Orlogo" or expense "Zarlaga", for paper width 5 = A5 sheet, 56 mm or 76 mm roll) and hands it to
// FormPlugin.ShowPrint. Each slip is a PrintDocument printing those values on one page; the six
// differ only by title and paper width.
using System;
using System.Drawing;
using System.Drawing.Printing;

namespace PluginForms
{
    /// <summary>One cash slip page: a title, then the slip's values, one per line.</summary>
    public abstract class CashSlipReport : PrintDocument
    {
        public int line_id;
        public int account_id_cash;
        public decimal PrintAmount;
        public string Note = string.Empty;
        public DateTime date = DateTime.Now;

        readonly string kind;
        readonly int widthMm; // 0 = A5 sheet

        protected CashSlipReport(string kind, int widthMm)
        {
            this.kind = kind;
            this.widthMm = widthMm;
            DocumentName = Title;
            PageBounds = widthMm == 0 ? new Rectangle(0, 0, 583, 827) : new Rectangle(0, 0, Hundredths(widthMm), Hundredths(100));
            int margin = widthMm == 0 ? 40 : 8;
            MarginBounds = Rectangle.Inflate(PageBounds, -margin, -margin);
            DefaultPageSettings.PaperSize = new PaperSize(widthMm == 0 ? "A5" : widthMm + " mm roll", PageBounds.Width, PageBounds.Height);
            DefaultPageSettings.Margins = new Margins(margin, margin, margin, margin);
        }

        /// <summary>The paper and the printed area, in 1/100 inch (Mono's PageSettings needs a printer to read them).</summary>
        public Rectangle PageBounds { get; }
        public Rectangle MarginBounds { get; }

        static int Hundredths(int mm) { return (int)Math.Round(mm / 25.4 * 100); }

        /// <summary>Slip kind and paper, e.g. "Кассын орлогын баримт (76 мм)".</summary>
        public string Title { get { return kind + (widthMm == 0 ? " (A5)" : " (" + widthMm + " мм)"); } }

        /// <summary>The text the page prints, title first.</summary>
        public string[] Lines
        {
            get
            {
                return new[]
                {
                    Title,
                    "Мөр (line_id): " + line_id,
                    "Касс данс (account_id_cash): " + account_id_cash,
                    "Дүн (amount): " + PrintAmount.ToString("N2"),
                    "Огноо (date): " + date.ToString("yyyy-MM-dd HH:mm"),
                    "Тайлбар (note): " + (Note ?? string.Empty),
                };
            }
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            RectangleF area = e.MarginBounds;
            float size = widthMm == 0 ? 11f : 7f;
            using (var titleFont = new Font(FontFamily.GenericSansSerif, size + 2, FontStyle.Bold))
            using (var font = new Font(FontFamily.GenericSansSerif, size))
            {
                float y = area.Top;
                string[] lines = Lines;
                for (int i = 0; i < lines.Length; i++)
                {
                    Font f = i == 0 ? titleFont : font;
                    SizeF used = e.Graphics.MeasureString(lines[i], f, (int)area.Width);
                    e.Graphics.DrawString(lines[i], f, Brushes.Black, new RectangleF(area.Left, y, area.Width, used.Height + 1));
                    y += used.Height + (i == 0 ? size : size / 3);
                }
            }
            e.HasMorePages = false;
        }
    }

    /// <summary>Cash income slip, A5 (PrinterPaperWidth 5).</summary>
    public class repCashOrlogo : CashSlipReport { public repCashOrlogo() : base("Кассын орлогын баримт", 0) { } }
    /// <summary>Cash income slip, 56 mm roll.</summary>
    public class repCashOrlogo56 : CashSlipReport { public repCashOrlogo56() : base("Кассын орлогын баримт", 56) { } }
    /// <summary>Cash income slip, 76 mm roll.</summary>
    public class repCashOrlogo76 : CashSlipReport { public repCashOrlogo76() : base("Кассын орлогын баримт", 76) { } }
    /// <summary>Cash expense slip, A5 (PrinterPaperWidth 5).</summary>
    public class repCashZarlaga : CashSlipReport { public repCashZarlaga() : base("Кассын зарлагын баримт", 0) { } }
    /// <summary>Cash expense slip, 56 mm roll.</summary>
    public class repCashZarlaga56 : CashSlipReport { public repCashZarlaga56() : base("Кассын зарлагын баримт", 56) { } }
    /// <summary>Cash expense slip, 76 mm roll.</summary>
    public class repCashZarlaga76 : CashSlipReport { public repCashZarlaga76() : base("Кассын зарлагын баримт", 76) { } }
}
