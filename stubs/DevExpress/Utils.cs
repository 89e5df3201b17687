// Stand-in for DevExpress.Utils and DevExpress.Data, written from this code's calls (appearance and
// options only hold values), and the stand-in's shared helpers.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.Utils
{
    /// <summary>
    /// Lacks True, which the DevExpress DefaultBoolean has.
    /// </summary>
    public enum DefaultBoolean { Default, False }
    /// <summary>
    /// DevExpress also has Near and Far.
    /// </summary>
    public enum HorzAlignment { Default, Center }
    /// <summary>
    /// DevExpress also has NoWrap.
    /// </summary>
    public enum WordWrap { Default, Wrap }
    public enum FormatType { None, Numeric, DateTime, Custom }

    // Every options object the designers set.
    public class Options
    {
        Options columns;
        public bool UseBackColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
        public HorzAlignment HAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
        public bool AllowEdit { get; set; }
        public DefaultBoolean AllowMerge { get; set; }
        public bool Editable { get; set; }
        public bool EnableColumnMenu { get; set; }
        public bool EnableFooterMenu { get; set; }
        public bool EnableGroupPanelMenu { get; set; }
        public bool StoreAllOptions { get; set; }
        public bool StoreAppearance { get; set; }
        public Options Columns => columns ?? (columns = new Options());
        public string EditMask { get; set; }
        public MaskType MaskType { get; set; }
        public bool UseMaskAsDisplayFormat { get; set; }
        public bool AllowQuickCustomization { get; set; }
        public bool DisableClose { get; set; }
        public bool DisableCustomization { get; set; }
        public bool DrawDragBorder { get; set; }
        public bool MultiLine { get; set; }
        public bool UseWholeRow { get; set; }
    }

    public class AppearanceObject
    {
        /// <summary>
        /// Setting BackColor or Font here leaves Options.UseBackColor and UseFont unchanged,
        /// whereas DevExpress turns them on when these are set.
        /// </summary>
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
        public Options Options { get; } = new Options();
        public Options TextOptions { get; } = new Options();
    }

    // The collections the designers fill with AddRange.
    public class ItemCollection<T> : Collection<T>
    {
        public void AddRange(T[] items) { foreach (var i in items) Add(i); }
    }

    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = "";

        internal bool IsSet => FormatType != FormatType.None && !string.IsNullOrEmpty(FormatString);

        // "{0:n0}" composite or plain "n2" / "yyyy-MM-dd"; null when unset.
        internal string Format(object value)
        {
            if (value == null || value is DBNull) return "";
            if (!IsSet) return null;
            try
            {
                if (FormatString.Contains("{0")) return string.Format(CultureInfo.CurrentCulture, FormatString, value);
                if (value is IFormattable f) return f.ToString(FormatString, CultureInfo.CurrentCulture);
            }
            catch (FormatException) { }
            return value.ToString();
        }
    }

    internal static class ValueUtil
    {
        // Loose equality for key look-ups: numbers compare by value whatever their boxed type.
        public static bool Same(object a, object b)
        {
            if (a is DBNull) a = null;
            if (b is DBNull) b = null;
            if (a == null || b == null) return a == null && b == null;
            if (a.Equals(b)) return true;
            try { return !(a is bool) && !(b is bool) && Convert.ToDecimal(a) == Convert.ToDecimal(b); } catch { return false; }
        }

        public static decimal ToDecimal(object v)
        {
            try { return v == null || v is DBNull ? 0m : Convert.ToDecimal(v, CultureInfo.CurrentCulture); } catch { return 0m; }
        }

        public static bool ToBool(object v)
        {
            try { return v != null && !(v is DBNull) && Convert.ToBoolean(v, CultureInfo.CurrentCulture); } catch { return false; }
        }

        // A DateTimePicker that is blank until ShowDate gives it a date.
        public static DateTimePicker NewPicker() => new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = " " };

        public static void ShowDate(DateTimePicker dp, object value, FormatInfo format)
        {
            if (value is DateTime d)
            {
                if (d < dp.MinDate) d = dp.MinDate;
                if (d > dp.MaxDate) d = dp.MaxDate;
                dp.Value = d;
                dp.CustomFormat = DatePattern(format);
            }
            else dp.CustomFormat = " ";
        }

        public static string DatePattern(FormatInfo f) =>
            f != null && f.IsSet && f.FormatString.Length > 1 ? f.FormatString : CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
    }
}

namespace DevExpress.Data
{
    /// <summary>
    /// DevExpress also has Min, Max, Average and Custom.
    /// </summary>
    public enum SummaryItemType { None, Sum, Count }
}
