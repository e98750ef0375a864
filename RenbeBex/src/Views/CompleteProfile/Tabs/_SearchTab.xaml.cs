/*
 * Swaps the content of the shared complete-profile tabs container in response to three buttons,
 * each handler passing a new view to NavigateToView. The handlers are attached in the constructor,
 * and the first and third buttons each open a single view, while the second builds a titled
 * composite.
 */
using RenbeBex.Services;
using RenbeBex.UserControls;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeBex.MarkupExtension;
using RenbeBex.Localization;

namespace RenbeBex.Views.CompleteProfile.Tabs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _SearchTab : ContentView
    {
        public _SearchTab()
        {
            // Must run before the handlers are attached, because it creates Button1 to Button3.
            InitializeComponent();

            Button1.Clicked += Button1_Clicked;
            Button2.Clicked += Button2_Clicked;
            Button3.Clicked += Button3_Clicked;
        }

        private async void Button1_Clicked(object sender, EventArgs e)
        {
            await SharedStatuses.CompleteProfileTabsContainer.NavigateToView(new _SearchForOne());
        }

        private async void Button2_Clicked(object sender, EventArgs e)
        {
            var parent = SharedStatuses.CompleteProfileTabsContainer;
            // Zero spacing keeps the subtitle directly against the tab below it.
            var content = new StackLayout()
            {
                Spacing = 0
            };

            // Added first so the subtitle sits above the tab, since children stack in the order
            // they are added.
            content.Children.Add(new SubTabTitle {Title=TranslateExtension.Translate("Manage saved search input categories") });
            content.Children.Add(new _NoActionTab());

            await parent.NavigateToView(content);
        }

        private async void Button3_Clicked(object sender, EventArgs e)
        {
            await SharedStatuses.CompleteProfileTabsContainer.NavigateToView(new _SearchTypeManage());
        }
    }
}
