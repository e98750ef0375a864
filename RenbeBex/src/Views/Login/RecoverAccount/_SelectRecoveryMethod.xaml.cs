/*
 * Recovery-method selection layout whose constructor only loads its XAML, which is interpreted at
 * runtime rather than precompiled.
 */
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Login.RecoverAccount
{
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class _SelectRecoveryMethod : StackLayout
    {
        public _SelectRecoveryMethod()
        {
            InitializeComponent();
        }
    }
}
