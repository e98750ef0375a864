/*
 * Shows a popup page, built from compiled XAML, whose bindings read from the InternationalProgram
 * passed in.
 */
using RenbeBex.Services.InternationalProgramsService.Contracts;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.InternationalPrograms.Followups.NewDesign
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _NewFollowupsDetailsPopup : PopupPage
    {
        public _NewFollowupsDetailsPopup(InternationalProgram program)
        {
            InitializeComponent();
            // The page's XAML bindings resolve against this program object.
            BindingContext = program;
        }
    }
}
