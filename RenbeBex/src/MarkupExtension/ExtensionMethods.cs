namespace RenbeBex.MarkupExtension
{
    public static partial class ExtensionMethods
    {
        /// <summary>"key".Translate() is TranslateExtension.Translate("key").</summary>
        public static string Translate(this string key) => TranslateExtension.Translate(key);

        /// <summary>40d.GetValue() is the design size 40 on this screen (SizeExtension.GetValue).</summary>
        public static double GetValue(this double value) => SizeExtension.GetValue(value);

        public static double GetValue(this int value) => SizeExtension.GetValue(value);

        /// <summary>Arabic-Indic digits (٠ to ٩, and the Persian ۰ to ۹) as 0 to 9; the rest as is.</summary>
        public static string ConvertArabicNumbersToEnglish(this string input)
        {
            if (input == null) return null;
            var chars = input.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                if (chars[i] >= '\u0660' && chars[i] <= '\u0669') chars[i] = (char)('0' + chars[i] - '\u0660');
                else if (chars[i] >= '\u06F0' && chars[i] <= '\u06F9') chars[i] = (char)('0' + chars[i] - '\u06F0');
            }
            return new string(chars);
        }

        /// <summary>The text's whole number (Arabic-Indic digits read as 0 to 9), or 0 when it holds none.</summary>
        public static int ToInt(this string text) =>
            int.TryParse(text.ConvertArabicNumbersToEnglish(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out var value) ? value : 0;

        /// <summary>The text's number (Arabic-Indic digits read as 0 to 9), or 0 when it holds none.</summary>
        public static decimal ToDecimal(this string text) =>
            decimal.TryParse(text.ConvertArabicNumbersToEnglish(), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var value) ? value : 0;
    }
}
