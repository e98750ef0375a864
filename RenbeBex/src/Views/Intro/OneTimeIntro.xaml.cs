/*
 * One-time introduction page that shows a card carousel, shows a share button only on the fifth
 * card, and flips the app's text direction by rebuilding itself. Skip marks first use as finished
 * and swaps the page for the login page.
 */
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.Services;
using RenbeBex.Views.Login.LoginView;
using PanCardView;
using PanCardView.EventArgs;
using System;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static RenbeBex.MarkupExtension.TranslateExtension;

namespace RenbeBex.Views.Intro
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OneTimeIntro : ContentPage
    {
        public OneTimeIntro()
        {
            InitializeComponent();

            // The carousel is created by InitializeComponent, so handlers can only be attached
            // after it runs.
            ImagesCarouselView.ItemSwiped += ImagesCarouselView_ItemSwiped;
            ImagesCarouselView.ItemAppeared += ImagesCarouselView_ItemAppeared;
        }

        /// <summary>
        /// Each read of this property builds a new command.
        /// </summary>
        public ICommand ChangeLanguageCommand => new AsyncCommand(async () =>
        {
            // Toggles the direction: right-to-left becomes left-to-right, and anything else
            // becomes right-to-left.
            AppSettings.FlowDirection = AppSettings.IsRightToLeft ? FlowDirection.LeftToRight : FlowDirection.RightToLeft;

            await UiHelper.ReplaceTopPage(SharedStatuses.NavigationService, new OneTimeIntro());
        });

        private void ImagesCarouselView_ItemAppeared(CardsView view, ItemAppearedEventArgs args)
        {
            // Index 4 is the fifth card; any other card hides the button again.
            ShareButton.IsVisible = args.Index == 4;
        }

        private void ImagesCarouselView_ItemSwiped(CardsView view, ItemSwipedEventArgs args)
        {
            ImagesCarouselView.SelectedIndex = ImagesCarouselView.SelectedIndex;
        }

        private async void SkipClicked(object sender, EventArgs e)
        {
            // The flag is cleared before navigating away.
            AppSettings.IsFirstUse = false;

            await UiHelper.ReplaceTopPage(SharedStatuses.NavigationService, new LoginPage());
        }

        private async void ShareClicked(object sender, EventArgs e)
        {
            var subject = Translate("Application of talent services");

            // The same translated subject serves as the share sheet's title and the message
            // subject.
            await Share.RequestAsync(new ShareTextRequest(Translate("Welcome to  Evvalix App\r\nEvvalix App has a modern user-friendly design that provides users with a distinguished hassle-free experience making it easy to access Evvalix services and programs information. \r\nThe application provides distinguished services for gifted students all over the Kingdom that enable them to browse Evvalix Programs and participate in them."), subject)
            {
                Subject = subject,
                Uri = "https://services.talentportal.example/SitePages/MOS.aspx"
            });
        }
    }
}
