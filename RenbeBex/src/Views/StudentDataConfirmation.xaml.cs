/*
 * Shows a student's data for confirmation on a page bound to a StudentDataConfirmationVM. While
 * the page is visible it listens for that view model's "Confirmed" and "Edit" messages through
 * MessagingCenter. "Confirmed" raises OnDataConfimred for the page's owner to handle. "Edit" opens
 * StudentDataEditStart modally. A loading dialog is shown around both actions, and GoBackCommand
 * closes the current modal page.
 */
using RenbeBex.Services;
using RenbeBex.Views.Tamyouz.Registration;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentDataConfirmation : ContentPage
    {
        public StudentDataConfirmation()
        {
            this.BindingContext = new StudentDataConfirmationVM();
            InitializeComponent();
        }
        public StudentDataConfirmation(string pageTitle, StudentDataConfirmationVM vm)
        {
            try
            {
                // BindingContext is set before InitializeComponent so bindings resolve against vm
                // on first load; TitleBar exists only after InitializeComponent, so the title is
                // assigned last.
                this.BindingContext = vm;
                InitializeComponent();
                this.TitleBar.Title = pageTitle;
            }
            catch (Exception ex) { }
        }

        public event DataConfimred OnDataConfimred;
        public event DataEditRequeteded OnDataEditRequeted;        
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Subscribing here and unsubscribing in OnDisappearing ties message handling to
            // visibility, so a hidden page never reacts.
            MessagingCenter.Subscribe<StudentDataConfirmationVM, bool>(this, "Confirmed", (StudentDataConfirmationVM s, bool isConfirmed) =>
            {
                ConfirmedChanged(isConfirmed);
            });

            MessagingCenter.Subscribe<StudentDataConfirmationVM, bool>(this, "Edit", (StudentDataConfirmationVM s, bool isConfirmed) =>
            {
                EditChanged(isConfirmed);
            });
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Without these calls, each later OnAppearing would register another handler and a
            // message would run its action more than once.
            MessagingCenter.Unsubscribe<StudentDataConfirmationVM, bool>(this, "Confirmed");
            MessagingCenter.Unsubscribe<StudentDataConfirmationVM, bool>(this, "Edit");
        }

        void ConfirmedChanged(bool isConfimed)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                Acr.UserDialogs.UserDialogs.Instance.ShowLoading();
                // Subscribers run synchronously between ShowLoading and HideLoading.
                OnDataConfimred?.Invoke();
                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
            });
        }
        void EditChanged(bool isConfimed)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    Acr.UserDialogs.UserDialogs.Instance.ShowLoading();
                    await SharedStatuses.NavigationService.PushModalAsync(new StudentDataEditStart());
                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                }
                catch
                (Exception ex) { Acr.UserDialogs.UserDialogs.Instance.HideLoading(); }
            });
        }

        void Button_Clicked(object sender, EventArgs e)
        {
            SVcontainer.ScrollToAsync(this.LblText, ScrollToPosition.End, true);
        
        }
        public Command GoBackCommand
        {
            get
            {
                // Each read of the property builds a new Command instance.
                return new Command(async () =>
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            await Application.Current.MainPage.Navigation.PopModalAsync();
                        }
                        catch
                        (Exception ex) { }
                    });
                });
            }
        }
    }
}
