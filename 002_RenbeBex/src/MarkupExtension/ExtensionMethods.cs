namespace RenbeBex.MarkupExtension
{
    public static partial class ExtensionMethods
    {
        /// <summary>"key".Translate() is TranslateExtension.Translate("key").</summary>
        public static string Translate(this string key) => TranslateExtension.Translate(key);

        /// <summary>40d.GetValue() is the design size 40 on this screen (SizeExtension.GetValue).</summary>
        public static double GetValue(this double value) => SizeExtension.GetValue(value);

        public static double GetValue(this int value) => SizeExtension.GetValue(value);
    }
}
