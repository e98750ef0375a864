/*
 * Holds the filter values of a project search screen and runs the search, choosing the path from
 * SharedStatuses.Ibda.IsArbitratorAdmin: admins get the full criteria object, other users search
 * their own assignments by code and domain only. After either search the per-arbitrator assignment
 * counts are fetched, and CheckSearchResponse validates the result, then either pushes the
 * ArbitratorProjects page with projects and counts or shows a no-results alert. The lookup loaders
 * for domains, educational administrations and arbitrators prepend an "All" entry with Id -1 to
 * non-empty lists. The search skips -1 for language, gender and arbitration status, while the
 * other lookups pass their Id through unchanged.
 */
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General;
using RenbeBex.Services.IbdaService;
using RenbeBex.Services.IbdaService.Contracts;
using SharedStatuses = RenbeBex.Services.SharedStatuses;
using RenbeBex.Views.Ibda.Arbitration;
using Newtonsoft.Json;
using PubSub;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Acr.UserDialogs;
using static RenbeBex.MarkupExtension.TranslateExtension;

namespace RenbeBex.ViewModels.Ibda
{
    public class IbdaArbitratorSearchVm : ViewModelBase
    {
        public IbdaArbitratorSearchVm()
        {
            // The service field is readonly, so this constructor is its only assignment; every
            // loader and search below uses it.
            _ibdaService = new IbdaService();
        }
        private string _projectCode;
        public string ProjectCode { get => _projectCode; set => SetProperty(ref _projectCode, value); }
        public Func<Task<LookupListResultG>> LoadProjectDomains
        {
            get
            {
                // The "All" entry goes to index 0 only when the service returned at least one
                // domain, so a null or empty result reaches the caller unchanged.
                return async () =>
                {
                    var projectFields = await _ibdaService.GetProjectDomains();
                    if (projectFields.ResultObject != null && projectFields.ResultObject.Any())
                    {
                        projectFields.ResultObject.Insert(0, new LookupValue
                        { Name = Translate("All"), Id = -1 });
                    }
                    return projectFields;
                };
            }
        }
        private LookupValue _arbitrationStatus;
        private LookupValue _gender;
        private LookupValue _projectStatus;
        private LookupValue _projectLanguage;
        private LookupValue _arbitratorOneStatus;
        private LookupValue _arbitratorTwoStatus;
        private LookupValue _nationality;
        private LookupValue _newInnovationOrDesign;
        private LookupValue _experimentExecuted;
        private LookupValue _isComplementarySolution;
        private readonly IbdaService _ibdaService;
        private System.Collections.Generic.List<LookupValue> _projectFields;
        private LookupValue _projectField;
        public System.Collections.Generic.List<LookupValue> ProjectFields
        {
            get => _projectFields;
            set => SetProperty(ref _projectFields, value);
        }
        public LookupValue ProjectField
        {
            get =>
                _projectField;
            set =>
                SetProperty(ref _projectField, value);
        }
        public LookupValue ArbitrationStatus { get => _arbitrationStatus; set => SetProperty(ref _arbitrationStatus, value); }

        /// <summary>
        /// Steps run in order: the search, then the counts, which are fetched whatever the search
        /// returned, then the check that decides between navigation and an alert.
        /// </summary>
        public Command SearchCommand => new Command(async () =>
        {
            ListResponse<Project> projectsResponse;

            if (SharedStatuses.Ibda.IsArbitratorAdmin)
            {
                projectsResponse = await ArbitratorAdminSearch();

            }
            else
            {
                projectsResponse = await ArbitratorSearch();
            }
            var projectsCounts = await ArbitratorSearchCount();
            await CheckSearchResponse(projectsResponse, projectsCounts);
        });

        /// <summary>
        /// Proceeds only when the shared helper accepts the response against the expected code
        /// "RES00"; an accepted but empty list shows an alert instead of opening the results page.
        /// </summary>
        private static async Task CheckSearchResponse(ListResponse<Project> projectsResponse, System.Collections.Generic.List<ArbitratorAssignProjectsCount> projectsCounts)
        {
            if (await Helpers.SharedCommands.CheckApiResponse(projectsResponse, "RES00", null, Translate("An error occurred while searching."), true, true, Translate("Search Projects")))
            {
                if (projectsResponse.ResultObject != null && projectsResponse.ResultObject.Any())
                {
                    await SharedStatuses.NavigationService.PushAsync(new ArbitratorProjects(new ArbitratorProjectsVm { Projects = projectsResponse.ResultObject, ProjectsCount = projectsCounts }));
                }
                else
                {
                    await UserDialogs.Instance.NewAlertAsync(Translate("There are no projects that match the search input."), Translate("Search Result"), Translate("Confirm"));
                }
            }
        }

        /// <summary>
        /// Non-admin path: filters by the signed-in user's id plus the optional domain and code;
        /// choosing the "All" domain sends Id -1 because nothing here filters it out.
        /// </summary>
        private async Task<ListResponse<Project>> ArbitratorSearch()
        {
            var findUserArgs = new ProjectAssignForArbitratorArgs()
            {
                arbitratorUserID = SharedStatuses.Ibda.IbdaUser.ID,
                projectDomainID = ProjectField?.Id,
                projectCode = ProjectCode,
            };
            return await _ibdaService.GetProjectAssignForArbitrator(findUserArgs);
        }

        /// <summary>
        /// Counts are requested for the signed-in user with -1 for the other two arguments; the
        /// result object is turned back into a string and deserialized into the count list.
        /// </summary>
        private async Task<System.Collections.Generic.List<ArbitratorAssignProjectsCount>> ArbitratorSearchCount()
        {
            var projectsClient = new CompleteProjectsClient();
            var result = await projectsClient.GetAssignProjectForArbitratorCountAsync(
                SharedStatuses.Ibda.IbdaUser.ID,
                -1, -1);
            if (result.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
            {
                return JsonConvert.DeserializeObject<System.Collections.Generic.List<ArbitratorAssignProjectsCount>>(result.ResultObject.ToString());
            }
            // Any code other than Founded yields an empty list, so the results page always
            // receives a non-null count list.
            return new System.Collections.Generic.List<ArbitratorAssignProjectsCount>();
        }

        /// <summary>
        /// Builds the admin criteria: unselected lookups become null through the null-conditional
        /// Id reads, and the four yes/no filters go through LookupToNullableBoolean.
        /// </summary>
        private async Task<ListResponse<Project>> ArbitratorAdminSearch()
        {
            var args = new ArbitratorAdminSearchCriteria()
            {
                projectCode = this.ProjectCode,
                projectDomainID = this.ProjectField?.Id,
                educationRegionArbitratorAdminID = SharedStatuses.Ibda.ArbitratorAdmin.EducationRegionArbitratorID,
                educationalAdministrationID = EducationalAdministration?.Id,
                projectStatusID = ProjectStatus?.Id,
                arbitrator1StatusID = ArbitratorOneStatus?.Id,
                arbitrator2StatusID = ArbitratorTwoStatus?.Id,
                IsSaudi = LookupToNullableBoolean(Nationality),
                ProjectIdea = LookupToNullableBoolean(NewInnovationOrDesign),
                HasExperience = LookupToNullableBoolean(ExperimentExecuted),
                IsComplementary = LookupToNullableBoolean(IsComplementarySolution),
                educationRegionArbitrators1ID = ArbitratorOne?.Id,
                educationRegionArbitrators2ID = ArbitratorTwo?.Id,

            };

            // Language is sent by its Name, not its Id, and only for a real choice; with no
            // selection or "All" the criteria keeps its default for that field.
            if (ProjectLanguage != null && ProjectLanguage.Id != -1)
            {
                args.projectWritingLanguage = ProjectLanguage?.Name;
            }

            // Gender and arbitration status follow the same rule: left unset for no selection or
            // the -1 "All" entry.
            if (Gender != null && Gender.Id != -1)
            {
                args.genderID = Gender.Id;
            }

            if (ArbitrationStatus != null && ArbitrationStatus.Id != -1)
            {
                args.assignStatus = ArbitrationStatus.Id;
            }
            return await _ibdaService.GetProjectsForArbitratorAdmins(args);
        }
        /// <summary>
        /// Maps a two-choice lookup to a nullable flag: Id 1 gives true, Id 2 gives false, and a
        /// null lookup or any other Id, including -1, gives null. Example: Nationality with Id 2
        /// sets IsSaudi to false.
        /// </summary>
        private bool? LookupToNullableBoolean(LookupValue lookupValue)
        {
            if (lookupValue == null)
                return null;
            switch (lookupValue.Id)
            {
                case 1:
                    return true;
                case 2:
                    return false;
                default:
                    return null;

            }
        }
        public LookupValue Gender { get => _gender; set => SetProperty(ref _gender, value); }
        public LookupValue ProjectStatus { get => _projectStatus; set => SetProperty(ref _projectStatus, value); }
        public LookupValue ProjectLanguage { get => _projectLanguage; set => SetProperty(ref _projectLanguage, value); }
        public LookupValue ArbitratorOneStatus { get => _arbitratorOneStatus; set => SetProperty(ref _arbitratorOneStatus, value); }
        public LookupValue ArbitratorTwoStatus { get => _arbitratorTwoStatus; set => SetProperty(ref _arbitratorTwoStatus, value); }
        public LookupValue Nationality { get => _nationality; set => SetProperty(ref _nationality, value); }
        public LookupValue NewInnovationOrDesign { get => _newInnovationOrDesign; set => SetProperty(ref _newInnovationOrDesign, value); }
        public LookupValue ExperimentExecuted { get => _experimentExecuted; set => SetProperty(ref _experimentExecuted, value); }
        public LookupValue IsComplementarySolution { get => _isComplementarySolution; set => SetProperty(ref _isComplementarySolution, value); }
        /// <summary>
        /// A new LookupService is created per call and queried with 0 and null; as with domains,
        /// "All" is prepended only to a non-empty list.
        /// </summary>
        public Func<Task<LookupListResultG>> LoadEducationAdministrations
        {
            get
            {
                return async () =>
                {
                    var lookupService = new LookupService();
                    var educationalAdministrationsResusult = await lookupService.GetEducationalAdministrationByCityId(0, null);
                    if (educationalAdministrationsResusult.ResultObject != null && educationalAdministrationsResusult.ResultObject.Any())
                    {
                        educationalAdministrationsResusult.ResultObject.Insert(0, new LookupValue
                        { Name = Translate("All"), Id = -1 });
                    }
                    return educationalAdministrationsResusult;
                };
            }
        }

        private System.Collections.Generic.List<LookupValue> _educationalAdministrations;
        private LookupValue _educationalAdministration;

        public System.Collections.Generic.List<LookupValue> EducationalAdministrations { get => _educationalAdministrations; set => SetProperty(ref _educationalAdministrations, value); }
        public LookupValue EducationalAdministration
        {
            get =>
                _educationalAdministration;
            set =>
                SetProperty(ref _educationalAdministration, value);
        }

        /// <summary>
        /// Loads the arbitrators of the signed-in admin's committee and reshapes them into lookup
        /// entries for the two arbitrator pickers.
        /// </summary>
        public Func<Task<LookupListResultG>> LoadArbitrators
        {
            get
            {
                return async () =>
                {
                    var arbitrators
                        = await _ibdaService.GetArbitrators(SharedStatuses.Ibda.ArbitratorAdmin.EducationRegionArbitrationCommitteeID);
                    return ArbitratorLookupList(arbitrators);
                };
            }
        }
        /// <summary>
        /// Copies the result code, message and details even when no arbitrators came back, so the
        /// caller still sees the service status; ResultObject then stays at its default. Each entry
        /// uses UserFullName and UserID, e.g. two arbitrators give three entries with "All" first.
        /// </summary>
        private LookupListResultG ArbitratorLookupList(ListResponse<ArbitratorAdmin> arbitrators)
        {
            var lookupArbitratorsResult = new LookupListResultG()
            { ResultCode = arbitrators.ResultCode, ResultMessage = arbitrators.ResultMessage, MoreDetails = arbitrators.MoreDetails };
            if (arbitrators.ResultObject != null && arbitrators.ResultObject.Any())
            {
                lookupArbitratorsResult.ResultObject = arbitrators.ResultObject.Select(x => new LookupValue()
                {
                    Name = x.UserFullName,
                    Id = x.UserID
                }).ToList();
                lookupArbitratorsResult.ResultObject.Insert(0, new LookupValue() { Name = Translate("All"), Id = -1 });

            }
            return lookupArbitratorsResult;

        }

        private System.Collections.Generic.List<LookupValue> _arbitrators;
        private LookupValue _arbitratorOne;
        private LookupValue _arbitratorTwo;

        /// <summary>
        /// Unlike the Arbitrators list in AssignProjectsViewVm, this holds lookup entries; the Ids
        /// of ArbitratorOne and ArbitratorTwo are the UserID values set in ArbitratorLookupList,
        /// and ArbitratorAdminSearch sends them as educationRegionArbitrators1ID and
        /// educationRegionArbitrators2ID.
        /// </summary>
        public System.Collections.Generic.List<LookupValue> Arbitrators { get => _arbitrators; set => SetProperty(ref _arbitrators, value); }
        public LookupValue ArbitratorOne { get => _arbitratorOne; set => SetProperty(ref _arbitratorOne, value); }
        public LookupValue ArbitratorTwo { get => _arbitratorTwo; set => SetProperty(ref _arbitratorTwo, value); }
    }
}
