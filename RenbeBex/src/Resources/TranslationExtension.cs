using System;
using RenbeBex.MarkupExtension;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Localization
{
    /// <summary>{localization:Translation Key}: the text of the key, as TranslateExtension gives it.</summary>
    [ContentProperty("Key")]
    [AcceptEmptyServiceProvider]
    public class TranslationExtension : IMarkupExtension<string>
    {
        public string Key { get; set; }
        /// <summary>
        /// Both XAML forms give the same text. The lookup happens once, when the XAML loads.
        /// </summary>
        public string ProvideValue(IServiceProvider serviceProvider) => TranslateExtension.Translate(Key);
        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }
}
