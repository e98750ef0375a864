using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using RenbeBex.MarkupExtension;
using Xamarin.Forms;

namespace RenbeBex.Helpers.Converters
{
    /// <summary>Base of the one-way converters below: a two-way binding (KeyValueControl.ValueText) leaves its source as it is.</summary>
    public abstract class OneWayConverter : IValueConverter
    {
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
    }

    /// <summary>true gives false and back.</summary>
    public class NegateBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);
    }

    /// <summary>A bool? as a bool (null is false), and a bool back as a bool?.</summary>
    public class NullableBooleanToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is bool b && b;
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value as bool?;
    }

    /// <summary>true when the value is not null.</summary>
    public class NullToBooleanConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value != null;
    }

    /// <summary>true when the value's text is neither null nor empty.</summary>
    public class StringNotEmptyConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !string.IsNullOrEmpty(value?.ToString());
    }

    /// <summary>The value, or the parameter when the value is null or empty text.</summary>
    public class NullToValueConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => string.IsNullOrEmpty(value?.ToString()) ? parameter : value;
    }

    /// <summary>true when the list is null or holds no item (shows the "no data" text).</summary>
    public class DataSourceEmptyConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => !(value is IEnumerable items) || !items.Cast<object>().Any();
    }

    /// <summary>true when the count is above zero.</summary>
    public class CheckCountConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value != null && System.Convert.ToInt32(value) > 0;
    }

    /// <summary>A date as dd/MM/yyyy (or the format given as parameter); text passes through.</summary>
    public class FormatDateConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var format = parameter as string ?? "dd/MM/yyyy";
            if (value is DateTime date) return date.ToString(format, CultureInfo.InvariantCulture);
            if (value is DateTimeOffset offset) return offset.ToString(format, CultureInfo.InvariantCulture);
            return value?.ToString();
        }
    }

    /// <summary>The plain text of an HTML fragment.</summary>
    public class HtmlToStringConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => GetTextFromHtml(value as string);

        public string GetTextFromHtml(string html)
        {
            if (string.IsNullOrEmpty(html)) return html;
            var text = Regex.Replace(html, @"<\s*br\s*/?\s*>|</\s*p\s*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", string.Empty);
            return WebUtility.HtmlDecode(text).Trim();
        }
    }

    /// <summary>true as "Yes", false as "No" (translated); null as empty text.</summary>
    public class BooleanToStringConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is bool b ? (b ? "Yes" : "No").Translate() : string.Empty;
    }

    /// <summary>Text cut to the length given as parameter, with "..." when cut.</summary>
    public class TruncateConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string;
            var length = int.Parse(parameter?.ToString() ?? "0", CultureInfo.InvariantCulture);
            return text == null || text.Length <= length ? text : text.Substring(0, length) + "...";
        }
    }

    /// <summary>A number shown in an entry; the text typed comes back as the bound type (empty as null).</summary>
    public class DegreeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value?.ToString();

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var type = Nullable.GetUnderlyingType(targetType) ?? targetType;
            if (!double.TryParse(value as string, NumberStyles.Number, CultureInfo.InvariantCulture, out var number))
                return type == targetType && type.IsValueType ? Activator.CreateInstance(type) : null;
            return System.Convert.ChangeType(number, type, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// The arbitration's nomination (0 no, 1 scientific research, 2 engineering design) against the
    /// values listed in the parameter ("1,2"); checking a box sets the nomination to its value.
    /// </summary>
    public class IbdaReadyForTradingToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value != null && (parameter?.ToString() ?? string.Empty).Split(',').Select(p => p.Trim()).Contains(value.ToString());

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => value is bool b && b ? int.Parse(parameter.ToString().Split(',')[0], CultureInfo.InvariantCulture) : Binding.DoNothing;
    }

    /// <summary>The image named by the parameter, shown only while the bound value is set.</summary>
    public class IconConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value == null ? null : ImageSource.FromFile(parameter as string);
    }

    /// <summary>
    /// A value that follows scrolling: the parameter is "factor;start;limit;invert;offset" and the
    /// result is start + factor * (scroll - offset), the scroll taken between 0 and limit
    /// (negated when invert is true).
    /// </summary>
    public class ScrollValueConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var p = (parameter as string ?? "1;0;0;false;0").Split(';');
            double Num(int i) => double.Parse(p[i], CultureInfo.InvariantCulture);
            var scroll = Math.Min(Math.Max(System.Convert.ToDouble(value ?? 0d) - Num(4), 0), Num(2));
            return Num(1) + Num(0) * (bool.Parse(p[3]) ? -scroll : scroll);
        }
    }
}
