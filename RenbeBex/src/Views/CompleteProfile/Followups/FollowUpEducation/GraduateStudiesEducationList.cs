/*
 * A Xamarin.Forms StackLayout that lists the current user's graduate-studies education records and
 * lets each one be deleted, edited or viewed. The constructor starts a load from
 * EducationsInfoClient through CallServiceFunction. Each load replaces the bound
 * ObservableCollection with a new one rather than changing its items. Edit and details both copy a
 * GraduateStudiesInfo record into an AddEducationVm, push an AddEducationView, and reload the list
 * when that page's Disappearing event fires. Delete asks for confirmation, calls the service, and
 * reloads only when the response code is accepted.
 */
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CompleteProfileService;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.ViewModels.CompleteProfile;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static RenbeBex.Services.ServiceCaller;

namespace RenbeBex.Views.CompleteProfile.Followups.FollowUpEducation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GraduateStudiesEducationList : StackLayout
    {
        /// <summary>
        /// Backing field for GraduateStudiesEducationsList; it is replaced as a whole on every
        /// load.
        /// </summary>
        private ObservableCollection<GraduateStudiesInfo> _graduateStudiesEducationsList;

        public GraduateStudiesEducationList()
        {
            InitializeComponent();
            // Gives the bindings an empty, non-null source before the first load finishes.
            GraduateStudiesEducationsList = new ObservableCollection<GraduateStudiesInfo>();
            // The returned Task is not awaited, so the constructor returns while the load is still
            // running.
            LoadGraduateStudiesEducationsWithLoader();
        }
        public ObservableCollection<GraduateStudiesInfo> GraduateStudiesEducationsList
        {
            get
            {
                return _graduateStudiesEducationsList;
            }
            set
            {
                // This is a reference check, and each load creates a new collection, so every load
                // raises PropertyChanged and the list re-binds.
                if (value == _graduateStudiesEducationsList)
                    return;

                _graduateStudiesEducationsList = value;
                OnPropertyChanged(nameof(GraduateStudiesEducationsList));
            }
        }

        /// <summary>
        /// Expression-bodied, so each read of the property builds a new AsyncCommand; the bound
        /// item arrives as parameter.
        /// </summary>
        public IAsyncCommand<GraduateStudiesInfo> DeleteCommand => new AsyncCommand<GraduateStudiesInfo>(async (parameter) =>
        {
            // ConfirmAsync returns true only for the "Yeah" button, so "No" or dismissing the
            // dialog leaves the record and the list untouched.
            if (await Acr.UserDialogs.UserDialogs.Instance.ConfirmAsync(TranslateExtension.Translate("Are you sure you want to delete the request?"), TranslateExtension.Translate("Delete Request"), TranslateExtension.Translate("Yeah"), TranslateExtension.Translate("No")))
            {
                await CallServiceFunction(async () =>
                {
                    EducationsInfoClient client = new EducationsInfoClient();
                    // Only the record ID and the current user as UpdatedBy are sent; the list
                    // reloads only if CheckApiResponse accepts one of the pipe-separated codes.
                    if (await (await client.DeleteGraduateStudiesInfoAsync(new GraduateStudiesInfo() { ID = parameter.ID, UpdatedBy = SharedStatuses.Taarrof.TaarrofUser.ID })).CheckApiResponse("OPP00|RES00|RES-1|RES02"))
                    {
                        // The reload goes through the loader wrapper again, nested inside the
                        // outer CallServiceFunction call.
                        await LoadGraduateStudiesEducationsWithLoader();
                    }
                    // The wrapper takes a function that returns a value; 0 is returned and not
                    // used here.
                    return 0;
                });
            }
        });
        public IAsyncCommand<GraduateStudiesInfo> EditCommand => new AsyncCommand<GraduateStudiesInfo>(async (parameter) =>
         {
             // Passed to AddEducationView as its first argument; it is false for every
             // graduate-studies record.
             bool isPrimaryEducationOnly = false;
             // Maps the record onto the edit form. StudyLevel is fixed at Id 3. A missing
             // education status becomes Id 0, and IsGraduate holds only for status 2. Optional
             // lookups with a null ID become null. A null country, city, university or
             // specialization becomes an Id -1 "Another" entry with its IsOther flag set, so the
             // free-text field is used instead. For example, LK_CitiesID null gives City Id -1,
             // IsOtherCity true, and OtherCity carried over. IsScholarshipsSide is true only for
             // study type 2 or 3.
             var vm = new AddEducationVm
             {
                 Id = parameter.ID,
                 StudyLevel = new LookupValue { Id = 3, Name = TranslateExtension.Translate("Graduate Studies") },
                 EducationStatus = new LookupValue { Id = parameter.LK_EducationStatusID ?? 0, Name = parameter.EducationStatusName },
                 CreatedBy = parameter.CreatedBy,
                 IsGraduate = parameter.LK_EducationStatusID == 2,
                 GraduateStudiesEducation = new GraduateStudiesEducation
                 {
                     GraduateStudiesType = parameter.LK_GraduateStudiesTypeID == null ? null :
                     new LookupValue { Id = parameter.LK_GraduateStudiesTypeID ?? 0, Name = parameter.GraduateStudiesTypeName },
                     UniversityStudyType = parameter.LK_UniversityStudyTypeID == null ? null :
                     new LookupValue { Id = parameter.LK_UniversityStudyTypeID ?? 0, Name = parameter.UniversityStudyTypeName },
                     UniversityType = parameter.LK_UniversityTypeID == null ? null :
                     new LookupValue { Id = parameter.LK_UniversityTypeID ?? 0, Name = parameter.UniversityTypeName },
                     ScholarshipsSide = parameter.ScholarshipsSide,
                     Country = parameter.LK_CountriesID == null ? new LookupValue { Id = -1, Name = TranslateExtension.Translate("Another") } :
                     new LookupValue { Id = parameter.LK_CountriesID ?? 0, Name = parameter.CountryName },
                     OtherCountry = parameter.OtherCountry,
                     City = parameter.LK_CitiesID == null ? new LookupValue { Id = -1, Name = TranslateExtension.Translate("Another") } :
                     new LookupValue { Id = parameter.LK_CitiesID ?? 0, Name = parameter.CityName },
                     OtherCity = parameter.OtherCity,
                     University = parameter.LK_UniversityID == null ? new LookupValue { Id = -1, Name = TranslateExtension.Translate("Another") } :
                     new LookupValue { Id = parameter.LK_UniversityID ?? 0, Name = parameter.UniversityName },
                     OtherUniversity = parameter.OtherUniversity,
                     Specialization = parameter.LK_SpecializationID == null ? new LookupValue { Id = -1, Name = TranslateExtension.Translate("Another") } :
                     new LookupValue { Id = parameter.LK_SpecializationID ?? 0, Name = parameter.SpecializationName },
                     OtherSpecialization = parameter.OtheSpecialization,
                     PostGraduateProgramName = parameter.PostGraduateProgramName,
                     AccurateSpecialization = parameter.AccurateSpecialization,
                     UniversityJoiningYear = parameter.UniversityJoiningYearID == null ? null :
                     new LookupValue { Id = parameter.UniversityJoiningYearID ?? 0, Name = parameter.UniversityJoiningYearName },
                     GraduationYear = parameter.LK_GraduationYearID == null ? null :
                     new LookupValue { Id = parameter.LK_GraduationYearID ?? 0, Name = parameter.GraduationYearName },
                     GraduationDegree = parameter.GraduationDegree == null ? null : parameter.GraduationDegree.ToString(),
                     GraduationCertificateUrl = parameter.CertificateURL,

                     IsScholarshipsSide = parameter.LK_UniversityStudyTypeID != null && (parameter.LK_UniversityStudyTypeID == 2 || parameter.LK_UniversityStudyTypeID == 3),
                     IsOtherCity = parameter.LK_CitiesID == null,
                     IsOtherUniversity = parameter.LK_UniversityID == null,
                     IsOtherCountry = parameter.LK_CountriesID == null,
                     IsOtherSpecialization = parameter.LK_SpecializationID == null
                 }
             };

             // The view takes the vm, and the next step reads it back through
             // entryPage.AddEducationVm.
             var entryPage = new AddEducationView(isPrimaryEducationOnly, vm);
             // Builds a "bool;studyLevelId" string. Study level 3 with status 2 gives "True;3"; a
             // missing status (Id 0) gives "False;3". StudyLevel is always set above, so the part
             // after the semicolon is "3" here.
             entryPage.AddEducationVm.StudyLevelAndEducationStatusIsSelected =
    ((entryPage.AddEducationVm.StudyLevel != null &&
    entryPage.AddEducationVm.EducationStatus != null &&
    entryPage.AddEducationVm.StudyLevel.Id > 0 &&
    entryPage.AddEducationVm.EducationStatus.Id > 0).ToString() + ";" + (entryPage.AddEducationVm.StudyLevel == null ? "0" : entryPage.AddEducationVm.StudyLevel.Id.ToString()).ToString());


             // Subscribed before the push so the list reloads when the form closes; the handler is
             // not removed afterwards.
             entryPage.Disappearing += Page_Disappearing;

             // Pushes the form through the shared navigation service; the command finishes once
             // the push completes, not when the form is closed.
             await SharedStatuses.NavigationService.PushAsync(entryPage);

         });
        /// <summary>
        /// Builds the same view model as EditCommand; the only difference is that the page is
        /// opened with IsDetailView set.
        /// </summary>
        public IAsyncCommand<GraduateStudiesInfo> DetailsCommand => new AsyncCommand<GraduateStudiesInfo>(async (parameter) =>
        {

            bool isPrimaryEducationOnly = false;
            var vm = new AddEducationVm
            {
                Id = parameter.ID,
                StudyLevel = new LookupValue { Id = 3, Name = TranslateExtension.Translate("Graduate Studies") },
                EducationStatus = new LookupValue { Id = parameter.LK_EducationStatusID ?? 0, Name = parameter.EducationStatusName },
                CreatedBy = parameter.CreatedBy,
                IsGraduate = parameter.LK_EducationStatusID == 2,
                GraduateStudiesEducation = new GraduateStudiesEducation
                {
                    GraduateStudiesType = parameter.LK_GraduateStudiesTypeID == null ? null :
                    new LookupValue { Id = parameter.LK_GraduateStudiesTypeID ?? 0, Name = parameter.GraduateStudiesTypeName },
                    UniversityStudyType = parameter.LK_UniversityStudyTypeID == null ? null :
                    new LookupValue { Id = parameter.LK_UniversityStudyTypeID ?? 0, Name = parameter.UniversityStudyTypeName },
                    UniversityType = parameter.LK_UniversityTypeID == null ? null :
                    new LookupValue { Id = parameter.LK_UniversityTypeID ?? 0, Name = parameter.UniversityTypeName },
                    ScholarshipsSide = parameter.ScholarshipsSide,
                    Country = parameter.LK_CountriesID == null ? new LookupValue { Id = -1, Name = TranslateExtension.Translate("Another") } :
                     new LookupValue { Id = parameter.LK_CountriesID ?? 0, Name = parameter.CountryName },
                    OtherCountry = parameter.OtherCountry,
                    City = parameter.LK_CitiesID == null ? new LookupValue { Id = -1, Name = TranslateExtension.Translate("Another") } :
                     new LookupValue { Id = parameter.LK_CitiesID ?? 0, Name = parameter.CityName },
                    OtherCity = parameter.OtherCity,
                    University = parameter.LK_UniversityID == null ? new LookupValue { Id = -1, Name = TranslateExtension.Translate("Another") } :
                     new LookupValue { Id = parameter.LK_UniversityID ?? 0, Name = parameter.UniversityName },
                    OtherUniversity = parameter.OtherUniversity,
                    Specialization = parameter.LK_SpecializationID == null ? new LookupValue { Id = -1, Name = TranslateExtension.Translate("Another") } :
                     new LookupValue { Id = parameter.LK_SpecializationID ?? 0, Name = parameter.SpecializationName },
                    OtherSpecialization = parameter.OtheSpecialization,
                    PostGraduateProgramName = parameter.PostGraduateProgramName,
                    AccurateSpecialization = parameter.AccurateSpecialization,
                    UniversityJoiningYear = parameter.UniversityJoiningYearID == null ? null :
                     new LookupValue { Id = parameter.UniversityJoiningYearID ?? 0, Name = parameter.UniversityJoiningYearName },
                    GraduationYear = parameter.LK_GraduationYearID == null ? null :
                     new LookupValue { Id = parameter.LK_GraduationYearID ?? 0, Name = parameter.GraduationYearName },
                    GraduationDegree = parameter.GraduationDegree == null ? null : parameter.GraduationDegree.ToString(),
                    GraduationCertificateUrl = parameter.CertificateURL,

                    IsScholarshipsSide = parameter.LK_UniversityStudyTypeID != null && (parameter.LK_UniversityStudyTypeID == 2 || parameter.LK_UniversityStudyTypeID == 3),
                    IsOtherCity = parameter.LK_CitiesID == null,
                    IsOtherUniversity = parameter.LK_UniversityID == null,
                    IsOtherCountry = parameter.LK_CountriesID == null,
                    IsOtherSpecialization = parameter.LK_SpecializationID == null
                }
            };
            // IsDetailView is set in the object initializer, so it takes effect after the
            // AddEducationView constructor has already run with the vm.
            var entryPage = new AddEducationView(isPrimaryEducationOnly, vm)
            {
                IsDetailView = true
            };
            // Same "bool;studyLevelId" string as in EditCommand, for example "True;3" when an
            // education status is present.
            entryPage.AddEducationVm.StudyLevelAndEducationStatusIsSelected =
((entryPage.AddEducationVm.StudyLevel != null &&
entryPage.AddEducationVm.EducationStatus != null &&
entryPage.AddEducationVm.StudyLevel.Id > 0 &&
entryPage.AddEducationVm.EducationStatus.Id > 0).ToString() + ";" + (entryPage.AddEducationVm.StudyLevel == null ? "0" : entryPage.AddEducationVm.StudyLevel.Id.ToString()).ToString());


            // The list also reloads after the details page closes, even though nothing was meant
            // to be saved there.
            entryPage.Disappearing += Page_Disappearing;

            await SharedStatuses.NavigationService.PushAsync(entryPage);

        });

        /// <summary>
        /// Runs the load inside CallServiceFunction; the wrapper's 0 result is discarded.
        /// </summary>
        private async Task LoadGraduateStudiesEducationsWithLoader()
        {
            await CallServiceFunction(async () =>
            {
                await LoadGraduateStudiesEducations();
                return 0;
            });
        }
        /// <summary>
        /// Public, and unlike the loader wrapper it calls the service directly, so a caller gets no
        /// CallServiceFunction handling around it.
        /// </summary>
        public async Task LoadGraduateStudiesEducations()
        {
            EducationsInfoClient client = new EducationsInfoClient();
            // Requests records for the logged-in user's ID, with -1 as the first argument.
            var response = await client.GetGraduateStudiesInfoAsync(-1, SharedStatuses.Taarrof.TaarrofUser.ID);
            // This accepts fewer codes than the delete check. A rejected response or a null
            // ResultObject falls through to an empty list, so no old records stay on screen.
            if (await response.CheckApiResponse("RES00|RES-1") && response.ResultObject != null)
            {
                // ToArray takes a snapshot of the result before it becomes the new bound
                // collection.
                GraduateStudiesEducationsList = new ObservableCollection<GraduateStudiesInfo>(response.ResultObject.ToArray());
            }
            else
            {
                // Still a new instance, so the setter raises PropertyChanged even when the list
                // was already empty.
                GraduateStudiesEducationsList = new ObservableCollection<GraduateStudiesInfo>();
            }
        }
        /// <summary>
        /// async void because it is an event handler. Xamarin's Disappearing also fires when
        /// another page is pushed over the form, so a reload can happen then too.
        /// </summary>
        private async void Page_Disappearing(object sender, EventArgs e)
        {

            // Uses the loader wrapper, so a reload started here goes through CallServiceFunction
            // like the one in the constructor.
            await LoadGraduateStudiesEducationsWithLoader();

        }
    }
}
