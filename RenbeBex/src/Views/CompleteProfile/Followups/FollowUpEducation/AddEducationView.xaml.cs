/*
 * Code-behind for a Xamarin.Forms page that adds or edits an education record held in an
 * AddEducationVm, with school, university and graduate-studies sections. The page is its own
 * binding context, so bindings reach the record through AddEducationVm and get their option lists
 * from the Func<Task<LookupListResultG>> loader properties, each of which creates a new
 * LookupsClient per call. Several loaders depend on choices already stored in the view model, such
 * as country, area, education directorate and educational level, and show an alert and return an
 * empty result when one is missing. In edit mode the constructor detaches the selection-change
 * handlers before binding.
 */
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CompleteProfileService;
using static RenbeBex.Services.SharedStatuses.Taarrof;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.ViewModels.CompleteProfile;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeBex.Models;
using RenbeBex.UserControls;
using Acr.UserDialogs;
using PanCardView.Utils;
using TaarrofService = RenbeBex.Services.TaarrofService;

namespace RenbeBex.Views.CompleteProfile.Followups.FollowUpEducation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddEducationView : ContentPage
    {
        /// <summary>
        /// Defaults to true, but the constructor always overwrites it. Only the constructor reads
        /// it, to decide whether the selection handlers are detached.
        /// </summary>
        public bool IsAddView { get; set; } = true;
        private AddEducationVm _addEducationVm;
        private bool _isnotGraduateAndSaudia = false;
        /// <summary>
        /// Raises PropertyChanged only when the value actually flips, so bound controls refresh
        /// once per change and not on repeated assignments of the same value.
        /// </summary>
        public bool IsnotGraduateAndSaudia
        {
            get => _isnotGraduateAndSaudia;
            set
            {
                if (value == _isnotGraduateAndSaudia)
                    return;
                _isnotGraduateAndSaudia = value;
                OnPropertyChanged();
            }
        }




        /// <summary>
        /// Plain auto-property with no change notification, so assigning it from code does not
        /// update anything bound to it.
        /// </summary>
        public LookupValue SelectedStudyLevel { get; set; }

        /// <summary>
        /// The record every loader reads its prerequisites from. Assigning the value it already
        /// holds returns early, so no PropertyChanged is raised and bindings are not re-evaluated.
        /// </summary>
        public AddEducationVm AddEducationVm
        {
            get => _addEducationVm;
            set
            {
                if (value == _addEducationVm)
                    return;
                _addEducationVm = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The constructor assigns the same instance here and to AddEducationVm, so until one of
        /// them is reassigned, edits made through either are visible through the other.
        /// </summary>
        public AddEducationVm SideEntity { get; set; }
        public bool IsDetailView { get; set; }
        
        /// <summary>
        /// The view model is stored before InitializeComponent, and the handlers are removed after
        /// it, because the named controls only exist once InitializeComponent has run.
        /// </summary>
        public AddEducationView(bool isAddView, AddEducationVm vm)
        {
            SideEntity = vm;
            AddEducationVm = vm;
            IsAddView = isAddView;
            InitializeComponent();
           
            #region Remove Event handler for Edit Mode
          
            // In edit mode each listed handler is detached, so later selection changes on these
            // controls do not run them unless they are attached again. In add mode every handler
            // stays attached.
            if (!IsAddView)
            {
                StudyLevel.ItemSelected -= StudyLevel_OnItemSelected;
                EducationStatus.ItemSelected -= EducationStatus_OnItemSelected;
                EducationalLevelPicker.SelectedItemChanged -= EducationalLevelPicker_OnSelectedItemChanged;
                CountryPicker.SelectedItemChanged -= CountryPicker_OnSelectedItemChanged;
                UniversityType.ItemSelected -= UniversityType_OnItemSelected;
                UnivertsityEducationCity.SelectedItemChanged -= UnivertsityEducationCity_OnSelectedItemChanged;
                UniversityStudyType.ItemSelected -= UniversityStudyType_OnItemSelected;
                CountryUniversityPicker.SelectedItemChanged -= CountryUniversityPicker_OnSelectedItemChanged;
                GraduateStudiesType.ItemSelected -= GraduateStudiesType_OnItemSelected;
                GraduateUniversityStudyType.ItemSelected -= GraduateUniversityStudyType_OnItemSelected;
                GraduateUniversityType.ItemSelected -= GraduateUniversityType_OnItemSelected;
                CountryGraduateUniversityPicker.SelectedItemChanged -= CountryGraduateUniversityPicker_OnSelectedItemChanged;
                GraduateUnivertsityEducationCity.SelectedItemChanged -= GraduateUnivertsityEducationCity_OnSelectedItemChanged;
            }
            #endregion
            // Bound only now, so that in edit mode the saved values reach the controls with the handlers above detached.
            BindingContext = this;
        }
        /// <summary>
        /// JsonIgnore keeps this delegate out of any Newtonsoft serialization of the page. The
        /// loader copies the countries into a new list and appends an "Another" entry at the end.
        /// For example, three countries from the service yield four items, and the last one has Id
        /// -1.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public Func<Task<LookupListResultG>> LoadCountries
        {
            get
            {
                return async () =>
                {
                    LookupsClient client = new LookupsClient();
                    var result = await client.GetCountriesAsync();
                    if (result?.ResultObject != null)
                    {
                        var res = result.ResultObject.ToList();
                        // Id -1 marks the "Another" choice. The university specialization and city
                        // loaders use the same marker, so code reading a selection can test for
                        // -1.
                        res.Add(new LookupValue { Id = -1, Name = "Another".Translate() });
                        
                        return new LookupListResultG
                        {
                            ResultCode = result.ResultCode,
                            ResultObject = res,
                            MoreDetails = result.MoreDetails,
                            ResultMessage = result.ResultMessage
                        };
                    }

                    // A failed or empty service response gives null, while a missing prerequisite
                    // in the other loaders gives an empty LookupListResultG. Callers must handle
                    // both.
                    return null;
                };
            }
        }

        /// <summary>
        /// Passes the areas through unchanged. The selected area later gates LoadEducationalRegions
        /// and LoadCities.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public Func<Task<LookupListResultG>> LoadAreas
        {
            get
            {
                return async () =>
                {
                    var client = new LookupsClient();
                    var result = await client.GetAreasAsync();
                    if (result?.ResultObject != null)
                    {
                        return new LookupListResultG
                        {
                            ResultCode = result.ResultCode,
                            ResultObject = result.ResultObject,
                            MoreDetails = result.MoreDetails,
                            ResultMessage = result.ResultMessage
                        };
                    }

                    return null;
                };
            }
        }
        /// <summary>
        /// Passes the maximum-degree values through unchanged, with no "Another" entry added.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public Func<Task<LookupListResultG>> LoadUniversityMaxDegrees
        {
            get
            {
                return async () =>
                {
                    var client = new LookupsClient();
                    var result = await client.GetMaxDegreesValuesAsync();
                    if (result?.ResultObject != null)
                    {
                        return new LookupListResultG
                        {
                            ResultCode = result.ResultCode,
                            ResultObject = result.ResultObject,
                            MoreDetails = result.MoreDetails,
                            ResultMessage = result.ResultMessage
                        };
                    }

                    return null;
                };
            }
        }
        /// <summary>
        /// Study years are copied into a new list, dropping any entry whose Name is the string
        /// "-1".
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public Func<Task<LookupListResultG>> LoadUniversityStudyYears
        {
            get
            {
                return async () =>
                {
                    LookupsClient client = new LookupsClient();
                    var result = await client.GetStudyYearsAsync();
                    if (result?.ResultObject != null)
                    {
                        // The filter compares the Name text, not the Id. For example, names "1",
                        // "2" and "-1" leave "1" and "2".
                        var res = result.ResultObject.Where(c => c.Name != "-1").ToList();
                        return new LookupListResultG
                        {
                            ResultCode = result.ResultCode,
                            ResultObject = res,
                            MoreDetails = result.MoreDetails,
                            ResultMessage = result.ResultMessage
                        };
                    }

                    return null;
                };
            }
        }

        /// <summary>
        /// Needs SchoolEducationVm.Area to be chosen first. The request also passes
        /// TaarrofUser.Gender as a bool, whereas LoadSchools converts the same flag to 1 or 0.
        /// </summary>
        public Func<Task<LookupListResultG>> LoadEducationalRegions
        {
            get
            {
                return async () =>
                {

                    // With no area selected, the user sees an alert and the picker gets an empty,
                    // non-null result, so no request is sent.
                    if (AddEducationVm.SchoolEducationVm.Area == null)
                    {
                        await UserDialogs.Instance.NewAlertAsync("Please select the administrative region.".Translate(),
                            "Error".Translate(), "OK".Translate());
                        return new LookupListResultG();
                    }

                    LookupsClient client = new LookupsClient();
                    var result = await client.GetEducationalAdministrationByAreaIDAsync(AddEducationVm.SchoolEducationVm.Area.Id,  TaarrofUser.Gender);
                    if (result?.ResultObject != null)
                    {
                        return new LookupListResultG
                        {
                            ResultCode = result.ResultCode,
                            ResultObject = result.ResultObject,
                            MoreDetails = result.MoreDetails,
                            ResultMessage = result.ResultMessage
                        };
                    }

                    return null;
                };
            }
        }

        /// <summary>
        /// Checks the country first and then the area, so when both are missing only the country
        /// alert is shown for that attempt. Both Ids are then sent to GetCitiesAsync.
        /// </summary>
        public Func<Task<LookupListResultG>> LoadCities
        {
            get
            {
                return async () =>
                {
                    if (AddEducationVm.SchoolEducationVm.Country == null)
                    {
                        await UserDialogs.Instance.NewAlertAsync("Please select a country.".Translate(), "Error".Translate(), "OK".Translate());
                        return new LookupListResultG();
                    }

                    if (AddEducationVm.SchoolEducationVm.Area == null)
                    {
                        await UserDialogs.Instance.NewAlertAsync("Please select the administrative region.".Translate(),
                            "Error".Translate(), "OK".Translate());
                        return new LookupListResultG();
                    }


                    LookupsClient client = new LookupsClient();

                    var result = await client.GetCitiesAsync(AddEducationVm.SchoolEducationVm.Country.Id,
                        AddEducationVm.SchoolEducationVm.Area.Id);
                    if (result?.ResultObject != null)
                    {
                        return new LookupListResultG
                        {
                            ResultCode = result.ResultCode,
                            ResultObject = result.ResultObject,
                            MoreDetails = result.MoreDetails,
                            ResultMessage = result.ResultMessage
                        };
                    }

                    return null;
                };
            }
        }

        /// <summary>
        /// University cities are filtered by the university section's country only. The area
        /// argument is fixed at -1, unlike the school city lookup, which sends the selected area.
        /// </summary>
        public Func<Task<LookupListResultG>> LoadUniversityCities
        {
            get
            {
                return async () =>
                {
                    if (AddEducationVm.UniversityEducation.Country == null)
                    {
                        await UserDialogs.Instance.NewAlertAsync("Please select a country.".Translate(), "Error".Translate(), "OK".Translate());
                        return new LookupListResultG();
                    }

                    LookupsClient client = new LookupsClient();

                    var result =
                        await client.GetCitiesAsync(AddEducationVm.UniversityEducation.Country.Id,-1);
                    if (result?.ResultObject != null)
                    {
                        // Appends "Another" directly to the list object the client returned,
                        // instead of to a copy as the countries loader does.
                        result.ResultObject.Add(new LookupValue { Id = -1, Name = "Another".Translate() });
                        return new LookupListResultG
                        {
                            ResultCode = result.ResultCode,
                            ResultObject = result.ResultObject,
                            MoreDetails = result.MoreDetails,
                            ResultMessage = result.ResultMessage
                        };
                    }

                    return null;
                };
            }
        }

        /// <summary>
        /// Builds the class list locally from AddEducationVm.Classes, with no service call, by
        /// mapping the selected educational level to fixed class Ids.
        /// </summary>
        public Func<Task<LookupListResultG>> LoadLevelClasses
        {
            get
            {
                return async () =>
                {
                    var SchoolClasses = new List<LookupValue>();
                    if (AddEducationVm.SchoolEducationVm.EducationalLevel == null)
                    {
                        await UserDialogs.Instance.NewAlertAsync("Please select the education level.".Translate(), "Error".Translate(), "OK".Translate());
                        return new LookupListResultG();
                    }

                    // Level 1 keeps class Ids 1 to 6, level 2 keeps 7 to 9 and level 3 keeps 10 to
                    // 12. For example, level 2 gives the classes with Ids 7, 8 and 9. Any other
                    // level Id matches no case and leaves the list empty.
                    switch (AddEducationVm.SchoolEducationVm.EducationalLevel.Id)
                    {
                        case 1:
                            {
                                SchoolClasses = AddEducationVm.Classes.Where(c =>
                                    c.Id == 1 ||
                                    c.Id == 2 ||
                                    c.Id == 3 ||
                                    c.Id == 4 ||
                                    c.Id == 5 ||
                                    c.Id == 6).ToList();
                            }
                            break;
                        case 2:
                            {
                                SchoolClasses = AddEducationVm.Classes.Where(c => c.Id == 7 || c.Id == 8 || c.Id == 9).ToList();
                            }
                            break;
                        case 3:
                            {
                                SchoolClasses = AddEducationVm.Classes.Where(c => c.Id == 10 || c.Id == 11 || c.Id == 12).ToList();
                            }
                            break;
                    }


                    // Always reports Succeeded, even when the switch left the list empty or
                    // AddEducationVm.Classes held none of the wanted Ids.
                    return new LookupListResultG()
                    {
                        ResultCode = GenericAPIResultEnum.Succeeded.ResultCode,
                        ResultObject = SchoolClasses,
                        MoreDetails = "",
                        ResultMessage = ""
                    };

                };
            }
        }

        /// <summary>
        /// Needs both the education directorate and the educational level, checked in that order,
        /// because both Ids are part of the request.
        /// </summary>
        public Func<Task<LookupListResultG>> LoadSchools
        {
            get
            {
                return async () =>
                {
                    if (AddEducationVm.SchoolEducationVm.EducationRegion == null)
                    {
                        await UserDialogs.Instance.NewAlertAsync("Please select the education directorate.".Translate(),
                            "Error".Translate(), "OK".Translate());
                        return new LookupListResultG();
                    }
                    if (AddEducationVm.SchoolEducationVm.EducationalLevel== null )
                    {
                        await UserDialogs.Instance.NewAlertAsync("لابد من اختيار المرحلة الدراسية",
                            "Error".Translate(), "OK".Translate());
                        return new LookupListResultG();
                    }


                    LookupsClient client = new LookupsClient();
                    // The gender flag is sent as 1 when true and 0 when false, and the educational
                    // level Id narrows the schools to that stage.
                    var result = await client.GetSchoolsAsync(AddEducationVm.SchoolEducationVm.EducationRegion.Id,
                        TaarrofUser.Gender ? 1 : 0, AddEducationVm.SchoolEducationVm.EducationalLevel.Id);
                    if (result?.ResultObject != null)
                    {
                        // The lookup Id is the school's SchoolId, which the record keeps as
                        // LK_schoolsDB_SchoolID.
                        IEnumerable<LookupValue> schoolsInfo = result.ResultObject.Select(i => new LookupValue
                        {
                            Id = i.SchoolId,
                            Name = i.SchoolName
                        });
                        return new LookupListResultG
                        {
                            ResultCode = result.ResultCode,
                            ResultObject = schoolsInfo.ToList(),
                            MoreDetails = result.MoreDetails,
                            ResultMessage = result.ResultMessage
                        };
                    }

                    return null;
                };
            }
        }

        /// <summary>
        /// Works like LoadUniversityCities but reads the country from GraduateStudiesEducation, so
        /// each section's city list follows its own country choice.
        /// </summary>
        public Func<Task<LookupListResultG>> LoadGraduateUniversityCities
        {
            get
            {
                return async () =>
                {
                    if (AddEducationVm.GraduateStudiesEducation.Country == null)
                    {
                        await UserDialogs.Instance.NewAlertAsync("Please select a country.".Translate(), "Error".Translate(), "OK".Translate());
                        return new LookupListResultG();
                    }

                    LookupsClient client = new LookupsClient();

                    var result =
                        await client.GetCitiesAsync(AddEducationVm.GraduateStudiesEducation.Country.Id,-1);
                    if (result?.ResultObject != null)
                    {
                        // Appends "Another" with Id -1 to the returned list, as the university
                        // city loader does.
                        result.ResultObject.Add(new LookupValue { Id = -1, Name = "Another".Translate() });
                        return new LookupListResultG
                        {
                            ResultCode = result.ResultCode,
                            ResultObject = result.ResultObject,
                            MoreDetails = result.MoreDetails,
                            ResultMessage = result.ResultMessage
                        };
                    }

                    return null;
                };
            }
        }
        /// <summary>
        /// Passes the graduation years through unchanged. Unlike the study-years loader, no "-1"
        /// entries are filtered out.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public Func<Task<LookupListResultG>> LoadGraduationYears
        {
            get
            {
                return async () =>
                {
                    var client = new LookupsClient();
                    var result = await client.GetGraduationYearsAsync();
                    if (result?.ResultObject != null)
                    {
                        return new LookupListResultG
                        {
                            ResultCode = result.ResultCode,
                            ResultObject = result.ResultObject,
                            MoreDetails = result.MoreDetails,
                            ResultMessage = result.ResultMessage
                        };
                    }

                    return null;
                };
            }
        }
        
        /// <summary>
        /// Copies the specializations into a new list before appending "Another", so the client's
        /// list itself is not modified.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public Func<Task<LookupListResultG>> LoadUniversitySpecializations
        {
            get
            {
                return async () =>
                {
                    var client = new LookupsClient();
                    var result = await client.GetUniversitiesSpecialitiesAsync();
                    if (result?.ResultObject != null)
                    {
                        var res = result.ResultObject.ToList();
                         // The added entry always goes last, after every item the service
                         // returned.
                         res.Add(new LookupValue { Id = -1, Name = "Another".Translate() });
                        return new LookupListResultG
                        {
                            ResultCode = result.ResultCode,
                            ResultObject =res,
                            MoreDetails = result.MoreDetails,
                            ResultMessage = result.ResultMessage
                        };
                    }

                    return null;
                };
            }
        }
    }
}
