/*
 * A view model for a wizard that shows a student's scores, lets them rank the international
 * programs they want, and then collects a multi-step questionnaire. LoadInitials fetches scores,
 * desire programs and an instructions URL together. It puts the programs either in Wishes (not yet
 * ranked) or in OrderedWishes (already saved), depending on the first item's DesireID. The move
 * and swap commands shift programs between and within those two collections, and ReorderWishes
 * renumbers Order after each change. WishesMoveNextCommand saves the ranking and loads any earlier
 * survey for the top-ranked desire. The survey step commands validate each page by name, and the
 * last one saves the survey and hands off to CheckSurvey.
 */
using Acr.UserDialogs;
using FFImageLoading.Forms;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.InternationalProgramsService.Client;
using RenbeBex.Services.InternationalProgramsService.Contracts;
using RenbeBex.UserControls;
using RenbeBex.ViewModels;
using RenbeBex.Views.Service;
using RenbeBex.Views.WebViews;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RenbeBex.Views.InternationalPrograms.WishesViews
{
    /// <summary>
    /// Wizard steps come from WizardItems, and their captions come from StepIndicatorTitles; moving
    /// between steps is done through the inherited MoveToNext command.
    /// </summary>
    public class WishesViewModel : NavigableVmWithTalvavia
    {
        /// <summary>
        /// One desires client instance is reused by every load and save call in this view model.
        /// </summary>
        private readonly DesiresClient _desiresClient = new DesiresClient();
        private readonly RegisterationClient _registrationClient = new RegisterationClient();

        private Scores _scores;
        private string _instruction;
        private int _wishesListHeight;

        /// <summary>
        /// The validator is given the Survey object and a step name string, and each step command
        /// passes a different name.
        /// </summary>
        private readonly SurveyValidator _surveyValidator = new SurveyValidator();

        /// <summary>
        /// A registration with a positive ID is used as given; otherwise LoadRegistration fetches
        /// one for the current user without being awaited, so Registration stays unset until that
        /// call finishes.
        /// </summary>
        public WishesViewModel(InternationalProgramsRegistration registration)
        {
            if (registration.ID > 0)
                Registration = registration;
            else
                LoadRegistration();

        }

        /// <summary>
        /// Registration is assigned only when CheckApiResponse accepts the response; the lambda
        /// returns 0 only because CallServiceFunction expects a result value.
        /// </summary>
        private async Task LoadRegistration()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var client = new RegisterationClient();

                var registrationResponse = await client.GetRegisterationAsync(CurrentUser.ID);

                if (await SharedCommands.CheckApiResponse(registrationResponse, "OPP00|RES00|RES-1|RES02"
                    , null, null, false, true))
                {
                    Registration = registrationResponse.ResultObject;
                }

                return 0;
            });
        }

        /// <summary>
        /// Read from shared state on every access, so it always reflects whichever user is
        /// currently stored there.
        /// </summary>
        public User CurrentUser { get { return SharedStatuses.Ibda.IbdaUser; } }

        public override string Title
        {
            get { return TranslateExtension.Translate("Desires and questionnaire"); }
        }

        public InternationalProgramsRegistration Registration { get; set; }

        public override string[] StepIndicatorTitles
        {
            get
            {
                return new string[]
                {
                    TranslateExtension.Translate("Your score"),
                    TranslateExtension.Translate("Order of desires"),
                    TranslateExtension.Translate("The questionnaire")
                };
            }
        }

        /// <summary>
        /// Entries are listed in the order the wizard walks them; the second argument is true for
        /// the first three entries and false for the four survey sub-steps after them.
        /// </summary>
        public override WizardViewNavigationStatus[] WizardItems
        {
            get
            {
                return new WizardViewNavigationStatus[]
                {
                    new WizardViewNavigationStatus(typeof(_Scores),true),
                    new WizardViewNavigationStatus(typeof(_Wishes), true),
                    new WizardViewNavigationStatus(typeof(_SurveyPersonalDataStep), true),
                    new WizardViewNavigationStatus(typeof(_SurveyGuardianDataStep), false),
                    new WizardViewNavigationStatus(typeof(_SurveySchoolDataStep), false),
                    new WizardViewNavigationStatus(typeof(_SurveyStepOne), false),
                    new WizardViewNavigationStatus(typeof(_SurveyStepTwo), false)
                };
            }
        }

        public Scores Scores
        {
            get { return _scores; }
            set { SetProperty(ref _scores, value); }
        }

        public string InstructionUrl
        {
            get { return _instruction; }

            set
            {
                SetProperty(ref _instruction, value);
            }
        }

        /// <summary>
        /// Programs the user has not yet ranked; the list starts empty and is filled by
        /// LoadInitials.
        /// </summary>
        private ObservableCollection<DesirePrograms> _wishes = new ObservableCollection<DesirePrograms>();
        public ObservableCollection<DesirePrograms> Wishes
        {
            get { return _wishes; }
            set
            {
                SetProperty(ref _wishes, value);
            }
        }
        public int WishesListHeight
        {
            get { return _wishesListHeight; }
            set { SetProperty(ref _wishesListHeight, value); }
        }

        /// <summary>
        /// Ranked programs, where list position plus one becomes each program's Order once
        /// ReorderWishes runs.
        /// </summary>
        private ObservableCollection<DesirePrograms> _orderedWishes = new ObservableCollection<DesirePrograms>();

        public ObservableCollection<DesirePrograms> OrderedWishes
        {
            get { return _orderedWishes; }
            set { SetProperty(ref _orderedWishes, value); }
        }


        /// <summary>
        /// Appends the chosen program to the end of the ranking, so it gets the next rank: with two
        /// programs already ranked, it receives Order 3.
        /// </summary>
        public Command<DesirePrograms> MoveToOrderedCommand
        {
            get
            {
                return new Command<DesirePrograms>(program =>
                {
                    OrderedWishes.Add(program);
                    Wishes.Remove(program);
                    // IsWishesEmpty is computed from Wishes, and changes to the collection do not
                    // raise its notification, so the command raises it by hand.
                    OnPropertyChanged(nameof(IsWishesEmpty));
                    ReorderWishes();
                });
            }
        }

        /// <summary>
        /// Returns a program to the end of the unranked list; ReorderWishes then closes the gap, so
        /// removing the first of three ranked programs leaves the other two at Order 1 and 2.
        /// </summary>
        public Command<DesirePrograms> MoveBackToListCommand
        {
            get
            {
                return new Command<DesirePrograms>(program =>
                {
                    Wishes.Add(program);
                    OnPropertyChanged(nameof(IsWishesEmpty));
                    OrderedWishes.Remove(program);
                    ReorderWishes();
                });
            }
        }

        /// <summary>
        /// Continuing is blocked while any program is still unranked, and also when nothing is
        /// ranked at all; only then is the ranking saved for the current registration and user.
        /// </summary>
        public IAsyncCommand WishesMoveNextCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    if (Wishes?.Count > 0)
                    {
                        await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("All available programs must be arranged."), null, TranslateExtension.Translate("OK"));
                        return;
                    }

                    if (OrderedWishes?.Count == 0)
                    {
                        await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("You cannot continue because there are no programs."), null, TranslateExtension.Translate("OK"));
                        return;
                    }

                    await ServiceCaller.CallServiceFunction(async () =>
                    {
                        if (await SharedCommands.CheckApiResponse(await _desiresClient.SaveDesireProgramsAsync(OrderedWishes, Registration.ID, CurrentUser.ID)
                            , "OPP00|RES00|RES-1|RES02"
                                , null, null, true, true))
                        {

                            //Just to make sure data sync issues
                            var wishes = await _desiresClient.GetDesireProgramsAsync(CurrentUser.ID);
                            // The ranking is replaced with the server's copy after the save, so
                            // later steps use the DesireID values the server returns.
                            OrderedWishes = new ObservableCollection<DesirePrograms>(wishes.ResultObject);

                            // The wizard advances before LoadOldSurvey runs, so the first survey
                            // page can show the previous Survey object until the fetched one is
                            // assigned.
                            MoveToNext.Execute(null);

                            await LoadOldSurvey();

                        }

                        return 0;
                    });



                });
            }
        }

        /// <summary>
        /// Swaps a program with the one below it and leaves the last one in place; for example,
        /// moving B in [A,B,C] gives [A,C,B], and after renumbering C has Order 2 and B has Order
        /// 3.
        /// </summary>
        public Command<DesirePrograms> MoveDownCommand
        {
            get
            {
                return new Command<DesirePrograms>(program =>
                {
                    var index = OrderedWishes.IndexOf(program);

                    if (index + 1 == OrderedWishes.Count)
                        return;

                    OrderedWishes[index] = OrderedWishes[index + 1];

                    OrderedWishes[index + 1] = program;

                    ReorderWishes();

                });
            }
        }

        /// <summary>
        /// Swaps a program with the one above it; the first program cannot move up, so index 0
        /// returns with no change.
        /// </summary>
        public Command<DesirePrograms> MoveUpCommand
        {
            get
            {
                return new Command<DesirePrograms>(program =>
                {
                    var index = OrderedWishes.IndexOf(program);

                    if (index == 0)
                        return;

                    OrderedWishes[index] = OrderedWishes[index - 1];

                    OrderedWishes[index - 1] = program;

                    ReorderWishes();
                });
            }
        }

        /// <summary>
        /// Final survey step: the step is validated, the survey is prepared with BeforeSend, it is
        /// linked to the top-ranked desire and stamped, and it is then saved.
        /// </summary>
        public IAsyncCommand SurveyStepTwoGoNextCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    if (!_surveyValidator.IsDataStepValid(Survey, "SurveyStepTwo")) return;

                    await ServiceCaller.CallServiceFunction(async () =>
                    {
                        Survey.BeforeSend();                       

                        // A null or empty details value is stored as an empty string before the
                        // survey is sent.
                        if (string.IsNullOrEmpty(Survey.ParticipatedOutsideSABeforeDetails))
                            Survey.ParticipatedOutsideSABeforeDetails = "";

                        // Reads the first ranked program, which WishesMoveNextCommand required to
                        // exist before the survey steps could be reached.
                        Survey.DesireID = OrderedWishes[0].DesireID;

                        // The created and modified fields are both set to the current user and
                        // time on every save, including when an earlier survey is saved again.
                        Survey.Created = DateTime.Now;
                        Survey.CreatedBy = CurrentUser.ID;
                        Survey.Modified = DateTime.Now;
                        Survey.ModifiedBy = CurrentUser.ID;

                        if (await SharedCommands.CheckApiResponse(await _desiresClient.SaveDesireSurveyAsync(Survey),
                            "OPP00|RES00|RES-1|RES02" , null, null, true, true))
                        {
                            // CheckSurvey runs only after the save is accepted, so a rejected save
                            // leaves the user on the last survey step.
                            CheckSurvey();
                        }

                        return 0;
                    });





                });
            }
        }

        /// <summary>
        /// Opens the survey for the Sofraa service; its callback pops the current page on the main
        /// thread and then replaces the top page with a thank-you page built from fixed strings.
        /// </summary>
        public void CheckSurvey()
        {
            OpenSurvey(ServicesEnum.Sofraa, async () =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await SharedStatuses.NavigationService.PopAsync();
                    await Helpers.UiHelper.ReplaceTopPage(SharedStatuses.NavigationService
                        , new ThankYouPage(TranslateExtension.Translate("You are registered in international programs")
                        , "الرجوع" , "تم التسجيل") , 1);
                });

            });
        }

        #region Survey


        /// <summary>
        /// Starts as an empty object, so the survey pages have something to bind to before
        /// LoadOldSurvey assigns a fetched one.
        /// </summary>
        private DesireStudentInformation _survey = new DesireStudentInformation();

        public DesireStudentInformation Survey
        {
            get { return _survey; }
            set { SetProperty(ref _survey, value); }
        }

        /// <summary>
        /// Null and empty are both treated as empty; commands that change Wishes raise this
        /// property's change notification by hand.
        /// </summary>
        public bool IsWishesEmpty
        {
            get { return (Wishes == null || Wishes.Count == 0); }
        }

        /// <summary>
        /// The default message is replaced with "All programs are arranged" when every program is
        /// ranked or when LoadInitials finds a ranking that was already saved.
        /// </summary>
        private string _wishesMessage = TranslateExtension.Translate("There are no programs.");
        public string WishesMessage
        {
            get { return _wishesMessage; }
            set
            {
                // Equal values are skipped, so no change notification is raised when the same
                // message is set again.
                if (value == _wishesMessage) return;
                _wishesMessage = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Each of these step commands stays on the current page when validation fails, and
        /// advances only when the named step passes.
        /// </summary>
        public Command SurveyPersonalDataStepMoveNext
        {
            get
            {
                return new Command(() =>
                {
                    if (!_surveyValidator.IsDataStepValid(Survey, "SurveyPersonalDataStep")) return;

                    MoveToNext.Execute(null);
                });

            }
        }

        public Command SurveyGuardianDataStepMoveNext
        {
            get
            {
                return new Command(() =>
                {
                    if (!_surveyValidator.IsDataStepValid(Survey, "SurveyGuardianDataStep")) return;

                    MoveToNext.Execute(null);
                });

            }
        }

        public Command SurveySchoolDataStepMoveNext
        {
            get
            {
                return new Command(() =>
                {
                    if (!_surveyValidator.IsDataStepValid(Survey, "SurveySchoolDataStep")) return;

                    MoveToNext.Execute(null);
                });

            }
        }

        public Command SurveyStepOneMoveNext
        {
            get
            {
                return new Command(() =>
                {
                    if (!_surveyValidator.IsDataStepValid(Survey, "SurveyStepOne")) return;

                    MoveToNext.Execute(null);
                });

            }
        }

        #endregion


        /// <summary>
        /// The desire ID comes from the first ranked program and is -1 when the list is empty or
        /// that program has no DesireID; in either case no request is made.
        /// </summary>
        private async Task LoadOldSurvey()
        {
            int desireID = OrderedWishes.Count > 0 ? OrderedWishes[0].DesireID ?? -1 : -1;

            if (desireID != -1)
            {
                ApiResultG<DesireStudentInformation> response = await _desiresClient.GetDesireSurveyAsync(desireID);
                if (await SharedCommands.CheckApiResponse(response, "OPP00|RES00|RES-1|RES02", null, null, true, true))
                {
                    // The response may have no object, which is treated as having no earlier
                    // survey; a fetched one goes through AfterGet, the counterpart of the
                    // BeforeSend call made before saving.
                    Survey = response.ResultObject;

                    if (Survey == null)
                    {
                        Survey = new DesireStudentInformation();
                    }
                    else
                    {
                        Survey.AfterGet();
                    }
                }
            }
        }

        /// <summary>
        /// Called by the base wizard at its end; it only shows the shared end-of-wizard message.
        /// </summary>
        protected override async Task EndOfWizard()
        {
            await SharedCommands.DisplayEndOfWizardMsg();
        }

        /// <summary>
        /// The three requests start together and are awaited as a group. Their responses are then
        /// checked one at a time in the order scores, programs, instructions, and the checking
        /// stops at the first rejected one. No property is assigned unless all three pass.
        /// </summary>
        public async Task LoadInitials()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var scoresTask = _desiresClient.GetStudentScoresAsync(CurrentUser.ID);

                var wishesTask = _desiresClient.GetDesireProgramsAsync(CurrentUser.ID);

                var instTask = _desiresClient.GetProgramsInformationInstructionsAsync();

                await Task.WhenAll(scoresTask, wishesTask, instTask);

                // Despite its name, this flag carries the combined result of all three checks.
                var apiScoresResult = await SharedCommands.CheckApiResponse(scoresTask.Result, "OPP00|RES00|RES-1|RES02", null, null, true, true);

                if (apiScoresResult)
                    apiScoresResult = await SharedCommands.CheckApiResponse(wishesTask.Result, "OPP00|RES00|RES-1|RES02"
                        , null, null, true, true);

                if (apiScoresResult)
                    apiScoresResult = await SharedCommands.CheckApiResponse(instTask.Result, "OPP00|RES00|RES-1|RES02"
                        , null, null, true, true);

                if (apiScoresResult)
                {
                    InstructionUrl = instTask.Result.ResultObject;

                    Scores = scoresTask.Result.ResultObject;

                    // An empty program array leaves both collections as they are, and only
                    // IsWishesEmpty is refreshed.
                    if (wishesTask.Result.ResultObject.Length > 0)
                    {
                        // A DesireID of -1 on the first program marks the list as not yet ranked.
                        // Row height is 50 per program, so 4 programs make a list 200 high. Any
                        // other value means a ranking was already saved, and it is loaded straight
                        // into OrderedWishes.
                        if (wishesTask.Result.ResultObject[0].DesireID == -1)
                        {
                            Wishes = new ObservableCollection<DesirePrograms>(wishesTask.Result.ResultObject);

                            WishesListHeight = (Wishes.Count * 50);
                        }
                        else
                        {
                            WishesMessage = TranslateExtension.Translate("All programs are arranged");

                            OrderedWishes = new ObservableCollection<DesirePrograms>(wishesTask.Result.ResultObject);
                        }
                    }

                    OnPropertyChanged(nameof(IsWishesEmpty));
                }

                return 0;
            });
        }

        /// <summary>
        /// Assigns 1-based Order values that follow list position, updates the message once nothing
        /// is left to rank, and resizes the unranked list at 50 per remaining program.
        /// </summary>
        private void ReorderWishes()
        {
            for (int i = 0; i < OrderedWishes.Count; i++)
            {
                OrderedWishes[i].Order = i + 1;
            }

            if (Wishes.Count == 0)
                WishesMessage = TranslateExtension.Translate("All programs are arranged");

            if (Wishes != null)
                WishesListHeight = Wishes.Count * 50;
            else
                WishesListHeight = 0;
        }

        /// <summary>
        /// Opens the instructions URL in a modal web page on the main thread, with the loading
        /// popup shown around the push; any exception is caught and nothing further is done.
        /// </summary>
        public Command ShowTermsAndConditionsCommand
        {
            get
            {
                return new Command(() =>
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            // The page title is a fixed literal string, and the content comes from
                            // InstructionUrl, which LoadInitials sets.
                            var termsAndConditionsPage = new NewWebPage("ملف معلومات البرامج الدولية", InstructionUrl, "", true);

                            await LoadingPopup.Show(string.Empty);
                            await SharedStatuses.NavigationService.PushModalAsync(termsAndConditionsPage);
                            await LoadingPopup.Hide();
                        }
                        catch (Exception)
                        {

                        }
                    });




                });
            }
        }


    }
}
