/*
 * Drives a wizard in which a central-exhibition evaluator reviews a project and records an
 * evaluation type and two notes. InitializeDataAsync must run after Project is set. It reloads the
 * full project, loads the evaluation types, restores any saved evaluation by marking its type
 * selected, and loads the arbitration results. SaveEvaluateCentralCommand validates the input,
 * fetches the existing evaluation ID again, and saves either as a draft or as a submission
 * depending on its parameter. A successful save, or going back from the first view, pops the page.
 */
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.IbdaService;
using RenbeBex.Services.IbdaService.Contracts;
using RenbeBex.Services.LookupService;
using RenbeBex.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace RenbeBex.Ibda.CentralExhibitions
{
    public class EvaluateCentralViewModel : NavigableVm
    {
        private readonly LookupClient _lookupClient;


        private readonly IbdaService _IbdaService;
        private Services.General.Contracts.User _student;
        /// <summary>
        /// Stays false until InitializeDataAsync derives it from the project status.
        /// </summary>
        public bool CanEvaluate
        {
            get { return _CanEvaluate; }
            set { SetProperty(ref _CanEvaluate, value, "CanEvaluate"); }
        }
        string _EvaluatorOfCentralExhibitionNoteForStudent;
        /// <summary>
        /// Bound to the note for the student; ValidateData requires non-whitespace text before any
        /// save.
        /// </summary>
        public string EvaluatorOfCentralExhibitionNoteForStudent
        {
            get { return _EvaluatorOfCentralExhibitionNoteForStudent; }
            set { SetProperty(ref _EvaluatorOfCentralExhibitionNoteForStudent, value, "EvaluatorOfCentralExhibitionNoteForStudent"); }
        }
        string _EvaluatorOfCentralExhibitionNote;
        /// <summary>
        /// Bound to the evaluator's own note; it is also required to be non-whitespace before
        /// saving.
        /// </summary>
        public string EvaluatorOfCentralExhibitionNote
        {
            get { return _EvaluatorOfCentralExhibitionNote; }
            set { SetProperty(ref _EvaluatorOfCentralExhibitionNote, value, "EvaluatorOfCentralExhibitionNote"); }
        }
        List<LookupValue> _countries;
        /// <summary>
        /// Holds the selectable evaluation types. The chosen type is tracked by each item's
        /// IsSelected flag, not by a separate property.
        /// </summary>
        List<LookupValue> _centralExhibitionEvaluationType;

        private readonly CentralExhibitionClient _exhibitionClient;
        private List<ArbitratorProjectCriteriaResults> _ArbitratorProjectCriteriaResults;
        private ProjectArbitration _ProjectArbitration;
        private bool _CanEvaluate;

        public List<ArbitratorProjectCriteriaResults> ArbitratorProjectCriteriaResults
        {
            get { return _ArbitratorProjectCriteriaResults; }
            set { SetProperty(ref _ArbitratorProjectCriteriaResults, value); }
        }
        /// <summary>
        /// A plain property with no change notification. Callers set it before InitializeDataAsync,
        /// which may replace it with the reloaded copy.
        /// </summary>
        public Project Project { get; set; }
        public Services.General.Contracts.User CurrentUser
        {
            get { return _student; }
            set
            {
                SetProperty(ref _student, value, "CurrentUser");
            }
        }

        public ProjectArbitration ProjectArbitration
        {
            get
            {
                return _ProjectArbitration;
            }
            set
            {
                SetProperty(ref _ProjectArbitration, value);
            }
        }
        public List<LookupValue> CentralExhibitionEvaluationType
        {
            get { return _centralExhibitionEvaluationType; }
            set { SetProperty(ref _centralExhibitionEvaluationType, value, "CentralExhibitionEvaluationType"); }
        }
        public EvaluateCentralViewModel()
        {
            _IbdaService = new IbdaService();
            _lookupClient = new LookupClient();
            _exhibitionClient = new CentralExhibitionClient();

        }
        public override string Title => "تقييم المشروع";

        public override string[] StepIndicatorTitles => new string[] { "تفاصيل المشروع", "نتائج التحكيم", "تقييم المشروع" };

        /// <summary>
        /// Built anew on each read. The array order sets the order in which the wizard shows these
        /// views.
        /// </summary>
        public override WizardViewNavigationStatus[] WizardItems =>
            new[]
            {
                    new WizardViewNavigationStatus(typeof(_ProjectDataTabView), true, null)
                   ,new WizardViewNavigationStatus(typeof(_ProjectJudgingresultView), true, null)
                   ,new WizardViewNavigationStatus(typeof(_ProjectPlanandDescriptionV2), true, null)
                   ,new WizardViewNavigationStatus(typeof(_ProjectEvaluateCentral), true, null)
            };
        /// <summary>
        /// Reached after a successful save; it closes the page by popping the navigation stack.
        /// </summary>
        protected override async Task EndOfWizard()
        {

            await SharedStatuses.NavigationService.PopAsync();

        }
        public async Task InitializeDataAsync()

        {
            // Any exception stops the remaining loads without a message. Properties set before the
            // exception keep their values.
            try
            {
                // With no Project, an alert is shown and nothing else loads, so CanEvaluate stays
                // false and the type list stays null.
                if (Project == null)
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("حدث خطأ", "تعذر إسترجاع البيانات. برجاء المحاولة لاحقاً", "OK".Translate());

                    return;
                }


                if (Project != null)
                {
                    // The code "PWL01" takes the first language name and any other code takes the
                    // second. The label is set again after the reload because the reloaded object
                    // replaces this one.
                    if (DummyData.Languages != null)
                        Project.ProjectWritingLanguageStr = Project.ProjectWritingLanguage == "PWL01" ? DummyData.Languages[0].Name : DummyData.Languages[1].Name;

                    var projResult = await _IbdaService.GetIbdaProjectById(Project.ProjectID);
                    // When the reload returns nothing, the passed-in Project is kept.
                    if (projResult != null && projResult.ResultObject != null && projResult.ResultObject.Length != 0)
                    {
                        Project = projResult.ResultObject[0];

                        if (DummyData.Languages != null)
                            Project.ProjectWritingLanguageStr = Project.ProjectWritingLanguage == "PWL01" ? DummyData.Languages[0].Name : DummyData.Languages[1].Name;
                    }
                }


                // An empty list is assigned first, so the lookups below still have a non-null list
                // when the type request does not return Founded.
                CentralExhibitionEvaluationType = new List<LookupValue>();

                await GetcentralExhibitionEvaluationType();



                CurrentUser = SharedStatuses.Ibda.IbdaUser;
                ProjectArbitration = new ProjectArbitration();
                // True only for status IDs 13 through 17. For example, both 12 and 18 give false.
                CanEvaluate = Project.ProjectStatusID < 18 && Project.ProjectStatusID > 12;

                // The second argument is -1. On Founded, the saved notes are copied back and the
                // matching type is marked selected. A saved type ID that is not in the loaded list
                // leaves nothing selected.
                var result = await _exhibitionClient.GetProjectEvaluatorOfCentralExhibitionAssignProjectsAsync(Project.ProjectID, -1);
                if (result.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
                {


                    var evulation = JsonConvert.DeserializeObject<ProjectCentralExhibitionEvaluation>(result.ResultObject.ToString());
                    if (evulation != null)
                    {
                        EvaluatorOfCentralExhibitionNote = evulation.EvaluatorOfCentralExhibitionNote;
                        EvaluatorOfCentralExhibitionNoteForStudent = evulation.EvaluatorOfCentralExhibitionNoteForStudent;
                        var exhibitionType = CentralExhibitionEvaluationType.FirstOrDefault(a => a.Id == evulation.CentralExhibitionEvaluationType.ID);
                        if (exhibitionType != null)
                            exhibitionType.IsSelected = true;
                    }
                }


                // Arbitration is fetched by the ID of SharedStatuses.Ibda.Project, or -1 when that
                // is null, not by this view model's Project.
                var resultArbitration = await _IbdaService.GetProjectArbitration(-1, SharedStatuses.Ibda.Project?.ProjectID ?? -1);

                if (resultArbitration.ResultObject != null)
                {
                    ProjectArbitration = resultArbitration.ResultObject;
                    ArbitratorProjectCriteriaResults = resultArbitration.ResultObject.ArbitratorProjectCriteriaResults;

                    if (ProjectArbitration != null)
                    {
                        // Codes 1, 2 and 0 map to display text. Any other value leaves
                        // IsNominatedforIbdaFinalFairStr as it was.
                        if (ProjectArbitration.IsNominatedforIbdaFinalFair == 1)
                        {
                            ProjectArbitration.IsNominatedforIbdaFinalFairStr = "نعم ، بحث علمي";
                        }
                        else if (ProjectArbitration.IsNominatedforIbdaFinalFair == 2)
                        {
                            ProjectArbitration.IsNominatedforIbdaFinalFairStr = "نعم ، تصميم هندسي";
                        }
                        else if (ProjectArbitration.IsNominatedforIbdaFinalFair == 0)
                        {
                            ProjectArbitration.IsNominatedforIbdaFinalFairStr = "لا";
                        }
                    }
                }



            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Replaces the list only on Founded. Otherwise the empty list set by InitializeDataAsync
        /// remains.
        /// </summary>
        async Task GetcentralExhibitionEvaluationType()
        {
            {
                var result2 = await _exhibitionClient.GetCentralExhibitionEvaluationTypeAsync();


                if (result2.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
                {

                    List<LookupValue> _centralExhibitionEvaluationType = (List<LookupValue>)JsonConvert.DeserializeObject<List<LookupValue>>(result2.ResultObject.ToString());

                    CentralExhibitionEvaluationType = _centralExhibitionEvaluationType;



                }
            }
        }
        public async Task LoadProjectArbitration()
        {

        }
        /// <summary>
        /// At index 0 the page is popped. Otherwise the index is decremented and
        /// MoveToPreviousViewAction receives the new index; for example, from view 2 it moves to
        /// view 1.
        /// </summary>
        public ICommand GoBackCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    if (CurrentIndex == 0)
                    {
                        await SharedStatuses.NavigationService.PopAsync();
                        return;
                    }

                    CurrentIndex--;

                    await MoveToPreviousViewAction(CurrentIndex);
                });
            }
        }
        /// <summary>
        /// Gathers every missing input into one message, so a single alert lists them all. Returns
        /// true only when a type is selected and both notes hold non-whitespace text.
        /// </summary>
        private async Task<bool> ValidateData()
        {

            string error = "";
            if (CentralExhibitionEvaluationType == null || !CentralExhibitionEvaluationType.Any(a => a.IsSelected))

            {

                error = "يجب إختيار تقييم المعارض المركزية";
            }

            if (string.IsNullOrWhiteSpace(EvaluatorOfCentralExhibitionNoteForStudent))

            {

                error += Environment.NewLine + "يجب إدخال ملاحظات للطالب ";
            }
            if (string.IsNullOrWhiteSpace(EvaluatorOfCentralExhibitionNote))

            {

                error += Environment.NewLine + "يجب إدخال ملاحظات التحكيم ";
            }

            if (error == "")
            {
                return true;
            }

            await UserDialogs.Instance.NewAlertAsync(error, "Error".Translate(), "OK".Translate());

            return false;
        }
        /// <summary>
        /// A parameter of "1" saves with status 6 and a true last argument. Any other value,
        /// including null, saves with status 5 and false. The success message also differs between
        /// the two cases.
        /// </summary>
        public AsyncCommand<string> SaveEvaluateCentralCommand
        {
            get
            {
                return new AsyncCommand<string>(async (parameter) =>
              {


                  var validate = await ValidateData();
                  if (validate)
                  {

                      var note = EvaluatorOfCentralExhibitionNote;
                      var noteForStudent = EvaluatorOfCentralExhibitionNoteForStudent;
                      // ValidateData has already confirmed that a selected type exists, so
                      // FirstOrDefault does not return null here.
                      var typeid = CentralExhibitionEvaluationType.FirstOrDefault(a => a.IsSelected).Id;
                      // Stays 0 when no saved evaluation is found. Otherwise the fetched
                      // evaluation's ID is sent with the save.
                      long existingEvaluationId = 0;
                      var result = await _exhibitionClient.GetProjectEvaluatorOfCentralExhibitionAssignProjectsAsync(Project.ProjectID, -1);
                      if (result.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
                      {
                          var evulation = JsonConvert.DeserializeObject<ProjectCentralExhibitionEvaluation>(result.ResultObject.ToString());
                          if (evulation != null)
                          {
                              existingEvaluationId = evulation.ID;
                          }
                      }

                      var statusid = parameter == "1" ? 6 : 5;
                      var saveResult = await _exhibitionClient.SaveEvaluatorOfCentralExhibitionAsync(existingEvaluationId, SharedStatuses.Ibda.ExhibitionUserId, Project.ProjectID, statusid, typeid,noteForStudent, note, SharedStatuses.Ibda.IbdaUser.ID, parameter == "1");
                      // Only Succeeded closes the wizard. Any other code shows an error and leaves
                      // the page open with the entered values.
                      if (saveResult.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                      {
                          await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("تمت العملية بنجاح", parameter == "1" ? "تم إرسال تقييم المشروع بنجاح" : "تم حفظ التعديلات بنجاح", "OK".Translate());
                          await EndOfWizard();
                      }
                      else
                      {
                          await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("حدث خطأ", "لم يتم إتمام العملية", "OK".Translate());

                      }


                  }



              });
            }
        }

    }
}
