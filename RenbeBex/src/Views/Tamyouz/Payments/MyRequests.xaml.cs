/*
 * Page that shows the requests view model handed to it and offers a command that pops back one
 * navigation step on the UI thread.
 */
using static RenbeBex.Services.SharedStatuses;
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Tamyouz.Payments
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyRequests : ContentPage
    {
        public MyRequests(RenbeBex.Views.Tamyouz.Registration.MyRequestsVm requestsVm)
        {
            // If loading the XAML or setting the binding context throws, the error is only written
            // to the console, so the page can still be created without its view model.
            try
            {
                InitializeComponent();
                this.BindingContext = requestsVm;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }
        }
        public Command GoBackCommand
        {
            get
            {
                // Each read of this property builds a new Command.
                return new Command(async () =>
                {
                    // The pop is posted to the main thread, and any exception it raises is
                    // discarded.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            await NavigationService.PopAsync();
                        }
                        catch (Exception ex)
                        {
                        }
                    });
                });
            }
        }
    }
}
