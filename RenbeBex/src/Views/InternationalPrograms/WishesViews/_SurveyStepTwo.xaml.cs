/*
 * Grid-based view compiled from XAML at build time, whose constructor just builds the layout
 * declared in its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeBex.Helpers;
using Xamanimation;
using RenbeBex.UserControls;
using RenbeBex.MarkupExtension;

namespace RenbeBex.Views.InternationalPrograms.WishesViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _SurveyStepTwo : Grid
    {
        public _SurveyStepTwo()
        {
            // Named XAML elements stay null until this call creates them.
            InitializeComponent ();
        }
    }
}
