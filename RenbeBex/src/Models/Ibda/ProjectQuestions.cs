/*
 * Loads a project's questions and splits them into ordinary and survey questions, then gives each
 * survey question its saved selected answer. The other properties read those lists to build
 * comma-joined answer strings and check completeness. Before LoadQuestions runs, they return null,
 * or true for IsQuestionsAnswered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenbeBex.Services;
using RenbeBex.Services.IbdaService;
using RenbeBex.Services.IbdaService.Contracts;

namespace RenbeBex.Models.Ibda
{
    public class ProjectQuestions : NotifyPropertyChange
    {
        #region Private Fields

        private List<IbdaQuestion> _questions;
        private List<IbdaQuestion> _surveyQuestions;
        private readonly Services.IbdaService.IbdaService _ibdaService = new Services.IbdaService.IbdaService();
        private readonly Project _project;
        private CompleteProjectsClient completeProjectsClient = new CompleteProjectsClient();
        #endregion Private Fields

        #region Public Constructors

        public ProjectQuestions(Project project)
        {
            _project = project;
        }

        #endregion Public Constructors

        #region Public Properties

        public List<IbdaQuestion> Questions
        {
            get => _questions;
            set => SetProperty(ref _questions, value);
        }

        public List<IbdaQuestion> SurveyQuestions
        {
            get => _surveyQuestions;
            set => SetProperty(ref _surveyQuestions, value);
        }

        /// <summary>
        /// Joins each question's SelectedAnswers with commas, in question order.
        /// </summary>
        public string QuestionAnswers => Questions == null ? null : string.Join(",", Questions.Select(x => x.SelectedAnswers));

        public string SurveyAnswers
        {
            get
            {
                try
                {
                    // Aggregate throws on an empty list, as does a survey question with no
                    // SurveyAnswer; both cases give null. Answer ids 4 and 9 give "4,9".
                    return SurveyQuestions?.Select(x => x.SurveyAnswer.Id.ToString()).Aggregate((x, y) => x + "," + y);
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// True when every question is answered, and also when the list is empty or not loaded.
        /// </summary>
        public bool IsQuestionsAnswered => Questions?.FirstOrDefault(x => !x.IsAnswered) == null;

        public string ExecutingAgencyName => Questions?.FirstOrDefault(x => x.IsAgencyQuestion)?.Agency;

        #endregion Public Properties

        #region Public Methods

        public async Task LoadQuestions()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                // A missing project or an id of 0 becomes -1, which is passed to both the question
                // call and the answer call.
                var projectId = _project == null || _project.ProjectID == 0 ? -1 : _project.ProjectID;
                var questions = await _ibdaService.GetQuestions(projectId);
                await Task.Delay(200);
                // If no questions come back, both lists keep their previous values.
                if (questions.ResultObject == null)
                    return 0;
                if (_project != null)
                {
                    // Once the project has been sent, every question has editing turned off.
                    questions.ResultObject.ForEach(x => x.IsProjectEditEnabled = !_project.IsSend);
                }
                Questions = questions.ResultObject.Where(x => !x.IsSurveyQuestion).ToList();
                SurveyQuestions = questions.ResultObject.Where(x => x.IsSurveyQuestion).ToList();
                var answers = SharedStatuses.ParseResultObject<List<ProjectAnswer>>(await completeProjectsClient.GetProjectAnswerDataAsync(-1, projectId));

                // Only selected answers are kept for matching.
                if (answers.Any())
                {
                    answers = answers.Where(a => a.IsSelected).ToList();
                }
                foreach (var item in SurveyQuestions)
                {
                    // A survey question takes the first selected answer with its id; unmatched
                    // questions keep their current SurveyAnswer.
                    var answer = answers.FirstOrDefault(a => a.QuestionID == item.QuestionID);
                    if (answer != null)
                    {
                        item.SurveyAnswer = new Services.CommonContracts.LookupValue() { Id = answer.AnswerID, Name = answer.Description };

                    }
                }

                return 0;
            },
            true, MarkupExtension.TranslateExtension.Translate("Loading questions..."), null, true);
        }
        #endregion Public Methods
    }
}
