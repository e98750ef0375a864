/*
 * A page whose bindings come from a view model passed to its constructor. It offers a back command
 * that pops the current page off the navigation stack from the UI thread.
 */
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.ViewModels.Ibda;
using System;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StartRegistrationView
    {
        #region fields
        AfterConfirmationIbdaRegVm pageViewModel;
        private bool _alreadyasked;
        #endregion

        #region cnst
        public StartRegistrationView(AfterConfirmationIbdaRegVm registerationViewModel)
        {
            try
            {
                // The view model is only assigned if InitializeComponent succeeds. If it throws,
                // the exception is discarded and the page keeps no binding context.
                InitializeComponent();
                pageViewModel = registerationViewModel;
                this.BindingContext = pageViewModel;
            }
            catch (Exception) { }
        }
        #endregion

        #region commands
        public Xamarin.Forms.Command GoBackCommand
        {
            get
            {
                // Each read of the property builds a new Command. The outer lambda only queues
                // work, so executing the command returns before the pop happens.
                return new Xamarin.Forms.Command(async () =>
                {
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            // Navigation runs on the main thread, and any exception from PopAsync
                            // is dropped.
                            await NavigationService.PopAsync();
                        }
                        catch (Exception) { }
                    });
                });
            }
        }
        #endregion
    }
}
