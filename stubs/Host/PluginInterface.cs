// Stand-in for the host's PluginInterface (the plug-in base form, its data access, settings, rights,
// module calls and the lookup editor _btnEdit), written from this code's calls in src/*.cs.
//
// What the host does before opening a plug-in form (see example/):
//   FormPlugin.DBRes.Conn = openConnection;       // used by DBRes.Fill and as every new form's Conn
//   FormPlugin.UserID = 7;
//   FormPlugin.UserRights.isEditable = ...;       // copied into a form by SetPermissionVars()
//   FormPlugin.DefaultSettings.is_OF_DB = ...;    // and the other settings
// Test hook (only tests set it): ModuleAnswerForTests; tests read LastPrintDocument; ExportFolder
// chooses where ToExcel writes.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace PluginInterface
{
    /// <summary>The rights of the signed-in user, as the host sets them (all true by default).</summary>
    public class UserRightsInfo
    {
        public bool isEditable = true, isBatlah = true, isDeletable = true, is_can_see_cost = true, is_can_repair_others = true;
    }

    /// <summary>The host's settings the plug-in reads.</summary>
    public class HostSettings
    {
        public bool is_OF_DB = true;               // the "OF" database (accounting tab, extra items)
        public int PrinterPaperWidth = 76;         // 5 (A5), 56 or 76 (mm roll)
        public int active_warehouse_id;            // the user's current warehouse
        public bool IsRequirePartnerOnZeeleer;     // a partner is required when a balance remains
        public bool is_enable_VAT = true;          // VAT receipts may be returned
    }

    /// <summary>Holder of the delegate type ShowLoading runs.</summary>
    public static class FLoadingForm
    {
        public delegate void TheProcess();
    }

    /// <summary>Base form of every plug-in form.</summary>
    public class FormPlugin : Form
    {
        public SqlConnection Conn = DBRes.Conn;
        public bool isEditable, isBatlah, isDeletable, is_can_see_cost, is_can_repair_others;
        public bool IsDBChanged;
        public bool isLoading = true;
        public object[] paramList;
        public object[] resultList;

        public static int UserID;
        public static UserRightsInfo UserRights = new UserRightsInfo();
        public static HostSettings DefaultSettings = new HostSettings();

        /// <summary>Folder ToExcel writes to (default: the user's temp folder).</summary>
        public static string ExportFolder = Path.GetTempPath();
        public static PrintDocument LastPrintDocument;
        /// <summary>Tests only: answers ShowModule instead of the stand-in dialog (null = Cancel).</summary>
        public static Func<string, object[], object[]> ModuleAnswerForTests;

        /// <summary>Copies the user's rights (UserRights) into this form.</summary>
        public void SetPermissionVars()
        {
            isEditable = UserRights.isEditable;
            isBatlah = UserRights.isBatlah;
            isDeletable = UserRights.isDeletable;
            is_can_see_cost = UserRights.is_can_see_cost;
            is_can_repair_others = UserRights.is_can_repair_others;
        }

        /// <summary>Runs the process now, on this thread, with a wait cursor; exceptions pass through.</summary>
        public void ShowLoading(FLoadingForm.TheProcess process)
        {
            if (process == null) return;
            Cursor old = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try { process(); }
            finally { Cursor.Current = old; }
        }

        /// <summary>
        /// Shows a modal preview of the report: its pages are drawn into images (RenderPages), which needs no printer; the preview's Print button sends the report to the
        /// default printer (a message tells when there is none).
        /// </summary>
        public void ShowPrint(PrintDocument report)
        {
            if (report == null) return;
            LastPrintDocument = report;
            Bitmap[] rendered = RenderPages(report);

            using (var preview = new Form { Text = report.DocumentName, Size = new Size(700, 800), StartPosition = FormStartPosition.CenterScreen, ShowInTaskbar = false })
            {
                var pages = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, BackColor = Color.Gray };
                foreach (Bitmap page in rendered)
                    pages.Controls.Add(new PictureBox { Image = page, SizeMode = PictureBoxSizeMode.AutoSize, Margin = new Padding(10) });
                var bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
                var print = new Button { Name = "print", Text = "Print", AutoSize = true };
                var close = new Button { Name = "close", Text = "Close", AutoSize = true, DialogResult = DialogResult.Cancel };
                print.Click += (s, e) =>
                {
                    try { report.PrintController = new StandardPrintController(); report.Print(); }
                    catch (Exception ex) { MessageBox.Show(preview, ex.Message, preview.Text); }
                };
                bar.Controls.AddRange(new Control[] { print, close });
                preview.Controls.Add(pages);
                preview.Controls.Add(bar);
                preview.CancelButton = close;
                if (Visible) preview.ShowDialog(this); else preview.ShowDialog();
            }
        }

        /// <summary>
        /// Draws every page of the report into a bitmap, 2 pixels per 1/100 inch, raising its BeginPrint,
        /// PrintPage (while HasMorePages, at most 500) and EndPrint. PrintDocument.Print is not used:
        /// under Mono it needs an installed printer. The page is the report's paper when it can be read
        /// (PluginForms slips say theirs), else A4 with 1 inch margins.
        /// </summary>
        public static Bitmap[] RenderPages(PrintDocument report)
        {
            Rectangle page, margins;
            if (report is PluginForms.CashSlipReport slip) { page = slip.PageBounds; margins = slip.MarginBounds; }
            else
            {
                try
                {
                    PageSettings ps = report.DefaultPageSettings;
                    page = new Rectangle(0, 0, ps.PaperSize.Width, ps.PaperSize.Height);
                    if (ps.Landscape) page = new Rectangle(0, 0, page.Height, page.Width);
                    margins = Rectangle.FromLTRB(ps.Margins.Left, ps.Margins.Top, page.Width - ps.Margins.Right, page.Height - ps.Margins.Bottom);
                }
                catch (InvalidPrinterException)
                {
                    page = new Rectangle(0, 0, 827, 1169);
                    margins = Rectangle.Inflate(page, -100, -100);
                }
            }

            var pages = new List<Bitmap>();
            var args = new PrintEventArgs();
            Raise(report, "OnBeginPrint", args);
            if (args.Cancel) return pages.ToArray();
            PrintPageEventArgs e;
            do
            {
                var bmp = new Bitmap(Math.Max(1, page.Width * 2), Math.Max(1, page.Height * 2));
                bmp.SetResolution(100, 100);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    g.PageUnit = GraphicsUnit.Pixel;
                    g.ScaleTransform(2, 2);
                    e = new PrintPageEventArgs(g, margins, page, report.DefaultPageSettings);
                    Raise(report, "OnPrintPage", e);
                }
                if (e.Cancel) { bmp.Dispose(); break; }
                pages.Add(bmp);
            } while (e.HasMorePages && pages.Count < 500);
            Raise(report, "OnEndPrint", args);
            return pages.ToArray();
        }

        static void Raise(PrintDocument report, string method, EventArgs e)
        {
            try
            {
                typeof(PrintDocument).GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(report, new object[] { e });
            }
            catch (System.Reflection.TargetInvocationException ex) when (ex.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
        }

        /// <summary>
        /// Writes the grid's shown columns (captions, in shown order) and shown rows (display text) to
        /// a CSV file with a UTF-8 BOM, ExportFolder\name_yyyyMMdd_HHmmss_fff.csv; tells its path and
        /// returns it.
        /// </summary>
        public string ToExcel(string name, GridControl grid)
        {
            var view = grid?.MainView as ColumnView;
            if (view == null) throw new ArgumentException("The grid has no column view.", nameof(grid));
            IList<DevExpress.XtraGrid.Columns.GridColumn> cols = view.VisibleColumns;

            var sb = new StringBuilder();
            sb.Append(string.Join(",", cols.Select(c => Csv(string.IsNullOrEmpty(c.Caption) ? c.FieldName : c.Caption)))).Append("\r\n");
            for (int h = 0; h < view.RowCount; h++)
                sb.Append(string.Join(",", cols.Select(c => Csv(view.GetRowCellDisplayText(h, c))))).Append("\r\n");

            string safe = new string((string.IsNullOrWhiteSpace(name) ? "export" : name.Trim())
                .Select(ch => Path.GetInvalidFileNameChars().Contains(ch) ? '_' : ch).ToArray());
            string folder = string.IsNullOrEmpty(ExportFolder) ? Path.GetTempPath() : ExportFolder;
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, safe + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff", CultureInfo.InvariantCulture) + ".csv");
            File.WriteAllText(path, sb.ToString(), new UTF8Encoding(true));

            MessageBox.Show(path, "Excel");
            return path;
        }

        static string Csv(string s)
        {
            s = s ?? "";
            return s.IndexOfAny(new[] { ',', '"', '\r', '\n', ';' }) >= 0 || s != s.Trim()
                ? "\"" + s.Replace("\"", "\"\"") + "\"" : s;
        }

        /// <summary>Shows the error message.</summary>
        public void SetOrShowErrMsg(string msg)
        {
            if (Visible) MessageBox.Show(this, msg, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            else MessageBox.Show(msg, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Focuses the view's row whose <paramref name="field"/> equals <paramref name="value"/> (compared
        /// as text); with <paramref name="selectRow"/> that row also becomes the only selected one.
        /// Rows of <paramref name="table"/> (the view's data) are matched; false when none matches.
        /// </summary>
        public bool SetFocusNewRow_OnGrid(GridView view, DataTable table, object value, string field, bool selectRow = false)
        {
            if (view == null || string.IsNullOrEmpty(field) || (table != null && !table.Columns.Contains(field))) return false;
            string key = NULL.Contains(value) ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
            for (int h = 0; h < view.RowCount; h++)
            {
                DataRow r = view.GetDataRow(h);
                if (r == null || !r.Table.Columns.Contains(field)) continue;
                object v = r[field];
                string text = NULL.Contains(v) ? null : Convert.ToString(v, CultureInfo.InvariantCulture);
                if (text != key) continue;
                view.FocusedRowHandle = h;
                if (selectRow) { view.ClearSelection(); view.SelectRow(h); }
                return true;
            }
            return false;
        }

        /// <summary>
        /// The date a document is stored with: the calendar day of <paramref name="date"/>; its own time
        /// of day when it has one, otherwise (a bare date, 00:00:00) the time of day of
        /// <paramref name="openedAt"/>, the moment the document was opened, so same-day documents keep
        /// the order they were made in. With <paramref name="endOfDay"/> the day's last second instead.
        /// </summary>
        public DateTime ReviseDateTime(DateTime date, DateTime openedAt, bool endOfDay)
        {
            if (endOfDay) return date.Date.AddDays(1).AddSeconds(-1);
            return date.TimeOfDay != TimeSpan.Zero ? date : date.Date + openedAt.TimeOfDay;
        }

        /// <summary>
        /// Opens a module by name and returns it with its resultList. Modules of other plug-ins are
        /// not loaded here: a stand-in dialog shows the name and parameters and takes the result values
        /// typed by the person (Cancel gives a null resultList); ModuleAnswerForTests answers instead.
        /// </summary>
        public static FormPlugin ShowModule(string name, object[] parameters)
        {
            if (ModuleAnswerForTests != null)
                return new FormPlugin { paramList = parameters, resultList = ModuleAnswerForTests(name, parameters) };
            var dlg = new ModuleStandIn(name, parameters);
            DialogResult answer = dlg.ShowDialog();
            dlg.resultList = answer == DialogResult.OK ? ModuleStandIn.Parse(dlg.Answer.Text) : null;
            dlg.Dispose();
            return dlg;
        }

        /// <summary>True for null and DBNull.</summary>
        public static class NULL
        {
            public static bool Contains(object x) { return x == null || x is DBNull; }
        }

        /// <summary>The host's data access on its connection.</summary>
        public static class DBRes
        {
            /// <summary>The host's open connection (set by the host).</summary>
            public static SqlConnection Conn;

            /// <summary>Parameters for the next Fill (never null).</summary>
            public static List<SqlParameter> Params { get; } = new List<SqlParameter>();

            public static SqlParameter AddParam(SqlParameter p)
            {
                Params.Add(p);
                return p;
            }

            /// <summary>Fill with the command type guessed: a bare name (one identifier) is a procedure.</summary>
            public static void Fill(DataSet ds, string sql, string table)
            {
                Fill(ds, sql, table, IsBareName(sql) ? CommandType.StoredProcedure : CommandType.Text);
            }

            /// <summary>
            /// Runs sql with the added parameters (null values sent as NULL) and replaces table
            /// <paramref name="table"/> of <paramref name="ds"/> with a new table of the result (new
            /// columns included). The parameters are cleared whatever happens; SQL errors pass through.
            /// </summary>
            public static void Fill(DataSet ds, string sql, string table, CommandType type)
            {
                if (ds == null) throw new ArgumentNullException(nameof(ds));
                SqlParameter[] args = Params.ToArray();
                Params.Clear();
                if (Conn == null) throw new InvalidOperationException("DBRes.Conn is not set: the host sets it before opening a plug-in.");
                if (string.IsNullOrEmpty(table)) table = "Table";

                var result = new DataTable(table);
                using (var cmd = new SqlCommand(type == CommandType.StoredProcedure ? sql.Trim() : sql, Conn) { CommandType = type })
                {
                    foreach (var p in args)
                    {
                        if (p.Value == null) p.Value = DBNull.Value;
                        cmd.Parameters.Add(p);
                    }
                    try
                    {
                        using (var da = new SqlDataAdapter(cmd)) da.Fill(result);
                    }
                    finally { cmd.Parameters.Clear(); }
                }
                if (ds.Tables.Contains(table)) ds.Tables.Remove(ds.Tables[table]);
                ds.Tables.Add(result);
            }

            static bool IsBareName(string sql)
            {
                return sql != null && Regex.IsMatch(sql.Trim(), @"^[\p{L}_#\[][\p{L}\p{N}_#$@\.\[\]]*$");
            }
        }
    }

    /// <summary>The stand-in for a module of another plug-in: shows what was asked, takes the answer.</summary>
    public class ModuleStandIn : FormPlugin
    {
        static readonly Dictionary<string, string> Expected = new Dictionary<string, string>
        {
            { "PW010008", "receipt number (bill_num)" },
            { "Pos_Move_Butsaalt_Partner", "partner id; partner list changed (true/false)" },
            { "Pos_Move_Butsaalt_Mongol_account", "line changed (true/false)" },
            { "Pos_OrguulehEsehJAgsaaltOD", "any values (OK with none = found, Cancel = nothing found)" },
        };

        public readonly TextBox Answer;
        public readonly string ModuleName;

        public ModuleStandIn(string name, object[] parameters)
        {
            ModuleName = name;
            paramList = parameters;
            Text = "Module " + name;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(460, 300);

            var lines = new List<string> { "Module: " + name };
            if (parameters != null)
                for (int i = 0; i < parameters.Length; i++)
                    lines.Add("[" + i + "] " + (parameters[i] == null ? "null" : parameters[i] is DBNull ? "DBNull"
                        : Convert.ToString(parameters[i], CultureInfo.InvariantCulture) + "  (" + parameters[i].GetType().Name + ")"));
            var info = new TextBox { Name = "info", Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical,
                Location = new Point(10, 10), Size = new Size(440, 170), Text = string.Join("\r\n", lines) };
            string hint;
            Expected.TryGetValue(name ?? "", out hint);
            var label = new Label { Location = new Point(10, 188), Size = new Size(440, 32),
                Text = "Result values separated by ';'" + (hint != null ? ": " + hint : "") + ". Empty value = null." };
            Answer = new TextBox { Name = "answer", Location = new Point(10, 224), Size = new Size(440, 20) };
            var ok = new Button { Name = "ok", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(294, 262), Size = new Size(75, 26) };
            var cancel = new Button { Name = "cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(375, 262), Size = new Size(75, 26) };
            Controls.AddRange(new Control[] { info, label, Answer, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>"12; true;;x" gives {12, "true", null, "x"}; whole numbers become ints.</summary>
        public static object[] Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return new object[0];
            return text.Split(';').Select(part =>
            {
                string t = part.Trim();
                int n;
                if (t.Length == 0) return null;
                if (int.TryParse(t, NumberStyles.Integer, CultureInfo.InvariantCulture, out n)) return (object)n;
                return t;
            }).ToArray();
        }
    }

    /// <summary>The host's shared helpers.</summary>
    public static class _static
    {
        /// <summary>The host's image resources: a blank 16x16 placeholder for any name.</summary>
        public static ResourceManager rm = new PlaceholderImages();

        /// <summary>True when the mouse point (GridControl coordinates) is on a data row of the view.</summary>
        public static bool _MouseCheck(MouseEventArgs e, GridView view)
        {
            if (e == null || view == null) return false;
            var hit = view.CalcHitInfo(new Point(e.X, e.Y));
            return hit.InRow && hit.RowHandle >= 0 && hit.RowHandle < view.RowCount;
        }

        class PlaceholderImages : ResourceManager
        {
            public override object GetObject(string name) { return new Bitmap(16, 16); }
            public override object GetObject(string name, CultureInfo culture) { return new Bitmap(16, 16); }
        }
    }

    /// <summary>
    /// The host's lookup editor. Setting a non-empty _sSQL loads ds through DBRes.Fill; the list shows
    /// column _sViewValue of each row and the chosen row is the one whose id is _choosed_id (-1: none).
    /// The Delete button clears the choice; the Ellipsis button opens module _moduleName with
    /// {_choosed_id, _user_id} and takes slot 0 of its answer as the new id. _topmost is raised before
    /// the list drops down.
    /// </summary>
    public class _btnEdit : LookUpEdit
    {
        public delegate void topmost();
        public event topmost _topmost;

        public DataSet ds = new DataSet();
        public string _moduleName = "";
        public int _user_id = -1;
        public bool IsForBarcode;
        string sql = "", viewValue = "";

        public _btnEdit()
        {
            if (Editor is ComboBox combo) combo.DropDown += (s, e) => _topmost?.Invoke();
            ButtonClick += OwnButtonClick;
        }

        public string _sSQL
        {
            get { return sql; }
            set
            {
                sql = value ?? "";
                if (sql.Trim().Length > 0) Reload();
            }
        }

        public string _sViewValue
        {
            get { return viewValue; }
            set { viewValue = value ?? ""; Properties.DisplayMember = viewValue; }
        }

        /// <summary>id of the chosen row, -1 for none; setting it chooses that row.</summary>
        public int _choosed_id
        {
            get
            {
                object v = EditValue;
                int id;
                return !FormPlugin.NULL.Contains(v) && int.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), out id) ? id : -1;
            }
            set
            {
                if (value < 0) { EditValue = null; return; }
                DataRow row = FindRow(value);
                EditValue = row != null ? row["id"] : (object)value;
            }
        }

        /// <summary>Value of column <paramref name="col"/> of the chosen row (null when none).</summary>
        public object _GetColumnValue(string col)
        {
            DataRow row = FindRow(_choosed_id);
            return row != null && row.Table.Columns.Contains(col) ? row[col] : null;
        }

        void Reload()
        {
            int keep = _choosed_id;
            FormPlugin.DBRes.Fill(ds, sql, "Table");
            Properties.BeginInit();
            Properties.ValueMember = "id";
            Properties.DisplayMember = viewValue;
            Properties.DataSource = ds.Tables[0];
            Properties.EndInit();
            _choosed_id = FindRow(keep) != null ? keep : -1;
        }

        DataRow FindRow(int id)
        {
            if (id < 0 || ds.Tables.Count == 0 || !ds.Tables[0].Columns.Contains("id")) return null;
            string key = id.ToString(CultureInfo.InvariantCulture);
            return ds.Tables[0].Rows.Cast<DataRow>().FirstOrDefault(r =>
                r.RowState != DataRowState.Deleted && Convert.ToString(r["id"], CultureInfo.InvariantCulture) == key);
        }

        void OwnButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Delete) { _choosed_id = -1; return; }
            if (e.Button.Kind != ButtonPredefines.Ellipsis || string.IsNullOrEmpty(_moduleName)) return;
            _topmost?.Invoke();
            object[] r = FormPlugin.ShowModule(_moduleName, new object[] { _choosed_id, _user_id }).resultList;
            int id;
            if (r != null && r.Length > 0 && !FormPlugin.NULL.Contains(r[0])
                && int.TryParse(Convert.ToString(r[0], CultureInfo.InvariantCulture), out id))
                _choosed_id = id;
        }
    }
}
