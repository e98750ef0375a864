using System;
using RenbeBex.Localization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.MarkupExtension
{
    /// <summary>
    /// {markupExtension:Translate Value='key'} (or Key=...) gives the text of the key from the
    /// app's resources; a key without an entry gives itself.
    /// </summary>
    [ContentProperty("Value")]
    [AcceptEmptyServiceProvider]
    public class TranslateExtension : IMarkupExtension<string>
    {
        public string Value { get; set; }
        public string Key { get => Value; set => Value = value; }

        public string ProvideValue(IServiceProvider serviceProvider) => Translate(Value);
        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);

        public static string Translate(string key)
        {
            if (string.IsNullOrEmpty(key)) return key;
            return AppResources.ResourceManager.GetString(key, AppResources.Culture) ?? key;
        }
    }
}
