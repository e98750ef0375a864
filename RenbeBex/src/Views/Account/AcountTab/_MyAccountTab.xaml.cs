/*
 * Loads a compiled XAML layout and shows exactly one of its two title bars, depending on whether
 * it is placed on the home page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using RenbeBex.ViewModels.Account;
using RenbeBex.Views.Account.AcountTab;
using RenbeBex.MarkupExtension;

namespace RenbeBex.Views.Account.AcountTab
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _MyAccountTab : StackLayout
    {
        public _MyAccountTab(bool inHomePage)
        {
            // Must run first, because it creates the named HomeTitleBar and TitleBar elements used
            // below.
            InitializeComponent();

            HomeTitleBar.IsVisible = inHomePage;
            TitleBar.IsVisible = !inHomePage;
        }
    }
}
