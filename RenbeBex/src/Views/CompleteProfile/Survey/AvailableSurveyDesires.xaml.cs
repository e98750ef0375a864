/*
 * Shows the survey desires available to the current user in a Xamarin.Forms expander panel, and
 * opens one of them for viewing. The constructor starts loading the list from
 * UserSurveyDesiresClient. The bindable UserSurveyDesires collection is replaced once the response
 * passes CheckApiResponse. The ShowUserSurveyDesires command fetches one item's details, maps the
 * first result through GetSurvey into an AddUserSurveyDesiresVm and pushes a
 * ShowOrAddUserSurveyDesireView. When that page disappears, Page_Disappearing reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using RenbeBex.Helpers;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.ViewModels.CompleteProfile;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.Survey
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AvailableSurveyDesires : ResearchSupport.DetailsPage.ExpanderPanel
    {
        /// <summary>
        /// Backing field for UserSurveyDesires; a load replaces the whole collection rather than
        /// changing its items.
        /// </summary>
        ObservableCollection<UserSurveyDesires> _userSurveyDesires;

        public AvailableSurveyDesires()
        {
            // Assigned before InitializeComponent, so the property already holds an empty
            // collection while the XAML is built.
            UserSurveyDesires = new ObservableCollection<UserSurveyDesires>();
            InitializeComponent();
            // The returned task is not awaited, so the constructor returns before the list
            // arrives; the loaded collection later replaces the empty one through the setter.
            LoadUserSurveyDesires();
        }
        public ObservableCollection<UserSurveyDesires> UserSurveyDesires
        {
            get { return _userSurveyDesires; }
            set
            {
                // This is a reference check: assigning the same instance again raises no
                // notification, but a new collection with equal items still does.
                if (value == _userSurveyDesires)
                    return;
                _userSurveyDesires = value;
                OnPropertyChanged(nameof(UserSurveyDesires));
            }
        }

        public IAsyncCommand<UserSurveyDesires> ShowUserSurveyDesires
        {
            get
            {
                // A new AsyncCommand is built on every read of the property; its parameter is the
                // chosen item, whose ID is sent together with the current user's ID.
                return new AsyncCommand<UserSurveyDesires>(async (data) =>
                {
                    await ServiceCaller.CallServiceFunction<int>(async () =>
                    {
                        UserSurveyDesiresClient client = new UserSurveyDesiresClient();
                        var response = await client.GetAssaignSurveyDesiresDetailsAsync(SharedStatuses.Taarrof.TaarrofUser.ID, data.ID);
                        if (await response.CheckApiResponse())
                        {
                            // Only the first element of ResultObject is used; a null or empty
                            // result pushes no page.
                            if (response.ResultObject != null && response.ResultObject.Length > 0)
                            {
                                var page = new ShowOrAddUserSurveyDesireView(GetSurvey(response.ResultObject[0]), true);
                                // Subscribing here makes the list reload once the pushed details
                                // page goes away.
                                page.Disappearing += Page_Disappearing;
                                await SharedStatuses.NavigationService.PushAsync(page);
                            }
                        }
                        return 0;
                    }
                , true);
                }, null, null);
            }
        }

        /// <summary>
        /// Copies a service item into the view model. An OptionsTypeID of 1 marks a radio question.
        /// For it, the index is the position of the first selected answer, or 0 when none is
        /// selected. The radio choice is copied from that selected answer, from the first answer
        /// when none is selected, or is null when there are no answers. Type 2 fills the chosen
        /// list with the selected answers only. Every question gets a copy of all its answers and
        /// the indexes of its selected ones. Example: answers A, B (selected), C on type 1 give
        /// index 1, choice B and indexes [1].
        /// </summary>
        private AddUserSurveyDesiresVm GetSurvey(UserSurveyDesires parameter)
        {
            return new AddUserSurveyDesiresVm()
            {
                Id = parameter.ID,
                UserSurveyDesiresId = parameter.UserSurveyDesiresID,
                SurveyName = parameter.SurveyName,
                UserSurveyDesiresQuestions =
                     parameter.SurveyDesireQuestions != null
                     && parameter.SurveyDesireQuestions.Count > 0
                     ? new ObservableCollection<UserSurveyDesiresQuestion>(parameter.SurveyDesireQuestions.Select(c => new UserSurveyDesiresQuestion
                     {
                         QuestionId = c.QuestionID,
                         OptionsTypeId = c.OptionsTypeID,
                         IsRadio = c.OptionsTypeID == 1,
                         QuestionName = c.QuestionName,
                         SelectedRadioChoiseIndex =
                          c.OptionsTypeID != 1
                          || c.DesireAnswers == null
                          || c.DesireAnswers.Count <= 0
                          || !c.DesireAnswers.Any(sc => sc.IsSelected) ? 0 : c.DesireAnswers.IndexOf(c.DesireAnswers.Where(fc => fc.IsSelected).FirstOrDefault()),
                         SelectedRadioChoise =
                         c.OptionsTypeID != 1
                          || c.DesireAnswers == null
                          || c.DesireAnswers.Count <= 0 ? null :
                          !c.DesireAnswers.Any(sc => sc.IsSelected) ?
                          new UserSurveyDesiresAnswer
                          {
                              AnswerId = c.DesireAnswers.FirstOrDefault().ID,
                              IsSelected = true,
                              Option = c.DesireAnswers.FirstOrDefault().Option,
                              SurveyDesireQuestionId = c.SurveyDesireQuestionID
                          } :
                          new UserSurveyDesiresAnswer
                          {
                              AnswerId = c.DesireAnswers.Where(sz => sz.IsSelected).FirstOrDefault().ID,
                              IsSelected = true,
                              Option = c.DesireAnswers.Where(sz => sz.IsSelected).FirstOrDefault().Option,
                              SurveyDesireQuestionId = c.SurveyDesireQuestionID
                          },
                         UserSurveyDesiresAnswersChoosed =
                             c.OptionsTypeID == 2
                             && c.DesireAnswers != null
                             && c.DesireAnswers.Count > 0
                             && c.DesireAnswers.Any(sc => sc.IsSelected)
                             ? new ObservableCollection<UserSurveyDesiresAnswer>(c.DesireAnswers.Where(cc => cc.IsSelected).Select(xx => new UserSurveyDesiresAnswer
                             {
                                 AnswerId = xx.ID,
                                 IsSelected = xx.IsSelected,
                                 Option = xx.Option,
                                 SurveyDesireQuestionId = c.SurveyDesireQuestionID
                             }).ToList()) : new ObservableCollection<UserSurveyDesiresAnswer>(),
                         UserSurveyDesiresAnswers = c.DesireAnswers != null && c.DesireAnswers.Count > 0 ? new ObservableCollection<UserSurveyDesiresAnswer>(c.DesireAnswers.Select(z => new UserSurveyDesiresAnswer
                         {
                             AnswerId=z.ID,
                             IsSelected=z.IsSelected,
                             Option=z.Option,
                             SurveyDesireQuestionId=c.SurveyDesireQuestionID
                         }).ToList()) : new ObservableCollection<UserSurveyDesiresAnswer>(),
                         UserSurveyDesiresAnswersChoosedIndexs = c.DesireAnswers != null ? new ObservableCollection<int>(GetSelectedChoisesIndexs(c.DesireAnswers.ToList())) : null

                     }).ToList()) : new ObservableCollection<UserSurveyDesiresQuestion>()
            };
        }
        /// <summary>
        /// Fetches the available items for the current user's ID; when CheckApiResponse fails, the
        /// existing collection is left unchanged.
        /// </summary>
        async Task LoadUserSurveyDesires()
        {
            UserSurveyDesiresClient client = new UserSurveyDesiresClient();
            var response = await client.GetAvailableSurveyDesiresAsync(SharedStatuses.Taarrof.TaarrofUser.ID);
            if (await response.CheckApiResponse())
            {
                UserSurveyDesires = new ObservableCollection<UserSurveyDesires>(response.ResultObject);
            }
        }
        /// <summary>
        /// Returns the zero-based positions of selected entries in list order, for example flags
        /// false, true, true give [1, 2]; an empty list gives an empty result.
        /// </summary>
        List<int> GetSelectedChoisesIndexs(List<UserSurveyDesiresQuestionAnswers> list)
        {
            List<int> results = new List<int>();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].IsSelected)
                    results.Add(i);
            }
            return results;
        }

        /// <summary>
        /// Because this handler is async void, its caller cannot await it or catch its errors; the
        /// try block keeps a failed reload inside the handler.
        /// </summary>
        private async void Page_Disappearing(object sender, EventArgs e)
        {
            try
            {
                await LoadUserSurveyDesires();
            }
            catch (Exception)
            {
                // On a failed reload the previous list stays.
            }
        }
    }
}
