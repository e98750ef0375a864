/*
 * Shows one international program's details in a popup page whose XAML bindings read from the
 * program passed in.
 */
using Rg.Plugins.Popup.Pages;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeBex.Services.InternationalProgramsService.Contracts;

namespace RenbeBex.Views.InternationalPrograms.Followups {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FollowupsDetailsPopup : PopupPage {
        public FollowupsDetailsPopup(InternationalProgram program) {
            InitializeComponent();
            // Child controls inherit this context, so their bindings resolve against this
            // program's properties.
            BindingContext = program;
        }
	}
}
