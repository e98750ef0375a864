/*
 * Shows the options passed in through OptionsPageArgs as a list and raises ItemSelected with the
 * LookupValue the user picks. The constructor sets up the title, list and search placeholder, and
 * typing in the search box swaps the list's source for a filtered view of the original options.
 */
using RenbeBex.MarkupExtension;
using RenbeBex.Services.CommonContracts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;

namespace RenbeBex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectOptionsPage : ContentPage
    {
        readonly OptionsPageArgs _optionsArgs;
        public SelectOptionsPage(OptionsPageArgs optionsArgs)
        {
            InitializeComponent();
            Titlebar.Title=optionsArgs.Title;
            _optionsArgs = optionsArgs;
            OptionsList.ItemsSource = optionsArgs.Options;
            // A null placeholder in the args keeps the one already set on SearchBox.
            SearchBox.Placeholder = optionsArgs.SearchPlaceholder??SearchBox.Placeholder;
        }

        public event System.Action<LookupValue> ItemSelected;

        private void OptionsList_OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // A selection that is not a LookupValue is passed on as null.
            OnItemSelected(e.SelectedItem as LookupValue);
        }

        protected virtual void OnItemSelected(LookupValue obj)
        {
            ItemSelected?.Invoke(obj);
        }

        private void SearchBox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Filtering always starts from the original options, so deleting text widens the list
            // again; Contains matches case-sensitively.
            if (_optionsArgs.Options != null && _optionsArgs.Options.Any())
                OptionsList.ItemsSource = _optionsArgs.Options.Where(x => x.Name.Contains(SearchBox.Text));
        }

    }
}
