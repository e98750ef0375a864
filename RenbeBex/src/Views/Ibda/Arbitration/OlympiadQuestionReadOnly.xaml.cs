/*
 * Shows a project's questions read-only: the constructor stores the project and starts loading,
 * which fetches its questions, keeps those not flagged as survey questions and binds them to
 * ElementPanel.
 */
using RenbeBex.Common;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.IbdaService;
using RenbeBex.Services.IbdaService.Contracts;
using RenbeBex.UserControls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda.Arbitration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OlympiadQuestionReadOnly : ContentPage
    {
        readonly Project _project;
        public OlympiadQuestionReadOnly(Project project)
        {
            InitializeComponent();

            _project = project;

            // Not awaited, so the constructor returns once loading reaches its first await; errors
            // are caught inside LoadElements.
            LoadElements();
        }

        private async Task LoadElements()
        {
            try
            {
                var apiInstance = new IbdaService();

                IbdaQuestionsResultG result = await apiInstance.GetQuestions(_project.ProjectID);

                var questions = new List<IbdaQuestion>();

                // With a null ResultObject the empty list is bound, so the panel shows no
                // questions.
                if (result.ResultObject != null)
                    questions = result.ResultObject.Where(x => x.IsSurveyQuestion == false).ToList();

                ElementPanel.ItemsSource = questions;
            }
            catch (Exception err)
            {
                // On any failure the loading popup is hidden and the exception message is shown in
                // an alert.
                await LoadingPopup.Hide();
                await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(err.Message);
            }
        }
    }
}
