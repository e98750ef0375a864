namespace RenbeBex.MarkupExtension
{
    public static partial class ExtensionMethods
    {
        /// <summary>"key".Translate() is TranslateExtension.Translate("key").</summary>
        public static string Translate(this string key) => TranslateExtension.Translate(key);
    }
}
