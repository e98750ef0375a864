/*
 * Code-behind for a Xamarin.Forms page whose whole layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Account.BankData
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserBankTransactionsView : ContentPage
    {
        public UserBankTransactionsView()
        {
            // Builds the XAML-declared controls; named elements stay unset until this runs.
            InitializeComponent();
        }
    }
}
