/*
 * Xamarin.Forms page whose XAML is compiled at build time and whose bindings resolve against the
 * AccountDataVm passed to its constructor.
 */
using RenbeBex.ViewModels.Account;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Account.NotUsed
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServicesView : ContentPage
    {
        public ServicesView(AccountDataVm vm)
        {
            InitializeComponent();
            this.BindingContext = vm;
        }
    }
}
