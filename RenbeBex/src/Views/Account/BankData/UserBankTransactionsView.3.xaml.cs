/*
 * Xamarin.Forms page whose constructor builds the compiled XAML layout, then binds it to a new
 * bank transactions view model.
 */
using RenbeBex.ViewModels.Account.BankData;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Account.BankData
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserBankTransactionsView : ContentPage
    {
        public UserBankTransactionsView()
        {
            InitializeComponent();
            // Each page instance gets its own view model, so no binding state is shared between
            // pages.
            BindingContext = new UserBankTransactionsViewModel();
        }
    }
}
