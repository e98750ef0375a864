/*
 * Shows a popup list of lookup options with a title and search box, and raises ItemSelected with
 * the chosen value. Each search change filters the full stored option set again, not the last
 * filtered result.
 */
using System.Linq;
using RenbeBex.Common;
using RenbeBex.Services.CommonContracts;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CountryCodesPopPage : PopupPage
    {
        /// <summary>
        /// Kept so every search filters the complete original options.
        /// </summary>
        private readonly OptionsPageArgs _optionsArgs;

        public CountryCodesPopPage(OptionsPageArgs optionsArgs)
        {
            InitializeComponent();
            
            Titlebar.Title = optionsArgs.Title;
            _optionsArgs = optionsArgs;
            OptionsList.ItemsSource = optionsArgs.Options;

            // A null placeholder keeps the one set in XAML.
            SearchBox.Placeholder = optionsArgs.SearchPlaceholder ?? SearchBox.Placeholder;
        }

        public event System.Action<LookupValue> ItemSelected;

        /// <summary>
        /// A selection that is not a LookupValue reaches handlers as null.
        /// </summary>
        private void OptionsList_OnItemSelected(object sender, SelectedItemChangedEventArgs e) => OnItemSelected(e.SelectedItem as LookupValue);

        protected virtual void OnItemSelected(LookupValue obj)
        {
            ItemSelected?.Invoke(obj);
        }

        private void SearchBox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Code and Name match case-sensitively; EnglishName ignores case. With null or empty
            // options, the list stays unchanged.
            if (_optionsArgs.Options != null && _optionsArgs.Options.Any())
                OptionsList.ItemsSource = _optionsArgs.Options.Where(x =>
                    x.Code.Contains(SearchBox.Text) || x.Name.Contains(SearchBox.Text) || x.EnglishName.ToLower().Contains(SearchBox.Text.ToLower()));
        }
    }
}
