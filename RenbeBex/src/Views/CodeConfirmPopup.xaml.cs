/*
 * A popup that closes itself when a StudentDataEditVM sends a "CodeConfirmed" message, then raises
 * OnDataConfimred so its owner can continue. It listens only while shown: OnAppearing subscribes
 * and OnDisappearing unsubscribes.
 */
using RenbeBex.Common;
using RenbeBex.Services;
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeBex.Views.Tamyouz.Registration;
using RenbeBex.Helpers;
using Rg.Plugins.Popup.Extensions;
using Acr.UserDialogs;

namespace RenbeBex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CodeConfirmPopup : PopupPage
    {
        public delegate void DataConfimred();
        public event DataConfimred OnDataConfimred;
        #region Actions
        public IAsyncCommand SendCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                   
                });
            }
        }
        #endregion
        /// <summary> 
        /// Constructor
        /// </summary>
        public CodeConfirmPopup()
        {
            InitializeComponent();
        }
        public CodeConfirmPopup(StudentDataEditVM viewModel) 
        {
            // The view model is set before InitializeComponent, so bindings built from the XAML
            // resolve against it from the start.
            BindingContext = viewModel;
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            MessagingCenter.Subscribe<StudentDataEditVM, bool>(this, "CodeConfirmed", (s, isConfirmed) => { ConfirmedChanged(isConfirmed); });
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            MessagingCenter.Unsubscribe<StudentDataEditVM, bool>(this, "CodeConfirmed");

        }
        /// <summary>
        /// Either flag value takes the same path and closes the popup.
        /// </summary>
        private void ConfirmedChanged(bool isConfimed)
        {
             // The work is sent to the main thread because popup navigation and dialogs must run
             // on the UI thread.
             Device.BeginInvokeOnMainThread(async() =>
            {
                try
                {
                    UserDialogs.Instance.ShowLoading();
                    await SharedStatuses.NavigationService.PopPopupAsync();
                    // Raised only after the pop finishes, so handlers run with the popup gone.
                    OnDataConfimred?.Invoke();
                    UserDialogs.Instance.HideLoading();
                }
                catch (Exception)
                {
                    // Hides the spinner on failure so it isn't left showing; the exception is not
                    // rethrown.
                    UserDialogs.Instance.HideLoading();
                }
            });
        }
    }
}
