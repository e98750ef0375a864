/*
 * A card view that animates when tapped and, through HomeTabViewModel.NavigateToService, navigates
 * using its current BindingContext as the service. A tap shrinks the card briefly before
 * navigating, a long tap only shrinks it, a click navigates without animation, and a new binding
 * context fades the card in.
 */
using System;
using RenbeBex.Helpers;
using RenbeBex.ViewModels;
using RenbeBex.ViewModels.Home;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.UserControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServicesTemplateCard
    {
        public ServicesTemplateCard()
        {
            InitializeComponent();
        }

        public Command CardTapped
        {
            // Each read of this property builds a new Command instance.
            get => new Command(async () =>
            {
                //Animate the card
                await this.ScaleTo(0.97, 150);
                await this.ScaleTo(1, 150);
                // Runs only after both scale animations finish, so the press effect completes
                // before navigation starts.
                await HomeTabViewModel.NavigateToService(this.BindingContext);
            });
        }

        public Command LongTappedOnCard
        {
            get => new Command(() =>
            {
                //Animate the card
                 this.ScaleTo(0.97, 150);
            });
        }

        private async void ServicesTemplateCard_OnClicked(object sender, EventArgs e)
        {
            await HomeTabViewModel.NavigateToService(this.BindingContext);
        }

        private void ThisView_BindingContextChanged(object sender, EventArgs e)
        {
            //Animate the card
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Any exception from the fade is swallowed, so a failed animation never escapes
                // the main-thread callback.
                try
                {
                     await this.FadeTo(1, 300);
                }
                catch (System.Exception)
                {
                    // ignored
                }
            
            });
        }
    }
}
