/*
 * A collapsible panel that loads the survey desires of the user held in
 * SharedStatuses.Taarrof.TaarrofUser and exposes them as a bindable collection. A command turns a
 * chosen entry into an AddUserSurveyDesiresVm and pushes a ShowOrAddUserSurveyDesireView for it.
 * Both the load and the navigation run inside ServiceCaller.CallServiceFunction. The constructor
 * starts the load without awaiting it, so the collection starts empty and is replaced once a
 * response passes SharedCommands.CheckApiResponse.
 */
using RenbeBex.Helpers;
using RenbeBex.Services;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.ViewModels.CompleteProfile;
using RenbeBex.Views.ResearchSupport.DetailsPage;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.Survey
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PreviousSurveyDesiresxaml : ExpanderPanel
    {

        ObservableCollection<UserSurveyDesires> _userSurveyDesires;
        public PreviousSurveyDesiresxaml()
        {
            // Assigned before InitializeComponent so that any binding evaluated while the XAML
            // loads finds an empty collection rather than null.
            UserSurveyDesires = new ObservableCollection<UserSurveyDesires>();
            InitializeComponent();
            // The returned task is not awaited, so the constructor returns before the data
            // arrives.
            LoadUserSurveyDesiresWithLoader();
        }

        /// <summary>
        /// Raises change notification only when a different collection instance is assigned;
        /// assigning the same reference again does nothing.
        /// </summary>
        public ObservableCollection<UserSurveyDesires> UserSurveyDesires { get => _userSurveyDesires; set { if (value == _userSurveyDesires) return; _userSurveyDesires = value; OnPropertyChanged(nameof(UserSurveyDesires)); } }


        /// <summary>
        /// Because the property is expression-bodied, each read creates a new AsyncCommand
        /// instance.
        /// </summary>
        public IAsyncCommand<UserSurveyDesires> ShowUserSurveyDesires => new AsyncCommand<UserSurveyDesires>(async parameter =>
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                ShowOrAddUserSurveyDesireView view = new ShowOrAddUserSurveyDesireView(new AddUserSurveyDesiresVm()
                {
                    Id = parameter.SurveyDesireID,
                    UserSurveyDesiresId = parameter.UserSurveyDesiresID,
                    SurveyName = parameter.SurveyName,
                    UserSurveyDesiresQuestions = parameter.UserSurveyDesireQuestionInfo != null && parameter.UserSurveyDesireQuestionInfo.Count > 0 ? new ObservableCollection<UserSurveyDesiresQuestion>(parameter.UserSurveyDesireQuestionInfo.Select(c =>
                    {
                        // OptionsTypeID 1 is handled as a single choice and 2 as multiple choice.
                        // For example, answers [off, on, on] with type 1 give
                        // SelectedRadioChoiseIndex 1 and SelectedRadioChoise a copy of the answer
                        // at index 1. With type 2 they give UserSurveyDesiresAnswersChoosed
                        // holding copies of the two selected answers. When no answer is selected,
                        // the index is 0 and the radio choice is null. The index list is [1,2] for
                        // either type, and it is null only when the answer list itself is null.
                        UserSurveyDesiresQuestion _UserSurveyDesiresQuestion = new UserSurveyDesiresQuestion()
                        {
                            QuestionId = c.QuestionID,
                            OptionsTypeId = c.OptionsTypeID,
                            IsRadio = c.OptionsTypeID == 1,
                            QuestionName = c.QuestionName,
                            SelectedRadioChoiseIndex = c.OptionsTypeID == 1 && c.UserSurveyDesireAnswers != null && c.UserSurveyDesireAnswers.Count > 0 && c.UserSurveyDesireAnswers.Any(sc => sc.IsSelected) ? c.UserSurveyDesireAnswers.IndexOf(c.UserSurveyDesireAnswers.FirstOrDefault(fc => fc.IsSelected)) : 0,
                            SelectedRadioChoise = c.OptionsTypeID == 1 && c.UserSurveyDesireAnswers != null && c.UserSurveyDesireAnswers.Count > 0 && c.UserSurveyDesireAnswers.Any(sc => sc.IsSelected) ? new UserSurveyDesiresAnswer()
                            {
                                AnswerId = c.UserSurveyDesireAnswers.FirstOrDefault(sz => sz.IsSelected).AnswerID,
                                IsSelected = true,
                                Option = c.UserSurveyDesireAnswers.FirstOrDefault(sz => sz.IsSelected).Option,
                            } : null,
                            UserSurveyDesiresAnswersChoosed = c.OptionsTypeID == 2 && c.UserSurveyDesireAnswers != null && c.UserSurveyDesireAnswers.Count > 0 && c.UserSurveyDesireAnswers.Any(sc => sc.IsSelected) ?
                            new ObservableCollection<UserSurveyDesiresAnswer>(c.UserSurveyDesireAnswers.Where(cc => cc.IsSelected).Select(xx => new UserSurveyDesiresAnswer() { AnswerId = xx.AnswerID, IsSelected = xx.IsSelected, Option = xx.Option })) : new ObservableCollection<UserSurveyDesiresAnswer>(),
                            UserSurveyDesiresAnswers = c.UserSurveyDesireAnswers != null && c.UserSurveyDesireAnswers.Count > 0 ? new ObservableCollection<UserSurveyDesiresAnswer>(c.UserSurveyDesireAnswers.Select(z => new UserSurveyDesiresAnswer()
                            {
                                AnswerId = z.AnswerID,
                                IsSelected = z.IsSelected,
                                Option = z.Option,
                            })) : new ObservableCollection<UserSurveyDesiresAnswer>(),
                            UserSurveyDesiresAnswersChoosedIndexs = c.UserSurveyDesireAnswers != null ? new ObservableCollection<int>(GetSelectedChoisesIndexs(c.UserSurveyDesireAnswers.ToList())) : null,

                        };
                        return _UserSurveyDesiresQuestion;
                    })) : new ObservableCollection<UserSurveyDesiresQuestion>()
                }, false);
                view.Disappearing += Page_Disappearing;
                // The 0 has no meaning of its own; it only gives the wrapped function a return
                // value.
                await SharedStatuses.NavigationService.PushAsync(view);
                return 0;
            });
        });

        async Task LoadUserSurveyDesiresWithLoader()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                // Any failure or loading handling is left to CallServiceFunction, which wraps this
                // call the same way it wraps navigation.
                await LoadUserSurveyDesires();
                return 0;
            });
        }

        async Task LoadUserSurveyDesires()
        {

            UserSurveyDesiresClient USDClient = new UserSurveyDesiresClient();
            var Response = await USDClient.GetUserSurveyDesiresAsync(SharedStatuses.Taarrof.TaarrofUser.ID);
            // The collection is replaced only when the check passes for the listed codes.
            // Otherwise the previous items stay, and the check itself shows the error.
            if (await SharedCommands.CheckApiResponse(Response, "RES00|RES-1", showErrorMessage: true))
                UserSurveyDesires = new ObservableCollection<UserSurveyDesires>(Response.ResultObject);

        }

        /// <summary>
        /// Returns the positions of the selected answers in list order. For example, [off, on, off,
        /// on] yields [1,3], and an empty list yields an empty result.
        /// </summary>
        private List<int> GetSelectedChoisesIndexs(List<UserSurveyDesiresQuestionAnswers> list)
        {
            List<int> lst = new List<int>();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].IsSelected)
                    lst.Add(i);
            }

            return lst;
        }

        private void Page_Disappearing(object sender, EventArgs e)
        {

        }
    }
}
