/*
 * Shows the current user's school education records as a list and offers delete, edit and details
 * actions for each item. Records are loaded in the constructor through
 * ServiceCaller.CallServiceFunction, and each load replaces SchoolEducationsList with a new
 * collection. Edit and details copy the selected record into an AddEducationVm, push
 * AddEducationView, and subscribe to that page's Disappearing event so the list is fetched again.
 * Delete asks for confirmation, calls the service, and reloads the list when the response is
 * accepted.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.ViewModels.CompleteProfile;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.Followups.FollowUpEducation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SchoolEducationList : StackLayout
    {
        /// <summary>
        /// Backing field for SchoolEducationsList. Loading never changes this collection in place;
        /// it always assigns a new one.
        /// </summary>
        private ObservableCollection<SchoolEducationInfo> _schoolEducationsList;
        public SchoolEducationList()
        {
            // Assigned before InitializeComponent, so the property holds an empty collection until
            // the first load finishes.
            SchoolEducationsList = new ObservableCollection<SchoolEducationInfo>();

            InitializeComponent();
            // Set after InitializeComponent because the EducationList field is assigned only when
            // the XAML is loaded.
            EducationList.ItemTemplate = Layout();
            // A constructor cannot await, so this load runs on without blocking and the list
            // starts empty.
            LoadSchoolEducationsWithLoader();
        }

        public ObservableCollection<SchoolEducationInfo> SchoolEducationsList
        {
            get { return _schoolEducationsList; }
            set
            {
                // ObservableCollection does not override Equals, so this is a reference check.
                // Only a different instance raises the change notification, and every load
                // supplies a new one.
                if (Equals(value, _schoolEducationsList)) return;
                _schoolEducationsList = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Being expression-bodied, this property builds a new AsyncCommand each time it is read.
        /// </summary>
        public IAsyncCommand<SchoolEducationInfo> DeleteCommand => new AsyncCommand<SchoolEducationInfo>(async parameter =>
        {

            // Proceeds only when the user picks the confirming button; any other choice leaves the
            // record untouched.
            var confirmRes = await UserDialogs.Instance.ConfirmAsync(TranslateExtension.Translate("Are you sure you want to delete the request?"),
                TranslateExtension.Translate("Delete Request"), TranslateExtension.Translate("Yeah"), TranslateExtension.Translate("No"));

            if (confirmRes)
            {
                await ServiceCaller.CallServiceFunction(async () =>
                {
                    var client = new EducationsInfoClient();

                    // Only the record's ID and the current user's ID as UpdatedBy are sent; no
                    // other fields are filled.
                    var response = await client.DeleteSchoolEducationInfoAsync(new SchoolEducationInfo
                    {
                        ID = parameter.ID,
                        UpdatedBy = SharedStatuses.Taarrof.TaarrofUser.ID
                    });

                    // The list reloads only when CheckApiResponse accepts the response against the
                    // pipe-separated codes. Otherwise the list is not fetched again.
                    if (await SharedCommands.CheckApiResponse(response, "OPP00|RES00|RES-1|RES02"))
                    {
                        // reload
                        await LoadSchoolEducationsWithLoader();
                    }

                    // The delegate must return a value for the wrapper; nothing in this file reads
                    // this 0.
                    return 0;
                });
            }

        });

        /// <summary>
        /// Maps the record into the form's view model. Each nullable lookup ID becomes a
        /// LookupValue, or null when it has no value. For example, a null LK_CountriesID gives
        /// Country null, IsOtherCountry true and SaudiaIsSelected false. A Degree of 85 becomes
        /// "85", and a missing Degree becomes "". StudyLevel is always Id 1, and IsGraduate is true
        /// only for status ID 2.
        /// </summary>
        public IAsyncCommand<SchoolEducationInfo> EditCommand => new AsyncCommand<SchoolEducationInfo>(async parameter =>
        {
            var addEducationVm = new AddEducationVm
            {
                Id = parameter.ID,
                StudyLevel = new LookupValue { Id = 1, Name = TranslateExtension.Translate("public education") },
                EducationStatus = new LookupValue { Id = parameter.LK_EducationStatusID.GetValueOrDefault(), Name = parameter.EducationStatusName },
                CreatedBy = parameter.CreatedBy,
                IsGraduate = parameter.LK_EducationStatusID.HasValue && parameter.LK_EducationStatusID.Value == 2,
                SchoolEducationVm = new SchoolEducationVm
                {
                    Country = !parameter.LK_CountriesID.HasValue ? null : new LookupValue { Id = parameter.LK_CountriesID.GetValueOrDefault(), Name = parameter.CountryName },
                    OtherCountry = parameter.OtherCountry,
                    Area = !parameter.LK_AreaID.HasValue ? null : new LookupValue { Id = parameter.LK_AreaID.GetValueOrDefault(), Name = parameter.AreaName },
                    City = !parameter.LK_CitiesID.HasValue ? null : new LookupValue { Id = parameter.LK_CitiesID.GetValueOrDefault(), Name = parameter.CityName },
                    OtherCity = parameter.OtherCity,
                    EducationRegion =
                        !parameter.LK_EducationRegionsID.HasValue
                            ? null
                            : new LookupValue { Id = parameter.LK_EducationRegionsID.GetValueOrDefault(), Name = parameter.EducationRegionsName },
                    EducationalLevel =
                        !parameter.LK_EducationalLevelsID.HasValue
                            ? null
                            : new LookupValue { Id = parameter.LK_EducationalLevelsID.GetValueOrDefault(), Name = parameter.EducationalLevelsName },
                    School = !parameter.LK_schoolsDB_SchoolID.HasValue ? null : new LookupValue { Id = parameter.LK_schoolsDB_SchoolID.GetValueOrDefault(), Name = parameter.SchoolName },
                    EducationalClass =
                        !parameter.LK_EducationalClassID.HasValue ? null : new LookupValue { Id = parameter.LK_EducationalClassID.GetValueOrDefault(), Name = parameter.ClassName },
                    OtherSchool = parameter.OtherSchool,
                    GraduationYear = !parameter.LK_GraduationYearID.HasValue ? null : new LookupValue { Id = parameter.LK_GraduationYearID.GetValueOrDefault(), Name = parameter.GraduationYearName },
                    GraduationCertificateUrl = parameter.CertificateURL,
                    SecondaryDegree = parameter.Degree.HasValue ? parameter.Degree.ToString() : "",
                    SaudiaIsSelected = parameter.LK_CountriesID.HasValue && parameter.LK_CountriesID.Value == 1,
                    IsOtherCountry = !parameter.LK_CountriesID.HasValue,
                    
                }
            };
            var page = new AddEducationView(false, addEducationVm);
                        // Encodes "True;" or "False;" followed by the StudyLevel Id. It is "True"
                        // only when both StudyLevel and EducationStatus have positive Ids.
                        // StudyLevel is always Id 1 here, so status 3 gives "True;1". A missing
                        // status becomes Id 0 through GetValueOrDefault and gives "False;1".
                        page.AddEducationVm.StudyLevelAndEducationStatusIsSelected = page.AddEducationVm.StudyLevel != null && page.AddEducationVm.EducationStatus != null && page.AddEducationVm.StudyLevel.Id > 0 && page.AddEducationVm.EducationStatus.Id > 0 ? "True;" + (page.AddEducationVm.StudyLevel == null ? "0" : page.AddEducationVm.StudyLevel.Id.ToString()) : "False;" + (page.AddEducationVm.StudyLevel == null ? "0" : page.AddEducationVm.StudyLevel.Id.ToString());

            await SharedStatuses.NavigationService.PushAsync(page);
            // Attached after PushAsync returns. Each command run creates a new page, so one
            // handler is added per page. It fires on every disappearance of that page, not only
            // the first.
            page.Disappearing += Page_Disappearing;
        });

        /// <summary>
        /// Builds the same view model as EditCommand, using == null checks that behave like
        /// HasValue. It passes false as the first view argument and sets IsDetailView on the page.
        /// </summary>
        public IAsyncCommand<SchoolEducationInfo> DetailsCommand => new AsyncCommand<SchoolEducationInfo>(async parameter =>
        {

            var isSelected = false;

            var addEducationVm = new AddEducationVm
            {
                Id = parameter.ID,
                StudyLevel = new LookupValue { Id = 1, Name = TranslateExtension.Translate("public education") },
                EducationStatus = new LookupValue { Id = parameter.LK_EducationStatusID.GetValueOrDefault(), Name = parameter.EducationStatusName },
                CreatedBy = parameter.CreatedBy,
                IsGraduate = parameter.LK_EducationStatusID.HasValue && parameter.LK_EducationStatusID.Value == 2,
                SchoolEducationVm = new SchoolEducationVm
                {
                    Country = parameter.LK_CountriesID == null ? null : new LookupValue { Id = parameter.LK_CountriesID.GetValueOrDefault(), Name = parameter.CountryName },
                    OtherCountry = parameter.OtherCountry,
                    Area = parameter.LK_AreaID == null ? null : new LookupValue { Id = parameter.LK_AreaID.GetValueOrDefault(), Name = parameter.AreaName },
                    City = parameter.LK_CitiesID == null ? null : new LookupValue { Id = parameter.LK_CitiesID.GetValueOrDefault(), Name = parameter.CityName },
                    OtherCity = parameter.OtherCity,
                    EducationRegion =
                        parameter.LK_EducationRegionsID == null
                            ? null
                            : new LookupValue { Id = parameter.LK_EducationRegionsID.GetValueOrDefault(), Name = parameter.EducationRegionsName },
                    EducationalLevel =
                        parameter.LK_EducationalLevelsID == null
                            ? null
                            : new LookupValue { Id = parameter.LK_EducationalLevelsID.GetValueOrDefault(), Name = parameter.EducationalLevelsName },
                    School = parameter.LK_schoolsDB_SchoolID == null ? null : new LookupValue { Id = parameter.LK_schoolsDB_SchoolID.GetValueOrDefault(), Name = parameter.SchoolName },
                    EducationalClass =
                        parameter.LK_EducationalClassID == null ? null : new LookupValue { Id = parameter.LK_EducationalClassID.GetValueOrDefault(), Name = parameter.ClassName },
                    OtherSchool = parameter.OtherSchool,
                    GraduationYear = parameter.LK_GraduationYearID == null ? null : new LookupValue { Id = parameter.LK_GraduationYearID.GetValueOrDefault(), Name = parameter.GraduationYearName },
                    GraduationCertificateUrl = parameter.CertificateURL,
                    SecondaryDegree = parameter.Degree == null ? "" : parameter.Degree.ToString(),
                    SaudiaIsSelected = parameter.LK_CountriesID != null && parameter.LK_CountriesID.Value == 1,
                    IsOtherCountry = parameter.LK_CountriesID == null,
                   

                }
            };

            var page = new AddEducationView(isSelected, addEducationVm)
            {
                IsDetailView = true
            };


            // Same flag string as in EditCommand, for example "True;1" when the record has a
            // status ID above 0.
            page.AddEducationVm.StudyLevelAndEducationStatusIsSelected = page.AddEducationVm.StudyLevel != null && page.AddEducationVm.EducationStatus != null && page.AddEducationVm.StudyLevel.Id > 0 && page.AddEducationVm.EducationStatus.Id > 0 ? "True;" + (page.AddEducationVm.StudyLevel == null ? "0" : page.AddEducationVm.StudyLevel.Id.ToString()) : "False;" + (page.AddEducationVm.StudyLevel == null ? "0" : page.AddEducationVm.StudyLevel.Id.ToString());
            await SharedStatuses.NavigationService.PushAsync(page);
            page.Disappearing += Page_Disappearing;
        });

        /// <summary>
        /// Public entry point for a refresh. The constructor, a successful delete and
        /// Page_Disappearing all use it, so every load goes through the ServiceCaller wrapper.
        /// </summary>
        public async Task LoadSchoolEducationsWithLoader()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                await LoadSchoolEducations();
                // Only the wrapper needs this result; the loaded data reaches the view through
                // SchoolEducationsList.
                return 0;
            });
        }

        private async Task LoadSchoolEducations()
        {
            var client = new EducationsInfoClient();

            // The current user's ID is passed with a fixed first argument of -1.
            var response = await client.GetSchoolEducationInfoAsync(-1, SharedStatuses.Taarrof.TaarrofUser.ID);
                
            // Only the two listed codes are accepted, together with a non-null ResultObject.
            // Anything else falls through to the empty collection below.
            if (await SharedCommands.CheckApiResponse(response, "RES00|RES-1") && response.ResultObject != null)
            {
                var educationList = response.ResultObject.ToArray();
                if (educationList != null && educationList.Any())
                {
                    // Fills empty names in place on the returned objects. These same objects later
                    // reach EditCommand and DetailsCommand, so their SchoolName or CityName may
                    // already hold the free-text OtherSchool or OtherCity value.
                    foreach (var education in educationList)
                    {
                        if (string.IsNullOrEmpty(education.SchoolName))
                            education.SchoolName = education.OtherSchool;

                        if (string.IsNullOrEmpty(education.CityName))
                            education.CityName = education.OtherCity;
                    }

                    // Replacing the whole collection goes through the setter, which raises
                    // OnPropertyChanged for bindings.
                    SchoolEducationsList = new ObservableCollection<SchoolEducationInfo>(educationList);
                    // Returns early so the fallback below does not overwrite the loaded list.
                    return;
                }
            }

            // A rejected response, a null result or an empty list all clear the displayed list,
            // rather than leaving stale items.
            SchoolEducationsList = new ObservableCollection<SchoolEducationInfo>();

        }

        /// <summary>
        /// Event handlers cannot return a Task, hence async void. It reloads so changes saved from
        /// AddEducationView show in the list.
        /// </summary>
        private async void Page_Disappearing(object sender, EventArgs e)
        {
            await LoadSchoolEducationsWithLoader();
        }
    }
}
