/*
 * Fills the Container from XAML with a PreviousSurveyDesiresxaml view followed by an
 * AvailableSurveyDesires view.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.Survey
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _Surveys : ContentView
    {
        public _Surveys()
        {
            // Runs first so that Container exists before children are added.
            InitializeComponent();

            Container.Children.Add(new PreviousSurveyDesiresxaml());

            Container.Children.Add(new AvailableSurveyDesires());
        }
    }
}
