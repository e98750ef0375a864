/*
 * Shows a list of projects; tapping one loads that project's full record by ID, stores it as the
 * shared current project, turns its writing-language code into a display name, and opens a
 * read-only view of it. The selection column shows only for arbitrator admins.
 */
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.IbdaService;
using RenbeBex.Services.IbdaService.Contracts;
using RenbeBex.ViewModels.Ibda;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda.Arbitration {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ProjectList : ListView
    {
        private readonly IbdaService _ibdaService = new IbdaService();
        private List<LookupValue> _languages = DummyData.Languages;


        public _ProjectList()
        {
            InitializeComponent();
        }

        public static GridLength SelectionColumnWidth
        {
            // Width is SizeExtension.GetValue(35) for arbitrator admins and 0 otherwise, so the
            // column collapses.
            get => SharedStatuses.Ibda.IsArbitratorAdmin ? SizeExtension.GetValue(35) : 0;
        }

        private void MaterialCard_OnClicked(object sender, ItemTappedEventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await ServiceCaller.CallServiceFunction(async () =>
                {
                    // The tapped item is stored first so its ProjectID drives the lookup. It stays
                    // current if the lookup returns nothing.
                    SharedStatuses.Ibda.Project = e.Item as Project;

                    var projectR = await _ibdaService.GetIbdaProjectById(SharedStatuses.Ibda.Project.ProjectID);

                    // Only the first returned project is used.
                    if (projectR?.ResultObject != null && projectR.ResultObject.Any())
                    {
                        SharedStatuses.Ibda.Project = projectR.ResultObject[0];
                    }

                    // Any code other than PWL01, null included, maps to the second language's
                    // name.
                    SharedStatuses.Ibda.Project.ProjectWritingLanguage = SharedStatuses.Ibda.Project.ProjectWritingLanguage == "PWL01" ? _languages[0].Name : _languages[1].Name;
                    await SharedStatuses.NavigationService.PushAsync(new ProjectReadonlyDataView(new ProjectReadonlyDataVm()
                    {
                        Project = SharedStatuses.Ibda.Project,
                    }));
                    return 0;
                }, true, "Download project data...".Translate());
            });
        }
    }
}
