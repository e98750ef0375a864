/*
 * Drives the shared steps of a Kangaroo competition registration: finding the student, checking
 * the student's school, choosing where the exam is sat and building the registration request.
 * SearchForStudentCommand sets UserType and Student. That user type then decides which lookup
 * endpoints the loaders call and whether the exam-school picks are copied from the student's own
 * school. Two parallel sets of picks exist: the unsuffixed ones describe the student's school and
 * the "2" ones the exam school, while ExamLocation holds a venue that is not a school. Choosing a
 * venue starts a capacity lookup that fills RegCountCapacity. GetRegistrationObject dereferences
 * these picks without null checks, so IsSchoolDataValid and IsExamLocationDataValid must pass
 * first.
 */
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.Kangaroo.Client;
using RenbeBex.Services.Kangaroo.Contracts;
using RenbeBex.Services.LookupService;
using RenbeBex.Views.Service;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace RenbeBex.ViewModels.Kangaroo
{
    /// <summary>
    /// Abstract, so it is used only through a derived view model. It relies on
    /// NavigableVmWithTalvavia for CurrentUser, CurrentIndex, the navigation actions and the
    /// student-school picks such as AdministrativeArea, School and Class.
    /// </summary>
    public abstract class KangarooRegistrationBaseVm : NavigableVmWithTalvavia
    {
        /// <summary>
        /// Serves the area, administration, school and exam-venue lookups used by the loader
        /// delegates below.
        /// </summary>
        private readonly LookupsClient _lookupsClient = new LookupsClient();
        /// <summary>
        /// Exam-side area and administration. The "2" suffix marks exam-school picks throughout,
        /// kept apart from the student's own school.
        /// </summary>
        private LookupValue _administrativeArea2;
        private LookupValue _educationalAdministration2;
        /// <summary>
        /// Venue picked when the exam is not held at a school; GetRegistrationObject sends its Id
        /// as ExamsSchoolID.
        /// </summary>
        private LookupValue _examLocation;
        private LookupValue _currentExamLocation;
        private bool _isLocationSelected;
        private bool _hasLocationOnMap;
        private bool _isSchoolLocation;
        private LookupValue _locationType;
        /// <summary>
        /// Capacity and location of the last venue looked up by GetCapacityDetails.
        /// </summary>
        private RegCountCapacityDTO _regCountCapacity;
        private LookupValue _school;
        private LookupValue _school2;
        private LookupValue _schoolType;
        private LookupValue _schoolType2;


        /// <summary>
        /// Used both for the teacher or parent student search and for the venue capacity query.
        /// </summary>
        private readonly RegistrationsClient _registrationsClient = new RegistrationsClient();
        /// <summary>
        /// Starts as the signed-in Ibda user; SearchForStudentCommand overwrites it with the search
        /// result.
        /// </summary>
        private User _student = SharedStatuses.Ibda.IbdaUser;
        private AddVerifiedUserDTO _compactRegistration = new AddVerifiedUserDTO();
        /// <summary>
        /// False unless a derived class changes it; SuccessCallBack uses it to choose between the
        /// edited and the new-registration message.
        /// </summary>
        protected bool IsEdit;
        protected RegistrationsToExamViewModel OldRegistration;
        /// <summary>
        /// Filled from the server by SearchForStudentCommand and read by the loaders, LocationType
        /// and IsParentRegistration to branch per user type.
        /// </summary>
        public KangarooUserType UserType;
        /// <summary>
        /// Location type in force when the exam venues were loaded; LocationType compares against
        /// it to know when a chosen ExamLocation no longer fits.
        /// </summary>
        private LookupValue _existingLocationType;
        private string _searchText;
        private List<LookupValue> _examDestinations;
        private List<LookupValue> _examSchools;
        /// <summary>
        /// A different client type from _lookupsClient, used here only for academic tracks.
        /// </summary>
        private readonly LookupClient _servicelookupsClient = new LookupClient();

        protected KangarooRegistrationBaseVm()
        {
            IsEdit = false;
            CurrentService = ServicesEnum.kangaroo;
            // Defaults to the non-school venue type (Id 2). This runs LocationType's change
            // callback, so IsSchoolLocation becomes false and, with no ExamLocation yet,
            // IsLocationSelected becomes false.
            LocationType = new LookupValue() { Name = TranslateExtension.Translate("Side"), Id = 2 };
        }

        /// <summary>
        /// Replaced with an empty DTO when the user agrees to create a proxy account, so nothing
        /// from an earlier attempt carries over.
        /// </summary>
        public AddVerifiedUserDTO CompactRegistration
        {
            get => _compactRegistration;
            set => SetProperty(ref _compactRegistration, value);
        }

        /// <summary>
        /// Search key that teachers and parents enter; it is passed unchanged to the student
        /// lookup.
        /// </summary>
        public string SearchText
        {
            get => _searchText;
            set => SetProperty(ref _searchText, value);
        }

        /// <summary>
        /// Finds the student to register. It first resolves the caller's user type, then for
        /// teachers and parents searches by SearchText. A hit skips ahead two views, and a miss
        /// offers to create a proxy account.
        /// </summary>
        public ICommand SearchForStudentCommand => new AsyncCommand(async () =>
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                ApiResultOfUser result1 = null;
                var globalCustomersQuery = new UsersClient().GetKangarooUserTypeAsync(SharedStatuses.Ibda.IbdaUser.ID);
                // Without a user type from the server the command ends here, leaving UserType and
                // Student unchanged.
                if (globalCustomersQuery.Result != null && globalCustomersQuery.Result.ResultObject != null)
                {
                    UserType = (KangarooUserType)globalCustomersQuery.Result.ResultObject;
                }
                else
                {
                    return 0;
                }
                switch (UserType)
                {
                    // Students issue no search, so result1 stays null when it reaches
                    // CheckApiResponse.
                    case KangarooUserType.Student:
                        break;
                    case KangarooUserType.Teacher:
                        result1 = await _registrationsClient.GetStudentUserByTeacherAsync(CurrentUser.ID, SearchText);
                        break;
                    case KangarooUserType.Parent:
                        result1 = await _registrationsClient.GetStudentUserByParentAsync(CurrentUser.ID, SearchText);
                        break;
                }
                // If CheckApiResponse reports the response was not handled, the command stops
                // without touching Student.
                var solved = await SharedCommands.CheckApiResponse(result1, "OPP00|NotFound");
                if (!solved)
                    return 0;
                Student = result1?.ResultObject;
                if (Student != null)
                {
                    // Advances by two views, skipping one; BackToSearchCommand steps back by the
                    // same two, so both must change together.
                    CurrentIndex += 2;
                    await MoveToNextViewAction(CurrentIndex);
                }
                else
                {
                    // Reached when the response was handled but carried no user; the proxy path
                    // goes one view forward through MoveToNext instead of two.
                    bool result = await UserDialogs.Instance.ConfirmAsync(TranslateExtension.Translate("There is no account registered for the ID number in the talent portal. Do you want to register a proxy account?"), TranslateExtension.Translate("Error"), TranslateExtension.Translate("Yeah"), TranslateExtension.Translate("No"));
                    if (result)
                    {
                        CompactRegistration = new AddVerifiedUserDTO();
                        MoveToNext.Execute(null);
                    }
                }
                return 0;
            }, true);
        });

        /// <summary>
        /// Mirror of the +2 jump in SearchForStudentCommand; returns to the search view.
        /// </summary>
        public ICommand BackToSearchCommand => new AsyncCommand(async () =>
        {
            CurrentIndex -= 2;
            await MoveToPreviousViewAction(CurrentIndex);
        });

        public User Student
        {
            get => _student;
            set => SetProperty(ref _student, value);
        }

        /// <summary>
        /// Id 1 means a school venue and Id 2 any other venue. IsSchoolLocation and
        /// TypeOfExamPremises rely on these ids. A new list is built on each read.
        /// </summary>
        public List<LookupValue> LocationTypes => new List<LookupValue>(
            new LookupValue[] {
                new LookupValue() { Name = TranslateExtension.Translate("School"), Id = 1 },new LookupValue() { Name = TranslateExtension.Translate("Side"), Id = 2 }});

        public LookupValue ExistingLocationType
        {
            get => _existingLocationType;
            set => SetProperty(ref _existingLocationType, value);
        }

        public LookupValue LocationType
        {
            get => _locationType;
            // Switching type recomputes IsSchoolLocation, hides the capacity panel until a new
            // lookup succeeds, refreshes the exam-school picks for students and drops an
            // ExamLocation that belonged to the other type.
            set => SetProperty(ref _locationType, value, onChanged: () =>
             {
                 // Null is stored but triggers none of the dependent updates.
                 if (value == null)
                     return;
                 IsSchoolLocation = value.Id == 1;

                 IsLocationSelected = false;

                 // A student sitting at a school is placed at their own school; on any other type
                 // the exam-school picks are cleared.
                 if (UserType == KangarooUserType.Student)
                 {
                     if (IsSchoolLocation)
                     {
                         // The order matters: the area setter clears the administration and
                         // School2, and the administration and type setters clear School2. School2
                         // must therefore be assigned last, or it would be wiped.
                         AdministrativeArea2 = AdministrativeArea;
                         EducationalAdministration2 = EducationalAdministration;
                         SchoolType2 = SchoolType;
                         School2 = School;
                     }
                     else
                     {
                         AdministrativeArea2 = null;
                         EducationalAdministration2 = null;
                         SchoolType2 = null;
                         School2 = null;
                     }
                 }
                 // Only after ExistingLocationType has been set, when exam locations were loaded.
                 // For example, with a baseline of 2 and a venue chosen, switching to 1 nulls
                 // ExamLocation, and its setter then clears IsLocationSelected; the baseline
                 // becomes 1.
                 if (ExistingLocationType != null && LocationType != null && ExistingLocationType.Id != LocationType.Id)
                 {
                     ExamLocation = null;
                     ExistingLocationType = LocationType;
                 }

                 // Looks up capacity for whichever pick applies to the new type; a null pick just
                 // clears IsLocationSelected.
                 GetCapacityDetails(IsSchoolLocation ? School2 : ExamLocation);
             });
        }
        /// <summary>
        /// Loads exam-side administrations for AdministrativeArea2 and the student's gender, which
        /// falls back to true when there is no Student. Without an area it alerts and returns an
        /// empty result.
        /// </summary>
        public Func<Task<LookupListResultG>> LoadEducationAdministrations2 => async () =>
        {
            var forMale = Student?.Gender ?? true;
            if (AdministrativeArea2 == null)
            {
                await Application.Current.MainPage.DisplayAlert(TranslateExtension.Translate("Error"),
                                   TranslateExtension.Translate("Please select the School's Administration Area first"),
                                   TranslateExtension.Translate("OK"));
                return new LookupListResultG();
            }

            return await _lookupsClient.GetEducationalAdministrationByAreaIDAsync(AdministrativeArea2.Id, forMale);
        };
        /// <summary>
        /// Set by ValidateStudentSchoolAndMoveNextCommand; IsSchoolDataValid treats null, Id 0 and
        /// Id -1 as no school.
        /// </summary>
        public LookupValue School
        {
            get => _school;
            set => SetProperty(ref _school, value);
        }

        public LookupValue School2
        {
            get => _school2;
            // Each change, including the null assignments made by the parent pickers, runs a
            // capacity lookup for the new value.
            set => SetProperty(ref _school2, value, onChanged: async () =>
            {
                await GetCapacityDetails(value);
            });
        }

        public RegCountCapacityDTO RegCountCapacity
        {
            get => _regCountCapacity;
            set => SetProperty(ref _regCountCapacity, value);
        }

        public Func<Task<LookupListResultG>> LoadSchools2 => LoadSchoolsMethod2;

        /// <summary>
        /// A new area invalidates the administration and school picked under the old one.
        /// </summary>
        public LookupValue AdministrativeArea2
        {
            get => _administrativeArea2;
            set => SetProperty(ref _administrativeArea2, value, onChanged: () =>
            {
                School2 = null;
                EducationalAdministration2 = null;
            });
        }

        public LookupValue EducationalAdministration2
        {
            get => _educationalAdministration2;
            // A new administration invalidates the school picked under the old one.
            set => SetProperty(ref _educationalAdministration2, value, onChanged: () =>
            {
                School2 = null;
            });
        }

        public LookupValue SchoolType2
        {
            get => _schoolType2;
            // Schools are filtered by type, so the school pick is cleared.
            set => SetProperty(ref _schoolType2, value, onChanged: () =>
            {
                School2 = null;
            });
        }
        /// <summary>
        /// Derived only from LocationType's Id being 1.
        /// </summary>
        public bool IsSchoolLocation
        {
            get => _isSchoolLocation;
            set => SetProperty(ref _isSchoolLocation, value);
        }

        public List<LookupValue> ExamSchools
        {
            get => _examSchools;
            set => SetProperty(ref _examSchools, value);
        }

        public List<LookupValue> ExamDestinations
        {
            get => _examDestinations;
            set => SetProperty(ref _examDestinations, value);
        }

        /// <summary>
        /// Fills the venue lists behind the exam-location pickers. On a failed call the matching
        /// list keeps its previous value.
        /// </summary>
        public async Task LoadExamLocations()
        {
            if (UserType == KangarooUserType.Teacher)
            {
                // Teachers get coordinator venues filtered by the student's gender, sent as 1 for
                // true and 0 for false; Student must not be null here. Rows with no ID are
                // dropped.
                var res = await _lookupsClient.GetExamsEntityForCoordinatorsAsync(CurrentUser.ID, Student.Gender ? 1 : 0);
                if (res.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                {
                    ExamDestinations = res.ResultObject.Where(a => a.ID.HasValue).Select(a => new LookupValue()
                            {
                                Id = a.ID.Value,
                                Name = a.Name
                            }).ToList();
                }

                // Teachers also get a list of exam schools, which the other user types do not.
                var examsSchoolsResult = await _lookupsClient.GetExamsSchools_V2Async(CurrentUser.ID);
                if (examsSchoolsResult.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                {
                    ExamSchools = examsSchoolsResult.ResultObject.Select(a => new LookupValue()
                        {
                            Id = a.ID,
                            Name = a.SchoolName
                        }).ToList();
                }
            }
            else
            {
                // All non-teacher types use the general exam-entity list.
                var res = await _lookupsClient.GetExamsEntityAsync(CurrentUser.ID);
                if (res.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                {
                    ExamDestinations = res.ResultObject.Select(a => new LookupValue()
                            {
                                Id = a.Id,
                                Name = a.Name
                            }).ToList();
                }
            }
        }

        /// <summary>
        /// Same lookups as LoadExamLocations, but shaped as a picker loader that returns one list.
        /// </summary>
        public Func<Task<LookupListResultG>> NewLoadExamLocationsForDordevel => async () =>
        {
            if (UserType == KangarooUserType.Teacher)
            {
                var res = await _lookupsClient.GetExamsEntityForCoordinatorsAsync(CurrentUser.ID, Student.Gender ? 1 : 0);
                if (res.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                {
                    ExamDestinations = res.ResultObject.Where(a => a.ID.HasValue).Select(a => new LookupValue()
                            {
                                Id = a.ID.Value,
                                Name = a.Name
                            }).ToList();
                    // For teachers a successful destination lookup returns at once, so ExamSchools
                    // is loaded only when that lookup fails.
                    return new LookupListResultG() { ResultObject = ExamDestinations };
                }

                var examsSchoolsResult = await _lookupsClient.GetExamsSchools_V2Async(CurrentUser.ID);
                if (examsSchoolsResult.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                {
                    ExamSchools = examsSchoolsResult.ResultObject.Select(a => new LookupValue()
                    {
                        Id = a.ID,
                        Name = a.SchoolName
                    }).ToList();
                    return new LookupListResultG() { ResultObject = ExamSchools };
                }
            }
            else
            {
                var res = await _lookupsClient.GetExamsEntityAsync(CurrentUser.ID);
                if (res.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                {
                    ExamDestinations = res.ResultObject.Select(a => new LookupValue()
                    {
                        Id = a.Id,
                        Name = a.Name
                    }).ToList();
                }
                // Returned even when the call failed, in which case the result holds whatever
                // ExamDestinations held before, possibly null.
                return new LookupListResultG() { ResultObject = ExamDestinations };
            }
            // Reached only by a teacher when both lookups fail.
            return new LookupListResultG();
        };

        /// <summary>
        /// Offers only the non-school type (Id 2) to pickers using this loader.
        /// </summary>
        public Func<Task<LookupListResultG>> NewGetLocationTypes => async () => new LookupListResultG() { ResultObject = LocationTypes.Where(a => a.Id == 2).ToList() };

        /// <summary>
        /// Teachers and parents get the general exam entities. A failure shows the server's
        /// message, and students always get an empty result.
        /// </summary>
        public Func<Task<LookupListResultG>> LoadExamEntities => async () =>
        {
            if (UserType == KangarooUserType.Teacher || UserType == KangarooUserType.Parent)
            {
                var res = await _lookupsClient.GetExamsEntityAsync(CurrentUser.ID);
                if (res.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                {
                    var returnList = res.ResultObject.Select(a => new LookupValue()
                    {
                        Id = a.Id,
                        Name = a.Name
                    }).ToList();

                    return new LookupListResultG() { ResultObject = returnList };
                }

                await UserDialogs.Instance.NewAlertAsync(res.ResultMessage, TranslateExtension.Translate("Error"), TranslateExtension.Translate("OK"));
                return new LookupListResultG();
            }
            return new LookupListResultG();
        };
        public Func<Task<LookupListResultG>> LoadExamLocationsSchools => async () =>
        {
            if (UserType == KangarooUserType.Teacher || UserType == KangarooUserType.Parent)
            {
                var res = await _lookupsClient.GetExamsSchools_V2Async(CurrentUser.ID);
                if (res.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                {
                    // Rows without a SchoolID are skipped, yet each entry's Id is taken from the
                    // row's ID, not from SchoolID.
                    var returnList = res.ResultObject.Where(a => a.SchoolID != null).Select(a => new LookupValue()
                    {
                        Id = a.ID,
                        Name = a.SchoolName
                    }).ToList();

                    return new LookupListResultG() { ResultObject = returnList };
                }

                await UserDialogs.Instance.NewAlertAsync(res.ResultMessage, TranslateExtension.Translate("Error"), TranslateExtension.Translate("OK"));
                return new LookupListResultG();
            }
            return new LookupListResultG();
        };

        public LookupValue CurrentExamLocation
        {
            get => _currentExamLocation;
            set => SetProperty(ref _currentExamLocation, value);
        }

        public LookupValue ExamLocation
        {
            get => _examLocation;
            // Choosing a venue, or clearing it, runs a capacity lookup for it.
            set => SetProperty(ref _examLocation, value, onChanged: async () =>
            {
                await GetCapacityDetails(value);
            });
        }

        /// <summary>
        /// True only after a capacity lookup returned data for a non-null venue.
        /// </summary>
        public bool IsLocationSelected
        {
            get => _isLocationSelected;
            set => SetProperty(ref _isLocationSelected, value);
        }

        /// <summary>
        /// Set by GetCapacityDetails from the venue's SchoolLocation text.
        /// </summary>
        public bool HasLocationOnMap
        {
            get => _hasLocationOnMap;
            set => SetProperty(ref _hasLocationOnMap, value);
        }

        public ICommand ValidateStudentSchoolAndMoveNextCommand => new AsyncCommand(async () =>
        {
            // School is read before validation because IsSchoolDataValid checks it: the service's
            // school when there is one, else the one picked by hand (in the shown branch's picker).
            School = HasYassirInfo ? GetSelectedSchool() : IsShowPassport ? School : SchoolWhenTalvaviaIsDead;
            // Exam venues are loaded before moving on, so the next view has its lists. The current
            // type becomes the baseline that LocationType compares against.
            if (await IsSchoolDataValid())
            {
                await LoadExamLocations();
                ExistingLocationType = LocationType;
                MoveToNext.Execute(null);
            }
        });

        /// <summary>
        /// Runs on the main thread because it navigates. It pops the current page first, then shows
        /// the thank-you popup. IsEdit chooses the translated message; the button and title texts
        /// are fixed literals.
        /// </summary>
        public void SuccessCallBack()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await SharedStatuses.NavigationService.PopAsync();

                if (IsEdit)
                {
                    await SharedStatuses.NavigationService.PushPopupAsync(new ThankYouPopUp(TranslateExtension.Translate("The registration data was modified successfully."), "الرجوع", "تمت العملية بنجاح"));
                }
                else
                {
                    await SharedStatuses.NavigationService.PushPopupAsync(new ThankYouPopUp(TranslateExtension.Translate("The competition was successfully registered."), "الرجوع", "تمت العملية بنجاح"));
                }
            });
        }

        /// <summary>
        /// True for teachers as well as parents, since only Student is excluded.
        /// </summary>
        public bool IsParentRegistration => UserType != KangarooUserType.Student;

        /// <summary>
        /// Builds the request from the student's school and the chosen venue. The school-side ids
        /// come from YasirEducationInformation.SchoolInfo (else from the picks), while SchoolID comes from School. The
        /// venue fields must be non-null for the chosen type, so run IsExamLocationDataValid first.
        /// </summary>
        public RegistrationsToExamDTO GetRegistrationObject()
        {
            var registration = new RegistrationsToExamDTO
            {
                AreaID = YasirEducationInformation?.SchoolInfo.AreaId ?? AdministrativeArea.Id,
                EduDepID = YasirEducationInformation?.SchoolInfo.EducationAdministrationId ?? EducationalAdministration.Id,
                EducationalLevelsID = EducationalLevel.Id,
                SchoolTypeID = YasirEducationInformation?.SchoolInfo.SchoolTypeId ?? SchoolType.Id,
                SchoolID = School.Id,
                EducationalClassesID = Class.Id,
                UserID = CurrentUser.ID
            };

            // TypeOfExamPremises reuses the LocationType ids: 1 for a school, 2 otherwise.
            // ExamsSchoolID holds School2.Id or ExamLocation.Id to match.
            if (IsSchoolLocation)
            {
                registration.TypeOfExamPremises = 1;
                registration.AreaIDExam = AdministrativeArea2.Id;
                registration.EduDepIDExam = EducationalAdministration2.Id;
                registration.SchoolTypeIDExam = SchoolType2.Id;
                registration.ExamsSchoolID = School2.Id;
            }
            else
            {
                registration.TypeOfExamPremises = 2;
                registration.ExamsSchoolID = ExamLocation.Id;
                // Non-school venues send zero for the exam-side area, administration and school
                // type.
                registration.AreaIDExam = 0;
                registration.EduDepIDExam = 0;
                registration.SchoolTypeIDExam = 0;
            }

            // Both fields get the current user whether or not this is an edit.
            registration.ModifiedBy = CurrentUser.ID;
            registration.CreatedBy = CurrentUser.ID;
            return registration;
        }

        /// <summary>
        /// Collects every missing exam-side pick into one message so the user sees all problems in
        /// a single alert.
        /// </summary>
        public async Task<bool> IsExamLocationDataValid()
        {
            var isValid = true;
            var errorMessage = new StringBuilder();
            if (IsSchoolLocation)
            {
                if (AdministrativeArea2 == null)
                {
                    errorMessage.AppendLine(TranslateExtension.Translate("* The administrative area must be chosen"));
                }

                if (EducationalAdministration2 == null)
                {
                    errorMessage.AppendLine(TranslateExtension.Translate("* The Department of Education must be selected"));
                }

                if (SchoolType2 == null)
                {
                    errorMessage.AppendLine(TranslateExtension.Translate("* You have to choose the type of school"));
                }

                if (School2 == null)
                {
                    errorMessage.AppendLine(TranslateExtension.Translate("* School must be chosen"));
                }
            }
            else
            {
                // With no venue chosen, the first loaded destination is used. Assigning it runs
                // the ExamLocation setter, so its capacity lookup starts here.
                ExamLocation = ExamLocation ?? ExamDestinations?.FirstOrDefault();
                if (ExamLocation == null)
                {
                     errorMessage.AppendLine(TranslateExtension.Translate("* The test destination must be selected"));
                }
            }
            // isValid is never changed, so the result is true exactly when no message was added.
            var errorString = errorMessage.ToString();
            if (!string.IsNullOrWhiteSpace(errorString))
            {
                await UserDialogs.Instance.NewAlertAsync(errorString, TranslateExtension.Translate("Error"),
                    TranslateExtension.Translate("OK"));
                return false;
            }
            return isValid;
        }
        /// <summary>
        /// Same pattern as IsExamLocationDataValid, applied to the student's own school picks;
        /// every failing rule appears in one alert.
        /// </summary>
        protected async Task<bool> IsSchoolDataValid()
        {
            var isValid = true;
            var errorMessage = new StringBuilder();
            if (AdministrativeArea == null)
            {
                errorMessage.AppendLine(TranslateExtension.Translate("* The administrative area must be chosen"));
            }

            if (EducationalAdministration == null)
            {
                errorMessage.AppendLine(TranslateExtension.Translate("* The Department of Education must be selected"));
            }

            if (EducationalLevel == null)
            {
                errorMessage.AppendLine(TranslateExtension.Translate("* You have to choose the school stage"));
            }

            if (SchoolType == null)
            {
                errorMessage.AppendLine(TranslateExtension.Translate("* You have to choose the type of school"));
            }

            // Ids 0 and -1 count as no school, as well as null.
            if (School == null || School.Id == -1 || School.Id == 0)
            {
                errorMessage.AppendLine(TranslateExtension.Translate("* School must be chosen"));
            }

            if (Class == null)
            {
                errorMessage.AppendLine(TranslateExtension.Translate("* You have to choose the semester"));
            }
            // The English school name is always required, matching SchoolEnglishNameRequired. This
            // message is a literal and does not go through Translate.
            if (string.IsNullOrWhiteSpace(SchoolEnglishName))
            {
                errorMessage.AppendLine("* يجب إدخال اسم المدرسة باللغة الإنجليزية");
            }
            var errorString = errorMessage.ToString();
            if (!string.IsNullOrWhiteSpace(errorString))
            {
                await UserDialogs.Instance.NewAlertAsync(errorString, TranslateExtension.Translate("Error"),
                    TranslateExtension.Translate("OK"));
                return false;
            }

            return isValid;
        }

        /// <summary>
        /// A null venue just hides the capacity panel. Otherwise it stores the server's capacity
        /// data and shows the panel only when data came back.
        /// </summary>
        public async Task GetCapacityDetails(LookupValue location)
        {
            if (location == null)
            {
                IsLocationSelected = false;
                return;
            }

            RegCountCapacity = (await _registrationsClient.GetRegCountCapacityAsync(location.Id)).ResultObject;

            if (RegCountCapacity != null)
            {
                // The remaining count is capacity minus registrations; for example, Capacity 30
                // and RegCount 12 give 18. If either value is missing the message is empty.
                RegCountCapacity.RemainingMessage = (RegCountCapacity.Capacity.HasValue && RegCountCapacity.RegCount.HasValue) ? String.Format("عدد المقاعد المتبقية ({0})", RegCountCapacity.Capacity - RegCountCapacity.RegCount) : "";

                IsLocationSelected = true;
                // The map is offered only for a non-empty location that does not contain "Online";
                // the Contains check is case-sensitive.
                HasLocationOnMap = !string.IsNullOrEmpty(RegCountCapacity.SchoolLocation) && !RegCountCapacity.SchoolLocation.Contains("Online");
            }
            else
                IsLocationSelected = false;
        }

        /// <summary>
        /// Loader for the student's own school picker. It needs administration, stage and type,
        /// checked in that order, with one alert for the first missing pick. The area is not
        /// checked.
        /// </summary>
        private async Task<LookupListResultG> LoadSchoolsMethod()
        {
            if (EducationalAdministration == null)
            {
                await Application.Current.MainPage.DisplayAlert(TranslateExtension.Translate("Error"),
                    TranslateExtension.Translate("Please select the Educational Administration first"),
                    TranslateExtension.Translate("OK"));
                return new LookupListResultG();
            }

            if (EducationalLevel == null)
            {
                await Application.Current.MainPage.DisplayAlert(TranslateExtension.Translate("Error"),
                    TranslateExtension.Translate("The school stage must be selected first."),
                    TranslateExtension.Translate("OK"));
                return new LookupListResultG();
            }

            if (SchoolType == null)
            {
                await Application.Current.MainPage.DisplayAlert(TranslateExtension.Translate("Error"),
                    TranslateExtension.Translate("Please select the school type first."),
                    TranslateExtension.Translate("OK"));
                return new LookupListResultG();
            }

            // The stage id is sent as text; the last argument is passed as -1.
            var res = await _lookupsClient.GetSchoolsAsync(EducationalAdministration.Id, EducationalLevel.Id.ToString(), SchoolType.Id, -1);
            // A null ResultObject yields a result with a null list rather than an empty one.
            var list = res.ResultObject?.Select(x => new LookupValue
            {
                Id = x.ID,
                Name = x.SchoolName
            })?.ToList();

            return new LookupListResultG { ResultObject = list };
        }

        /// <summary>
        /// Loader for the exam-school picker. It needs the exam-side area, administration and type,
        /// and queries the exam-schools endpoint, which takes no stage.
        /// </summary>
        private async Task<LookupListResultG> LoadSchoolsMethod2()
        {
            if (AdministrativeArea2 == null)
            {
                await Application.Current.MainPage.DisplayAlert(TranslateExtension.Translate("Error"),
                    TranslateExtension.Translate("Please select the School's Administration Area first"),
                    TranslateExtension.Translate("OK"));
                return new LookupListResultG();
            }

            if (EducationalAdministration2 == null)
            {
                await Application.Current.MainPage.DisplayAlert(TranslateExtension.Translate("Error"),
                    TranslateExtension.Translate("Please select the Educational Administration first"),
                    TranslateExtension.Translate("OK"));
                return new LookupListResultG();
            }

            if (SchoolType2 == null)
            {
                await Application.Current.MainPage.DisplayAlert(TranslateExtension.Translate("Error"),
                    TranslateExtension.Translate("Please select the school type first."),
                    TranslateExtension.Translate("OK"));
                return new LookupListResultG();
            }

            var res = await _lookupsClient.GetExamsSchoolsAsync(AdministrativeArea2.Id, EducationalAdministration2.Id, SchoolType2.Id);
            var list = res.ResultObject?.Select(x => new LookupValue
            {
                Id = x.ID,
                Name = x.SchoolName
            })?.ToList();

            return new LookupListResultG { ResultObject = list };
        }

        /// <summary>
        /// Academic tracks come from the separate LookupClient and are converted with
        /// LookupListResultG.ConvertList.
        /// </summary>
        public Func<Task<LookupListResultG>> LoadAcademicTracks => async () => LookupListResultG.ConvertList(await _servicelookupsClient.GetAcademicTracksAsync());

        public Func<Task<LookupListResultG>> LoadSchools => LoadSchoolsMethod;
        /// <summary>
        /// Always true, consistent with IsSchoolDataValid rejecting an empty English school name.
        /// </summary>
        public bool SchoolEnglishNameRequired => true;
    }
}
