/*
 * Code-behind for a StackLayout defined in XAML that is compiled ahead of time. Its only logic is
 * the constructor, which loads that markup through InitializeComponent.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Microsoft.AppCenter.Analytics;

using RenbeBex.Services;
using RenbeBex.ViewModels.Account;
using Xamarin.Essentials;
using RenbeBex.Views.Registration;
using Rg.Plugins.Popup.Services;
using PubSub;
using RenbeBex.Helpers;

namespace RenbeBex.Views.Account.ConfirmationViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ConfirmEmail : StackLayout
    {
        public _ConfirmEmail()
        {
            InitializeComponent();
        }
    }
}
