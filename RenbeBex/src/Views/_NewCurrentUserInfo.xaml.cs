/*
 * Code-behind for a XAML content view whose markup is compiled at build time.
 */
using static RenbeBex.Services.SharedStatuses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _NewCurrentUserInfo : ContentView
    {
        public _NewCurrentUserInfo()
        {
            // Builds the XAML-declared controls; named elements stay null until this call returns.
            InitializeComponent();

         
        }
    }
}
