/*
 * A StackLayout whose child elements come from XAML markup compiled at build time and loaded on
 * construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Mawhoob
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _MawhoobCompetitions : StackLayout
    {
        public _MawhoobCompetitions()
        {
            // Elements named in the markup stay unset until this call runs.
            InitializeComponent();
        }
    }
}
