/*
 * Code-behind for a StackLayout whose XAML markup is compiled at build time and loaded on
 * construction.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Account.AcountTab
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _AccountDataPersonal : StackLayout
    {
        public _AccountDataPersonal()
        {
            // Builds the children declared in the paired XAML; named elements stay unset until
            // this call.
            InitializeComponent();
        }
    }
}
