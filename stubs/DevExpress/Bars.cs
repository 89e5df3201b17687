// Stand-in for DevExpress XtraBars (BarManager, bars, bar items, dock controls), written from this
// code's calls. The BarManager puts its dock controls on its Form (any Control) and shows each Bar
// as a ToolStrip in the top (or, for BarDockStyle.Bottom, the bottom) BarDockControl: a
// ToolStripButton per button or check item (Text = Caption, Name = item Name), and for a BarEditItem
// a ToolStripLabel with its Caption plus a ToolStripControlHost around a DateTimePicker, CheckBox,
// ComboBox or TextBox chosen by its repository item. Captions, Enabled, Visibility, Checked,
// EditValue and Bar.Visible follow the objects live. The strips are (re)built at EndInit/EndUpdate and
// on any change made outside BeginInit/EndInit.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
    public enum BarItemLinkAlignment { Default, Left, Right }
    public enum BarMdiMenuMergeStyle { Always, WhenChildActivated, OnlyWhenChildMaximized, Never }
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }

    public class BarShortcut
    {
        public BarShortcut(Keys key) { Key = key; }
        public Keys Key { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }

    public class BarItemImageOptions
    {
        public Image Image { get; set; }
        public Image LargeImage { get; set; }
    }

    public class BarItemLink
    {
        internal BarItemLink(BarItem item, Bar bar, bool beginGroup) { Item = item; Bar = bar; BeginGroup = beginGroup; }
        public BarItem Item { get; }
        public Bar Bar { get; }
        public bool BeginGroup { get; set; }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public BarItem Item { get; }
        public bool BeginGroup { get; }
    }

    public class LinksInfo : Collection<LinkPersistInfo>
    {
        readonly Bar bar;
        internal LinksInfo(Bar bar) { this.bar = bar; }
        public void AddRange(LinkPersistInfo[] links) { foreach (var l in links) Items.Add(l); bar.LinksChanged(); }
        protected override void InsertItem(int index, LinkPersistInfo item) { base.InsertItem(index, item); bar.LinksChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); bar.LinksChanged(); }
        protected override void ClearItems() { base.ClearItems(); bar.LinksChanged(); }
    }

    public class BarItem : Component
    {
        internal BarManager manager;
        internal readonly List<ToolStripItem> views = new List<ToolStripItem>();
        string caption = "";
        bool enabled = true;
        BarItemVisibility visibility = BarItemVisibility.Always;

        public string Caption { get => caption; set { caption = value ?? ""; UpdateViews(); } }
        public bool Enabled { get => enabled; set { enabled = value; UpdateViews(); } }
        public BarItemVisibility Visibility { get => visibility; set { visibility = value; UpdateViews(); } }
        public string Name { get; set; } = "";
        public int Id { get; set; }
        public string Hint { get; set; } = "";
        public Image Glyph { get; set; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public BarShortcut ItemShortcut { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
        public BarItemLinkAlignment Alignment { get; set; }
        public BarManager Manager => manager;

        public event ItemClickEventHandler ItemClick;

        public void PerformClick() => OnClick(null);
        internal virtual void OnClick(BarItemLink link) => ItemClick?.Invoke((object)manager ?? this, new ItemClickEventArgs(this, link));

        internal bool Shown => visibility != BarItemVisibility.Never && visibility != BarItemVisibility.OnlyInCustomizing;

        internal virtual void ResetViews() => views.Clear();

        internal virtual IEnumerable<ToolStripItem> CreateViews(BarItemLink link)
        {
            var b = new ToolStripButton { DisplayStyle = ToolStripItemDisplayStyle.Text };
            b.Click += (s, e) => OnClick(link);
            yield return b;
        }

        internal void UpdateViews()
        {
            foreach (var v in views)
            {
                if (v is ToolStripButton || v is ToolStripLabel) v.Text = caption;
                v.Enabled = enabled;
                v.Visible = Shown;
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
                CheckedChanged?.Invoke((object)manager ?? this, new ItemClickEventArgs(this, null));
            }
        }
        public event ItemClickEventHandler CheckedChanged;

        internal override void OnClick(BarItemLink link)
        {
            Checked = !Checked;
            base.OnClick(link);
        }
    }

    // EditValueChanged: on every change, by code or in the shown control. HiddenEditor: once a change
    // the person made in the shown control is committed (DateTimePicker: calendar closed, Enter or
    // focus leaves; TextBox: Enter or focus leaves; CheckBox/ComboBox: at once). A change made in
    // the shown control while it does not have the focus (a test setting DateTimePicker.Value, say)
    // commits at once.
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

        internal override IEnumerable<ToolStripItem> CreateViews(BarItemLink link)
        {
            var ctl = CreateEditor(link);
            editors.Add(ctl);
            Push();
            if (!(ctl is CheckBox)) yield return new ToolStripLabel(Caption);
            var host = new ToolStripControlHost(ctl) { Name = Name, AutoSize = ctl is CheckBox };
            if (!(ctl is CheckBox)) host.Width = Width > 0 ? Width : 100;
            yield return host;
        }

        Control CreateEditor(BarItemLink link)
        {
            if (edit is RepositoryItemCheckEdit rc)
            {
                var cb = new CheckBox { Text = string.IsNullOrEmpty(rc.Caption) ? Caption : rc.Caption, AutoSize = true, BackColor = Color.Transparent };
                cb.CheckedChanged += (s, e) => FromUser(cb.Checked, cb, link, true);
                return cb;
            }
            if (edit is RepositoryItemDateEdit rd)
            {
                var dp = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = " " };
                dp.ValueChanged += (s, e) => FromUser(dp.Value, dp, link, false);
                dp.CloseUp += (s, e) => { if (!(editValue is DateTime)) FromUser(dp.Value, dp, link, false); Commit(link); };
                dp.Leave += (s, e) => Commit(link);
                dp.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) Commit(link); };
                return dp;
            }
            if (edit is RepositoryItemComboBox rcb)
            {
                var combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
                foreach (var i in rcb.Items) combo.Items.Add(i);
                combo.SelectedIndexChanged += (s, e) => FromUser(combo.SelectedItem, combo, link, true);
                return combo;
            }
            var tb = new TextBox();
            tb.TextChanged += (s, e) => FromUser(tb.Text, tb, link, false);
            tb.Leave += (s, e) => Commit(link);
            tb.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) Commit(link); };
            return tb;
        }

        void FromUser(object value, Control source, BarItemLink link, bool commitNow)
        {
            if (pushing) return;
            pending = true;
            EditValue = value;
            if (commitNow || !source.Focused) Commit(link);
        }

        void Commit(BarItemLink link)
        {
            if (!pending) return;
            pending = false;
            HiddenEditor?.Invoke((object)manager ?? this, new ItemClickEventArgs(this, link));
        }

        void Push()
        {
            pushing = true;
            try
            {
                foreach (var c in editors)
                {
                    switch (c)
                    {
                        case CheckBox cb:
                            cb.Checked = editValue != null && !(editValue is DBNull) && Convert.ToBoolean(editValue, CultureInfo.CurrentCulture);
                            break;
                        case DateTimePicker dp:
                            if (editValue is DateTime d)
                            {
                                if (d < dp.MinDate) d = dp.MinDate;
                                if (d > dp.MaxDate) d = dp.MaxDate;
                                dp.Value = d;
                                var f = (edit as RepositoryItemDateEdit)?.DisplayFormat;
                                dp.CustomFormat = f != null && !string.IsNullOrEmpty(f.FormatString) && f.FormatString.Length > 1
                                    ? f.FormatString : CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                            }
                            else dp.CustomFormat = " ";
                            break;
                        case ComboBox combo:
                            combo.SelectedIndex = editValue == null ? -1 : combo.Items.IndexOf(editValue);
                            break;
                        case TextBox tb:
                            string t = editValue == null || editValue is DBNull ? "" : Convert.ToString(editValue, CultureInfo.CurrentCulture);
                            if (tb.Text != t) tb.Text = t;
                            break;
                    }
                }
            }
            finally { pushing = false; }
        }
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DisableClose { get; set; }
        public bool DisableCustomization { get; set; }
        public bool DrawDragBorder { get; set; } = true;
        public bool MultiLine { get; set; }
        public bool UseWholeRow { get; set; }
    }

    public class Bar
    {
        internal BarManager manager;
        internal ToolStrip strip;
        readonly List<BarItemLink> added = new List<BarItemLink>();
        List<BarItemLink> persisted = new List<BarItemLink>();
        string text = "";
        bool visible = true;

        public Bar() { LinksPersistInfo = new LinksInfo(this); }

        public string BarName { get; set; } = "";
        public string Text { get => text; set { text = value ?? ""; if (strip != null) strip.Text = text; } }
        public BarDockStyle DockStyle { get; set; } = BarDockStyle.Top;
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public Size FloatSize { get; set; }
        public BarOptions OptionsBar { get; } = new BarOptions();
        public BarManager Manager => manager;
        public LinksInfo LinksPersistInfo { get; }
        public IList<BarItemLink> ItemLinks => persisted.Concat(added).ToList().AsReadOnly();

        public bool Visible
        {
            get => visible;
            set
            {
                visible = value;
                if (strip != null) { strip.Visible = value; (strip.Parent as BarDockControl)?.Relayout(); }
            }
        }

        public BarItemLink AddItem(BarItem item)
        {
            var link = new BarItemLink(item, this, false);
            added.Add(link);
            manager?.Changed();
            return link;
        }

        public void AddItems(BarItem[] items) { foreach (var i in items) AddItem(i); }

        internal void LinksChanged()
        {
            persisted = LinksPersistInfo.Select(l => new BarItemLink(l.Item, this, l.BeginGroup)).ToList();
            manager?.Changed();
        }
    }

    public class BarCollection : Collection<Bar>
    {
        readonly BarManager manager;
        internal BarCollection(BarManager manager) { this.manager = manager; }
        public void AddRange(Bar[] bars) { foreach (var b in bars) Add(b); }
        protected override void InsertItem(int index, Bar item) { base.InsertItem(index, item); item.manager = manager; manager.Changed(); }
        protected override void RemoveItem(int index) { this[index].manager = null; base.RemoveItem(index); manager.Changed(); }
    }

    public class BarItems : Collection<BarItem>
    {
        readonly BarManager manager;
        internal BarItems(BarManager manager) { this.manager = manager; }
        public void AddRange(BarItem[] items) { foreach (var i in items) Add(i); }
        protected override void InsertItem(int index, BarItem item) { base.InsertItem(index, item); item.manager = manager; }
    }

    public class BarDockControls : Collection<BarDockControl>
    {
        readonly BarManager manager;
        internal BarDockControls(BarManager manager) { this.manager = manager; }
        protected override void InsertItem(int index, BarDockControl item) { base.InsertItem(index, item); item.manager = manager; manager.Changed(); }
    }

    public class BarManager : Component, ISupportInitialize
    {
        int initCount, updateCount;
        bool building;
        Control form;
        internal bool dirty = true;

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
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public Control Form { get => form; set { form = value; Changed(); } }
        public Bar MainMenu { get; set; }
        public bool AllowCustomization { get; set; } = true;
        public int MaxItemId { get; set; }
        public BarMdiMenuMergeStyle MdiMenuMergeStyle { get; set; }
        public bool ShowFullMenus { get; set; }

        public void BeginInit() => initCount++;
        public void EndInit() { if (initCount > 0) initCount--; if (initCount == 0 && updateCount == 0) Build(); }
        public void BeginUpdate() => updateCount++;
        public void EndUpdate() { if (updateCount > 0) updateCount--; if (initCount == 0 && updateCount == 0) Build(); }

        internal void Changed()
        {
            dirty = true;
            if (initCount == 0 && updateCount == 0) Build();
        }

        internal void Build()
        {
            if (building) return;
            building = true;
            try
            {
                dirty = false;
                var top = DockControls.FirstOrDefault(d => d.Dock == DockStyle.Top);
                var bottom = DockControls.FirstOrDefault(d => d.Dock == DockStyle.Bottom);
                if (top == null && form != null)
                {
                    top = new BarDockControl { Dock = DockStyle.Top };
                    DockControls.Add(top);
                }
                if (form != null)
                    foreach (var dc in DockControls)
                        if (dc.Parent == null) form.Controls.Add(dc);

                foreach (var dc in DockControls) dc.ClearStrips();
                foreach (var item in Items) item.ResetViews();
                foreach (var bar in Bars) { foreach (var l in bar.ItemLinks) l.Item?.ResetViews(); bar.strip = null; }

                foreach (var bar in Bars.OrderBy(b => b.DockRow).ThenBy(b => b.DockCol))
                {
                    var dc = bar.DockStyle == BarDockStyle.Bottom && bottom != null ? bottom : top;
                    if (dc == null) continue;
                    var ts = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top, Text = bar.Text, Name = bar.BarName, Tag = bar };
                    foreach (var link in bar.ItemLinks)
                    {
                        var item = link.Item;
                        if (item == null) continue;
                        if (link.BeginGroup) ts.Items.Add(new ToolStripSeparator());
                        foreach (var v in item.CreateViews(link))
                        {
                            if (string.IsNullOrEmpty(v.Name)) v.Name = item.Name;
                            v.Tag = item;
                            if (item.Alignment == BarItemLinkAlignment.Right) v.Alignment = ToolStripItemAlignment.Right;
                            if (!string.IsNullOrEmpty(item.Hint)) v.ToolTipText = item.Hint;
                            item.views.Add(v);
                            ts.Items.Add(v);
                        }
                        item.UpdateViews();
                    }
                    ts.Visible = bar.Visible;
                    bar.strip = ts;
                    dc.AddStrip(ts);
                }
                foreach (var dc in DockControls) dc.Relayout();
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

        internal void AddStrip(ToolStrip ts)
        {
            Controls.Add(ts);
            Controls.SetChildIndex(ts, 0);
        }

        internal void Relayout()
        {
            int size = Controls.OfType<ToolStrip>().Where(t => (t.Tag as Bar)?.Visible ?? true).Sum(t => t.Height);
            if (Dock == DockStyle.Top || Dock == DockStyle.Bottom) Height = size;
        }

        protected override void OnDockChanged(EventArgs e) { base.OnDockChanged(e); manager?.Changed(); }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (manager != null && manager.dirty) manager.Changed();
        }
    }
}
