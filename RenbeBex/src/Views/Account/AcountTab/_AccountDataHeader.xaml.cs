/*
 * Header view whose tap handler opens a new ChangeLanguage popup through the shared navigation
 * service.
 */
using RenbeBex.Services;
using Rg.Plugins.Popup.Extensions;

using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Account.AcountTab
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _AccountDataHeader : StackLayout
    {
        public _AccountDataHeader()
        {
            InitializeComponent();
        }

      
         /// <summary>
         /// Event handlers must return void, so this is async void and no caller awaits the popup
         /// push.
         /// </summary>
         async void TapGestureRecognizer_OnTapped(object sender, EventArgs e)
        {
            await  SharedStatuses.NavigationService.PushPopupAsync(new ChangeLanguage());
        }
    }
}
