/*
 * Shows the committee projects bound to the supplied view model; tapping a project loads its
 * details into a new view model, then pushes a service page wrapping the complete-project view.
 */
using RenbeBex.ViewModels.Ibda;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda.ScientificCommittees
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScientificCommitteeProjects : ContentPage
    {
        public ScientificCommitteeProjects(ScientificCommVm vm)
        {
            InitializeComponent();
            BindingContext = vm;
        }

        private void MaterialCard_OnClicked(object sender, ItemTappedEventArgs e)
        {
            // The handler returns at once; loading and navigation run later on the UI thread.
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Taps on items of any other type do nothing.
                if (e.Item is Models.Ibda.ProjectEntity project)
                {
                    var model = new CompleteProjectParentViewModel();
                    // Data loads before the push, so the page opens already filled.
                    await model.InitializeDataAsync(project.ProjectID);
                    await Services.SharedStatuses.NavigationService.PushAsync
                    (
                        new Service.ServicePage(new Ibda.CompleteProject.CompleteProjectView(model),
                            Services.General.Contracts.ServiceType.NoService,
                            null)
                    );
                }
            });
        }
    }
}
