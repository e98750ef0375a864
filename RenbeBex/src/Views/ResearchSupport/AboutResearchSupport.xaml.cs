/*
 * A Xamarin.Forms page whose layout comes entirely from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using RenbeBex.Services;
using RenbeBex.Common;

namespace RenbeBex.Views.ResearchSupport
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutResearchSupport : ContentPage
    {
        public AboutResearchSupport()
        {
            // Builds the XAML-declared controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
