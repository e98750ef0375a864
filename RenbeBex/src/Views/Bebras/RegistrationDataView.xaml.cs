/*
 * Page that shows registration data from the view model it is given, and offers a command that
 * returns to the previous page through the shared navigation service.
 */
using System;
using RenbeBex.ViewModels.Bebras;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;

namespace RenbeBex.Views.Bebras
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegistrationDataView : ContentPage
    {        
         BebrasRegistrationVm pageViewModel;
        public RegistrationDataView(BebrasRegistrationVm registerationViewModel)
        {
            InitializeComponent();
            pageViewModel = registerationViewModel;

            // Bindings declared in the XAML resolve against the passed view model.
            BindingContext = pageViewModel;
        }
        public Command GoBackCommand
        {
            // Each read of this property builds a new Command.
            get => new Command(async () =>
            {
                // The pop is queued onto the main thread.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        await Services.SharedStatuses.NavigationService.PopAsync();
                    }
                    catch (Exception) { }
                });
            });
        }
  }
}
