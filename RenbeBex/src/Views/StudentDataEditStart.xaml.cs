/*
 * Gives the page a StudentDataEditVM as its binding context and starts that view model's data
 * loading when the context is set and again each time the page appears. While the page is visible
 * it listens for a "Confirmed" message from the view model. The listener is added in OnAppearing
 * and removed in OnDisappearing. On that message it pops the top modal page and then notifies
 * OnDataConfimred subscribers, with a loading indicator shown meanwhile.
 */
using RenbeBex.Views.Tamyouz.Registration;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using UserDialogs = Acr.UserDialogs.UserDialogs;

namespace RenbeBex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentDataEditStart : ContentPage
    {
        /// <summary>
        /// Raised only after the modal pop has finished, so handlers run once the page is off the
        /// modal stack.
        /// </summary>
        public event DataConfimred OnDataConfimred;



        public StudentDataEditStart()
        {
            try
            {
                // Setting the context triggers OnBindingContextChanged, so data loading is
                // scheduled before the XAML elements exist.
                BindingContext = new StudentDataEditVM();
                {
                    InitializeComponent();   
                }
            }
            catch (Exception exc)
            {
                return;
            } 
        }


        public StudentDataEditStart(string pageTitle)
        {
            BindingContext = new StudentDataEditVM();
            {
                InitializeComponent();
                // TitleBar is a named XAML element, so it can only be set after
                // InitializeComponent.
                TitleBar.Title = pageTitle;
            
            }
          
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (BindingContext == null) return;

            // Loading is queued on the main thread, so it runs after the current call returns.
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (BindingContext is StudentDataEditVM studentDataEditVM)
                {
                    await studentDataEditVM.InitializeDataAsync();
                }

            });
            
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The bool from the view model is passed on, but ConfirmedChanged does the same thing
            // for true and false.
            MessagingCenter.Subscribe<StudentDataEditVM, bool>(this, "Confirmed", (s, isConfirmed) =>
            {
                ConfirmedChanged(isConfirmed);
            });
        
            
            if (BindingContext is StudentDataEditVM studentDataEditVM)
            {
                studentDataEditVM.InitializeDataAsync();
            }

           
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // The sender type, argument type and message name must match the Subscribe call, or
            // the page keeps reacting while hidden.
            MessagingCenter.Unsubscribe<StudentDataEditVM, bool>(this, "Confirmed");

          

        }

        private void ConfirmedChanged(bool isConfimed)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                UserDialogs.Instance.ShowLoading();

               await Application.Current.MainPage.Navigation.PopModalAsync();


                OnDataConfimred?.Invoke();
                UserDialogs.Instance.HideLoading();
                return;
              
            });
        }

        /// <summary>
        /// Each read of this property builds a new Command, which pops the top modal page and
        /// catches any exception from the pop.
        /// </summary>
        public Command GoBackCommand => new Command(
             async () =>
             {
                 Device.BeginInvokeOnMainThread(async () =>  
                 {
                     try
                     {
                         await Application.Current.MainPage.Navigation.PopModalAsync();

                     }
                     catch (Exception exc)
                     {
                     }
                 });

             });

    }
}
