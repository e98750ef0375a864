/*
 * Popup form for adding bank data that closes itself once a save is reported. The constructor
 * builds the XAML and calls Vm.Initialized with false. While the popup is visible it listens for
 * the "BankDataSaved" message, and it drops that listener when it disappears. Callers subscribe to
 * SavedAndSent to learn of the save, and GoBackCommand closes all popups without one.
 */
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamanimation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Account.BankData
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddBankDataViewPopup : PopupPage
    {
        public delegate void DataSaved();

        /// <summary>
        /// Raised with no arguments, and null-checked, so it may have no subscribers.
        /// </summary>
        public event DataSaved SavedAndSent;
        public AddBankDataViewPopup()
        {
            InitializeComponent();
            Vm.Initialized(false);
        }

        // While shown, a "BankDataSaved" message from Application.Current closes every open popup,
        // then waits 200 ms before raising SavedAndSent, so callers hear of the save only after the
        // close.
        protected override void OnAppearing()
        {
            base.OnAppearing();
            MessagingCenter.Subscribe<Application>(this, "BankDataSaved", async sender =>
            {
                await SharedStatuses.NavigationService.PopAllPopupAsync(animate: true);
                await Task.Delay(200);
                SavedAndSent?.Invoke();
            });
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Removing the subscription here keeps a hidden popup from reacting to later saves,
            // and OnAppearing adds it back.
            MessagingCenter.Unsubscribe<Application>(this, "BankDataSaved");
        }

        /// <summary>
        /// A new list is built on every read, with the same entries as the page version.
        /// </summary>
        public List<LookupValue> BankTypes => new List<LookupValue>
        {
            new LookupValue{ Id = 1, Name = "Local Bank".Translate()},
            new LookupValue{Id = 2, Name = "International Bank ".Translate()}
        };

        public Command GoBackCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // Closing is posted to the main thread, and any exception it throws is caught
                    // and dropped.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            await SharedStatuses.NavigationService.PopAllPopupAsync(animate: true);
                        }
                        catch { }
                    });
                });
            }
        }

    }
}
