/*
 * Shows the option list carried by the arguments in a popup, narrows it as the user types, and
 * reports the tapped item through an event. List selection flows through OnItemSelected to
 * ItemSelected subscribers, while the back command closes all popups.
 */
using System;
using System.Linq;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectOptionsPopPage : PopupPage
    {
        /// <summary>
        /// Holds the full option set so each search filters the original list rather than the
        /// previous result.
        /// </summary>
        readonly OptionsPageArgs _optionsArgs;
        public SelectOptionsPopPage(OptionsPageArgs optionsArgs)
        {
            InitializeComponent();
            Titlebar.Title = optionsArgs.Title;
            _optionsArgs = optionsArgs;
            OptionsList.ItemsSource = optionsArgs.Options;
            // When no placeholder is supplied, the one set in XAML is kept.
            SearchBox.Placeholder = optionsArgs.SearchPlaceholder ?? SearchBox.Placeholder;
        }

        public event Action<LookupValue> ItemSelected;
        private void OptionsList_OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {

            // A selection that is not a LookupValue reaches subscribers as null.
            OnItemSelected(e.SelectedItem as LookupValue);
        }

        protected virtual void OnItemSelected(LookupValue obj)
        {
            ItemSelected?.Invoke(obj);
        }

        private void SearchBox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // String.Contains is case-sensitive here, so "App" matches "Apple" but "app" does not.
            if (_optionsArgs.Options != null && _optionsArgs.Options.Any())
                OptionsList.ItemsSource = _optionsArgs.Options.Where(x => x.Name.Contains(SearchBox.Text));
        }

        public Command GoBackCommand
        {
            get
            {
                // Each read of the property builds a new Command, and exceptions from closing the
                // popups are caught and ignored.
                return new Command(async () =>
               {
                   Device.BeginInvokeOnMainThread(async () =>
                   {
                       try
                       {
                           await SharedStatuses.NavigationService.PopAllPopupAsync();
                       }
                       catch (Exception)
                       {

                       }
                   });
               });
            }
        }
    }
}
