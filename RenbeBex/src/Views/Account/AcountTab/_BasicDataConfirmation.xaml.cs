/*
 * Code-behind for a compiled XAML card view derived from MaterialCard, whose constructor only
 * loads its XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Extensions;
using RenbeBex.CustomRender;
using RenbeBex.Resources;

namespace RenbeBex.Views.Account.AcountTab
{
    /// <summary>
    /// Represents the basic data confirmation 
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _BasicDataConfirmation : MaterialCard
    {
        public _BasicDataConfirmation()
        {
            // Builds the controls declared in the paired XAML file, so without this call the card
            // shows none of them.
            InitializeComponent();
        }
    }
}
