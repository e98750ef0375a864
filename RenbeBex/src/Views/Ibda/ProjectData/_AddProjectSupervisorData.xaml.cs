/*
 * Code-behind for a compiled XAML view that, whenever its binding context becomes an
 * IbdaRegistrationVm, gives that view model a non-null SupervisorData for its bindings.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using RenbeBex.MarkupExtension;
using RenbeBex.ViewModels.Ibda;
using RenbeBex.Helpers;
using RenbeBex.Behaviors;
using RenbeBex.Models.Ibda;

namespace RenbeBex.Views.Ibda.ProjectData
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _AddProjectSupervisorData : ContentView
    {
        public _AddProjectSupervisorData()
        {
            InitializeComponent();

            BindingContextChanged += (o, e) =>
            {
                if (BindingContext is IbdaRegistrationVm vm)
                {
                    // Creates an empty SupervisorData only when none exists, so existing data
                    // survives rebinding; other context types are ignored.
                    if (vm.SupervisorData == null)
                    {
                        vm.SupervisorData = new SupervisorData();
                    }
                }
            };
        }
    }
}
