// Stand-in for DevExpress XtraBars, written from this code's calls: each Bar is a ToolStrip in the top
// BarDockControl, with a ToolStripButton per button or check item and a CheckBox or a label and a
// DateTimePicker per BarEditItem; the strips are rebuilt at EndInit and on changes outside it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    /// <summary>
    /// Only Top exists here, while the DevExpress BarDockStyle also has None, Left, Right, Bottom
    /// and Standalone.
    /// </summary>
    public enum BarDockStyle { Top }
    public enum BarItemPaintStyle { Standard, CaptionGlyph }
    public enum BarItemLinkAlignment { Default, Right }
    public enum BarMdiMenuMergeStyle { Always, Never }
    /// <summary>
    /// Only Always and Never exist here, while DevExpress also has OnlyInCustomizing and
    /// OnlyInRuntime.
    /// </summary>
    public enum BarItemVisibility { Always, Never }

    public class BarShortcut
    {
        /// <summary>
        /// The key is discarded in this stub, so ItemShortcut never triggers anything, unlike
        /// DevExpress, where the BarShortcut keeps the key and the bar manager runs the item when
        /// it is pressed.
        /// </summary>
        public BarShortcut(Keys key) { }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>
    /// Empty in this stub, while the DevExpress ItemClickEventArgs carries the clicked Item and
    /// Link, so handlers here can learn nothing from it.
    /// </summary>
    public class ItemClickEventArgs : EventArgs { }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }
        internal readonly BarItem Item;
    }

    public class LinksInfo : ItemCollection<LinkPersistInfo>
    {
        readonly Bar bar;
        internal LinksInfo(Bar bar) { this.bar = bar; }
        protected override void InsertItem(int index, LinkPersistInfo item) { base.InsertItem(index, item); bar.manager?.Changed(); }
    }

    public class BarItem : Component
    {
        internal BarManager manager;
        internal readonly List<ToolStripItem> views = new List<ToolStripItem>();
        string caption = "";
        bool enabled = true;
        BarItemVisibility visibility;

        public string Caption { get => caption; set { caption = value ?? ""; UpdateViews(); } }
        public bool Enabled { get => enabled; set { enabled = value; UpdateViews(); } }
        public BarItemVisibility Visibility { get => visibility; set { visibility = value; UpdateViews(); } }
        public string Name { get; set; } = "";
        public int Id { get; set; }
        /// <summary>
        /// Stored but never put on a ToolStrip item in this stub, so no bar item shows an image,
        /// unlike DevExpress, which draws the glyph according to PaintStyle.
        /// </summary>
        public Image Glyph { get; set; }
        public BarShortcut ItemShortcut { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
        public BarItemLinkAlignment Alignment { get; set; }

        public event ItemClickEventHandler ItemClick;

        public void PerformClick() => OnClick();
        internal virtual void OnClick() => ItemClick?.Invoke(Sender, new ItemClickEventArgs());
        internal object Sender => (object)manager ?? this;

        internal virtual void ResetViews() => views.Clear();

        internal virtual IEnumerable<ToolStripItem> CreateViews()
        {
            var b = new ToolStripButton();
            b.Click += (s, e) => OnClick();
            yield return b;
        }

        internal void UpdateViews()
        {
            foreach (var v in views)
            {
                if (v is ToolStripButton || v is ToolStripLabel) v.Text = caption;
                v.Enabled = enabled;
                v.Visible = visibility != BarItemVisibility.Never;
                if (v is ToolStripButton tb && this is BarCheckItem ci) tb.Checked = ci.Checked;
            }
        }
    }

    public class BarButtonItem : BarItem { }

    public class BarCheckItem : BarItem
    {
        bool isChecked;
        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                UpdateViews();
                CheckedChanged?.Invoke(Sender, new ItemClickEventArgs());
            }
        }
        public event ItemClickEventHandler CheckedChanged;

        internal override void OnClick()
        {
            Checked = !Checked;
            base.OnClick();
        }
    }

    // HiddenEditor: once the person's change is committed (CheckBox or unfocused picker: at once;
    // picker: calendar closed, Enter or focus leaves).
    public class BarEditItem : BarItem
    {
        object editValue;
        RepositoryItem edit;
        bool pushing, pending;
        readonly List<Control> editors = new List<Control>();

        public RepositoryItem Edit { get => edit; set { edit = value; manager?.Changed(); } }
        public int Width { get; set; } = 100;
        public event EventHandler EditValueChanged;
        public event ItemClickEventHandler HiddenEditor;

        public object EditValue
        {
            get => editValue;
            set
            {
                if (Equals(editValue, value)) return;
                editValue = value;
                Push();
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal override void ResetViews()
        {
            base.ResetViews();
            editors.Clear();
        }

        internal override IEnumerable<ToolStripItem> CreateViews()
        {
            var ctl = CreateEditor();
            editors.Add(ctl);
            Push();
            bool check = ctl is CheckBox;
            if (!check) yield return new ToolStripLabel(Caption);
            var host = new ToolStripControlHost(ctl) { AutoSize = check };
            if (!check) host.Width = Width;
            yield return host;
        }

        Control CreateEditor()
        {
            if (edit is RepositoryItemCheckEdit rc)
            {
                var cb = new CheckBox { Text = rc.Caption.Length > 0 ? rc.Caption : Caption, AutoSize = true, BackColor = Color.Transparent };
                cb.CheckedChanged += (s, e) => FromUser(cb.Checked, cb, true);
                return cb;
            }
            var dp = ValueUtil.NewPicker();
            dp.ValueChanged += (s, e) => FromUser(dp.Value, dp, false);
            dp.CloseUp += (s, e) => { if (!(editValue is DateTime)) FromUser(dp.Value, dp, false); Commit(); };
            dp.Leave += (s, e) => Commit();
            dp.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) Commit(); };
            return dp;
        }

        void FromUser(object value, Control source, bool commitNow)
        {
            if (pushing) return;
            pending = true;
            EditValue = value;
            if (commitNow || !source.Focused) Commit();
        }

        void Commit()
        {
            if (!pending) return;
            pending = false;
            HiddenEditor?.Invoke(Sender, new ItemClickEventArgs());
        }

        void Push()
        {
            pushing = true;
            try
            {
                foreach (var c in editors)
                    if (c is CheckBox cb) cb.Checked = ValueUtil.ToBool(editValue);
                    else ValueUtil.ShowDate((DateTimePicker)c, editValue, edit?.DisplayFormat);
            }
            finally { pushing = false; }
        }
    }

    public class Bar
    {
        internal BarManager manager;
        internal ToolStrip strip;
        bool visible = true;

        public Bar() { LinksPersistInfo = new LinksInfo(this); }

        public string BarName { get; set; }
        public string Text { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public Size FloatSize { get; set; }
        public Options OptionsBar { get; } = new Options();
        public LinksInfo LinksPersistInfo { get; }

        public bool Visible
        {
            get => visible;
            set
            {
                visible = value;
                if (strip != null) { strip.Visible = value; (strip.Parent as BarDockControl)?.Relayout(); }
            }
        }
    }

    public class BarCollection : ItemCollection<Bar>
    {
        readonly BarManager manager;
        internal BarCollection(BarManager manager) { this.manager = manager; }
        protected override void InsertItem(int index, Bar item) { base.InsertItem(index, item); item.manager = manager; manager.Changed(); }
    }

    public class BarItems : ItemCollection<BarItem>
    {
        readonly BarManager manager;
        internal BarItems(BarManager manager) { this.manager = manager; }
        protected override void InsertItem(int index, BarItem item) { base.InsertItem(index, item); item.manager = manager; }
    }

    public class BarDockControls : ItemCollection<BarDockControl>
    {
        readonly BarManager manager;
        internal BarDockControls(BarManager manager) { this.manager = manager; }
        protected override void InsertItem(int index, BarDockControl item) { base.InsertItem(index, item); item.manager = manager; manager.Changed(); }
    }

    public class BarManager : Component, ISupportInitialize
    {
        int initCount;
        bool building;
        Control form;

        public BarManager()
        {
            Bars = new BarCollection(this);
            Items = new BarItems(this);
            DockControls = new BarDockControls(this);
        }
        public BarManager(IContainer container) : this() { container?.Add(this); }

        public BarCollection Bars { get; }
        public BarItems Items { get; }
        public BarDockControls DockControls { get; }
        public ItemCollection<RepositoryItem> RepositoryItems { get; } = new ItemCollection<RepositoryItem>();
        public Control Form { get => form; set { form = value; Changed(); } }
        public Bar MainMenu { get; set; }
        public bool AllowCustomization { get; set; }
        public int MaxItemId { get; set; }
        public BarMdiMenuMergeStyle MdiMenuMergeStyle { get; set; }
        public bool ShowFullMenus { get; set; }

        public void BeginInit() => initCount++;
        public void EndInit() { if (initCount > 0) initCount--; if (initCount == 0) Build(); }

        internal void Changed()
        {
            if (initCount == 0) Build();
        }

        internal void Build()
        {
            if (building) return;
            building = true;
            try
            {
                var top = DockControls.FirstOrDefault(d => d.Dock == DockStyle.Top);
                if (top == null && form != null) DockControls.Add(top = new BarDockControl { Dock = DockStyle.Top });
                if (form != null)
                    foreach (var dc in DockControls)
                        if (dc.Parent == null) form.Controls.Add(dc);
                foreach (var bar in Bars)
                {
                    bar.strip = null;
                    foreach (var l in bar.LinksPersistInfo) l.Item.ResetViews();
                }
                if (top == null) return;
                top.ClearStrips();
                foreach (var bar in Bars.OrderBy(b => b.DockRow).ThenBy(b => b.DockCol))
                {
                    var ts = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top, Text = bar.Text, Name = bar.BarName, Tag = bar };
                    foreach (var link in bar.LinksPersistInfo)
                    {
                        var item = link.Item;
                        foreach (var v in item.CreateViews())
                        {
                            if (string.IsNullOrEmpty(v.Name)) v.Name = item.Name;
                            v.Tag = item;
                            if (item.Alignment == BarItemLinkAlignment.Right) v.Alignment = ToolStripItemAlignment.Right;
                            item.views.Add(v);
                            ts.Items.Add(v);
                        }
                        item.UpdateViews();
                    }
                    ts.Visible = bar.Visible;
                    bar.strip = ts;
                    top.Controls.Add(ts);
                    top.Controls.SetChildIndex(ts, 0);
                }
                top.Relayout();
            }
            finally { building = false; }
        }
    }

    public class BarDockControl : Control
    {
        internal BarManager manager;

        public BarDockControl() { TabStop = false; }

        internal void ClearStrips()
        {
            foreach (var ts in Controls.OfType<ToolStrip>().ToList())
            {
                Controls.Remove(ts);
                ts.Dispose();
            }
        }

        internal void Relayout() => Height = Controls.OfType<ToolStrip>().Where(t => ((Bar)t.Tag).Visible).Sum(t => t.Height);

        protected override void OnDockChanged(EventArgs e) { base.OnDockChanged(e); manager?.Changed(); }
    }
}
