// Stand-in for DevExpress XtraGrid (GridControl, GridView, BandedGridView, columns, bands, summaries),
// written from this code's calls. GridControl is a UserControl hosting a read-only DataGridView whose
// columns are the view's shown columns (in order, a band's columns only while the band is visible)
// and whose rows are the view's rows. Row handles are indexes into the view's rows: the rows of the
// DataSource (DataTable or DataView, in the DataView's order) that pass the auto-filter row.
// The auto-filter row is a strip of TextBoxes above the grid, one per shown column, named
// "filter_" + FieldName; typing keeps the rows whose display text of that column contains the text
// (case-insensitive). Summaries are computed over the view's rows and shown in a footer line.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    public class GridControl : UserControl, ISupportInitialize
    {
        public const int InvalidRowHandle = -2147483648;

        internal readonly InnerGrid Grid;
        internal readonly Panel FilterPanel;
        internal readonly Label Footer;
        object dataSource;
        BaseView mainView;
        int initCount;
        bool syncScheduled;

        public GridControl()
        {
            Grid = new InnerGrid(this) { Dock = DockStyle.Fill, TabIndex = 0 };
            FilterPanel = new Panel { Dock = DockStyle.Top, Height = 22, Visible = false };
            Footer = new Label { Dock = DockStyle.Bottom, Height = 20, AutoSize = false, Visible = false, TextAlign = ContentAlignment.MiddleLeft, BorderStyle = BorderStyle.FixedSingle };
            Controls.Add(Grid);
            Controls.Add(FilterPanel);
            Controls.Add(Footer);
            ViewCollection = new ViewRepositoryCollection(this);
            Grid.MouseDoubleClick += (s, e) => OnMouseDoubleClick(ToClient(e));
            Grid.MouseDown += (s, e) => OnMouseDown(ToClient(e));
            Grid.MouseUp += (s, e) => OnMouseUp(ToClient(e));
            Grid.DoubleClick += (s, e) => OnDoubleClick(e);
            Grid.Click += (s, e) => OnClick(e);
            Size = new Size(400, 200);
        }

        MouseEventArgs ToClient(MouseEventArgs e) => new MouseEventArgs(e.Button, e.Clicks, e.X + Grid.Left, e.Y + Grid.Top, e.Delta);

        public object DataSource
        {
            get => dataSource;
            set { dataSource = value; (mainView as ColumnView)?.OnDataSourceChanged(); }
        }

        public BaseView MainView
        {
            get => mainView;
            set
            {
                if (mainView == value) return;
                mainView = value;
                if (value == null) return;
                value.Attach(this);
                if (!ViewCollection.Contains(value)) ViewCollection.Add(value);
                (value as ColumnView)?.OnDataSourceChanged();
            }
        }

        public ViewRepositoryCollection ViewCollection { get; }
        public object MenuManager { get; set; }

        public void BeginInit() => initCount++;
        public void EndInit()
        {
            if (initCount > 0) initCount--;
            if (initCount == 0) (mainView as ColumnView)?.Sync();
        }
        internal bool Initializing => initCount > 0;

        protected override void OnContextMenuStripChanged(EventArgs e)
        {
            base.OnContextMenuStripChanged(e);
            Grid.ContextMenuStrip = ContextMenuStrip;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Grid.Focus();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            (mainView as ColumnView)?.Sync();
        }

        // Data changes arrive from the DataView's ListChanged (possibly off the UI thread); the grid is
        // brought up to date once, later, on the UI thread.
        internal void ScheduleSync()
        {
            if (syncScheduled || !IsHandleCreated || IsDisposed) return;
            syncScheduled = true;
            try { BeginInvoke((Action)(() => { syncScheduled = false; (mainView as ColumnView)?.Sync(); })); }
            catch (Exception) { syncScheduled = false; }
        }
    }

    internal class InnerGrid : DataGridView
    {
        readonly GridControl owner;
        public InnerGrid(GridControl owner)
        {
            this.owner = owner;
            ReadOnly = true;
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            RowHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = false;
            BackgroundColor = SystemColors.Window;
        }

        BaseView View => owner.MainView;

        // Mono's DataGridView moves its current cell to the first row when its handle is created or its
        // binding context changes; those moves are not the person's, so the view's focus is put back.
        internal bool Resetting;

        protected override void OnHandleCreated(EventArgs e)
        {
            Resetting = true;
            try { base.OnHandleCreated(e); } finally { Resetting = false; }
            Restore();
        }

        protected override void OnBindingContextChanged(EventArgs e)
        {
            Resetting = true;
            try { base.OnBindingContextChanged(e); } finally { Resetting = false; }
            Restore();
        }

        void Restore()
        {
            var v = View as ColumnView;
            v?.Sync();
            v?.MoveGridFocus();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            View?.RaiseKeyDown(e);
            if (e.KeyCode == Keys.Enter) e.Handled = true;
            if (!e.Handled) base.OnKeyDown(e);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if ((keyData & Keys.KeyCode) == Keys.Enter)
            {
                View?.RaiseKeyDown(new KeyEventArgs(keyData));
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }
    }

    public class ViewRepositoryCollection : Collection<BaseView>
    {
        readonly GridControl owner;
        internal ViewRepositoryCollection(GridControl owner) { this.owner = owner; }
        public void AddRange(BaseView[] views) { foreach (var v in views) if (!Contains(v)) Add(v); }
        protected override void InsertItem(int index, BaseView item) { base.InsertItem(index, item); item.Attach(owner); }
    }

    public class GridSummaryItem
    {
        internal GridColumn Column;
        public GridSummaryItem() { }
        public GridSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat)
        {
            SummaryType = summaryType; FieldName = fieldName ?? ""; DisplayFormat = displayFormat ?? "";
        }
        public SummaryItemType SummaryType { get; set; } = SummaryItemType.None;
        public string FieldName { get; set; } = "";
        public string DisplayFormat { get; set; } = "";
        public object SummaryValue => Column?.View?.ComputeSummary(this);

        internal string Text
        {
            get
            {
                object v = SummaryValue;
                if (v == null) return "";
                string f = string.IsNullOrEmpty(DisplayFormat) ? "{0}" : DisplayFormat;
                try { return string.Format(CultureInfo.CurrentCulture, f.Contains("{0") ? f : "{0:" + f + "}", v); }
                catch (FormatException) { return v.ToString(); }
            }
        }
    }

    public class GridColumnSummaryItem : GridSummaryItem
    {
        public GridColumnSummaryItem() { }
        public GridColumnSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat)
            : base(summaryType, fieldName, displayFormat) { }
        public GridColumnSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat, object tag)
            : base(summaryType, fieldName, displayFormat) { }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public DefaultBoolean AllowMerge { get; set; } = DefaultBoolean.Default;
    }

    public class GridColumn : Component
    {
        internal ColumnView view;
        bool visible;
        int pendingIndex = -1;
        string fieldName = "", caption = "";
        int width = 75;

        public GridColumn() { Summary = new GridColumnSummaryItemCollection(this); }

        public string Name { get; set; } = "";
        public string FieldName { get => fieldName; set { fieldName = value ?? ""; view?.LayoutChanged(true); } }
        public string Caption { get => caption; set { caption = value ?? ""; view?.LayoutChanged(false); } }
        public int Width { get => width; set { width = value; view?.LayoutChanged(false); } }
        public ColumnView View => view;

        // Visible and VisibleIndex are one thing, as in the real grid: hiding sets VisibleIndex to -1,
        // a VisibleIndex >= 0 shows the column at that place among the shown columns.
        public bool Visible
        {
            get => view != null ? view.visibleOrder.Contains(this) : visible;
            set
            {
                if (view != null) { if (value != Visible) view.SetVisibleIndex(this, value ? int.MaxValue : -1); }
                else visible = value;
            }
        }

        public int VisibleIndex
        {
            get => view != null ? view.visibleOrder.IndexOf(this) : (visible ? pendingIndex : -1);
            set
            {
                if (view != null) view.SetVisibleIndex(this, value);
                else { pendingIndex = value; visible = value >= 0; }
            }
        }
        internal int PendingIndex => pendingIndex;

        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public GridColumnSummaryItemCollection Summary { get; }
        public GridColumnSummaryItem SummaryItem
        {
            get
            {
                if (Summary.Count == 0) Summary.Add(new GridColumnSummaryItem());
                return (GridColumnSummaryItem)Summary[0];
            }
        }
        public RepositoryItem ColumnEdit { get; set; }
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
    }

    public class GridColumnSummaryItemCollection : Collection<GridSummaryItem>
    {
        readonly GridColumn owner;
        internal GridColumnSummaryItemCollection(GridColumn owner) { this.owner = owner; }
        public void AddRange(GridSummaryItem[] items) { foreach (var i in items) Add(i); }
        protected override void InsertItem(int index, GridSummaryItem item)
        {
            item.Column = owner;
            base.InsertItem(index, item);
        }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        readonly ColumnView view;
        internal GridColumnCollection(ColumnView view) { this.view = view; }

        // By FieldName first, then by Name.
        public GridColumn this[string fieldName] =>
            this.FirstOrDefault(c => c.FieldName == fieldName) ?? this.FirstOrDefault(c => c.Name == fieldName);

        public void AddRange(GridColumn[] columns)
        {
            foreach (var c in columns) Items.Add(c);
            view.ColumnsAdded(columns);
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            base.InsertItem(index, item);
            view.ColumnsAdded(new[] { item });
        }

        protected override void RemoveItem(int index)
        {
            var c = this[index];
            base.RemoveItem(index);
            view.ColumnRemoved(c);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum GridAnimationType { Default, NeverAnimate, AnimateFocusedItem, AnimateAllContent }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
        {
            PrevFocusedRowHandle = prevFocusedRowHandle; FocusedRowHandle = focusedRowHandle;
        }
        public int PrevFocusedRowHandle { get; }
        public int FocusedRowHandle { get; }
    }

    public class ColumnViewOptionsBehavior
    {
        public bool Editable { get; set; } = true;
    }

    public class BaseView : Component, ISupportInitialize
    {
        internal GridControl grid;
        int initCount;

        public string Name { get; set; } = "";

        public GridControl GridControl
        {
            get => grid;
            set
            {
                Attach(value);
                if (value != null && value.MainView == null) value.MainView = this;
            }
        }

        internal virtual void Attach(GridControl g) => grid = g;

        public void BeginInit() => initCount++;
        public void EndInit()
        {
            if (initCount > 0) initCount--;
            if (initCount == 0) (this as ColumnView)?.Sync();
        }
        internal bool Initializing => initCount > 0 || (grid != null && grid.Initializing);

        public event KeyEventHandler KeyDown;
        internal void RaiseKeyDown(KeyEventArgs e) => KeyDown?.Invoke(this, e);
    }

    // Rows, focus, columns and summaries. GridView adds the DataGridView that shows them.
    public class ColumnView : BaseView
    {
        internal readonly List<GridColumn> visibleOrder = new List<GridColumn>();
        internal readonly Dictionary<GridColumn, string> filters = new Dictionary<GridColumn, string>();
        DataView source;
        bool ownsSource;
        readonly List<DataRow> rows = new List<DataRow>();
        bool rowsDirty = true;
        protected bool layoutDirty = true;
        protected bool gridRowsDirty = true;
        int focused = GridControl.InvalidRowHandle;
        DataRow focusedRow;
        int reportedHandle = GridControl.InvalidRowHandle;
        DataRow reportedRow;
        bool reportedOnce;

        public ColumnView() { Columns = new GridColumnCollection(this); }

        public GridColumnCollection Columns { get; }
        public ColumnViewOptionsBehavior OptionsBehavior { get; } = new ColumnViewOptionsBehavior();
        public event FocusedRowChangedEventHandler FocusedRowChanged;

        // ---- columns
        internal void ColumnsAdded(IEnumerable<GridColumn> cols)
        {
            var pending = new List<GridColumn>();
            foreach (var c in cols)
            {
                bool show = c.Visible;
                c.view = this;
                if (show && !visibleOrder.Contains(c)) pending.Add(c);
            }
            foreach (var c in pending.OrderBy(c => c.PendingIndex < 0 ? int.MaxValue : c.PendingIndex))
            {
                if (c.PendingIndex >= 0) visibleOrder.Insert(Math.Min(c.PendingIndex, visibleOrder.Count), c);
                else visibleOrder.Add(c);
            }
            LayoutChanged(true);
        }

        internal void ColumnRemoved(GridColumn c)
        {
            visibleOrder.Remove(c);
            filters.Remove(c);
            c.view = null;
            LayoutChanged(true);
        }

        internal void SetVisibleIndex(GridColumn c, int index)
        {
            visibleOrder.Remove(c);
            if (index >= 0) visibleOrder.Insert(Math.Min(index, visibleOrder.Count), c);
            LayoutChanged(false);
        }

        // Columns in the order they are shown (only those shown).
        internal virtual List<GridColumn> DisplayColumns() => new List<GridColumn>(visibleOrder);
        public IList<GridColumn> VisibleColumns => DisplayColumns().AsReadOnly();

        internal void LayoutChanged(bool dataToo)
        {
            layoutDirty = true;
            if (dataToo) rowsDirty = true;
            if (grid != null && !Initializing) Sync();
        }

        // ---- data
        internal void OnDataSourceChanged()
        {
            if (source != null)
            {
                source.ListChanged -= OnListChanged;
                if (ownsSource) source.Dispose();
            }
            object ds = grid?.DataSource;
            if (ds is DataSet set) ds = set.Tables.Count > 0 ? set.Tables[0] : null;
            source = ds as DataView;
            ownsSource = false;
            if (source == null && ds is DataTable t) { source = new DataView(t); ownsSource = true; }
            if (source != null) source.ListChanged += OnListChanged;
            rowsDirty = true;
            layoutDirty = true;
            EnsureRows();
            focused = rows.Count > 0 ? 0 : GridControl.InvalidRowHandle;
            focusedRow = focused >= 0 ? rows[0] : null;
            reportedRow = null;
            if (grid != null && !Initializing) Sync();
            else ReportFocus();
        }

        void OnListChanged(object sender, ListChangedEventArgs e)
        {
            rowsDirty = true;
            grid?.ScheduleSync();
        }

        internal DataTable Table => source?.Table;

        void EnsureRows()
        {
            if (!rowsDirty) return;
            rowsDirty = false;
            gridRowsDirty = true;
            rows.Clear();
            if (source != null)
            {
                var active = filters.Where(f => !string.IsNullOrEmpty(f.Value)).ToList();
                try
                {
                    for (int i = 0; i < source.Count; i++)
                    {
                        DataRow r = source[i].Row;
                        if (active.All(f => DisplayText(r, f.Key).IndexOf(f.Value, StringComparison.CurrentCultureIgnoreCase) >= 0))
                            rows.Add(r);
                    }
                }
                catch (Exception) { rowsDirty = true; }
            }
            // keep the same data row focused when it is still there, else clamp the handle
            int idx = focusedRow != null ? rows.IndexOf(focusedRow) : -1;
            if (idx >= 0) focused = idx;
            else if (rows.Count == 0) focused = GridControl.InvalidRowHandle;
            else if (focused < 0) focused = 0;
            else if (focused >= rows.Count) focused = rows.Count - 1;
            focusedRow = focused >= 0 ? rows[focused] : null;
        }

        internal void Sync()
        {
            if (grid == null || Initializing) { ReportFocus(); return; }
            EnsureRows();
            SyncGrid();
            ReportFocus();
        }

        internal virtual void SyncGrid() { layoutDirty = false; gridRowsDirty = false; }
        internal virtual void MoveGridFocus() { }

        protected void ReportFocus()
        {
            if (reportedOnce && reportedHandle == focused && reportedRow == focusedRow) return;
            int prev = reportedHandle;
            reportedOnce = true;
            reportedHandle = focused;
            reportedRow = focusedRow;
            if (prev != focused || focusedRow != null)
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(prev, focused));
        }

        internal int RowsCount { get { EnsureRows(); return rows.Count; } }
        internal DataRow RowAt(int handle) { EnsureRows(); return handle >= 0 && handle < rows.Count ? rows[handle] : null; }

        // Called when the person moves the grid's current row.
        internal void FocusFromGrid(int handle)
        {
            if (handle < 0 || handle >= rows.Count || handle == focused) return;
            focused = handle;
            focusedRow = rows[handle];
            ReportFocus();
        }

        public int RowCount => RowsCount;

        // A negative handle is ignored while there are rows; a handle past the end focuses the last row.
        public int FocusedRowHandle
        {
            get { EnsureRows(); return focused; }
            set
            {
                EnsureRows();
                if (rows.Count == 0) focused = GridControl.InvalidRowHandle;
                else if (value < 0) return;
                else focused = Math.Min(value, rows.Count - 1);
                focusedRow = focused >= 0 ? rows[focused] : null;
                if (grid != null && !Initializing)
                {
                    if (layoutDirty || gridRowsDirty) SyncGrid();
                    else MoveGridFocus();
                }
                ReportFocus();
            }
        }

        public DataRow GetDataRow(int rowHandle) => RowAt(rowHandle);
        public DataRow GetFocusedDataRow() => RowAt(FocusedRowHandle);

        public object GetRowCellValue(int rowHandle, string fieldName) => Value(RowAt(rowHandle), fieldName);
        public object GetRowCellValue(int rowHandle, GridColumn column) => column == null ? null : GetRowCellValue(rowHandle, column.FieldName);

        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            var r = RowAt(rowHandle);
            return r == null || column == null ? "" : DisplayText(r, column);
        }

        public bool IsEditing => false;
        public void PostEditor() { }

        internal void RefreshData()
        {
            rowsDirty = true;
            gridRowsDirty = true;
            Sync();
        }

        internal void SetFilter(GridColumn c, string text)
        {
            filters[c] = text ?? "";
            RefreshData();
        }

        internal static object Value(DataRow r, string fieldName)
        {
            if (r == null || string.IsNullOrEmpty(fieldName)) return null;
            if (r.RowState == DataRowState.Deleted || r.RowState == DataRowState.Detached) return null;
            return r.Table.Columns.Contains(fieldName) ? r[fieldName] : null;
        }

        internal static string DisplayText(DataRow r, GridColumn c)
        {
            object v = Value(r, c.FieldName);
            if (v == null || v is DBNull) return "";
            string s = c.DisplayFormat.Format(v);
            if (s != null) return s;
            if (v is DateTime d) return d.ToString("d", CultureInfo.CurrentCulture);
            return Convert.ToString(v, CultureInfo.CurrentCulture);
        }

        internal object ComputeSummary(GridSummaryItem item)
        {
            if (source == null) return null;
            EnsureRows();
            string field = !string.IsNullOrEmpty(item.FieldName) && source.Table.Columns.Contains(item.FieldName)
                ? item.FieldName : item.Column?.FieldName;
            var vals = rows.Select(r => Value(r, field)).Where(v => v != null && !(v is DBNull)).ToList();
            switch (item.SummaryType)
            {
                case SummaryItemType.Count: return rows.Count;
                case SummaryItemType.Sum: return vals.Sum(v => ToDecimal(v));
                case SummaryItemType.Average: return vals.Count == 0 ? (object)null : vals.Average(v => ToDecimal(v));
                case SummaryItemType.Min: return vals.Count == 0 ? null : vals.OrderBy(v => v, Comparer<object>.Create(Compare)).First();
                case SummaryItemType.Max: return vals.Count == 0 ? null : vals.OrderBy(v => v, Comparer<object>.Create(Compare)).Last();
                default: return null;
            }
        }

        static decimal ToDecimal(object v)
        {
            try { return Convert.ToDecimal(v, CultureInfo.CurrentCulture); } catch { return 0m; }
        }

        static int Compare(object a, object b) =>
            a is IComparable ca && a.GetType() == b.GetType() ? ca.CompareTo(b) : ToDecimal(a).CompareTo(ToDecimal(b));
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        public bool InRow { get; internal set; }
        public bool InRowCell { get; internal set; }
        public int RowHandle { get; internal set; } = GridControl.InvalidRowHandle;
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }

    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    public class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column, AppearanceObject appearance)
        {
            RowHandle = rowHandle; Column = column; Appearance = appearance;
        }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public AppearanceObject Appearance { get; }
    }

    public class GridOptionsView
    {
        readonly GridView view;
        bool showAutoFilterRow, showFooter, columnAutoWidth = true;
        internal GridOptionsView(GridView view) { this.view = view; }
        public bool ShowAutoFilterRow { get => showAutoFilterRow; set { if (showAutoFilterRow == value) return; showAutoFilterRow = value; view.OnAutoFilterRowChanged(); } }
        public bool ShowFooter { get => showFooter; set { showFooter = value; view.LayoutChanged(false); } }
        public bool ColumnAutoWidth { get => columnAutoWidth; set { columnAutoWidth = value; view.LayoutChanged(false); } }
        public bool ShowGroupPanel { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public GridAnimationType AnimationType { get; set; }
    }

    public class GridOptionsSelection
    {
        readonly GridView view;
        bool multiSelect;
        GridMultiSelectMode mode;
        internal GridOptionsSelection(GridView view) { this.view = view; }
        public bool MultiSelect { get => multiSelect; set { multiSelect = value; view.ApplySelectionMode(); } }
        public GridMultiSelectMode MultiSelectMode { get => mode; set { mode = value; view.ApplySelectionMode(); } }
    }

    public class OptionsColumnLayout
    {
        public bool StoreAllOptions { get; set; }
        public bool StoreAppearance { get; set; }
    }

    public class OptionsLayoutGrid
    {
        public OptionsColumnLayout Columns { get; } = new OptionsColumnLayout();
        public bool StoreAllOptions { get; set; }
        public bool StoreAppearance { get; set; }
    }

    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
    }

    public class GridViewAppearances
    {
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
    }

    public class GridView : ColumnView
    {
        bool syncingGrid;
        GridControl hooked;

        public GridView()
        {
            OptionsView = new GridOptionsView(this);
            OptionsSelection = new GridOptionsSelection(this);
        }

        public GridOptionsView OptionsView { get; }
        public GridOptionsSelection OptionsSelection { get; }
        public OptionsLayoutGrid OptionsLayout { get; } = new OptionsLayoutGrid();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public int ColumnPanelRowHeight { get; set; } = -1;
        public event RowCellStyleEventHandler RowCellStyle;

        InnerGrid Grid => grid?.Grid;
        bool IsMain => grid != null && grid.MainView == this;

        internal override void Attach(GridControl g)
        {
            base.Attach(g);
            if (g == null) return;
            if (hooked == g) { ApplySelectionMode(); return; }
            hooked = g;
            var dg = g.Grid;
            dg.CurrentCellChanged += (s, e) => { if (IsMain && !syncingGrid && !dg.Resetting && dg.CurrentCell != null) FocusFromGrid(dg.CurrentCell.RowIndex); };
            dg.SelectionChanged += (s, e) => { if (IsMain && !syncingGrid && !dg.Resetting && dg.CurrentCell != null) FocusFromGrid(dg.CurrentCell.RowIndex); };
            dg.CellFormatting += (s, e) => { if (IsMain) FormatCell(e); };
            dg.ColumnWidthChanged += (s, e) => { if (IsMain) PlaceFilterBoxes(); };
            dg.Scroll += (s, e) => { if (IsMain) PlaceFilterBoxes(); };
            dg.Resize += (s, e) => { if (IsMain) PlaceFilterBoxes(); };
            ApplySelectionMode();
        }

        internal void ApplySelectionMode()
        {
            if (!IsMain) return;
            var dg = Grid;
            bool cells = OptionsSelection.MultiSelect && OptionsSelection.MultiSelectMode == GridMultiSelectMode.CellSelect;
            bool old = syncingGrid;
            syncingGrid = true;
            try
            {
                dg.MultiSelect = OptionsSelection.MultiSelect;
                dg.SelectionMode = cells ? DataGridViewSelectionMode.CellSelect : DataGridViewSelectionMode.FullRowSelect;
            }
            finally { syncingGrid = old; }
            MoveGridFocus();
        }

        internal void OnAutoFilterRowChanged()
        {
            if (!OptionsView.ShowAutoFilterRow) filters.Clear();
            LayoutChanged(true);
        }

        // ---- building the DataGridView
        internal override void SyncGrid()
        {
            if (!IsMain) { base.SyncGrid(); return; }
            bool old = syncingGrid;
            syncingGrid = true;
            try
            {
                if (layoutDirty) BuildColumns();
                if (gridRowsDirty) BuildRows();
            }
            finally { syncingGrid = old; }
            layoutDirty = false;
            gridRowsDirty = false;
            MoveGridFocus();
            UpdateFooter();
        }

        void BuildColumns()
        {
            var dg = Grid;
            dg.Rows.Clear();
            dg.Columns.Clear();
            bool fill = OptionsView.ColumnAutoWidth;
            foreach (var c in DisplayColumns())
            {
                DataGridViewColumn dc = IsBool(c) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                dc.Name = string.IsNullOrEmpty(c.Name) ? c.FieldName : c.Name;
                dc.HeaderText = string.IsNullOrEmpty(c.Caption) ? c.FieldName : c.Caption;
                dc.Width = c.Width > 0 ? c.Width : 75;
                dc.Tag = c;
                dc.ReadOnly = true;
                dc.SortMode = DataGridViewColumnSortMode.NotSortable;
                if (fill) dc.FillWeight = Math.Max(1, dc.Width);
                dg.Columns.Add(dc);
            }
            dg.AutoSizeColumnsMode = fill ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            gridRowsDirty = true;
            BuildFilterStrip();
        }

        bool IsBool(GridColumn c)
        {
            var t = Table;
            return t != null && t.Columns.Contains(c.FieldName) && t.Columns[c.FieldName].DataType == typeof(bool);
        }

        void BuildRows()
        {
            var dg = Grid;
            dg.Rows.Clear();
            if (dg.Columns.Count == 0) return;
            var cols = dg.Columns.Cast<DataGridViewColumn>().Select(dc => (GridColumn)dc.Tag).ToArray();
            var bools = cols.Select(IsBool).ToArray();
            int n = RowsCount;
            for (int h = 0; h < n; h++)
            {
                var r = RowAt(h);
                var vals = new object[cols.Length];
                for (int i = 0; i < cols.Length; i++)
                {
                    if (bools[i]) { var v = Value(r, cols[i].FieldName); vals[i] = v is bool b && b; }
                    else vals[i] = DisplayText(r, cols[i]);
                }
                dg.Rows.Add(vals);
            }
        }

        internal override void MoveGridFocus()
        {
            if (!IsMain) return;
            var dg = Grid;
            int h = FocusedRowHandle;
            bool old = syncingGrid;
            syncingGrid = true;
            try
            {
                if (h >= 0 && h < dg.Rows.Count && dg.Columns.Count > 0)
                {
                    var cc = dg.CurrentCell;
                    int col = cc != null && cc.ColumnIndex >= 0 ? cc.ColumnIndex : FirstDisplayedColumn(dg);
                    if (cc == null || cc.RowIndex != h) dg.CurrentCell = dg.Rows[h].Cells[col];
                    if (!OptionsSelection.MultiSelect && !dg.Rows[h].Selected && dg.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
                        dg.Rows[h].Selected = true;
                }
                else if (h < 0 && dg.CurrentCell != null && dg.Rows.Count == 0) dg.CurrentCell = null;
            }
            catch (Exception) { }
            finally { syncingGrid = old; }
        }

        static int FirstDisplayedColumn(DataGridView dg)
        {
            var first = dg.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Visible);
            return first != null ? first.Index : 0;
        }

        void UpdateFooter()
        {
            var parts = new List<string>();
            foreach (var c in DisplayColumns())
                foreach (var s in c.Summary)
                    if (s.SummaryType != SummaryItemType.None)
                        parts.Add((string.IsNullOrEmpty(c.Caption) ? c.FieldName : c.Caption) + ": " + s.Text);
            grid.Footer.Text = string.Join("    ", parts);
            grid.Footer.Visible = OptionsView.ShowFooter && parts.Count > 0;
        }

        void BuildFilterStrip()
        {
            var panel = grid.FilterPanel;
            foreach (Control c in panel.Controls.Cast<Control>().ToList()) { panel.Controls.Remove(c); c.Dispose(); }
            panel.Visible = OptionsView.ShowAutoFilterRow;
            if (!OptionsView.ShowAutoFilterRow) return;
            foreach (DataGridViewColumn dc in Grid.Columns)
            {
                var col = (GridColumn)dc.Tag;
                var tb = new TextBox { Name = "filter_" + col.FieldName, Tag = col, AccessibleName = dc.HeaderText };
                filters.TryGetValue(col, out var text);
                tb.Text = text ?? "";
                tb.TextChanged += (s, e) => SetFilter(col, tb.Text);
                panel.Controls.Add(tb);
            }
            PlaceFilterBoxes();
        }

        void PlaceFilterBoxes()
        {
            if (!IsMain || !grid.FilterPanel.Visible) return;
            var dg = Grid;
            int x = (dg.RowHeadersVisible ? dg.RowHeadersWidth : 0) + 1;
            try { x -= dg.HorizontalScrollingOffset; } catch (Exception) { }
            var boxes = grid.FilterPanel.Controls.OfType<TextBox>().ToList();
            foreach (DataGridViewColumn dc in dg.Columns)
            {
                var tb = boxes.FirstOrDefault(b => b.Tag == dc.Tag);
                if (tb == null) continue;
                tb.SetBounds(x, 0, Math.Max(dc.Width, 10), grid.FilterPanel.Height);
                x += dc.Width;
            }
        }

        void FormatCell(DataGridViewCellFormattingEventArgs e)
        {
            var dg = Grid;
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.ColumnIndex >= dg.Columns.Count) return;
            var col = dg.Columns[e.ColumnIndex].Tag as GridColumn;
            if (col == null) return;
            Color back = Color.Empty, fore = Color.Empty;
            if (OptionsView.EnableAppearanceEvenRow && e.RowIndex % 2 == 1 && !Appearance.EvenRow.BackColor.IsEmpty) back = Appearance.EvenRow.BackColor;
            if (OptionsView.EnableAppearanceOddRow && e.RowIndex % 2 == 0 && !Appearance.OddRow.BackColor.IsEmpty) back = Appearance.OddRow.BackColor;
            if (!col.AppearanceCell.BackColor.IsEmpty) back = col.AppearanceCell.BackColor;
            if (!col.AppearanceCell.ForeColor.IsEmpty) fore = col.AppearanceCell.ForeColor;
            var app = new AppearanceObject { BackColor = back, ForeColor = fore };
            RowCellStyle?.Invoke(this, new RowCellStyleEventArgs(e.RowIndex, col, app));
            if (!app.BackColor.IsEmpty)
            {
                e.CellStyle.BackColor = app.BackColor;
                if (app.BackColor != back) e.CellStyle.SelectionBackColor = app.BackColor;
            }
            if (!app.ForeColor.IsEmpty)
            {
                e.CellStyle.ForeColor = app.ForeColor;
                if (app.ForeColor != fore) e.CellStyle.SelectionForeColor = app.ForeColor;
            }
            if (app.Font != null) e.CellStyle.Font = app.Font;
        }

        // ---- selection and hit testing
        int GridColumnIndex(GridColumn column)
        {
            var dg = Grid;
            if (dg == null || column == null) return -1;
            foreach (DataGridViewColumn dc in dg.Columns) if (dc.Tag == column) return dc.Index;
            return -1;
        }

        void EnsureSynced()
        {
            if (grid != null && !Initializing && (layoutDirty || gridRowsDirty)) Sync();
        }

        public int SelectedRowsCount => GetSelectedRows().Length;

        // Handles of the rows with a selected cell, ascending; without MultiSelect, the focused row.
        public int[] GetSelectedRows()
        {
            int f = FocusedRowHandle;
            if (!OptionsSelection.MultiSelect || !IsMain) return f >= 0 ? new[] { f } : new int[0];
            EnsureSynced();
            var set = new SortedSet<int>();
            foreach (DataGridViewCell c in Grid.SelectedCells) if (c.RowIndex >= 0) set.Add(c.RowIndex);
            foreach (DataGridViewRow r in Grid.SelectedRows) if (r.Index >= 0) set.Add(r.Index);
            return set.ToArray();
        }

        // Columns with a selected cell in the row, in shown order.
        public GridColumn[] GetSelectedCells(int rowHandle)
        {
            if (!IsMain) return new GridColumn[0];
            EnsureSynced();
            var dg = Grid;
            if (rowHandle < 0 || rowHandle >= dg.Rows.Count) return new GridColumn[0];
            var row = dg.Rows[rowHandle];
            return dg.Columns.Cast<DataGridViewColumn>().OrderBy(dc => dc.DisplayIndex)
                .Where(dc => row.Cells[dc.Index].Selected).Select(dc => (GridColumn)dc.Tag).ToArray();
        }

        public bool IsCellSelected(int rowHandle, GridColumn column)
        {
            if (!IsMain) return false;
            var dg = Grid;
            int ci = GridColumnIndex(column);
            if (ci < 0 || rowHandle < 0 || rowHandle >= dg.Rows.Count) return false;
            return dg.Rows[rowHandle].Cells[ci].Selected;
        }

        public void SelectRow(int rowHandle)
        {
            if (!IsMain) return;
            EnsureSynced();
            if (rowHandle >= 0 && rowHandle < Grid.Rows.Count)
                foreach (DataGridViewCell c in Grid.Rows[rowHandle].Cells) c.Selected = true;
        }

        public void SelectCell(int rowHandle, GridColumn column)
        {
            if (!IsMain) return;
            EnsureSynced();
            int ci = GridColumnIndex(column);
            if (ci >= 0 && rowHandle >= 0 && rowHandle < Grid.Rows.Count) Grid.Rows[rowHandle].Cells[ci].Selected = true;
        }

        public void ClearSelection()
        {
            if (IsMain) Grid.ClearSelection();
        }

        // pt is in GridControl client coordinates.
        public GridHitInfo CalcHitInfo(Point pt)
        {
            var hi = new GridHitInfo();
            if (!IsMain) return hi;
            EnsureSynced();
            var dg = Grid;
            var ht = dg.HitTest(pt.X - dg.Left, pt.Y - dg.Top);
            switch (ht.Type)
            {
                case DataGridViewHitTestType.Cell:
                    hi.InRow = hi.InRowCell = true; hi.RowHandle = ht.RowIndex; break;
                case DataGridViewHitTestType.RowHeader:
                    hi.InRow = true; hi.RowHandle = ht.RowIndex; break;
            }
            return hi;
        }
    }
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridColumn : GridColumn
    {
        internal GridBand ownerBand;
        public GridBand OwnerBand
        {
            get => ownerBand;
            set
            {
                if (ownerBand == value) return;
                ownerBand?.Columns.Remove(this);
                value?.Columns.Add(this);
            }
        }
        public int RowIndex { get; set; }
        public int ColVIndex { get; set; } = -1;
    }

    public class BandedGridColumnCollection : Collection<BandedGridColumn>
    {
        readonly GridBand band;
        internal BandedGridColumnCollection(GridBand band) { this.band = band; }
        protected override void InsertItem(int index, BandedGridColumn item)
        {
            if (item.ownerBand != null && item.ownerBand != band) item.ownerBand.Columns.Remove(item);
            if (Contains(item)) return;
            base.InsertItem(index, item);
            item.ownerBand = band;
            band.View?.LayoutChanged(false);
        }
        protected override void RemoveItem(int index)
        {
            var c = this[index];
            base.RemoveItem(index);
            if (c.ownerBand == band) c.ownerBand = null;
            band.View?.LayoutChanged(false);
        }
    }

    public class GridBand : Component
    {
        internal BandedGridView view;
        string caption = "";
        bool visible = true;
        int visibleIndex = -1;

        public GridBand() { Columns = new BandedGridColumnCollection(this); }

        public string Name { get; set; } = "";
        public string Caption { get => caption; set { caption = value ?? ""; view?.LayoutChanged(false); } }
        public bool Visible { get => visible; set { visible = value; view?.LayoutChanged(false); } }
        public int VisibleIndex { get => visibleIndex; set { visibleIndex = value; view?.LayoutChanged(false); } }
        public int Width { get; set; }
        public BandedGridColumnCollection Columns { get; }
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        internal BandedGridView View => view;
    }

    public class GridBandCollection : Collection<GridBand>
    {
        readonly BandedGridView view;
        internal GridBandCollection(BandedGridView view) { this.view = view; }
        public GridBand this[string name] => this.FirstOrDefault(b => b.Name == name) ?? this.FirstOrDefault(b => b.Caption == name);
        public void AddRange(GridBand[] bands) { foreach (var b in bands) Add(b); }
        protected override void InsertItem(int index, GridBand item)
        {
            base.InsertItem(index, item);
            item.view = view;
            view.LayoutChanged(false);
        }
        protected override void RemoveItem(int index)
        {
            this[index].view = null;
            base.RemoveItem(index);
            view.LayoutChanged(false);
        }
    }

    // Columns are shown band by band (bands in VisibleIndex order, hidden bands left out); within a
    // band in their VisibleIndex order. Columns without a band come last.
    public class BandedGridView : GridView
    {
        public BandedGridView() { Bands = new GridBandCollection(this); }
        public GridBandCollection Bands { get; }

        internal override List<GridColumn> DisplayColumns()
        {
            var bands = Bands.Select((b, i) => new { b, i })
                .OrderBy(x => x.b.VisibleIndex < 0 ? int.MaxValue : x.b.VisibleIndex).ThenBy(x => x.i)
                .Select(x => x.b).ToList();
            var result = new List<GridColumn>();
            foreach (var band in bands)
                if (band.Visible)
                    result.AddRange(visibleOrder.Where(c => (c as BandedGridColumn)?.OwnerBand == band));
            foreach (var c in visibleOrder)
            {
                var band = (c as BandedGridColumn)?.OwnerBand;
                if (band == null || (!bands.Contains(band) && band.Visible)) result.Add(c);
            }
            return result;
        }
    }
}
