/*
 * Backs a read-only project page. It exposes whether the current user holds an arbitrator or
 * arbitrator-admin role, and offers commands that push the Olympiad questions, arbitration and
 * project-assignment views.
 */
using RenbeBex.Services;
using RenbeBex.Services.IbdaService.Contracts;
using RenbeBex.Views.Ibda.Arbitration;
using Xamarin.Forms;
using static RenbeBex.Services.SharedStatuses;

namespace RenbeBex.ViewModels.Ibda
{
    public class ProjectReadonlyDataVm : ViewModelBase
    {
        /// <summary>
        /// Both flags read the shared static state on every access rather than caching it.
        /// </summary>
        public bool IsArbitratorAdmin => SharedStatuses.Ibda.ArbitratorAdmin != null;
        public bool IsArbitrator => SharedStatuses.Ibda.Arbitrator != null;
        public Project Project { get; set; }
        public Command ShowOlympiadQuestionsCommand
        {
            get
            {
                return new Command(() =>
                {
                    NavigationService.PushAsync(new OlympiadQuestionReadOnly(Project));
                });
            }
        }

        public Command ShowArbitrationProjectViewCommand
        {
            get
            {
                return new Command(() =>
                {
                    NavigationService.PushAsync(new ArbitrationView());
                });
            }
        }

        public Command ReassignProjectCommand
        {
            get
            {
                return new Command(() =>
                {
                    // Clears the shared project id list before the assignment view opens, so the
                    // next reader finds null rather than the earlier ids.
                    SharedStatuses.Ibda.ProjectIds = null;
                    NavigationService.PushAsync(new AssignProjectsView(new AssignProjectsViewVm()));
                });
            }
        }
    }
}
