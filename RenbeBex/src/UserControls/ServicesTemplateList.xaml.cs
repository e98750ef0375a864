/*
 * Content view whose ItemClicked command hands its current BindingContext to
 * HomeTabViewModel.NavigateToService, and which fades ThisView to full opacity over 300 ms each
 * time its binding context changes.
 */
using RenbeBex.ViewModels.Home;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.UserControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServicesTemplateList : ContentView
    {
        public ServicesTemplateList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each read builds a new Command, and BindingContext is read only when the command runs.
        /// </summary>
        public Command ItemClicked => new Command(async () => await HomeTabViewModel.NavigateToService(BindingContext));

        private void ThisView_BindingContextChanged(object sender, System.EventArgs e)
        {
            // The fade is queued on the UI thread, and any exception it throws is discarded.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await ThisView.FadeTo(1, 300);
                }
                catch (System.Exception)
                {

                }
            });
        }
    }
}
