/*
 * Grid-based Xamarin.Forms view whose content comes entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Mawhoob
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _MawhoobCompetitionDetails : Grid
    {
        public _MawhoobCompetitionDetails()
        {
            // Builds the XAML-defined children; named elements are null before this call.
            InitializeComponent();
        }
    }
}
