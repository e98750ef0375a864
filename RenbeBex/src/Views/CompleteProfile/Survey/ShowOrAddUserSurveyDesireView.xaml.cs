/*
 * Validates a user's answers to one survey's questions and submits them to the profile service as
 * a single record, then confirms and leaves the page. The page holds a survey view model passed to
 * its constructor. The save handler first runs ValidateSurveyData, which shows one alert listing
 * every unanswered question. Only if that passes does it build the request from the view model's
 * questions. A radio question sends its one selected choice, and any other question sends each
 * answer it has chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.ViewModels.CompleteProfile;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.Survey
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShowOrAddUserSurveyDesireView : ContentPage
    {
        /// <summary>
        /// Backing field for AddUserSurveyDesiresVm, which supplies the survey id, name and
        /// questions read by validation and save.
        /// </summary>
        private AddUserSurveyDesiresVm _addUserSurveyDesiresVm;
        public bool IsAddView { get; set; } = true;
        
        /// <summary>
        /// vm and isAdd are assigned before InitializeComponent, so both already hold their values
        /// while the XAML-defined elements are created.
        /// </summary>
        public ShowOrAddUserSurveyDesireView(AddUserSurveyDesiresVm vm, bool isAdd)
        {
            IsAddView = isAdd;
            AddUserSurveyDesiresVm = vm;
            InitializeComponent();
        }

        public AddUserSurveyDesiresVm AddUserSurveyDesiresVm
        {
            get => _addUserSurveyDesiresVm;
            set
            {
                // Assigning the same reference again returns early, so no property-changed
                // notification is raised.
                if (value == _addUserSurveyDesiresVm) return;
                _addUserSurveyDesiresVm = value;
                OnPropertyChanged(nameof(AddUserSurveyDesiresVm));
            }
        }

        /// <summary>
        /// A radio question fails when it has no selected choice or its choice has AnswerId 0. Any
        /// other question fails when its chosen-answers list is null or empty. When every question
        /// passes, including when there are no questions, it returns true without showing an alert.
        /// </summary>
        public async Task<bool> ValidateSurveyData()
        {

            System.Text.StringBuilder invalidProperties = new StringBuilder();
            foreach (var question in AddUserSurveyDesiresVm.UserSurveyDesiresQuestions)
            {
                if (question.IsRadio)
                {
                    if (question.SelectedRadioChoise == null ||
                        question.SelectedRadioChoise != null && question.SelectedRadioChoise.AnswerId == 0)
                    {
                        // The format text is translated before formatting, so each translation
                        // must keep the {0} placeholder. For example, an unanswered question named
                        // Age yields the line "* The answer to the Age".
                        invalidProperties.AppendLine(string.Format("* The answer to the {0}".Translate(), question.QuestionName));
                    }
                }
                else
                {
                    if (question.UserSurveyDesiresAnswersChoosed == null ||
                        question.UserSurveyDesiresAnswersChoosed != null &&
                        !question.UserSurveyDesiresAnswersChoosed.Any())
                    {
                        invalidProperties.AppendLine(string.Format("* The answer to the {0}".Translate(), question.QuestionName));
                    }
                }
            }

            var errorMessage = invalidProperties.ToString();
            // The text is blank only if no line was appended, which means every question passed.
            if (!string.IsNullOrWhiteSpace(errorMessage))
            {
                await UserDialogs.Instance.NewAlertAsync(errorMessage,
                    "Error".Translate(), "OK".Translate());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Nothing is sent unless validation passes; this also guarantees that each radio question
        /// has a selected choice when the request is built below.
        /// </summary>
        private async void SaveSurvey_OnClicked(object sender, EventArgs e)
        {
            var isDataValid = await ValidateSurveyData();
            if (!isDataValid)
            {
                return;
            }
            

            // The request and the response handling run inside ServiceCaller.CallServiceFunction,
            // and the lambda always returns 0.
            await ServiceCaller.CallServiceFunction(async () =>
            {
                // IsSelected is always true because only the answers the user picked are sent.
                // DesireAnswerID and AnswerID both carry the same AnswerId. A null or empty
                // question list sends null for UserSurveyDesireQuestionInfo.
                var surveyInfo = new RenbeBex.Services.CompleteProfileService.UserSurveyDesires()
                {
                    UserID = SharedStatuses.Taarrof.TaarrofUser.ID,
                    SurveyDesireID = AddUserSurveyDesiresVm.Id,
                    SurveyName = AddUserSurveyDesiresVm.SurveyName,
                    UserSurveyDesireQuestionInfo = AddUserSurveyDesiresVm.UserSurveyDesiresQuestions != null &&
                                                   AddUserSurveyDesiresVm.UserSurveyDesiresQuestions.Count > 0
                        ? AddUserSurveyDesiresVm.UserSurveyDesiresQuestions.Select(c => new UserSurveyDesireQuestionInfo
                        {
                            QuestionID = c.QuestionId,
                            QuestionName = c.QuestionName,
                            OptionsTypeID = c.OptionsTypeId,
                            SurveyDesireID = AddUserSurveyDesiresVm.Id,
                            UserSurveyDesireAnswers = c.IsRadio
                                ? new List<UserSurveyDesiresQuestionAnswers>
                                {
                                    new UserSurveyDesiresQuestionAnswers()
                                    {
                                        // A radio question always becomes a one-element answer
                                        // list built from SelectedRadioChoise.
                                        DesireQuestionID = c.QuestionId,

                                        DesireAnswerID = c.SelectedRadioChoise.AnswerId,
                                        SurveyDesireID = AddUserSurveyDesiresVm.Id,
                                        IsSelected = true,
                                        Option = c.SelectedRadioChoise.Option,

                                        AnswerID = c.SelectedRadioChoise.AnswerId,

                                        SurveyDesireQuestionID = c.SelectedRadioChoise.SurveyDesireQuestionId
                                    }
                                }
                                : c.UserSurveyDesiresAnswersChoosed.Select(xx =>
                                    new UserSurveyDesiresQuestionAnswers()
                                    {
                                        DesireQuestionID = c.QuestionId,

                                        DesireAnswerID = xx.AnswerId,
                                        SurveyDesireID = AddUserSurveyDesiresVm.Id,
                                        IsSelected = true,
                                        Option = xx.Option,

                                        AnswerID = xx.AnswerId,

                                        SurveyDesireQuestionID = xx.SurveyDesireQuestionId
                                    }).ToList()
                        }).ToList()
                        : null,
                };

                var client = new
                    RenbeBex.Services.CompleteProfileService.UserSurveyDesiresClient();
                // The response and a '|'-separated list of response codes are passed to
                // CheckApiResponse, and saving continues only if it returns true.
                var result = await Helpers.SharedCommands.CheckApiResponse(await client.InsertUserSurveyDesiresAsync(surveyInfo),
                    "OPP00|RES00|RES-1|RES02");
                if (result)
                {
                    await UserDialogs.Instance.NewAlertAsync(new AlertConfig()
                    {
                        Title = "",
                        Message = "The questionnaire was successfully added".Translate(),
                        OkText = "Done".Translate(),
                    });
                    // The page is popped after the success alert is awaited, and the 2-second
                    // delay then runs before the lambda returns.
                    await SharedStatuses.NavigationService.PopAsync();
                    await Task.Delay(TimeSpan.FromSeconds(2));
                }

                // When the check returns false, no alert is shown here and the page stays open.
                return 0;
            }, true);
        }
    }
}
