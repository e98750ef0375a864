/*
 * Wraps the server's Ibda HTTP endpoints for the app. Each public method builds a URL from
 * BaseUris.BASE_URL, adds its inputs as query parameters or a JSON body with Flurl, sets a JSON
 * Accept header and deserializes the reply into a result contract. The class holds no state, so
 * calls can come in any order. Failure handling differs by method: some catch every exception and
 * return null, two of those also show an alert, some hand the request to
 * ServiceCaller.CallServiceFunction, and the rest let Flurl's exceptions reach the caller. The
 * three lookup fetches pass their typed lists through ConvertToLookupList overloads into one
 * LookupListResultG shape.
 */
using Acr.UserDialogs;
using Flurl;
using Flurl.Http;
using RenbeBex.MarkupExtension;
using RenbeBex.Models.Ibda;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.IbdaService.Contracts;
using IbdaParticipationRequest = RenbeBex.Services.IbdaService.Contracts.IbdaParticipationRequest;
using RenbeBex.ViewModels.Ibda;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace RenbeBex.Services.IbdaService
{
    /// <summary>
    /// Has no fields or constructor logic, and every call rebuilds its URL from BaseUris.BASE_URL,
    /// so any instance behaves the same as any other.
    /// </summary>
    public class IbdaService
    {
        /// <summary>
        /// Sends every registration field in the query string and posts a null body. The anonymous
        /// object's property names become the query keys verbatim, so renaming a property changes
        /// what the server receives. Note that cityId has no p prefix, unlike the other keys.
        /// </summary>
        public async Task<ApiResult> SendIbdaParticipationRequest(IbdaParticipationRequest participationRequest)
        {
            // Flurl throws on transport errors, on non-success status codes and on bad JSON. Here
            // all of these end as a null return, so callers must check for null rather than catch.
            try
            {
                return await $"{BaseUris.BASE_URL}/Ibda/api/Registeration/SaveRegisteration"
                    .SetQueryParams(new
                    {
                        pUserID = participationRequest.UserId,
                        pSchoolID = participationRequest.SchoolId,
                        pClassID = participationRequest.ClassId,
                        pMobileNumber = participationRequest.MobileNumber,
                        pPhoneNumber = participationRequest.PhoneNumber,
                        pProjectType = participationRequest.ProjectType,
                        cityId = participationRequest.CityId,
                        pGurdianName = participationRequest.GurdianName,
                        pGurdianKinshipTypeID = participationRequest.GurdianKinshipTypeId,
                        pGurdianMobileNumber = participationRequest.GurdianMobileNumber,
                        pGurdianEmailAddress = participationRequest.GurdianEmailAddress
                    })
                    .WithHeader("Accept", "application/json")
                    .PostJsonAsync(null)
                    .ReceiveJson<ApiResult>();
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Posts the options object as the JSON body. Any failure is turned into null, the same way
        /// as in SendIbdaParticipationRequest.
        /// </summary>
        public async Task<ProjectReleaseResponse> SearchProjectsReleases(ReleaseSearchOptions options)
        {
            try
            {
                return await $"{BaseUris.BASE_URL}/IbdaArbitration/api/ProjectsReleases/SearchProjectsReleases"
                .WithHeader("Accept", "application/json")
                .PostJsonAsync(options)
                .ReceiveJson<ProjectReleaseResponse>();
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Has no try/catch, unlike SearchProjectsReleases, so a failed status or bad JSON surfaces
        /// to the caller as a Flurl exception.
        /// </summary>
        public async Task<ProjectReleaseResponse> UpdateProjectsReleases(ProjectReleaseUpdateEntity options)
        {
            return await $"{BaseUris.BASE_URL}/IbdaArbitration/api/ProjectsReleases/UpdateProjectReleaseStatus"
                .WithHeader("Accept", "application/json")
                .PostJsonAsync(options)
                .ReceiveJson<ProjectReleaseResponse>();
        }

        /// <summary>
        /// Shares the GetProjectData endpoint with GetIbdaProjectById. This method sends the user
        /// id with pProjectID fixed at -1, while the other sends the project id with pUserID fixed
        /// at -1. Both return an array even when one project is expected.
        /// </summary>
        public async Task<ApiResultG<Project[]>> GetIbdaProject(int userId)
        {
            return await $"{BaseUris.BASE_URL}/Ibda/api/ProjectsV2/GetProjectData"
                        .SetQueryParam("pProjectID", -1)
                        .SetQueryParam("pUserID", userId)
                        .WithHeader("Accept", "application/json")
                        .GetJsonAsync<ApiResultG<Project[]>>();
        }
        /// <summary>
        /// Fetches the attachment list for one project id. Exceptions are not caught here.
        /// </summary>
        public async Task<ApiResultG<ProjectAttachmentDTO[]>> GetProjectAttacheFiles(int projectId)
        {
            return await $"{BaseUris.BASE_URL}/Ibda/api/ProjectsV2/GetProjectAttacheFiles"
                        .SetQueryParam("pProjectID", projectId)
                        .WithHeader("Accept", "application/json")
                        .GetJsonAsync<ApiResultG<ProjectAttachmentDTO[]>>();
        }
        /// <summary>
        /// Same endpoint and result type as GetIbdaProject, with the roles of the two query values
        /// swapped.
        /// </summary>
        public async Task<ApiResultG<Project[]>> GetIbdaProjectById(int projectId)
        {
            return await $"{BaseUris.BASE_URL}/Ibda/api/ProjectsV2/GetProjectData"
                        .SetQueryParam("pProjectID", projectId).SetQueryParam("pUserID", -1)
                        .WithHeader("Accept", "application/json")
                        .GetJsonAsync<ApiResultG<Project[]>>();
        }

        /// <summary>
        /// Picks insert or update from the id alone, with no server round trip to check whether the
        /// project exists.
        /// </summary>
        public async Task<ApiResultG<Project>> SendIbdaProject(Project project)
        {
            // A zero or negative id means a new project. For example, ProjectID 0 or -1 posts to
            // InsertProject, while ProjectID 15 is PUT to UpdateProject.
            if (!(project.ProjectID > 0))
                return await AddNewProject(project);
            else
                return await UpdateProject(project);
        }

        /// <summary>
        /// Posts the whole project as JSON. The server's result carries the saved project back.
        /// </summary>
        private static async Task<ApiResultG<Project>> AddNewProject(Project project)
        {
            return await $"{BaseUris.BASE_URL}/Ibda/api/ProjectsV2/InsertProject"
                .WithHeader("Accept", "application/json")
                .PostJsonAsync(project)
                .ReceiveJson<ApiResultG<Project>>();
        }
        /// <summary>
        /// Uses PUT rather than POST, which differs from every other write in this class.
        /// </summary>
        private static async Task<ApiResultG<Project>> UpdateProject(Project project)
        {
            return await $"{BaseUris.BASE_URL}/Ibda/api/ProjectsV2/UpdateProject"
                .WithHeader("Accept", "application/json")
                .PutJsonAsync(project)
                .ReceiveJson<ApiResultG<Project>>();
        }

        /// <summary>
        /// Fetches the domain list and maps it to generic id/name pairs for lookup pickers.
        /// </summary>
        public async Task<LookupListResultG> GetProjectDomains()
        {
            try
            {
                var result = await $"{BaseUris.BASE_URL}/Ibda/api/Lookups/GetProjectDomains"
                        .WithHeader("Accept", "application/json")
                        .GetJsonAsync<ApiResultG<List<ProjectDomain>>>();
                // If the reply deserializes to null, the converter throws when it reads
                // ResultCode. The surrounding catch then turns that into a null return.
                return ConvertToLookupList(result);
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Sends the chosen domain as domainId and maps the returned details to id/name pairs,
        /// returning null on any failure.
        /// </summary>
        public async Task<LookupListResultG> GetProjectDomainDetails(int domainId)
        {
            try
            {
                var result = await $"{BaseUris.BASE_URL}/Ibda/api/Lookups/GetProjectDomainDetails"
                        .SetQueryParam("domainId", domainId)
                        .WithHeader("Accept", "application/json")
                        .GetJsonAsync<ApiResultG<List<ProjectDomainDetail>>>();
                return ConvertToLookupList(result);
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Same pattern as GetProjectDomains, using the SummerProgram overload of the converter.
        /// </summary>
        public async Task<LookupListResultG> GetSummerPrograms()
        {
            try
            {
                var result = await $"{BaseUris.BASE_URL}/Ibda/api/Lookups/GetSummerPrograms"
                        .WithHeader("Accept", "application/json")
                        .GetJsonAsync<ApiResultG<List<SummerProgram>>>();
                return ConvertToLookupList(result);
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Goes to the older Projects controller, not ProjectsV2, and lets exceptions propagate.
        /// </summary>
        public async Task<ApiResultG<List<TemplateData>>> GetProjectTemplateData(int projectProjectId)
        {
            return await $"{BaseUris.BASE_URL}/Ibda/api/Projects/GetProjectTemplateData"
                        .SetQueryParam("pProjectID", projectProjectId)
                        .WithHeader("Accept", "application/json")
                        .GetJsonAsync<ApiResultG<List<TemplateData>>>();
        }

        /// <summary>
        /// The project id goes out under the query key "data". The default of -1 is sent unchanged
        /// when no id is given.
        /// </summary>
        public async Task<IbdaQuestionsResultG> GetQuestions(int projectId = -1)
        {
            try
            {
                return await $"{BaseUris.BASE_URL}/Ibda/api/Projects/GetProjecQuestiontData"
                .SetQueryParam("data", projectId)
                        .WithHeader("Accept", "application/json")
                        .GetJsonAsync<IbdaQuestionsResultG>();
            }
            catch (Exception ex)
            {
                // Shows the exception text in an alert titled with the translated "Error". The
                // null return happens only after the alert is dismissed, because the alert is
                // awaited.
                await UserDialogs.Instance.NewAlertAsync(ex.Message, TranslateExtension.Translate("Error"));
                return null;
            }

        }



        /// <summary>
        /// Copies the status fields as they are and maps each domain to a LookupValue using
        /// ProjectDomainId and ConcatName. When ResultObject is null, the lookup list is left at
        /// its default rather than set to an empty list.
        /// </summary>
        private LookupListResultG ConvertToLookupList(ApiResultG<List<ProjectDomain>> result)
        {
            var lookupList = new LookupListResultG { ResultCode = result.ResultCode, ResultMessage = result.ResultMessage, MoreDetails = result.MoreDetails };
            if (result.ResultObject != null)
            {
                lookupList.ResultObject = result.ResultObject.Select(x => new LookupValue { Id = x.ProjectDomainId, Name = x.ConcatName }).ToList();
            }

            return lookupList;

        }

        /// <summary>
        /// Same shape as the domain overload, but the id comes from ProjectDomainDetailID.
        /// </summary>
        private LookupListResultG ConvertToLookupList(ApiResultG<List<ProjectDomainDetail>> result)
        {
            var lookupList = new LookupListResultG { ResultCode = result.ResultCode, ResultMessage = result.ResultMessage, MoreDetails = result.MoreDetails };
            if (result.ResultObject != null)
            {
                lookupList.ResultObject = result.ResultObject.Select(x => new LookupValue { Id = x.ProjectDomainDetailID, Name = x.ConcatName }).ToList();
            }

            return lookupList;
        }

        /// <summary>
        /// Uses ID and ArabicName for the pair, not a ConcatName field as the other two overloads
        /// do.
        /// </summary>
        private LookupListResultG ConvertToLookupList(ApiResultG<List<SummerProgram>> result)
        {
            var lookupList = new LookupListResultG { ResultCode = result.ResultCode, ResultMessage = result.ResultMessage, MoreDetails = result.MoreDetails };
            if (result.ResultObject != null)
            {
                lookupList.ResultObject = result.ResultObject.Select(x => new LookupValue { Id = x.ID, Name = x.ArabicName }).ToList();
            }

            return lookupList;
        }

        /// <summary>
        /// Sends the text in the query string and returns the server's reply. A null argument
        /// throws inside the try when ToString is called, so it shows the same error alert and
        /// returns null.
        /// </summary>
        public async Task<ApiResult> EncryptData(string data)
        {
            try
            {
                return await $"{BaseUris.BASE_URL}/Ibda/api/Helpers/GetEncryptData"
                    .SetQueryParam("text", data.ToString())
                    .WithHeader("Accept", "application/json")
                    .GetJsonAsync<ApiResult>();
            }
            catch (Exception ex)
            {
                await UserDialogs.Instance.NewAlertAsync(ex.Message, TranslateExtension.Translate("Error"));
                return null;
            }
        }


        /// <summary>
        /// Returns all registration records for a user as an array. Exceptions are not caught.
        /// </summary>
        public async Task<ApiResultG<IbdaParticipationEdit[]>> GetRegistration(int userId)
        {
            return await $"{BaseUris.BASE_URL}/Ibda/api/Registeration/GetRegisteration"
                        .SetQueryParam("userId", userId)
                        .WithHeader("Accept", "application/json")
                        .GetJsonAsync<ApiResultG<IbdaParticipationEdit[]>>();
        }

        /// <summary>
        /// Passes the request to ServiceCaller.CallServiceFunction as a lambda, with a loading flag
        /// and a translated message, and returns whatever that call yields.
        /// </summary>
        public async Task<ListResponse<Year>> LoadYears()
        {
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                return await $"{BaseUris.BASE_URL}/Ibda/api/Lookups/GetYears"
                        .WithHeader("Accept", "application/json")
                        .GetJsonAsync<ListResponse<Year>>();
            }, isShowLoading: true, loadingMessage: TranslateExtension.Translate("Loading years..."));
        }

        /// <summary>
        /// Asks for every winner and group of the chosen year (WinnerID and WinnersGroupID both -1,
        /// IsView true), then turns the flat list into groups.
        /// </summary>
        public async Task<List<WinnersGroup>> GetWinners(Year selectedYear)
        {
            var result = await ServiceCaller.CallServiceFunction(async () =>
            {
                return await $"{BaseUris.BASE_URL}/Ibda/api/Winners/GetWinners"
                        .SetQueryParam("WinnerID", -1)
                        .SetQueryParam("WinnersGroupID", -1)
                        .SetQueryParam("YearID", selectedYear.YearID)
                        .SetQueryParam("IsView", true)
                        .WithHeader("Accept", "application/json")
                        .GetJsonAsync<ListResponse<WinnerData>>();
            }, isShowLoading: true, loadingMessage: TranslateExtension.Translate("Loading winners..."));

            // Only the result code "RES00" is treated as success, and a null result or any other
            // code gives null. Winners are grouped by WinnersGroupId, and each group takes its
            // name from its first member. For example, rows with group ids 1, 1, 2 give two groups
            // holding 2 and 1 winners, in order of first appearance.
            return result?.ResultCode == "RES00" ? result.ResultObject.GroupBy(x => x.WinnersGroupId).
                Select(winnersGroup => new WinnersGroup(winnersGroup.First().WinnersGroupName, winnersGroup.ToList())).ToList() : null;
        }

        /// <summary>
        /// The criteria object's properties become query keys, and NullValueHandling.Ignore leaves
        /// null ones out of the URL.
        /// </summary>
        public async Task<ListResponse<Project>> GetProjectsForArbitratorAdmins(ArbitratorAdminSearchCriteria searchCriteria)
        {
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                return await $"{BaseUris.BASE_URL}/Ibda/api/Projects/GetProjectsForArbitratorAdmins"
                        .SetQueryParams(searchCriteria, NullValueHandling.Ignore)
                        .WithHeader("Accept", "application/json")
                        .GetJsonAsync<ListResponse<Project>>();
            }, isShowLoading: true, loadingMessage: TranslateExtension.Translate("Search Projects..."));
        }

        /// <summary>
        /// Returns the admin record for the user wrapped in a result. Exceptions are not caught.
        /// </summary>
        public async Task<ApiResultG<ArbitratorAdmin>> IsArbitratorAdmin(int userId)
        {
            return await $"{BaseUris.BASE_URL}/Ibda/api/Arbitration/IsArbitratorAdmin"
                        .SetQueryParam("userId", userId)
                        .WithHeader("Accept", "application/json")
                        .GetJsonAsync<ApiResultG<ArbitratorAdmin>>();
        }
        /// <summary>
        /// The anonymous object's names become the keys arbitrationCommitteeId, nationalId and
        /// domainId. A null domainId is dropped from the query by NullValueHandling.Ignore.
        /// </summary>
        public async Task<ListResponse<ArbitratorAdmin>> GetArbitrators(int arbitrationCommitteeId, string nationalId = "", int? domainId = null)
        {
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                return await $"{BaseUris.BASE_URL}/Ibda/api/Arbitration/GetArbitrators"
                        .SetQueryParams(new { arbitrationCommitteeId, nationalId, domainId }, NullValueHandling.Ignore)
                        .WithHeader("Accept", "application/json")
                        .GetJsonAsync<ListResponse<ArbitratorAdmin>>();
            });
        }

        /// <summary>
        /// Builds the query from the args object's properties, omitting nulls, and runs the request
        /// through ServiceCaller without a loading message.
        /// </summary>
        public async Task<ListResponse<Project>> GetProjectAssignForArbitrator(ProjectAssignForArbitratorArgs args)
        {
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                return await $"{BaseUris.BASE_URL}/Ibda/api/Projects/GetProjectAssignForArbitrator"
                        .SetQueryParams(args, NullValueHandling.Ignore)
                        .WithHeader("Accept", "application/json")
                        .GetJsonAsync<ListResponse<Project>>();
            });
        }

        /// <summary>
        /// Same call shape as IsArbitratorAdmin, but hits the IsArbitrator endpoint and returns an
        /// Arbitrator.
        /// </summary>
        public async Task<ApiResultG<Arbitrator>> IsArbitrator(int userId)
        {
            return await $"{BaseUris.BASE_URL}/Ibda/api/Arbitration/IsArbitrator"
                        .SetQueryParam("userId", userId)
                        .WithHeader("Accept", "application/json")
                        .GetJsonAsync<ApiResultG<Arbitrator>>();
        }

        /// <summary>
        /// Sends the id under the key userID and returns the user list with roles from
        /// GetSystemUsers.
        /// </summary>
        public async Task<ApiResultG<List<SystemUserWithRole>>> GetUserIbdaaRoles(int userId)
        {
            return await $"{BaseUris.BASE_URL}/Ibda/api/Lookups/GetSystemUsers"
                        .SetQueryParam("userID", userId)
                        .WithHeader("Accept", "application/json")
                        .GetJsonAsync<ApiResultG<List<SystemUserWithRole>>>();
        }

        /// <summary>
        /// The arbitrator and acting user go in the query string, and the selected project ids go
        /// in the body as a JSON array of strings.
        /// </summary>
        public async Task<ApiResult> AssignProjectsToArbitrator(int educationRegionArbitratorID, List<string> selectedProjectIDs, long currentUserID)
        {
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                return await $"{BaseUris.BASE_URL}/Ibda/api/Arbitration/AssignProjectsToArbitrator"
                        .SetQueryParam("educationRegionArbitratorID", educationRegionArbitratorID)
                        .SetQueryParam("currentUserID", currentUserID)
                        .WithHeader("Accept", "application/json")
                        .PostJsonAsync(selectedProjectIDs)
                        .ReceiveJson<ApiResult>();
            }, isShowLoading: true, loadingMessage: TranslateExtension.Translate("Assigning projects to an arbitrator..."));
        }

        /// <summary>
        /// Handles a single project, with all three ids in the query string and a null body, unlike
        /// the list body AssignProjectsToArbitrator posts.
        /// </summary>
        public async Task<ApiResult> ReAssignProjectsToArbitrator(int educationRegionArbitratorID, int selectedProjectID, long currentUserID)
        {
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                return await $"{BaseUris.BASE_URL}/Ibda/api/Arbitration/ReAssignProjectsToArbitrator"
                        .SetQueryParam("educationRegionArbitratorID", educationRegionArbitratorID)
                        .SetQueryParam("selectedProjectID", selectedProjectID)
                        .SetQueryParam("currentUserID", currentUserID)
                        .WithHeader("Accept", "application/json")
                        .PostJsonAsync(null)
                        .ReceiveJson<ApiResult>();
            });
        }

        /// <summary>
        /// The projectID key is always sent, and is -1 when the caller passes no project.
        /// </summary>
        public async Task<ApiResultG<ProjectArbitration>> GetProjectArbitration(int userId, int projectId = -1)
        {
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                return await $"{BaseUris.BASE_URL}/Ibda/api/Arbitration/GetProjectArbitration"
                        .SetQueryParam("projectID", projectId)
                        .SetQueryParam("userId", userId)
                        .WithHeader("Accept", "application/json")
                        .GetJsonAsync<ApiResultG<ProjectArbitration>>();
            });
        }
        /// <summary>
        /// Posts the arbitration object as JSON and returns the server's saved version of it.
        /// </summary>
        public async Task<ApiResultG<ProjectArbitration>> ArbitrateProjects(ProjectArbitration projectArbitration)
        {
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                return await $"{BaseUris.BASE_URL}/Ibda/api/Arbitration/ArbitrateProjects"
                        .WithHeader("Accept", "application/json")
                        .PostJsonAsync(projectArbitration)
                        .ReceiveJson<ApiResultG<ProjectArbitration>>();
            });
        }
        /// <summary>
        /// Wrapped in try/catch, so any failure gives null rather than a false flag. Callers must
        /// tell "unknown" (null) apart from "open" (false).
        /// </summary>
        public async Task<ApiResultG<bool>> IsRegisterationClosed(int? userId)
        {
            try
            {
                return await $"{BaseUris.BASE_URL}/Ibda/api/Registeration/IsRegisterationClosed"
                        .SetQueryParam("userId", userId)
                        .WithHeader("Accept", "application/json")
                        .GetJsonAsync<ApiResultG<bool>>();
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Unlike IsRegisterationClosed, this check lets exceptions propagate.
        /// </summary>
        public async Task<ApiResultG<bool>> IsProjectRegistrationClosed(int? userId)
        {
            return await $"{BaseUris.BASE_URL}/Ibda/api/Projects/IsProjectRegisterationClosed"
                    .SetQueryParam("userId", userId)
                    .WithHeader("Accept", "application/json")
                    .GetJsonAsync<ApiResultG<bool>>();
        }

        /// <summary>
        /// Backed by the IsCloseProjectPhase2 endpoint, despite the method's name.
        /// </summary>
        public async Task<ApiResultG<bool>> IsCompleteProjectDataClosed(int? userId)
        {
            return await $"{BaseUris.BASE_URL}/Ibda/api/Projects/IsCloseProjectPhase2"
                    .SetQueryParam("userId", userId)
                    .WithHeader("Accept", "application/json")
                    .GetJsonAsync<ApiResultG<bool>>();
        }
        /// <summary>
        /// Takes a long id, and the server's answer comes back as a string payload rather than a
        /// bool.
        /// </summary>
        public async Task<ApiResultG<string>> IsValidUser(long userId)
        {
            return await $"{BaseUris.BASE_URL}/Ibda/api/Registeration/isValidUser"
                        .SetQueryParam("userId", userId)
                        .WithHeader("Accept", "application/json")
                        .GetJsonAsync<ApiResultG<string>>();
        }
        /// <summary>
        /// Uses the same endpoint family as IsProjectRegistrationClosed, but this one goes through
        /// ServiceCaller.
        /// </summary>
        public async Task<ApiResultG<bool>> IsProjectRegisterationClosedByUserId(int userId)
        {
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                return await $"{BaseUris.BASE_URL}/Ibda/api/Projects/IsProjectRegisterationClosedByUserId"
                        .SetQueryParam("userId", userId)
                        .WithHeader("Accept", "application/json")
                        .GetJsonAsync<ApiResultG<bool>>();
            });
        }

        /// <summary>
        /// Reads from the V2 registration controller and returns an array of records for the user.
        /// </summary>
        public async Task<ApiResultG<Registration[]>> GetRegistrationV2(int userId)
        {
            return await $"{BaseUris.BASE_URL}/Ibda/api/RegisterationV2/GetNewRegistrationDataV2"
                        .SetQueryParam("userId", userId)
                        .WithHeader("Accept", "application/json")
                        .GetJsonAsync<ApiResultG<Registration[]>>();
        }

        /// <summary>
        /// Sends the user id twice: as the pUserID query parameter and again as the JSON body.
        /// </summary>
        public async Task<ApiResultG<Registration>> SaveRegV2(long userId)
        {
            return await $"{BaseUris.BASE_URL}/Ibda/api/RegisterationV2/NewSaveRegisterationV2"
                        .SetQueryParam("pUserID", userId)
                        .WithHeader("Accept", "application/json")
                        .PostJsonAsync(userId)
                        .ReceiveJson<ApiResultG<Registration>>();
        }

    }
}
