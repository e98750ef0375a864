/*
 * A list view of projects that, on tap, records the tapped project in shared state and opens a
 * read-only view of it. It also has a selection column that only arbitrator admins see.
 */
using System.CodeDom.Compiler;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.IbdaService.Contracts;
using RenbeBex.ViewModels.Ibda;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda.Arbitration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ProjectsCountsList : ListView
    {
        public _ProjectsCountsList()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gives a scaled width of 35 for arbitrator admins and zero otherwise, which hides the
        /// column.
        /// </summary>
        public static GridLength SelectionColumnWidth => SharedStatuses.Ibda.IsArbitratorAdmin ? SizeExtension.GetValue(35) : 0;

        private void MaterialCard_OnClicked(object sender, ItemTappedEventArgs e)
        {
            // The `as` cast yields null for items that are not a Project.
            SharedStatuses.Ibda.Project = e.Item as Project;
            SharedStatuses.NavigationService.PushAsync(new ProjectReadonlyDataView(new ProjectReadonlyDataVm() { Project = e.Item as Project }));
        }
    }
}
