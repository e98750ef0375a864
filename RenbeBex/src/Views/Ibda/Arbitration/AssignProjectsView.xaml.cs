/*
 * Creates a Xamarin.Forms page from its compiled XAML, then stores the view model passed to the
 * constructor in ThisVm.
 */
using RenbeBex.Common;
using RenbeBex.Localization;
using RenbeBex.UserControls;
using RenbeBex.ViewModels;
using RenbeBex.ViewModels.Ibda;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda.Arbitration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AssignProjectsView : ContentPage
    {
        public AssignProjectsView(AssignProjectsViewVm vm)
        {
            // Builds the controls declared in the XAML, so they exist before ThisVm is assigned.
            InitializeComponent();

            ThisVm = vm;
        }

    }
}
