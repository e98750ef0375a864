/*
 * A Grid-based view compiled from XAML, whose content is built when the constructor calls
 * InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;


namespace RenbeBex.Views.InternationalPrograms.WishesViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _Scores : Grid
    {
        public _Scores()
        {
            // This must run before any named child elements are used, because it creates them.
            InitializeComponent();
        }
    }
}
