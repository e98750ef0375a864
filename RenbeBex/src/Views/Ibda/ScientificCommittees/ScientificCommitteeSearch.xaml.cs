/*
 * Xamarin.Forms page whose layout is declared in XAML compiled at build time; the constructor only
 * builds it.
 */
using RenbeBex.Models.Ibda;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda.ScientificCommittees
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScientificCommitteeSearch : ContentPage
    {
        public ScientificCommitteeSearch()
        {
            // Creates the XAML-declared controls; named control fields stay null until this call
            // runs.
            InitializeComponent();
        }
    }
}
