/*
 * Lists central exhibition projects from a supplied view model, and opens an evaluation page for a
 * tapped project after storing it as the shared current project and loading its evaluation data.
 */
using System;
using RenbeBex.CustomRender;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.IbdaService.Contracts;
using RenbeBex.Services;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.Views.Ibda.ScientificCommittees;
using RenbeBex.Views.Service;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Ibda.CentralExhibitions {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CentralExhibitionsProjects : ContentPage {
        /// <summary>
        /// The supplied view model becomes the binding context that the page's bindings read.
        /// </summary>
        public CentralExhibitionsProjects(CentralExhibitionsViewModel vm) {
            InitializeComponent();
            BindingContext = vm;
        }

        private void MaterialCard_OnClicked(object sender, ItemTappedEventArgs e) {
            // Navigation and UI updates run on the main thread.
            Device.BeginInvokeOnMainThread(async () => {
                try {
                    var ProjectSelected = e.Item as Project;
                    SharedStatuses.Ibda.Project = ProjectSelected;
                    var Model = new EvaluateCentralViewModel{ Project = e.Item as Project };
                    // Data is loaded before the push, so the evaluation view is built over a
                    // prepared model.
                    await Model.InitializeDataAsync();
                    await SharedStatuses.NavigationService.PushAsync(new ServicePage(new EvaluateCentralViewModelView(Model), ServiceType.NoService, null));
                }
                catch (Exception exception) {

                }
            });

        }
    }
}
