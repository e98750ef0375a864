/*
 * Holds one question and its answer options as a bindable model, and derives further values
 * whenever the answers list is assigned. The QuestionAnswers setter does the work. For survey
 * questions it fills SurveyAnswer from the first selected answer. For question 2 it computes
 * IsAgencyQuestion and subscribes to each answer's selection changes. It then rebuilds
 * QuestionAnswersLookUps. The setter reads QuestionType and QuestionID, so both must already be
 * set when QuestionAnswers is assigned. Read-only properties turn the current selections into
 * strings and flags, and the JsonIgnore members hold view state that Newtonsoft.Json leaves out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using RenbeBex.Helpers;
using RenbeBex.Models;
using RenbeBex.Services.CommonContracts;
using Acr.UserDialogs;
using static RenbeBex.MarkupExtension.ExtensionMethods;
using static RenbeBex.MarkupExtension.TranslateExtension;
using Newtonsoft.Json;

namespace RenbeBex.Services.IbdaService.Contracts
{
    public class IbdaQuestion : NotifyPropertyChange
    {
        /// <summary>
        /// A new command is built on every read; it shows Message in an alert with translated title
        /// and button text.
        /// </summary>
        public ICommand ShowMessageCommand => new AsyncCommand(async () => await UserDialogs.Instance.NewAlertAsync(Message, "Comment".Translate(), "OK".Translate()));
        public bool HasMessage => !string.IsNullOrWhiteSpace(Message);
        public int QuestionID { get; set; }
        public string Description { get; set; }
        public string Message { get; set; }

        public string QuestionType { get; set; }
        private List<LookupValue> _questionAnswersLookUps;
        public List<LookupValue> QuestionAnswersLookUps
        {
            get => _questionAnswersLookUps;
            set
            {
                _questionAnswersLookUps = value;
            }
        }
        private List<QuestionAnswer> _questionAnswers;
        public List<QuestionAnswer> QuestionAnswers
        {
            get => _questionAnswers;
            set
            {
                // SurveyAnswer.Id is the position of the first selected answer in the list, not
                // its AnswerID; e.g. if the third item is selected, Id is 2. If nothing is
                // selected, SurveyAnswer keeps its earlier value.
                if (IsSurveyQuestion && value != null)
                {
                    var answer = value.FirstOrDefault(x => x.IsSelected);
                    if (answer != null)
                    {
                        SurveyAnswer = new LookupValue()
                        {
                            Id = value.IndexOf(answer),
                            Name = answer.Description
                        };
                    }
                }
                // Only question 2 tracks the agency flag, which is true when any selected answer
                // has AnswerID 8, 9 or 10. Handlers on each answer keep it current when selections
                // change later.
                if (QuestionID == 2)
                {
                    // On a null list Count yields a null int?, and null > 0 is false, so the flag
                    // is cleared.
                    IsAgencyQuestion = value?.Count(x => x.IsSelected && (x.AnswerID > 7 && x.AnswerID < 11)) > 0;
                    value?.ForEach(x => x.PropertyChanged += X_PropertyChanged);
                }
                _questionAnswers = value;

                // Here the lookup Id is the AnswerID, unlike SurveyAnswer, whose Id is a list
                // index.
                QuestionAnswersLookUps = _questionAnswers?
                    .Select(a => new LookupValue()
                    {
                        Id = a.AnswerID,
                        Name = a.Description
                    }).ToList();
            }
        }

        /// <summary>
        /// Recomputes the agency flag from the stored list whenever an answer's IsSelected changes;
        /// other property changes are ignored.
        /// </summary>
        private void X_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(QuestionAnswer.IsSelected))
            {
                IsAgencyQuestion = QuestionAnswers?.Count(x => x.IsSelected && (x.AnswerID > 7 && x.AnswerID < 11)) > 0;
            }
        }

        public bool IsSurveyQuestion => QuestionType == "IQT02";

        /// <summary>
        /// Comma-joined AnswerIDs of the selected answers; e.g. selected IDs 3 and 9 give "3,9".
        /// Gives an empty string when none are selected and null when there is no list.
        /// </summary>
        public string SelectedAnswers => QuestionAnswers == null ? null : string.Join(",", QuestionAnswers.Where(x => x.IsSelected).Select(x => x.AnswerID.ToString()));

        [JsonIgnore]
        public bool IsProjectEditEnabled { get; set; } = true;
        /// <summary>
        /// False both when the list is null and when no answer is selected.
        /// </summary>
        public bool IsAnswered => QuestionAnswers?.FirstOrDefault(x => x.IsSelected) != null;

        /// <summary>
        /// Returns the AnswerID at the SurveyAnswer index when that index is in range; otherwise
        /// the first answer's AnswerID, or "0" for a null or empty list. E.g. with AnswerIDs 5, 6,
        /// 7 and SurveyAnswer.Id 1 the result is "6".
        /// </summary>
        public string SelectedSurveyAnswer {
            get
            {
                if (SurveyAnswer != null && QuestionAnswers.Count > SurveyAnswer.Id)
                {
                    return QuestionAnswers[SurveyAnswer.Id].AnswerID.ToString();
                }
                return QuestionAnswers?.FirstOrDefault()?.AnswerID.ToString() ?? "0";
            }
        }

        LookupValue _surveyAnswer;


        [JsonIgnore]
        public LookupValue SurveyAnswer
        {
            get => _surveyAnswer;
            set => SetProperty(ref _surveyAnswer, value);
        }

        bool _isAgencyQuestion;

        [JsonIgnore]
        public bool IsAgencyQuestion
        {
            get => _isAgencyQuestion;
            set => SetProperty(ref _isAgencyQuestion, value);
        }
        string _agency;

        [JsonIgnore]
        public string Agency
        {
            get => _agency;
            set => SetProperty(ref _agency, value);
        }
    }
}
