/*
 * Page for a registration step that binds its XAML to the view model passed in and exposes a
 * command that pops the navigation stack on the main thread.
 */
using RenbeBex.Services;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.ViewModels;
using RenbeBex.ViewModels.Bebras;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Bebras
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StartRegistrationView : ContentPage
    {
        private AfterConfirmationBebrasRegVm pageViewModel;
        private bool _alreadyasked = false;
        public StartRegistrationView(AfterConfirmationBebrasRegVm registerationViewModel)
        {
            try
            {
                InitializeComponent();
                pageViewModel = registerationViewModel;
                // XAML bindings resolve against the supplied view model; if setup throws, the
                // exception is ignored and the context may stay unset.
                BindingContext = pageViewModel;

            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Expression-bodied, so each read builds a new Command.
        /// </summary>
        public Command GoBackCommand => new Command(
       async () =>
       {
           Device.BeginInvokeOnMainThread(async () =>
           {
               try
               {
                   // Pop failures are caught and discarded.
                   await NavigationService.PopAsync();

               }
               catch (Exception)
               {
               }

           });
       });

    }
}
