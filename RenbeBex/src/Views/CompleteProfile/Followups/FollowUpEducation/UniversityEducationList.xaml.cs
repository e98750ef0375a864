/*
 * Shows the signed-in user's university education records as a bindable list and lets each record
 * be deleted, edited or opened read-only. Loading fetches the records through EducationsInfoClient
 * and always replaces UniversityEducationsList with a new collection, so bindings are told through
 * the property's change notification rather than through collection events. The edit and details
 * commands map the flat record into an AddEducationVm and push AddEducationView. They also hook
 * that page's Disappearing event, so the list reloads when the page goes away. Delete asks for
 * confirmation, calls the service, and reloads only when the response check passes.
 */
using System;
using System.Threading.Tasks;
using RenbeBex.Helpers;
using Acr.UserDialogs;
using RenbeBex.Services;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

using RenbeBex.Localization;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.Services.ResearchSupportService;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.Views.ResearchSupport.DetailsPage;

using System.Collections.ObjectModel;
using RenbeBex.ViewModels.CompleteProfile;


using RenbeBex.MarkupExtension;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.Followups.FollowUpEducation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UniversityEducationList : StackLayout
    {

        /// <summary>
        /// Backing field for UniversityEducationsList. Every assignment made inside this class
        /// gives it a non-null collection.
        /// </summary>
        private ObservableCollection<UniversityEducationInfo> _universityEducationsList;

        public UniversityEducationList()
        {
            // Set before InitializeComponent, so the property already holds an empty collection
            // while the XAML loads and until the first fetch completes.
            UniversityEducationsList = new ObservableCollection<UniversityEducationInfo>();
            InitializeComponent();
            // The load starts without being awaited, so the constructor returns before any data
            // arrives. The list fills later when the fetch assigns a new collection, and
            // exceptions from this task are not observed here.
            _ = LoadUniversityEducationsWithLoader();
        }

        public ObservableCollection<UniversityEducationInfo> UniversityEducationsList
        {
            get => _universityEducationsList;
            set
            {
                // Compares by reference. Assigning the same instance raises no notification, but a
                // new collection with identical items still does, which is how every reload
                // refreshes the view.
                if (value == _universityEducationsList)
                    return;
                _universityEducationsList = value;
                // Uses the BindableObject change notification that StackLayout inherits, so XAML
                // bound to this property re-reads the new collection.
                OnPropertyChanged(nameof(UniversityEducationsList));
            }
        }

        /// <summary>
        /// Delete The Request Command
        /// </summary>
        public IAsyncCommand<UniversityEducationInfo> DeleteCommand =>
            new AsyncCommand<UniversityEducationInfo>(async (parameter) =>
            {
                // Choosing No ends the command with no service call and no reload.
                var confirm  = await UserDialogs.Instance.ConfirmAsync(TranslateExtension.Translate("Are you sure you want to delete the request?"), TranslateExtension.Translate("Delete Request"), TranslateExtension.Translate("Yeah"), TranslateExtension.Translate("No"));
                if (confirm )
                {
                    // The inner function returns 0 only to fit the delegate passed to
                    // CallServiceFunction; the value is not used here.
                    await ServiceCaller.CallServiceFunction(async () =>
                    {
                        var schoolEducationTask = new EducationsInfoClient();
                        // Only the record ID and the current user's ID as UpdatedBy are sent. The
                        // '|'-separated codes are handed to CheckApiResponse, and the list reloads
                        // only when it returns true.
                        var deleteRequestResult =
                            await SharedCommands.CheckApiResponse(
                                await schoolEducationTask.DeleteUniversityEducationInfoAsync(new UniversityEducationInfo { ID = parameter.ID, UpdatedBy = SharedStatuses.Taarrof.TaarrofUser.ID }),
                                "OPP00|RES00|RES-1|RES02");
                        if (deleteRequestResult)
                        {
                            // Reloads from the server rather than removing the item locally, so
                            // the list matches what the service now holds.
                            await  LoadUniversityEducationsWithLoader();
                        }
                        return 0;
                    });
                }
            });


        /// <summary>
        /// Edit the request
        /// </summary>
        public IAsyncCommand<UniversityEducationInfo> EditCommand =>
            new AsyncCommand<UniversityEducationInfo>(async (parameter) =>
            {
                // Maps the flat record into the edit form's view-model. StudyLevel is fixed to Id
                // 2, and a missing status becomes Id 0. For country, city, university and
                // specialization, a missing ID becomes the translated Another option with Id -1,
                // the matching IsOther flag is set to true, and the free text goes in the Other
                // field. For example, LK_CitiesID null with OtherCity "X" gives City Id -1,
                // IsOtherCity true and OtherCity "X". Missing study type, university type and year
                // IDs become null. IsScholarshipsSide is true only for study type 2 or 3.
                var con = new AddEducationVm
                {
                    Id = parameter.ID,
                    StudyLevel = new LookupValue() { Id = 2, Name = TranslateExtension.Translate("University education") },
                    EducationStatus = new LookupValue() { Id = parameter.LK_EducationStatusID ?? default, Name = parameter.EducationStatusName },
                    CreatedBy = parameter.CreatedBy,
                    IsGraduate = (parameter.LK_EducationStatusID.HasValue && parameter.LK_EducationStatusID.Value == 2),
                    UniversityEducation = new ViewModels.CompleteProfile.UnivertsityEducation
                    {
                        UniversityStudyType = parameter.LK_UniversityStudyTypeID.HasValue ? new LookupValue() { Id = parameter.LK_UniversityStudyTypeID ?? default, Name = parameter.UniversityStudyTypeName } : null,
                        UniversityType = parameter.LK_UniversityTypeID.HasValue ? new LookupValue() { Id = parameter.LK_UniversityTypeID ?? default, Name = parameter.UniversityTypeName } : null,
                        ScholarshipsSide = parameter.ScholarshipsSide,
                        Country = !parameter.LK_CountriesID.HasValue ? new LookupValue() { Id = -1, Name = TranslateExtension.Translate("Another") } : new LookupValue() { Id = parameter.LK_CountriesID ?? default, Name = parameter.CountryName },
                        OtherCountry = parameter.OtherCountry,

                        City = !parameter.LK_CitiesID.HasValue ? new LookupValue() { Id = -1, Name = TranslateExtension.Translate("Another") } : new LookupValue() { Id = parameter.LK_CitiesID ?? default, Name = parameter.CityName },
                        OtherCity = parameter.OtherCity,
                        University = !parameter.LK_UniversityID.HasValue ? new LookupValue() { Id = -1, Name = TranslateExtension.Translate("Another") } : new LookupValue() { Id = parameter.LK_UniversityID ?? default, Name = parameter.UniversityName },
                        OtherUniversity = parameter.OtherUniversity,

                        Specialization = !parameter.LK_SpecializationID.HasValue ? new LookupValue() { Id = -1, Name = TranslateExtension.Translate("Another") } : new LookupValue() { Id = parameter.LK_SpecializationID ?? default, Name = parameter.SpecializationName },
                        OtherSpecialization = parameter.OtheSpecialization,
                        AccurateSpecialization = parameter.AccurateSpecialization,

                        UniversityJoiningYear = parameter.UniversityJoiningYearID.HasValue ? new LookupValue() { Id = parameter.UniversityJoiningYearID ?? default, Name = parameter.UniversityJoiningYearName } : null,
                        GraduationYear = parameter.LK_GraduationYearID.HasValue ? new LookupValue() { Id = parameter.LK_GraduationYearID ?? default, Name = parameter.GraduationYearName } : null,
                        StudyYear = parameter.StudyYear == null ? null : new LookupValue() { Value = parameter.StudyYear, Name = parameter.StudyYear },
                        GraduationCertificateUrl = parameter.CertificateURL,
                        Degree = parameter.Degrees?.ToString(),
                        MaxDegree = parameter.MaxDegrees == null ? null : new LookupValue() { Name = parameter.MaxDegrees, Value = parameter.MaxDegrees },
                        IsOtherCity = !parameter.LK_CitiesID.HasValue,
                        IsScholarshipsSide = parameter.LK_UniversityStudyTypeID.HasValue && (parameter.LK_UniversityStudyTypeID.Value == 2 || parameter.LK_UniversityStudyTypeID.Value == 3),
                        IsOtherUniversity = !parameter.LK_UniversityID.HasValue,
                        IsOtherCountry = !parameter.LK_CountriesID.HasValue,
                        IsOtherSpecialization = !parameter.LK_SpecializationID.HasValue
                    }
                };


                // The page is built around the view-model just assembled, and later steps read it
                // back through nextPage.AddEducationVm.
                var nextPage = new AddEducationView(false, con);
                // Builds a string of the form "<bool>;<study level id>". Here StudyLevel is always
                // Id 2, so the second part is "2". The first part is "True" only when the
                // education status Id is above 0, so a record with no status gives "False;2".
                nextPage.AddEducationVm.StudyLevelAndEducationStatusIsSelected = (nextPage.AddEducationVm.StudyLevel != null && nextPage.AddEducationVm.EducationStatus != null && nextPage.AddEducationVm.StudyLevel.Id > 0 && nextPage.AddEducationVm.EducationStatus.Id > 0)
                                                                                    .ToString() + ";" + (nextPage.AddEducationVm.StudyLevel == null ? "0" : nextPage.AddEducationVm.StudyLevel.Id.ToString());// Check if the study level and education status are selected
                // Disappearing fires whenever the page stops being visible, whether or not
                // anything was saved, so the list reloads after every visit to the edit page.
                nextPage.Disappearing += Page_Disappearing;


                // Pushes through the shared NavigationService rather than this view's own
                // Navigation property.
                await Services.SharedStatuses.NavigationService.PushAsync(nextPage);
            });


        /// <summary>
        /// request Details
        /// </summary>
        public IAsyncCommand<UniversityEducationInfo> DetailsCommand =>
            new AsyncCommand<UniversityEducationInfo>(async (parameter) =>
            {
                // Identical mapping to EditCommand. A change to how a record maps into
                // AddEducationVm has to be made in both places.
                var con = new AddEducationVm
                {
                    Id = parameter.ID,
                    StudyLevel = new LookupValue() { Id = 2, Name = TranslateExtension.Translate("University education") },
                    EducationStatus = new LookupValue() { Id = parameter.LK_EducationStatusID ?? default, Name = parameter.EducationStatusName },
                    CreatedBy = parameter.CreatedBy,
                    IsGraduate = (parameter.LK_EducationStatusID.HasValue && parameter.LK_EducationStatusID.Value == 2),
                    UniversityEducation = new ViewModels.CompleteProfile.UnivertsityEducation
                    {
                        UniversityStudyType = parameter.LK_UniversityStudyTypeID.HasValue ? new LookupValue() { Id = parameter.LK_UniversityStudyTypeID ?? default, Name = parameter.UniversityStudyTypeName } : null,
                        UniversityType = parameter.LK_UniversityTypeID.HasValue ? new LookupValue() { Id = parameter.LK_UniversityTypeID ?? default, Name = parameter.UniversityTypeName } : null,
                        ScholarshipsSide = parameter.ScholarshipsSide,
                        Country = !parameter.LK_CountriesID.HasValue ? new LookupValue() { Id = -1, Name = TranslateExtension.Translate("Another") } : new LookupValue() { Id = parameter.LK_CountriesID ?? default, Name = parameter.CountryName },
                        OtherCountry = parameter.OtherCountry,

                        City = !parameter.LK_CitiesID.HasValue ? new LookupValue() { Id = -1, Name = TranslateExtension.Translate("Another") } : new LookupValue() { Id = parameter.LK_CitiesID ?? default, Name = parameter.CityName },
                        OtherCity = parameter.OtherCity,
                        University = !parameter.LK_UniversityID.HasValue ? new LookupValue() { Id = -1, Name = TranslateExtension.Translate("Another") } : new LookupValue() { Id = parameter.LK_UniversityID ?? default, Name = parameter.UniversityName },
                        OtherUniversity = parameter.OtherUniversity,

                        Specialization = !parameter.LK_SpecializationID.HasValue ? new LookupValue() { Id = -1, Name = TranslateExtension.Translate("Another") } : new LookupValue() { Id = parameter.LK_SpecializationID ?? default, Name = parameter.SpecializationName },
                        OtherSpecialization = parameter.OtheSpecialization,
                        AccurateSpecialization = parameter.AccurateSpecialization,

                        UniversityJoiningYear = parameter.UniversityJoiningYearID.HasValue ? new LookupValue() { Id = parameter.UniversityJoiningYearID ?? default, Name = parameter.UniversityJoiningYearName } : null,
                        GraduationYear = parameter.LK_GraduationYearID.HasValue ? new LookupValue() { Id = parameter.LK_GraduationYearID ?? default, Name = parameter.GraduationYearName } : null,
                        StudyYear = parameter.StudyYear == null ? null : new LookupValue() { Value = parameter.StudyYear, Name = parameter.StudyYear },
                        GraduationCertificateUrl = parameter.CertificateURL,
                        Degree = parameter.Degrees?.ToString(),
                        MaxDegree = parameter.MaxDegrees == null ? null : new LookupValue() { Name = parameter.MaxDegrees, Value = parameter.MaxDegrees },
                        IsOtherCity = !parameter.LK_CitiesID.HasValue,
                        IsScholarshipsSide = parameter.LK_UniversityStudyTypeID.HasValue && (parameter.LK_UniversityStudyTypeID.Value == 2 || parameter.LK_UniversityStudyTypeID.Value == 3),
                        IsOtherUniversity = !parameter.LK_UniversityID.HasValue,
                        IsOtherCountry = !parameter.LK_CountriesID.HasValue,
                        IsOtherSpecialization = !parameter.LK_SpecializationID.HasValue
                    }
                };


                // Setting IsDetailView to true is the only difference from the edit path.
                var nextPage = new AddEducationView(false, con) {IsDetailView  = true};
                nextPage.AddEducationVm.StudyLevelAndEducationStatusIsSelected = (nextPage.AddEducationVm.StudyLevel != null && nextPage.AddEducationVm.EducationStatus != null && nextPage.AddEducationVm.StudyLevel.Id > 0 && nextPage.AddEducationVm.EducationStatus.Id > 0)
                                                                                    .ToString() + ";" + (nextPage.AddEducationVm.StudyLevel == null ? "0" : nextPage.AddEducationVm.StudyLevel.Id.ToString());// Check if the study level and education status are selected
                // Viewing details also triggers a reload when the page disappears, even though
                // nothing can change there.
                nextPage.Disappearing += Page_Disappearing;

                await Services.SharedStatuses.NavigationService.PushAsync(nextPage);
            });



        /// <summary>
        /// Public so other code can refresh the list. It runs the fetch through
        /// ServiceCaller.CallServiceFunction, while LoadUniversityEducations does the actual
        /// request and assignment.
        /// </summary>
        public async Task LoadUniversityEducationsWithLoader()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                await LoadUniversityEducations();
                // The value is returned only to fit CallServiceFunction's delegate; it is not
                // used.
                return 0;
            });
          
        }

        private async Task LoadUniversityEducations()
        {

            var universityEducationsFollowUptTask = new EducationsInfoClient();
            // Requests records for the current user's ID, passing -1 as the first argument.
            var response = await universityEducationsFollowUptTask.GetUniversityEducationInfoAsync(-1, SharedStatuses.Taarrof.TaarrofUser.ID);

            // Server items are kept only when CheckApiResponse accepts the response and
            // ResultObject is not null. Otherwise the list is set to an empty collection, so a
            // failed or empty reply clears records shown earlier instead of leaving stale ones.
            if (await SharedCommands.CheckApiResponse(response, "RES00|RES-1") && response.ResultObject != null)
            {
                // A new collection is created instead of clearing and refilling the existing one,
                // so the property setter raises the change that bindings listen for.
                UniversityEducationsList =  new ObservableCollection<UniversityEducationInfo>(response.ResultObject);
            }
            else
                UniversityEducationsList = new ObservableCollection<UniversityEducationInfo>();
        }

        /// <summary>
        /// Declared async void because it must match the EventHandler signature. The reload is
        /// therefore not awaited by whatever raises Disappearing.
        /// </summary>
        private async void Page_Disappearing(object sender, EventArgs e)
        {
            await LoadUniversityEducationsWithLoader();
        }
    }
}
