/*
 * Runs a five-step wizard that registers the current Ibda user as a volunteer arbitrator, with the
 * position held in the base class's CurrentIndex. Pressing next first runs ValidateData for the
 * current step, which gathers every missing field into one alert and stops there if any are found.
 * When validation passes, MoveToNext copies that step's picker selections onto CurrentVolunteer
 * and hands off to the base MoveToNext. The last step sends the whole VolunteerArbitrator through
 * VolunteerClient and pops the page on success. InitializeDataAsync must run first, since
 * validation reads CurrentVolunteer's members without a null check.
 */
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.Models;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.Services.General.Contracts;
using User = RenbeBex.Services.General.Contracts.User;
using RenbeBex.Services.IbdaService;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RenbeBex.Ibda.Volunteers
{
    public class VolunteerRegisterViewModel : NavigableVm
    {
        /// <summary>
        /// Backing field for CurrentUser, set from the shared Ibda user in InitializeDataAsync.
        /// </summary>
        private User _student;
        public User CurrentUser { get => _student; set => SetProperty(ref _student, value); }
        private bool _conditionsAgreed;
        public bool ConditionsAgreed { get => _conditionsAgreed; set => SetProperty(ref _conditionsAgreed, value); }
        /// <summary>
        /// Backing field for CurrentVolunteer, the record that every step writes into and the last
        /// step saves.
        /// </summary>
        private VolunteerArbitrator _currentAcademic;
        private VolunteerLookups _currentVolunteerLookups;
        public VolunteerArbitrator CurrentVolunteer { get => _currentAcademic; set => SetProperty(ref _currentAcademic, value); }
        /// <summary>
        /// Created once per view model and used only by the final step's save.
        /// </summary>
        private readonly VolunteerClient volunteerClient = new VolunteerClient();
        public VolunteerRegisterViewModel()
        {
        }

        public override string Title => "التسجيل كمحكم متطوع";


        /// <summary>
        /// Five titles listed in the same order as WizardItems and as the CurrentIndex cases 0 to 4
        /// in ValidateData and MoveToNext, so the three lists must be kept in step.
        /// </summary>
        public override string[] StepIndicatorTitles =>
                 new string[]
                 {
                     "البيانات الشخصية",
                     "البيانات العلمية",
                     " اختيار المجالات",
                     "الخبرات",
                     "المشاركة في تحكيم إبداع"
                 };

        /// <summary>
        /// Called after a successful save, and leaves the wizard by popping its page.
        /// </summary>
        protected async override Task EndOfWizard()
        {
            await NavigationService.PopAsync();
        }
        /// <summary>
        /// Builds a new array on each read, and every entry passes true. The position of each
        /// screen type here is the CurrentIndex value that the validation and save switches expect
        /// for it.
        /// </summary>
        public override WizardViewNavigationStatus[] WizardItems
        {
            get
            {
                return new WizardViewNavigationStatus[]
                {
                    new WizardViewNavigationStatus(typeof(_PersonalData), true),
                    new WizardViewNavigationStatus(typeof(_AcademicData), true),
                    new WizardViewNavigationStatus(typeof(_FieldsData), true),
                    new WizardViewNavigationStatus(typeof(_WorkAndExperienceData), true),
                    new WizardViewNavigationStatus(typeof(_AcceptTermsAndConditions), true),
                };
            }
        }

        /// <summary>
        /// Checks only the fields that belong to the current step, so earlier steps are not checked
        /// again. It returns false after showing the alert, which makes MoveToNext return without
        /// advancing.
        /// </summary>
        private async Task<bool> ValidateData()
        {
            var errors = new StringBuilder();
            switch (CurrentIndex)
            {
                // The personal-data step has no required fields.
                case 0:
                    break;

                case 1:
                    // EducationalDegree and EducationalYear are picker selections held on the view
                    // model, while the text fields are read straight from CurrentVolunteer. Both
                    // selections must be set here because MoveToNext dereferences them right after
                    // this check.
                    if (EducationalDegree == null)
                        errors.AppendLine("يجب إدخال الدرجة العلمية");
                    if (string.IsNullOrEmpty(CurrentVolunteer.DegreeInstitute))
                        errors.AppendLine("يجب إدخال الجامعة المانحة للشهادة");
                    if (string.IsNullOrEmpty(CurrentVolunteer.MainMajor))
                        errors.AppendLine("يجب إدخال التخصص العام");
                    if (string.IsNullOrEmpty(CurrentVolunteer.SpecializedMajor))
                        errors.AppendLine("يجب إدخال التخصص الدقيق");
                    if (EducationalYear == null)
                        errors.AppendLine("يجب إدخال سنة الحصول على آخر شهادة علمية");

                    break;

                case 2:
                    // An Id of -1 is the placeholder entry that InitializeLookups puts at the top
                    // of Fields. All three domains must be real picks, so leaving any picker on
                    // the placeholder, for example domain 2 still at -1, fails the step.
                    if (ArbitratorDomainLookup1 == null || ArbitratorDomainLookup2 == null || ArbitratorDomainLookup3 == null
                        || ArbitratorDomainLookup1.Id == -1 || ArbitratorDomainLookup2.Id == -1 || ArbitratorDomainLookup3.Id == -1)
                        errors.AppendLine("يجب إدخال المجالات التي يمكنكم تحكيم مشاريعها");
                    break;

                case 3:
                    if (string.IsNullOrEmpty(CurrentVolunteer.WorkingPlace))
                        errors.AppendLine("يجب إدخال جهة العمل");
                    if (string.IsNullOrEmpty(CurrentVolunteer.JobTitle))
                        errors.AppendLine("يجب إدخال المسمى الوظيفي");
                    // The detail fields are required only when their flag on CurrentVolunteer is
                    // exactly true, so a null or false flag skips the check.
                    if (CurrentVolunteer.HasPreviousArbitrationExperience == true
                        && string.IsNullOrEmpty(CurrentVolunteer.PreviousArbitrationExperience))
                        errors.AppendLine("يجب إدخال الفاعلية التي شاركت في تحكيم أحد مشاريعها");
                    if (CurrentVolunteer.HasSupervisionExperience == true
                        && string.IsNullOrEmpty(CurrentVolunteer.PreviousSupervisionExperience))
                        errors.AppendLine("يجب إدخال المشاريع البحثية أو الأوراق العلمية التي أشرفت عليها");
                    if (CurrentVolunteer.HasIbdaArbitrationExperience == true
                        && IbdaYear == null)
                        errors.AppendLine("يجب إدخال سنة المشارك في تحكيم إبداع");
                    if (CurrentVolunteer.IsCurrentlySupervisor == true
                        && string.IsNullOrEmpty(CurrentVolunteer.CurrentlySupervisedStudentName))
                        errors.AppendLine("يجب إدخال اسم الطالب الذي تشرف على مشروعه العلمي");
                    break;

                case 4:
                    // The family-member name is required only when
                    // CurrentVolunteer.HasRegisteredFamilyMember is true.
                    if (CurrentVolunteer.HasRegisteredFamilyMember == true &&
                        string.IsNullOrEmpty( CurrentVolunteer.RegisteredFamilyMemberName))
                        errors.AppendLine("يجب إدخال اسم الابن أو القريب المسجل في هذا العام");
                    break;
                default:
                    break;
            }
            // Each failed check adds its own line, so a step with three gaps shows all three
            // messages in a single alert.
            var errorText = errors.ToString();
            if (!string.IsNullOrWhiteSpace(errorText))
            {
                await UserDialogs.Instance.NewAlertAsync(errorText, TranslateExtension.Translate("Error"), TranslateExtension.Translate("OK"));
                return false;
            }
            return true;
        }
        /// <summary>
        /// A new Command is built on each read of the property. Validation runs before the try
        /// block, so a failed check returns quietly without reaching the catch.
        /// </summary>
        public override ICommand MoveToNext =>
                new Command(async () =>
                {
                    if (!await ValidateData())
                        return;
                    try
                    {
                        switch (CurrentIndex)
                        {
                            case 0:
                                base.MoveToNext.Execute(null);
                                break;

                            case 1:
                                // This is safe without null checks because ValidateData already
                                // rejected a null degree or year. If the year's Name is not
                                // numeric, int.Parse throws and the catch shows the message
                                // instead of advancing.
                                CurrentVolunteer.EducationalDegree = EducationalDegree.Value;
                                CurrentVolunteer.DegreeYear = int.Parse(EducationalYear.Name);
                                base.MoveToNext.Execute(null);
                                break;

                            case 2:
                                // Only the Id of each chosen domain is sent, wrapped in a new
                                // service LookUp object.
                                CurrentVolunteer.ArbitratorDomain1 = new
                                    RenbeBex.Services.IbdaService.LookUp { ID = ArbitratorDomainLookup1.Id };
                                CurrentVolunteer.ArbitratorDomain2 = new
                                    RenbeBex.Services.IbdaService.LookUp
                                { ID = ArbitratorDomainLookup2.Id };
                                CurrentVolunteer.ArbitratorDomain3 = new
                                        RenbeBex.Services.IbdaService.LookUp
                                { ID = ArbitratorDomainLookup3.Id };

                                // The experience flags are reset to false before the experience
                                // step opens, so its conditional checks start from a known state.
                                CurrentVolunteer.HasPreviousArbitrationExperience = false;
                                CurrentVolunteer.HasSupervisionExperience = false;
                                CurrentVolunteer.HasIbdaArbitrationExperience = false;
                                CurrentVolunteer.IsCurrentlySupervisor = false;
                                base.MoveToNext.Execute(null);
                                break;

                            case 3:
                                // The Ibda year is optional at this point and is copied only when
                                // one was picked. It is required by validation only when
                                // HasIbdaArbitrationExperience is true.
                                if (IbdaYear != null)
                                {
                                    CurrentVolunteer.IbdaArbitrationYear = int.Parse(IbdaYear.Name);
                                }
                                base.MoveToNext.Execute(null);
                                break;

                            case 4:
                                // Both properties are set to the same ONSCUser instance, which
                                // carries only the shared Ibda user's ID.
                                CurrentVolunteer.ArbitratorPersonalInformation = CurrentVolunteer.CreatedBy =
                                     new RenbeBex.Services.IbdaService.ONSCUser { UserId = RenbeBex.Services.SharedStatuses.Ibda.IbdaUser.ID };

                                var result = await volunteerClient.SaveRegisterationAsync(CurrentVolunteer);
                                // Success is decided by comparing the result code with the
                                // Succeeded code. Any other code keeps the user on the last step
                                // and shows the server's message, with the code as the alert
                                // title.
                                if (result.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                                {
                                    await Application.Current.MainPage.DisplayAlert("تمت العملية بنجاح", "تم التسجيل بنجاح", "الرجوع للرئيسية");
                                    await EndOfWizard();
                                }
                                else
                                {
                                    UserDialogs.Instance.Alert(result.ResultMessage, result.ResultCode, "حسناً");
                                }

                                break;

                            default:
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // This catches parse failures and any exception thrown by the save call,
                        // and shows them as an alert. The wizard stays on the current step.
                        UserDialogs.Instance.Alert(ex.Message, "تنبيه", "حسناً");
                    }
                });
        
        /// <summary>
        /// Has to complete before the wizard is used, because it creates the CurrentVolunteer that
        /// validation and MoveToNext write into.
        /// </summary>
        public async Task InitializeDataAsync()
        {
            CurrentUser = RenbeBex.Services.SharedStatuses.Ibda.IbdaUser;
            CurrentVolunteer = new RenbeBex.Services.IbdaService.VolunteerArbitrator();
            // Fills the Degrees, EducationalYears and Fields picker sources and resets the
            // view-model experience flags.
            await InitializeLookups();
            await ServiceCaller.CallServiceFunction(async () => 0);
        }
        public async Task SaveFiles(bool justChanges)
        {
        }

        /// <summary>
        /// Going back from the first step leaves the page. From any later step, CurrentIndex is
        /// lowered first and the new value is then passed to MoveToPreviousViewAction.
        /// </summary>
        public ICommand GoBackCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    if (CurrentIndex == 0)
                    {
                        await NavigationService.PopAsync();
                        return;
                    }

                    --CurrentIndex;
                    await MoveToPreviousViewAction(CurrentIndex);
                });
            }
        }

        public Command UploadAllFilesCommand => new Command(async () =>
        {
            await SaveFiles(justChanges: false);
        });

        bool Validate()
        {
            var errorMessage = string.Empty;
            return string.IsNullOrEmpty(errorMessage);
        }
        /// <summary>
        /// Checks only DegreeInstitute, shows a warning alert when it is empty, and returns whether
        /// it was filled.
        /// </summary>
        public bool IsAcademicDataValid()
        {
            var errorMessage = string.Empty;

            if (string.IsNullOrEmpty(CurrentVolunteer.DegreeInstitute))
            {
                errorMessage += "الجامعة المانحة للشهادة " + System.Environment.NewLine;
            }

            var valid = errorMessage == "";
            if (!valid)
                UserDialogs.Instance.Alert(errorMessage, "تنبيه", "حسناً");
            return valid;
        }
        /// <summary>
        /// Item sources for the pickers, filled by InitializeLookups.
        /// </summary>
        public List<LookupValue> Degrees { get => _educationalDegrees; set => SetProperty(ref _educationalDegrees, value); }
        public List<LookupValue> EducationalYears { get => _educationalYears; set => SetProperty(ref _educationalYears, value); }
        public List<LookupValue> Fields { get => _fields; set => SetProperty(ref _fields, value); }
        private List<LookupValue> _educationalDegrees;
        private List<LookupValue> _educationalYears;
        private List<LookupValue> _fields;

        /// <summary>
        /// Current picker selections. MoveToNext turns them into the values stored on
        /// CurrentVolunteer.
        /// </summary>
        private LookupValue _educationalDegree;
        private LookupValue _educationalYear;
        private LookupValue _IbdaaYear;
        private LookupValue _field;
        private LookupValue _arbitratorDomainLookup1;
        private LookupValue _arbitratorDomainLookup2;
        private LookupValue _arbitratorDomainLookup3;
        private bool _hasPreviousArbitrationExperience;
        private bool _hasSupervisionExperience;
        private bool _hasIbdaArbitrationExperience;
        private bool _isCurrentlySupervisor;

        public LookupValue EducationalDegree { get => _educationalDegree; set => SetProperty(ref _educationalDegree, value); }
        public LookupValue EducationalYear { get => _educationalYear; set => SetProperty(ref _educationalYear, value); }
        public LookupValue IbdaYear { get => _IbdaaYear; set => SetProperty(ref _IbdaaYear, value); }
        public LookupValue Field { get => _field; set => SetProperty(ref _field, value); }
        public LookupValue ArbitratorDomainLookup1 { get => _arbitratorDomainLookup1; set => SetProperty(ref _arbitratorDomainLookup1, value); }
        public LookupValue ArbitratorDomainLookup2 { get => _arbitratorDomainLookup2; set => SetProperty(ref _arbitratorDomainLookup2, value); }
        public LookupValue ArbitratorDomainLookup3 { get => _arbitratorDomainLookup3; set => SetProperty(ref _arbitratorDomainLookup3, value); }
        /// <summary>
        /// Bindable flags held on the view model. The step-3 checks in ValidateData read the
        /// same-named flags on CurrentVolunteer.
        /// </summary>
        public bool HasPreviousArbitrationExperience { get => _hasPreviousArbitrationExperience; set => SetProperty(ref _hasPreviousArbitrationExperience, value); }
        public bool HasSupervisionExperience { get => _hasSupervisionExperience; set => SetProperty(ref _hasSupervisionExperience, value); }
        public bool HasIbdaArbitrationExperience { get => _hasIbdaArbitrationExperience; set => SetProperty(ref _hasIbdaArbitrationExperience, value); }
        public bool IsCurrentlySupervisor { get => _isCurrentlySupervisor; set => SetProperty(ref _isCurrentlySupervisor, value); }
        public bool HasRegisteredFamilyMember { get; set; }
        public string RegisteredFamilyMemberName { get; set; }

        /// <summary>
        /// Degrees is built locally with two fixed entries, Ids 1 and 2. Years and domains come
        /// from services.
        /// </summary>
        public async Task InitializeLookups()
        {
            Degrees = new List<LookupValue>
            {
                new LookupValue() { Name = "طالب دكتوارة", Value = "طالب دكتوارة", Id = 1},
                new LookupValue() { Name = "دكتوراة", Value = "دكتوراة", Id = 2}
            };
            LookupsClient _lookup = new LookupsClient();

            var years = await _lookup.GetGraduationYearsAsync();
            // An empty or missing year list leaves EducationalYears unchanged, which is null on
            // the first load.
            if (years != null &&
               years.ResultObject != null &&
               years.ResultObject.Any())
            {
                EducationalYears = years.ResultObject;
            }

            var ibdaService = new RenbeBex.Services.IbdaService.IbdaService();
            // The returned list is used as the picker source only when it has at least one entry.
            var fields = await ibdaService.GetProjectDomains();
            if (fields.ResultObject != null &&
               fields.ResultObject.Any())
            {
                // Adds the placeholder with Id -1 at index 0 of the returned list itself.
                // ValidateData's step-2 check relies on this Id.
                fields.ResultObject.Insert(0, new LookupValue() { Name = "اختر", Id = -1 });
                Fields = fields.ResultObject;
            }
            // Resets the view-model experience flags to false each time the lookups are loaded.
            HasPreviousArbitrationExperience = false;
            HasSupervisionExperience = false;
            HasIbdaArbitrationExperience = false;
            IsCurrentlySupervisor = false;

        }

    }

}
