/*
 * Page whose button opens the link in AppConstants.AppLinkOnStore with Xamarin.Essentials
 * Launcher, queued on the main thread.
 */
using RenbeBex.Common;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Service
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdatePage : ContentPage
    {
        public UpdatePage()
        {
            InitializeComponent();
        }

        private void BtnUpdate_Clicked(object sender, System.EventArgs e)
        {
            // The handler returns before the launch finishes, because the awaited open runs later
            // inside this queued async delegate.
            Device.BeginInvokeOnMainThread(async delegate
            {
                await Launcher.OpenAsync(AppConstants.AppLinkOnStore);
            });
        }
    }
}
