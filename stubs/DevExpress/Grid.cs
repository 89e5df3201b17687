// Stand-in for DevExpress XtraGrid, written from this code's calls: the view is shown in a read-only
// DataGridView; row handles index the DataTable rows that pass the auto-filter row (TextBoxes
// "filter_" + FieldName); Sum/Count summaries are shown in a footer line.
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
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// GridControl hosts a DataGridView, a filter strip and a footer label. Its MainView, a
    /// ColumnView, turns the bound DataTable into a filtered list of rows, uses their indexes as
    /// row handles and copies them into the DataGridView as display text. Changes only mark state
    /// dirty and are applied in Sync. Sync is held back while the control or the view is between
    /// BeginInit and EndInit, and for ListChanged it is posted once through BeginInvoke. The
    /// syncingGrid and Resetting flags keep the DataGridView's own current-cell events from being
    /// read back as the person's focus changes.
    /// </summary>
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
            Grid = new InnerGrid(this) { Dock = DockStyle.Fill };
            FilterPanel = new Panel { Dock = DockStyle.Top, Height = 22, Visible = false };
            Footer = new Label { Dock = DockStyle.Bottom, Height = 20, Visible = false };
            Controls.Add(Grid);
            Controls.Add(FilterPanel);
            Controls.Add(Footer);
            Grid.MouseDoubleClick += (s, e) => OnMouseDoubleClick(new MouseEventArgs(e.Button, e.Clicks, e.X + Grid.Left, e.Y + Grid.Top, e.Delta));
        }

        internal ColumnView View => mainView as ColumnView;

        public object DataSource
        {
            get => dataSource;
            set { dataSource = value; View?.OnDataSourceChanged(); }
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
                View?.OnDataSourceChanged();
            }
        }

        public ItemCollection<BaseView> ViewCollection { get; } = new ItemCollection<BaseView>();
        public object MenuManager { get; set; }

        public void BeginInit() => initCount++;
        public void EndInit()
        {
            if (initCount > 0) initCount--;
            if (initCount == 0) View?.Sync();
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
            View?.Sync();
        }

        // Data changes (ListChanged) are shown once, later, on the UI thread.
        internal void ScheduleSync()
        {
            if (syncScheduled || !IsHandleCreated || IsDisposed) return;
            syncScheduled = true;
            try { BeginInvoke((Action)(() => { syncScheduled = false; View?.Sync(); })); }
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
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = false;
        }

        // Mono moves the current cell to row 0 on handle creation and binding context changes.
        internal bool Resetting;

        protected override void OnHandleCreated(EventArgs e) => Reset(() => base.OnHandleCreated(e));
        protected override void OnBindingContextChanged(EventArgs e) => Reset(() => base.OnBindingContextChanged(e));

        void Reset(Action baseCall)
        {
            Resetting = true;
            try { baseCall(); } finally { Resetting = false; }
            owner.View?.Sync();
            owner.View?.MoveGridFocus();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            owner.MainView?.RaiseKeyDown(e);
            if (e.KeyCode == Keys.Enter) e.Handled = true;
            if (!e.Handled) base.OnKeyDown(e);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if ((keyData & Keys.KeyCode) == Keys.Enter)
            {
                owner.MainView?.RaiseKeyDown(new KeyEventArgs(keyData));
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }
    }

    public class GridSummaryItem
    {
        internal GridColumn Column;
        internal SummaryItemType SummaryType;
        internal string FieldName, DisplayFormat;
        public object SummaryValue => Column?.view?.ComputeSummary(this);

        internal string Text
        {
            get
            {
                object v = SummaryValue;
                if (v == null) return "";
                try { return string.Format(CultureInfo.CurrentCulture, DisplayFormat.Length > 0 ? DisplayFormat : "{0}", v); }
                catch (FormatException) { return v.ToString(); }
            }
        }
    }

    public class GridColumnSummaryItem : GridSummaryItem
    {
        public GridColumnSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat)
        {
            SummaryType = summaryType; FieldName = fieldName; DisplayFormat = displayFormat;
        }
        /// <summary>
        /// The tag is dropped here, while DevExpress keeps it in the summary item's Tag.
        /// </summary>
        public GridColumnSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat, object tag)
            : this(summaryType, fieldName, displayFormat) { }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn : Component
    {
        internal ColumnView view;
        bool visible;
        internal int pendingIndex = -1;
        string fieldName = "", caption = "";

        public GridColumn() { Summary = new GridColumnSummaryItemCollection(this); }

        public string Name { get; set; } = "";
        public string FieldName { get => fieldName; set { fieldName = value ?? ""; view?.LayoutChanged(true); } }
        public string Caption { get => caption; set { caption = value ?? ""; view?.LayoutChanged(false); } }
        public int Width { get; set; } = 75;
        internal string Header => caption.Length > 0 ? caption : fieldName;

        // Hiding sets VisibleIndex to -1; a VisibleIndex >= 0 shows the column at that place.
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

        public Options OptionsColumn { get; } = new Options();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public GridColumnSummaryItemCollection Summary { get; }
        public GridColumnSummaryItem SummaryItem
        {
            get
            {
                if (Summary.Count == 0) Summary.Add(new GridColumnSummaryItem(SummaryItemType.None, "", ""));
                return (GridColumnSummaryItem)Summary[0];
            }
        }
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
    }

    public class GridColumnSummaryItemCollection : ItemCollection<GridSummaryItem>
    {
        readonly GridColumn owner;
        internal GridColumnSummaryItemCollection(GridColumn owner) { this.owner = owner; }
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

        public GridColumn this[string fieldName] =>
            this.FirstOrDefault(c => c.FieldName == fieldName) ?? this.FirstOrDefault(c => c.Name == fieldName);

        public void AddRange(GridColumn[] columns)
        {
            foreach (var c in columns) Items.Add(c);
            view.ColumnsAdded(columns);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum GridAnimationType { Default, AnimateAllContent }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    /// <summary>
    /// No event data is carried, unlike DevExpress, whose arguments give the previous and the new
    /// focused row handle; handlers must read FocusedRowHandle from the view.
    /// </summary>
    public class FocusedRowChangedEventArgs : EventArgs { }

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

    // Rows, focus, columns and summaries; GridView shows them.
    public class ColumnView : BaseView
    {
        internal readonly List<GridColumn> visibleOrder = new List<GridColumn>();
        internal readonly Dictionary<GridColumn, string> filters = new Dictionary<GridColumn, string>();
        DataView source;
        readonly List<DataRow> rows = new List<DataRow>();
        bool rowsDirty = true;
        internal bool layoutDirty = true;
        internal bool gridRowsDirty = true;
        int focused = GridControl.InvalidRowHandle;
        DataRow focusedRow;
        int reportedHandle = GridControl.InvalidRowHandle;
        DataRow reportedRow;
        bool reportedOnce;

        public ColumnView() { Columns = new GridColumnCollection(this); }

        public GridColumnCollection Columns { get; }
        public Options OptionsBehavior { get; } = new Options();
        public event FocusedRowChangedEventHandler FocusedRowChanged;

        internal void ColumnsAdded(IEnumerable<GridColumn> cols)
        {
            var pending = new List<GridColumn>();
            foreach (var c in cols)
            {
                bool show = c.Visible;
                c.view = this;
                if (show && !visibleOrder.Contains(c)) pending.Add(c);
            }
            foreach (var c in pending.OrderBy(c => c.pendingIndex < 0 ? int.MaxValue : c.pendingIndex))
            {
                if (c.pendingIndex >= 0) visibleOrder.Insert(Math.Min(c.pendingIndex, visibleOrder.Count), c);
                else visibleOrder.Add(c);
            }
            LayoutChanged(true);
        }

        internal void SetVisibleIndex(GridColumn c, int index)
        {
            visibleOrder.Remove(c);
            if (index >= 0) visibleOrder.Insert(Math.Min(index, visibleOrder.Count), c);
            LayoutChanged(false);
        }

        internal virtual List<GridColumn> DisplayColumns() => new List<GridColumn>(visibleOrder);
        public IList<GridColumn> VisibleColumns => DisplayColumns().AsReadOnly();

        internal void LayoutChanged(bool dataToo)
        {
            layoutDirty = true;
            if (dataToo) rowsDirty = true;
            if (grid != null && !Initializing) Sync();
        }

        internal void OnDataSourceChanged()
        {
            if (source != null)
            {
                source.ListChanged -= OnListChanged;
                source.Dispose();
            }
            // Only a DataTable is bound. Any other DataSource that DevExpress accepts, such as a
            // list or a BindingSource, leaves the view with no rows.
            source = grid?.DataSource is DataTable t ? new DataView(t) : null;
            if (source != null) source.ListChanged += OnListChanged;
            rowsDirty = true;
            layoutDirty = true;
            EnsureRows();
            SetFocused(rows.Count > 0 ? 0 : GridControl.InvalidRowHandle);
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
            int idx = focusedRow != null ? rows.IndexOf(focusedRow) : -1;
            SetFocused(idx >= 0 ? idx : rows.Count == 0 ? GridControl.InvalidRowHandle : Math.Min(Math.Max(focused, 0), rows.Count - 1));
        }

        void SetFocused(int handle)
        {
            focused = handle;
            focusedRow = handle >= 0 ? rows[handle] : null;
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

        void ReportFocus()
        {
            if (reportedOnce && reportedHandle == focused && reportedRow == focusedRow) return;
            int prev = reportedHandle;
            reportedOnce = true;
            reportedHandle = focused;
            reportedRow = focusedRow;
            if (prev != focused || focusedRow != null)
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs());
        }

        internal void FocusFromGrid(int handle)
        {
            if (handle < 0 || handle >= rows.Count || handle == focused) return;
            SetFocused(handle);
            ReportFocus();
        }

        public int RowCount { get { EnsureRows(); return rows.Count; } }

        // A negative handle is ignored while there are rows; one past the end focuses the last row.
        public int FocusedRowHandle
        {
            get { EnsureRows(); return focused; }
            set
            {
                EnsureRows();
                if (rows.Count > 0 && value < 0) return;
                SetFocused(rows.Count == 0 ? GridControl.InvalidRowHandle : Math.Min(value, rows.Count - 1));
                if (grid != null && !Initializing)
                {
                    if (layoutDirty || gridRowsDirty) SyncGrid();
                    else MoveGridFocus();
                }
                ReportFocus();
            }
        }

        public DataRow GetDataRow(int rowHandle) { EnsureRows(); return rowHandle >= 0 && rowHandle < rows.Count ? rows[rowHandle] : null; }
        public DataRow GetFocusedDataRow() => GetDataRow(FocusedRowHandle);

        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            var r = GetDataRow(rowHandle);
            return r == null || column == null ? "" : DisplayText(r, column);
        }

        /// <summary>
        /// No in-place editor ever opens, because the DataGridView is read-only. IsEditing is
        /// therefore always false and PostEditor does nothing, whereas in DevExpress PostEditor
        /// writes an open editor's value to the data source.
        /// </summary>
        public bool IsEditing => false;
        public void PostEditor() { }

        internal void SetFilter(GridColumn c, string text)
        {
            filters[c] = text ?? "";
            rowsDirty = true;
            gridRowsDirty = true;
            Sync();
        }

        internal static object Value(DataRow r, string fieldName)
        {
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
            string field = source.Table.Columns.Contains(item.FieldName) ? item.FieldName : item.Column.FieldName;
            // Only Count and Sum are computed here. Min, Max, Average and Custom summaries, which
            // DevExpress supports, give null, so the footer shows their caption with no value.
            switch (item.SummaryType)
            {
                case SummaryItemType.Count: return rows.Count;
                case SummaryItemType.Sum: return rows.Sum(r => ValueUtil.ToDecimal(Value(r, field)));
                default: return null;
            }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        public bool InRow { get; internal set; }
        public int RowHandle { get; internal set; } = GridControl.InvalidRowHandle;
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridMultiSelectMode { RowSelect, CellSelect }

    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    public class RowCellStyleEventArgs : EventArgs
    {
        internal RowCellStyleEventArgs(int rowHandle, GridColumn column, AppearanceObject appearance)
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
        bool showAutoFilterRow;
        internal GridOptionsView(GridView view) { this.view = view; }
        public bool ShowAutoFilterRow { get => showAutoFilterRow; set { if (showAutoFilterRow == value) return; showAutoFilterRow = value; view.OnAutoFilterRowChanged(); } }
        public bool ShowFooter { get; set; }
        /// <summary>
        /// Stored only: columns keep their own widths here, while DevExpress stretches them to fill
        /// the view when this is set.
        /// </summary>
        public bool ColumnAutoWidth { get; set; }
        public bool ShowGroupPanel { get; set; }
        /// <summary>
        /// The even and odd row flags and colours are never applied in this stub, unlike
        /// DevExpress, which paints alternating rows with them when enabled.
        /// </summary>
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
        public Options OptionsLayout { get; } = new Options();
        public Options OptionsMenu { get; } = new Options();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public int ColumnPanelRowHeight { get; set; }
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
            dg.CurrentCellChanged += (s, e) => FollowGrid(dg);
            dg.SelectionChanged += (s, e) => FollowGrid(dg);
            dg.CellFormatting += (s, e) => { if (IsMain) FormatCell(e); };
            dg.ColumnWidthChanged += (s, e) => PlaceFilterBoxes();
            dg.Scroll += (s, e) => PlaceFilterBoxes();
            dg.Resize += (s, e) => PlaceFilterBoxes();
            ApplySelectionMode();
        }

        void FollowGrid(InnerGrid dg)
        {
            if (IsMain && !syncingGrid && !dg.Resetting && dg.CurrentCell != null) FocusFromGrid(dg.CurrentCell.RowIndex);
        }

        // Runs a change of the DataGridView that is not the person's.
        void Quietly(Action change)
        {
            bool old = syncingGrid;
            syncingGrid = true;
            try { change(); }
            finally { syncingGrid = old; }
        }

        internal void ApplySelectionMode()
        {
            if (!IsMain) return;
            var dg = Grid;
            bool cells = OptionsSelection.MultiSelect && OptionsSelection.MultiSelectMode == GridMultiSelectMode.CellSelect;
            Quietly(() =>
            {
                dg.MultiSelect = OptionsSelection.MultiSelect;
                dg.SelectionMode = cells ? DataGridViewSelectionMode.CellSelect : DataGridViewSelectionMode.FullRowSelect;
            });
            MoveGridFocus();
        }

        internal void OnAutoFilterRowChanged()
        {
            if (!OptionsView.ShowAutoFilterRow) filters.Clear();
            LayoutChanged(true);
        }

        internal override void SyncGrid()
        {
            if (!IsMain) { base.SyncGrid(); return; }
            Quietly(() =>
            {
                if (layoutDirty) BuildColumns();
                if (gridRowsDirty) BuildRows();
            });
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
            foreach (var c in DisplayColumns())
            {
                DataGridViewColumn dc = IsBool(c) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                dc.Name = string.IsNullOrEmpty(c.Name) ? c.FieldName : c.Name;
                dc.HeaderText = c.Header;
                dc.Width = c.Width > 0 ? c.Width : 75;
                dc.Tag = c;
                // Clicking a header never sorts here, while DevExpress lets the person sort by
                // clicking a column header unless sorting is turned off.
                dc.SortMode = DataGridViewColumnSortMode.NotSortable;
                dg.Columns.Add(dc);
            }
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
            int n = RowCount;
            for (int h = 0; h < n; h++)
            {
                var r = GetDataRow(h);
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
            Quietly(() =>
            {
                try
                {
                    if (h >= 0 && h < dg.Rows.Count && dg.Columns.Count > 0)
                    {
                        var cc = dg.CurrentCell;
                        int col = cc != null && cc.ColumnIndex >= 0 ? cc.ColumnIndex : 0;
                        if (cc == null || cc.RowIndex != h) dg.CurrentCell = dg.Rows[h].Cells[col];
                        if (!OptionsSelection.MultiSelect && !dg.Rows[h].Selected && dg.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
                            dg.Rows[h].Selected = true;
                    }
                    else if (h < 0 && dg.CurrentCell != null && dg.Rows.Count == 0) dg.CurrentCell = null;
                }
                catch (Exception) { }
            });
        }

        void UpdateFooter()
        {
            var parts = new List<string>();
            foreach (var c in DisplayColumns())
                foreach (var s in c.Summary)
                    if (s.SummaryType != SummaryItemType.None)
                        parts.Add(c.Header + ": " + s.Text);
            grid.Footer.Text = string.Join("    ", parts);
            grid.Footer.Visible = OptionsView.ShowFooter && parts.Count > 0;
        }

        void BuildFilterStrip()
        {
            var panel = grid.FilterPanel;
            while (panel.Controls.Count > 0) panel.Controls[0].Dispose();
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
            if (RowCellStyle == null || e.RowIndex < 0 || e.ColumnIndex < 0 || e.ColumnIndex >= dg.Columns.Count) return;
            var app = new AppearanceObject();
            RowCellStyle(this, new RowCellStyleEventArgs(e.RowIndex, (GridColumn)dg.Columns[e.ColumnIndex].Tag, app));
            if (!app.BackColor.IsEmpty) e.CellStyle.BackColor = e.CellStyle.SelectionBackColor = app.BackColor;
            if (!app.ForeColor.IsEmpty) e.CellStyle.ForeColor = e.CellStyle.SelectionForeColor = app.ForeColor;
            if (app.Font != null) e.CellStyle.Font = app.Font;
        }

        void EnsureSynced()
        {
            if (grid != null && !Initializing && (layoutDirty || gridRowsDirty)) Sync();
        }

        DataGridViewRow GridRow(int rowHandle) => IsMain && rowHandle >= 0 && rowHandle < Grid.Rows.Count ? Grid.Rows[rowHandle] : null;

        DataGridViewCell GridCell(int rowHandle, GridColumn column)
        {
            var dc = Grid?.Columns.Cast<DataGridViewColumn>().FirstOrDefault(x => x.Tag == column);
            return dc == null ? null : GridRow(rowHandle)?.Cells[dc.Index];
        }

        public int SelectedRowsCount => GetSelectedRows().Length;

        // Handles of the rows with a selected cell, ascending; without MultiSelect, the focused row.
        public int[] GetSelectedRows()
        {
            int f = FocusedRowHandle;
            if (!OptionsSelection.MultiSelect || !IsMain) return f >= 0 ? new[] { f } : new int[0];
            EnsureSynced();
            var set = new SortedSet<int>();
            foreach (DataGridViewCell c in Grid.SelectedCells) set.Add(c.RowIndex);
            return set.ToArray();
        }

        // Columns with a selected cell in the row, in shown order.
        public GridColumn[] GetSelectedCells(int rowHandle)
        {
            EnsureSynced();
            var row = GridRow(rowHandle);
            if (row == null) return new GridColumn[0];
            return Grid.Columns.Cast<DataGridViewColumn>().OrderBy(dc => dc.DisplayIndex)
                .Where(dc => row.Cells[dc.Index].Selected).Select(dc => (GridColumn)dc.Tag).ToArray();
        }

        public bool IsCellSelected(int rowHandle, GridColumn column) => GridCell(rowHandle, column)?.Selected == true;

        public void SelectRow(int rowHandle)
        {
            EnsureSynced();
            var row = GridRow(rowHandle);
            if (row != null) foreach (DataGridViewCell c in row.Cells) c.Selected = true;
        }

        public void SelectCell(int rowHandle, GridColumn column)
        {
            EnsureSynced();
            var cell = GridCell(rowHandle, column);
            if (cell != null) cell.Selected = true;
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
            if (ht.Type == DataGridViewHitTestType.Cell || ht.Type == DataGridViewHitTestType.RowHeader)
            {
                hi.InRow = true;
                hi.RowHandle = ht.RowIndex;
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
    }

    public class BandedGridColumnCollection : Collection<BandedGridColumn>
    {
        readonly GridBand band;
        internal BandedGridColumnCollection(GridBand band) { this.band = band; }
        protected override void InsertItem(int index, BandedGridColumn item)
        {
            base.InsertItem(index, item);
            item.ownerBand = band;
            band.view?.LayoutChanged(false);
        }
    }

    public class GridBand : Component
    {
        internal BandedGridView view;
        bool visible = true;
        int visibleIndex = -1;

        public GridBand() { Columns = new BandedGridColumnCollection(this); }

        public string Name { get; set; }
        /// <summary>
        /// Band captions and widths are stored, but no band header row is drawn, unlike DevExpress;
        /// bands here only decide which columns show and in what order.
        /// </summary>
        public string Caption { get; set; }
        public bool Visible { get => visible; set { visible = value; view?.LayoutChanged(false); } }
        public int VisibleIndex { get => visibleIndex; set { visibleIndex = value; view?.LayoutChanged(false); } }
        public int Width { get; set; }
        public BandedGridColumnCollection Columns { get; }
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
    }

    public class GridBandCollection : ItemCollection<GridBand>
    {
        readonly BandedGridView view;
        internal GridBandCollection(BandedGridView view) { this.view = view; }
        protected override void InsertItem(int index, GridBand item)
        {
            base.InsertItem(index, item);
            item.view = view;
            view.LayoutChanged(false);
        }
    }

    // Shown: the columns of the visible bands, band by band in VisibleIndex order.
    public class BandedGridView : GridView
    {
        public BandedGridView() { Bands = new GridBandCollection(this); }
        public GridBandCollection Bands { get; }

        internal override List<GridColumn> DisplayColumns() =>
            Bands.Where(b => b.Visible).OrderBy(b => b.VisibleIndex < 0 ? int.MaxValue : b.VisibleIndex)
                .SelectMany(b => visibleOrder.Where(c => (c as BandedGridColumn)?.ownerBand == b)).ToList();
    }
}
