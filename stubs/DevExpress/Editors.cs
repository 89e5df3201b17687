// Stand-in for DevExpress XtraEditors (editors, repository items, editor buttons, masks), written
// from this code's calls. Each editor is a UserControl over a plain WinForms control: TextEdit and
// MemoEdit over a TextBox, CalcEdit over a TextBox that parses decimals, DateEdit over a
// DateTimePicker (blank while EditValue is null), CheckEdit over a CheckBox, LookUpEdit over a
// drop-down ComboBox. Editor buttons (other than the drop-down arrow of popup editors) are real
// Buttons to the right of the editor and raise ButtonClick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003, Default }
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Combo, SpinUp, SpinDown, SpinRight, SpinLeft, Minus, Plus, Redo, Undo, Delete, OK, Search, Clear, DropDown }
    public enum ShowDropDown { Never, SingleClick, DoubleClick }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public ButtonPredefines Kind { get; set; }
        public string Caption { get; set; } = "";
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
    }

    public class EditorButtonCollection : Collection<EditorButton>
    {
        internal event EventHandler Changed;
        public void AddRange(EditorButton[] buttons) { foreach (var b in buttons) Items.Add(b); OnChanged(); }
        void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
        protected override void InsertItem(int index, EditorButton item) { base.InsertItem(index, item); OnChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
        protected override void SetItem(int index, EditorButton item) { base.SetItem(index, item); OnChanged(); }
        protected override void ClearItems() { base.ClearItems(); OnChanged(); }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; }
    }

    public class LookUpColumnInfo
    {
        public LookUpColumnInfo(string fieldName, int width, string caption) { FieldName = fieldName; Width = width; Caption = caption; }
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; }
    }

    public class LookUpColumnInfoCollection : Collection<LookUpColumnInfo>
    {
        public void AddRange(LookUpColumnInfo[] columns) { foreach (var c in columns) Add(c); }
    }

    public class ComboBoxItemCollection : Collection<object>
    {
        public void AddRange(object[] items) { foreach (var i in items) Add(i); }
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, TimeSpan, Custom }

    public class MaskProperties
    {
        public string EditMask { get; set; } = "";
        public MaskType MaskType { get; set; }
        public bool UseMaskAsDisplayFormat { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        bool readOnly;
        string nullText = "";
        int initCount;
        internal BaseEdit OwnerEdit;

        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public bool ReadOnly { get => readOnly; set { readOnly = value; OnChanged(); } }
        public string NullText { get => nullText; set { nullText = value ?? ""; OnChanged(); } }

        public void BeginInit() => initCount++;
        public void EndInit() { if (initCount > 0) initCount--; OnChanged(); }

        protected internal void OnChanged()
        {
            if (initCount == 0) OwnerEdit?.OnPropertiesChanged();
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public MaskProperties Mask { get; } = new MaskProperties();
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit { }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public RepositoryItemButtonEdit() { Buttons.Changed += (s, e) => OnChanged(); }
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get; set; }
        public event ButtonPressedEventHandler ButtonClick;
        internal void RaiseButtonClick(object sender, ButtonPressedEventArgs e) => ButtonClick?.Invoke(sender, e);
    }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit { }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public ShowDropDown ShowDropDown { get; set; } = ShowDropDown.SingleClick;
        public int PopupWidth { get; set; }
    }

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        public RepositoryItemTimeEdit CalendarTimeProperties { get; } = new RepositoryItemTimeEdit();
    }

    public class RepositoryItemCalcEdit : RepositoryItemPopupBase { }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
    }

    public class RepositoryItemLookUpEdit : RepositoryItemPopupBase
    {
        object dataSource;
        string displayMember = "", valueMember = "";
        public object DataSource { get => dataSource; set { dataSource = value; OnChanged(); } }
        public string DisplayMember { get => displayMember; set { displayMember = value ?? ""; OnChanged(); } }
        public string ValueMember { get => valueMember; set { valueMember = value ?? ""; OnChanged(); } }
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
        public bool ShowHeader { get; set; } = true;
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        string caption = "";
        public string Caption { get => caption; set { caption = value ?? ""; OnChanged(); } }
    }

    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items) { foreach (var i in items) Add(i); }
    }
}

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

    // Base of all editors: EditValue with EditValueChanged (raised on any change, by code or by
    // the person), Properties (the repository item) and a hosted WinForms control.
    public class BaseEdit : UserControl
    {
        readonly RepositoryItem properties;
        object editValue;
        protected bool updatingInner;
        protected readonly Control Editor;

        public BaseEdit()
        {
            properties = CreateRepositoryItem();
            properties.OwnerEdit = this;
            Editor = CreateEditor();
            Editor.Dock = DockStyle.Fill;
            Controls.Add(Editor);
            Size = new Size(100, 20);
        }

        protected virtual RepositoryItem CreateRepositoryItem() => new RepositoryItem();
        protected virtual Control CreateEditor() => new TextBox();

        public RepositoryItem Properties => properties;
        public object MenuManager { get; set; }
        public string ToolTip { get; set; }

        public virtual object EditValue
        {
            get => editValue;
            set => SetEditValue(value, true);
        }

        public event EventHandler EditValueChanged;

        protected void SetEditValue(object value, bool updateInner)
        {
            bool changed = !Equals(editValue, value);
            editValue = value;
            if (updateInner) RefreshEditor();
            if (changed) OnEditValueChanged(EventArgs.Empty);
        }

        protected void RefreshEditor()
        {
            bool old = updatingInner;
            updatingInner = true;
            try { UpdateEditor(); } finally { updatingInner = old; }
        }

        protected virtual void OnEditValueChanged(EventArgs e) => EditValueChanged?.Invoke(this, e);
        protected virtual void UpdateEditor() { }
        protected internal virtual void OnPropertiesChanged() => RefreshEditor();

        protected static string FormatValue(FormatInfo format, object value)
        {
            if (value == null || value is DBNull) return "";
            return format.Format(value) ?? value.ToString();
        }
    }

    public class TextEdit : BaseEdit
    {
        public TextEdit()
        {
            if (Editor is TextBox tb)
            {
                tb.TextChanged += (s, e) => { if (!updatingInner) OnUserText(tb.Text); };
                tb.Leave += (s, e) => RefreshEditor();
            }
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemTextEdit();
        public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;

        protected virtual void OnUserText(string text) => SetEditValue(text, false);

        public override string Text
        {
            get => Editor == null ? "" : Editor.Text;
            set => EditValue = value;
        }

        protected override void UpdateEditor()
        {
            if (Editor is TextBox tb)
            {
                tb.ReadOnly = base.Properties.ReadOnly;
                string t = DisplayText(EditValue);
                if (tb.Text != t) tb.Text = t;
            }
        }

        protected virtual string DisplayText(object value)
        {
            if (value == null || value is DBNull) return base.Properties.NullText;
            return FormatValue(base.Properties.DisplayFormat, value);
        }
    }

    public class MemoEdit : TextEdit
    {
        protected override Control CreateEditor() => new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true };
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemMemoEdit();
        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;
    }

    public class ButtonEdit : TextEdit
    {
        readonly Panel buttonPanel = new Panel { Dock = DockStyle.Right, Width = 0 };
        static readonly Font ButtonFont = new Font(FontFamily.GenericSansSerif, 6.5f);

        public ButtonEdit()
        {
            Controls.Add(buttonPanel);
            RebuildButtons();
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemButtonEdit();
        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;

        public event ButtonPressedEventHandler ButtonClick
        {
            add => Properties.ButtonClick += value;
            remove => Properties.ButtonClick -= value;
        }

        public void PerformClick(EditorButton button) => Properties.RaiseButtonClick(this, new ButtonPressedEventArgs(button));

        protected internal override void OnPropertiesChanged()
        {
            RebuildButtons();
            base.OnPropertiesChanged();
        }

        // The drop-down arrow of a popup editor is the hosted control's own; every other button is shown.
        protected virtual bool ShowsButton(EditorButton b) => b.Visible;

        void RebuildButtons()
        {
            if (buttonPanel == null) return;
            buttonPanel.Controls.Clear();
            int x = 0;
            foreach (var b in Properties.Buttons)
            {
                if (!ShowsButton(b)) continue;
                var eb = b;
                var btn = new Button
                {
                    Text = ButtonText(b), Tag = b, Enabled = b.Enabled, Name = "button" + b.Kind,
                    Location = new Point(x, 0), Size = new Size(22, Math.Max(Height, 20)),
                    Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left,
                    Padding = Padding.Empty, TabStop = false, Font = ButtonFont
                };
                btn.Click += (s, e) => PerformClick(eb);
                buttonPanel.Controls.Add(btn);
                x += 22;
            }
            buttonPanel.Width = x;
        }

        static string ButtonText(EditorButton b)
        {
            if (!string.IsNullOrEmpty(b.Caption)) return b.Caption;
            switch (b.Kind)
            {
                case ButtonPredefines.Ellipsis: return "...";
                case ButtonPredefines.Delete: return "X";
                case ButtonPredefines.Close: return "x";
                case ButtonPredefines.Plus: case ButtonPredefines.SpinUp: return "+";
                case ButtonPredefines.Minus: case ButtonPredefines.SpinDown: return "-";
                case ButtonPredefines.OK: return "OK";
                case ButtonPredefines.Search: return "?";
                case ButtonPredefines.Clear: return "C";
                case ButtonPredefines.Left: case ButtonPredefines.SpinLeft: case ButtonPredefines.Undo: return "<";
                case ButtonPredefines.Right: case ButtonPredefines.SpinRight: case ButtonPredefines.Redo: return ">";
                case ButtonPredefines.Up: return "^";
                default: return "v";
            }
        }
    }

    public class PopupBaseEdit : ButtonEdit
    {
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemPopupBase();
        public new RepositoryItemPopupBase Properties => (RepositoryItemPopupBase)base.Properties;
        protected override bool ShowsButton(EditorButton b) => b.Visible && b.Kind != ButtonPredefines.Combo && b.Kind != ButtonPredefines.DropDown;
    }

    public class CalcEdit : PopupBaseEdit
    {
        public CalcEdit()
        {
            if (Editor is TextBox tb) tb.TextAlign = HorizontalAlignment.Right;
            SetEditValue(0m, true);
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemCalcEdit();
        public new RepositoryItemCalcEdit Properties => (RepositoryItemCalcEdit)base.Properties;

        public decimal Value
        {
            get => ToDecimal(EditValue);
            set => EditValue = value;
        }

        static decimal ToDecimal(object v)
        {
            if (v == null || v is DBNull) return 0m;
            if (v is string s) return Parse(s) ?? 0m;
            try { return Convert.ToDecimal(v); } catch { return 0m; }
        }

        static decimal? Parse(string s)
        {
            s = (s ?? "").Trim();
            if (s.Length == 0) return 0m;
            if (decimal.TryParse(s, NumberStyles.Number | NumberStyles.AllowCurrencySymbol, CultureInfo.CurrentCulture, out var d)) return d;
            if (decimal.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out d)) return d;
            return null;
        }

        protected override void OnUserText(string text)
        {
            var d = Parse(text);
            if (d.HasValue) SetEditValue(d.Value, false);
        }

        protected override string DisplayText(object value)
        {
            if (value == null || value is DBNull) return Properties.NullText;
            decimal d = ToDecimal(value);
            if (Properties.DisplayFormat.IsSet) return Properties.DisplayFormat.Format(d);
            if (Properties.Mask.UseMaskAsDisplayFormat && !string.IsNullOrEmpty(Properties.Mask.EditMask))
            {
                try { return d.ToString(Properties.Mask.EditMask, CultureInfo.CurrentCulture); } catch (FormatException) { }
            }
            return d.ToString(CultureInfo.CurrentCulture);
        }

        protected override void UpdateEditor()
        {
            if (!(Editor is TextBox tb)) return;
            tb.ReadOnly = Properties.ReadOnly;
            string t = DisplayText(EditValue);
            if (tb.Text != t) tb.Text = t;
        }
    }

    public class DateEdit : PopupBaseEdit
    {
        DateTimePicker Picker => (DateTimePicker)Editor;

        public DateEdit()
        {
            Picker.Format = DateTimePickerFormat.Custom;
            Picker.CustomFormat = " ";
            Picker.ValueChanged += (s, e) => { if (!updatingInner) SetEditValue(Picker.Value, true); };
            Picker.CloseUp += (s, e) => { if (!(EditValue is DateTime)) SetEditValue(Picker.Value, true); };
        }

        protected override Control CreateEditor() => new DateTimePicker();
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemDateEdit();
        public new RepositoryItemDateEdit Properties => (RepositoryItemDateEdit)base.Properties;

        public override object EditValue
        {
            get => base.EditValue;
            set
            {
                if (value is string s)
                    value = s.Trim().Length == 0 ? null : DateTime.TryParse(s, out var d) ? (object)d : null;
                base.EditValue = value;
            }
        }

        public DateTime DateTime
        {
            get => EditValue is DateTime d ? d : DateTime.MinValue;
            set => EditValue = value;
        }

        public override string Text
        {
            get => EditValue is DateTime d ? d.ToString(DisplayPattern(), CultureInfo.CurrentCulture) : "";
            set => EditValue = value;
        }

        string DisplayPattern()
        {
            var f = Properties.DisplayFormat;
            if (f.IsSet && f.FormatString.Length > 1) return f.FormatString;
            return CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
        }

        protected override void UpdateEditor()
        {
            if (Picker == null) return;
            Picker.Enabled = !Properties.ReadOnly;
            if (EditValue is DateTime d)
            {
                if (d < Picker.MinDate) d = Picker.MinDate;
                if (d > Picker.MaxDate) d = Picker.MaxDate;
                Picker.Value = d;
                Picker.CustomFormat = DisplayPattern();
            }
            else Picker.CustomFormat = " ";
        }
    }

    public class CheckEdit : BaseEdit
    {
        bool lastChecked;
        CheckBox Box => (CheckBox)Editor;

        public CheckEdit()
        {
            Box.CheckedChanged += (s, e) => { if (!updatingInner) SetEditValue(Box.Checked, false); };
            SetEditValue(false, true);
        }

        protected override Control CreateEditor() => new CheckBox();
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemCheckEdit();
        public new RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)base.Properties;

        public bool Checked
        {
            get => ToBool(EditValue);
            set => EditValue = value;
        }

        public event EventHandler CheckedChanged;

        public override string Text
        {
            get => Properties == null ? "" : Properties.Caption;
            set { if (Properties != null) Properties.Caption = value; }
        }

        static bool ToBool(object v)
        {
            if (v == null || v is DBNull) return false;
            try { return Convert.ToBoolean(v); } catch { return false; }
        }

        protected override void OnEditValueChanged(EventArgs e)
        {
            base.OnEditValueChanged(e);
            bool now = Checked;
            if (now != lastChecked)
            {
                lastChecked = now;
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void UpdateEditor()
        {
            if (Editor == null) return;
            Box.Text = Properties.Caption;
            Box.AutoCheck = !Properties.ReadOnly;
            Box.Checked = Checked;
        }
    }

    // The drop-down list shows DisplayMember of each row of Properties.DataSource; EditValue is the
    // ValueMember value of the chosen row.
    public class LookUpEdit : PopupBaseEdit
    {
        readonly List<object> rows = new List<object>();
        readonly List<object> values = new List<object>();
        ComboBox Combo => (ComboBox)Editor;

        public LookUpEdit()
        {
            Combo.DropDownStyle = ComboBoxStyle.DropDownList;
            Combo.SelectedIndexChanged += (s, e) =>
            {
                if (updatingInner) return;
                int i = Combo.SelectedIndex;
                SetEditValue(i >= 0 && i < values.Count ? values[i] : null, false);
            };
        }

        protected override Control CreateEditor() => new ComboBox();
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemLookUpEdit();
        public new RepositoryItemLookUpEdit Properties => (RepositoryItemLookUpEdit)base.Properties;

        public override string Text
        {
            get { int i = SelectedIndex(); return i >= 0 ? Combo.Items[i].ToString() : ""; }
            set { }
        }

        int SelectedIndex()
        {
            for (int i = 0; i < values.Count; i++)
                if (ValueUtil.Same(values[i], EditValue)) return i;
            return -1;
        }

        protected internal override void OnPropertiesChanged()
        {
            if (Editor == null) return;
            rows.Clear();
            values.Clear();
            bool old = updatingInner;
            updatingInner = true;
            try
            {
                Combo.Items.Clear();
                foreach (var row in Rows(Properties.DataSource))
                {
                    rows.Add(row);
                    string vm = Properties.ValueMember, dm = Properties.DisplayMember;
                    values.Add(Field(row, vm.Length > 0 ? vm : dm));
                    object text = Field(row, dm.Length > 0 ? dm : vm);
                    Combo.Items.Add(text == null || text is DBNull ? "" : text.ToString());
                }
            }
            finally { updatingInner = old; }
            base.OnPropertiesChanged();
        }

        protected override void UpdateEditor()
        {
            if (Editor == null) return;
            Combo.Enabled = !Properties.ReadOnly;
            int i = SelectedIndex();
            if (Combo.SelectedIndex != i) Combo.SelectedIndex = i;
        }

        static IEnumerable<object> Rows(object source)
        {
            if (source is DataTable t) source = t.DefaultView;
            if (source is DataSet ds && ds.Tables.Count > 0) source = ds.Tables[0].DefaultView;
            if (source is IEnumerable e)
                foreach (var o in e) yield return o;
        }

        static object Field(object row, string member)
        {
            if (row == null || string.IsNullOrEmpty(member)) return row;
            if (row is DataRowView drv) row = drv.Row;
            if (row is DataRow dr)
                return dr.Table.Columns.Contains(member) && dr.RowState != DataRowState.Deleted ? dr[member] : null;
            var p = TypeDescriptor.GetProperties(row)[member];
            return p?.GetValue(row);
        }
    }

    public class SimpleButton : Button
    {
        public SimpleButton()
        {
            ImageAlign = ContentAlignment.MiddleLeft;
            TextImageRelation = TextImageRelation.ImageBeforeText;
        }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public BorderStyles ButtonStyle { get; set; } = BorderStyles.Default;
        public string ToolTip { get; set; }
    }

    public class LabelControl : Label
    {
        LabelAutoSizeMode autoSizeMode;
        public LabelControl() { AutoSize = true; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public LabelAutoSizeMode AutoSizeMode
        {
            get => autoSizeMode;
            set { autoSizeMode = value; AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal; }
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        BorderStyles borderStyle = BorderStyles.Default;
        public new BorderStyles BorderStyle
        {
            get => borderStyle;
            set
            {
                borderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None
                    : value == BorderStyles.Style3D ? System.Windows.Forms.BorderStyle.Fixed3D
                    : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
