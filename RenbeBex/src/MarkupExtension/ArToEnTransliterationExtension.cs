/*
 * Turns Arabic text into a Latin spelling one character at a time. It can be used from XAML as a
 * markup extension on Value, or called directly through the static GetValue. When the app is
 * right-to-left, the text comes back unchanged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using RenbeBex.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace RenbeBex.MarkupExtension
{
    [ContentProperty("Value")]
    class ArToEnTransliterationExtension : IMarkupExtension
    {
        /// <summary>
        /// Maps each Arabic letter, and the space, to its Latin output. Some outputs are longer
        /// than one letter, and several letters share an output, so the result cannot be turned
        /// back.
        /// </summary>
        private static readonly Dictionary<char, string> TransliterationDictionary =
            new Dictionary<char, string>
            {
                {'أ', "a"},
                {'ب', "b"},
                {'ت', "t"},
                {'ث', "s"},
                {'ج', "g"},
                {'ح', "7"},
                {'خ', "kh"},
                {'د', "d"},
                {'ذ', "z"},
                {'س', "s"},
                {'ش', "sh"},
                {'ص', "Sa"},
                {'ض', "da"},
                {'ر', "r"},
                {'ز', "z"},
                {'ع', "3"},
                {'غ', "gh"},
                {'ط', "t"},
                {'ظ', "za"},
                {'ف', "f"},
                {'ق', "K"},
                {'ك', "k"},
                {'ل', "l"},
                {'م', "m"},
                {'ن', "n"},
                {'ه', "h"},
                {'و', "w"},
                {'ي', "y"},
                {'ء', "a"},
                {'آ', "aa"},
                {'ؤ', "oo"},
                {'إ', "ae"},
                {'ئ', "ae"},
                {'ا', "a"},
                {'ة', "t"},
                {'ى', "a"},
                {' ', " "}
            };

        public string Value { get; set; }
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return GetValue(Value);
        }

        public static string GetValue(string value)
        {
            // Right-to-left layouts keep the Arabic as it is; on every other path, value must not
            // be null.
            if (AppSettings.IsRightToLeft) { return value; }

            char[] chars = value.ToCharArray();
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in chars)
            {
                // Characters not in the table, such as Latin letters or digits, are copied
                // unchanged, so mixed text keeps its non-Arabic parts; "بت" gives "bt".
                if (TransliterationDictionary.ContainsKey(c))
                    sb.Append(TransliterationDictionary[c]);
                else
                    sb.Append(c);
            }

            return sb.ToString();
        }
    }
}
