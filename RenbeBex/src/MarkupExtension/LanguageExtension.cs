using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.MarkupExtension
{
    /// <summary>True when the app's language is the one named (Ar or En); Invert turns it round.</summary>
    [AcceptEmptyServiceProvider]
    public class LanguageExtension : IMarkupExtension
    {
        public string Lang { get; set; }
        public bool Invert { get; set; }
        public object ProvideValue(IServiceProvider serviceProvider)
            => (string.Equals(Lang, "Ar", StringComparison.OrdinalIgnoreCase) == Common.AppSettings.IsRightToLeft) != Invert;
    }
}
