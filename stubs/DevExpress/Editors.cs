// Stand-in for DevExpress XtraEditors, written from this code's calls: each editor is a UserControl
// over a TextBox (TextEdit, MemoEdit, CalcEdit), DateTimePicker (DateEdit), CheckBox (CheckEdit) or
// ComboBox (LookUpEdit); editor buttons but the drop-down arrow are Buttons raising ButtonClick.
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// Each editor keeps its value in EditValue and mirrors it into one hosted WinForms control.
    /// Setting EditValue redraws the control through UpdateEditor inside Quietly, and the control's
    /// change handlers check updatingInner, so that redraw is not fed back as input. The person's
    /// edits call SetEditValue without redrawing. EditValueChanged is raised only when the new
    /// value differs from the old one by Equals. Changes to Properties reach the owning editor
    /// through OnChanged; between BeginInit and EndInit they are held back.
    /// </summary>
    public enum BorderStyles { Default, NoBorder, Simple, Flat }
    public enum ButtonPredefines { Ellipsis, Combo, Delete }
    public enum ShowDropDown { Never, SingleClick }
    public enum TextEditStyles { Standard, HideTextEditor }

    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public ButtonPredefines Kind { get; set; }
    }

    public class EditorButtonCollection : ItemCollection<EditorButton>
    {
        internal event EventHandler Changed;
        protected override void InsertItem(int index, EditorButton item) { base.InsertItem(index, item); Changed?.Invoke(this, EventArgs.Empty); }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ButtonPressedEventArgs : EventArgs
    {
        internal ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; }
    }

    public class LookUpColumnInfo
    {
        /// <summary>
        /// The arguments are dropped, so a lookup's column list holds nothing usable here, unlike
        /// DevExpress, which keeps FieldName, Width and Caption and shows those columns in the
        /// drop-down.
        /// </summary>
        public LookUpColumnInfo(string fieldName, int width, string caption) { }
    }
}

namespace DevExpress.XtraEditors.Mask
{
    /// <summary>
    /// Only two mask kinds exist here, unlike DevExpress, which also offers Numeric, DateTime and
    /// other mask types; this stub applies no mask to typed text at all.
    /// </summary>
    public enum MaskType { None, RegEx }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        bool readOnly;
        int initCount;
        internal BaseEdit OwnerEdit;

        public string Name { get; set; }
        public bool AutoHeight { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public bool ReadOnly { get => readOnly; set { readOnly = value; OnChanged(); } }
        public string NullText { get; set; } = "";

        public void BeginInit() => initCount++;
        public void EndInit() { if (initCount > 0) initCount--; OnChanged(); }

        internal void OnChanged()
        {
            if (initCount == 0) OwnerEdit?.OnPropertiesChanged();
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public Options Mask { get; } = new Options();
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public RepositoryItemButtonEdit() { Buttons.Changed += (s, e) => OnChanged(); }
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        /// <summary>
        /// TextEditStyle is stored but never read, so HideTextEditor still leaves the text box
        /// editable here, unlike DevExpress.
        /// </summary>
        public TextEditStyles TextEditStyle { get; set; }
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public ShowDropDown ShowDropDown { get; set; }
        public int PopupWidth { get; set; }
    }

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        public RepositoryItemButtonEdit CalendarTimeProperties { get; } = new RepositoryItemButtonEdit();
    }

    public class RepositoryItemCalcEdit : RepositoryItemPopupBase { }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public ItemCollection<object> Items { get; } = new ItemCollection<object>();
    }

    public class RepositoryItemLookUpEdit : RepositoryItemPopupBase
    {
        object dataSource;
        string displayMember = "", valueMember = "";
        public object DataSource { get => dataSource; set { dataSource = value; OnChanged(); } }
        public string DisplayMember { get => displayMember; set { displayMember = value ?? ""; OnChanged(); } }
        public string ValueMember { get => valueMember; set { valueMember = value ?? ""; OnChanged(); } }
        public ItemCollection<LookUpColumnInfo> Columns { get; } = new ItemCollection<LookUpColumnInfo>();
        public bool ShowHeader { get; set; }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public string Caption { get; set; } = "";
    }
}

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, Vertical }

    // EditValueChanged is raised on any change, by code or by the person.
    public class BaseEdit : UserControl
    {
        readonly RepositoryItem properties;
        object editValue;
        internal bool updatingInner;
        protected readonly Control Editor;

        public BaseEdit()
        {
            properties = CreateRepositoryItem();
            properties.OwnerEdit = this;
            Editor = CreateEditor();
            Editor.Dock = DockStyle.Fill;
            Controls.Add(Editor);
        }

        internal virtual RepositoryItem CreateRepositoryItem() => new RepositoryItem();
        internal virtual Control CreateEditor() => new TextBox();

        public RepositoryItem Properties => properties;
        public object MenuManager { get; set; }
        public string ToolTip { get; set; }

        public object EditValue
        {
            get => editValue;
            set => SetEditValue(value, true);
        }

        public event EventHandler EditValueChanged;

        internal void SetEditValue(object value, bool updateInner)
        {
            bool changed = !Equals(editValue, value);
            editValue = value;
            if (updateInner) Quietly(UpdateEditor);
            if (changed) OnEditValueChanged();
        }

        // Runs a change of the hosted control that is not the person's.
        internal void Quietly(Action change)
        {
            bool old = updatingInner;
            updatingInner = true;
            try { change(); } finally { updatingInner = old; }
        }

        internal virtual void OnEditValueChanged() => EditValueChanged?.Invoke(this, EventArgs.Empty);
        internal virtual void UpdateEditor() { }
        internal virtual void OnPropertiesChanged() => Quietly(UpdateEditor);
    }

    public class TextEdit : BaseEdit
    {
        public TextEdit()
        {
            if (Editor is TextBox tb)
            {
                tb.TextChanged += (s, e) => { if (!updatingInner) OnUserText(tb.Text); };
                tb.Leave += (s, e) => Quietly(UpdateEditor);
            }
        }

        internal override RepositoryItem CreateRepositoryItem() => new RepositoryItemTextEdit();
        public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;

        internal virtual void OnUserText(string text) => SetEditValue(text, false);

        public override string Text
        {
            get => Editor == null ? "" : Editor.Text;
            set => EditValue = value;
        }

        internal override void UpdateEditor()
        {
            if (Editor is TextBox tb)
            {
                tb.ReadOnly = base.Properties.ReadOnly;
                string t = DisplayText(EditValue);
                if (tb.Text != t) tb.Text = t;
            }
        }

        internal virtual string DisplayText(object value)
        {
            if (value == null || value is DBNull) return base.Properties.NullText;
            return base.Properties.DisplayFormat.Format(value) ?? value.ToString();
        }
    }

    public class MemoEdit : TextEdit
    {
        internal override Control CreateEditor() => new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true };
    }

    public class ButtonEdit : TextEdit
    {
        readonly Panel buttonPanel = new Panel { Dock = DockStyle.Right, Width = 0 };

        public ButtonEdit()
        {
            Controls.Add(buttonPanel);
            RebuildButtons();
        }

        internal override RepositoryItem CreateRepositoryItem() => new RepositoryItemButtonEdit();

        public event ButtonPressedEventHandler ButtonClick;

        internal override void OnPropertiesChanged()
        {
            RebuildButtons();
            base.OnPropertiesChanged();
        }

        void RebuildButtons()
        {
            buttonPanel.Controls.Clear();
            int x = 0;
            foreach (var b in ((RepositoryItemButtonEdit)base.Properties).Buttons)
            {
                if (b.Kind == ButtonPredefines.Combo) continue;
                var eb = b;
                var btn = new Button
                {
                    Text = b.Kind == ButtonPredefines.Ellipsis ? "..." : "X", Name = "button" + b.Kind,
                    Location = new Point(x, 0), Size = new Size(22, Math.Max(Height, 20)), TabStop = false
                };
                btn.Click += (s, e) => ButtonClick?.Invoke(this, new ButtonPressedEventArgs(eb));
                buttonPanel.Controls.Add(btn);
                x += 22;
            }
            buttonPanel.Width = x;
        }
    }

    public class CalcEdit : ButtonEdit
    {
        public CalcEdit()
        {
            ((TextBox)Editor).TextAlign = HorizontalAlignment.Right;
            SetEditValue(0m, true);
        }

        internal override RepositoryItem CreateRepositoryItem() => new RepositoryItemCalcEdit();
        public new RepositoryItemCalcEdit Properties => (RepositoryItemCalcEdit)base.Properties;

        public decimal Value
        {
            get => ValueUtil.ToDecimal(EditValue);
            set => EditValue = value;
        }

        internal override void OnUserText(string text)
        {
            text = text.Trim();
            if (text.Length == 0) SetEditValue(0m, false);
            else if (decimal.TryParse(text, NumberStyles.Number | NumberStyles.AllowCurrencySymbol, CultureInfo.CurrentCulture, out var d)
                || decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out d)) SetEditValue(d, false);
        }

        internal override string DisplayText(object value) =>
            base.DisplayText(value == null || value is DBNull ? value : ValueUtil.ToDecimal(value));
    }

    public class DateEdit : ButtonEdit
    {
        DateTimePicker Picker => (DateTimePicker)Editor;

        public DateEdit()
        {
            Picker.ValueChanged += (s, e) => { if (!updatingInner) SetEditValue(Picker.Value, true); };
            Picker.CloseUp += (s, e) => { if (!(EditValue is DateTime)) SetEditValue(Picker.Value, true); };
        }

        internal override Control CreateEditor() => ValueUtil.NewPicker();
        internal override RepositoryItem CreateRepositoryItem() => new RepositoryItemDateEdit();
        public new RepositoryItemDateEdit Properties => (RepositoryItemDateEdit)base.Properties;

        public DateTime DateTime
        {
            get => EditValue is DateTime d ? d : DateTime.MinValue;
            set => EditValue = value;
        }

        public override string Text =>
            EditValue is DateTime d ? d.ToString(ValueUtil.DatePattern(Properties.DisplayFormat), CultureInfo.CurrentCulture) : "";

        internal override void UpdateEditor()
        {
            Picker.Enabled = !Properties.ReadOnly;
            ValueUtil.ShowDate(Picker, EditValue, Properties.DisplayFormat);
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

        internal override Control CreateEditor() => new CheckBox();
        internal override RepositoryItem CreateRepositoryItem() => new RepositoryItemCheckEdit();
        public new RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)base.Properties;

        public bool Checked
        {
            get => ValueUtil.ToBool(EditValue);
            set => EditValue = value;
        }

        public event EventHandler CheckedChanged;

        internal override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            bool now = Checked;
            if (now != lastChecked)
            {
                lastChecked = now;
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal override void UpdateEditor()
        {
            Box.Text = Properties.Caption;
            Box.AutoCheck = !Properties.ReadOnly;
            Box.Checked = Checked;
        }
    }

    // Lists DisplayMember of the DataSource rows; EditValue is the chosen row's ValueMember.
    public class LookUpEdit : ButtonEdit
    {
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

        internal override Control CreateEditor() => new ComboBox();
        internal override RepositoryItem CreateRepositoryItem() => new RepositoryItemLookUpEdit();
        public new RepositoryItemLookUpEdit Properties => (RepositoryItemLookUpEdit)base.Properties;

        internal override void OnPropertiesChanged()
        {
            values.Clear();
            Quietly(() =>
            {
                Combo.Items.Clear();
                string vm = Properties.ValueMember, dm = Properties.DisplayMember;
                // Only a DataTable source fills the list. DevExpress also binds lists and binding
                // sources, which leave this drop-down empty.
                if (Properties.DataSource is DataTable table)
                    foreach (DataRowView row in table.DefaultView)
                    {
                        values.Add(Field(row, vm.Length > 0 ? vm : dm));
                        object text = Field(row, dm.Length > 0 ? dm : vm);
                        Combo.Items.Add(text == null || text is DBNull ? "" : text.ToString());
                    }
            });
            base.OnPropertiesChanged();
        }

        static object Field(DataRowView row, string member) => row.Row.Table.Columns.Contains(member) ? row[member] : null;

        internal override void UpdateEditor()
        {
            Combo.Enabled = !Properties.ReadOnly;
            int i = values.FindIndex(v => ValueUtil.Same(v, EditValue));
            if (Combo.SelectedIndex != i) Combo.SelectedIndex = i;
        }
    }

    public class SimpleButton : Button
    {
        /// <summary>
        /// Appearance and ButtonStyle are stored but never applied to the button's look, unlike
        /// DevExpress, which paints the button with them.
        /// </summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public BorderStyles ButtonStyle { get; set; }
        public string ToolTip { get; set; }
    }

    public class LabelControl : Label
    {
        public LabelControl() { AutoSize = true; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public LabelAutoSizeMode AutoSizeMode { get; set; }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public new BorderStyles BorderStyle { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
