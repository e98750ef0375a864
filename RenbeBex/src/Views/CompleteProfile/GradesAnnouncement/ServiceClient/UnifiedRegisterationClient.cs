// The grades announcement calls of the Taarrof service (https://api.portal.example/Taarrof/api/...);
// routes as EndPoints gives them, else /api/UnifiedRegisteration/<Action>. The student is IbdaUser.ID.
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Views.CompleteProfile.GradesAnnouncement.ServiceClient.Models;

namespace RenbeBex.Views.CompleteProfile.GradesAnnouncement.ServiceClient
{
    public class UnifiedRegisterationClient : ClientBase
    {
        /// <summary>
        /// Overrides ClientBase's host. The Api and EndPoints paths below are relative to it.
        /// </summary>
        protected override string BaseUrl => "https://api.portal.example";
        private const string Api = "/Taarrof/api/UnifiedRegisteration/";
        /// <summary>
        /// A new dictionary on every call. The user id is passed as the single "userId" parameter.
        /// </summary>
        private static Dictionary<string, object> User(long userId) => new Dictionary<string, object> { { "userId", userId } };
        private static CancellationToken None => CancellationToken.None;

        /// <summary>The settings object itself (not wrapped in a result).</summary>
        public Task<AnnounceDegreeSectionsVisibilitySettingsDTO> CheckGradesVisibility(long userId) => SendAsync<AnnounceDegreeSectionsVisibilitySettingsDTO>(HttpMethod.Get, Api + "CheckGradesVisibility", null, None, User(userId));
        /// <summary>
        /// Routed through EndPoints.GetQualifiedPrograms rather than the Api prefix.
        /// </summary>
        public Task<ApiResultG<AnnounceDegreeResultVM>> GetAcceptanceResultAsync(long userId) => GetAsync<AnnounceDegreeResultVM>(EndPoints.GetQualifiedPrograms, None, User(userId));
        public Task<ApiResultG<JToken>> GetStudentsExcludedDegreeAsync(long userId) => GetAsync<JToken>(Api + "GetStudentsExcludedDegree", None, User(userId));
        public Task<ApiResultG<bool>> CheckCheckMeqiyasExamUsersAsync(long userId) => GetAsync<bool>(Api + "CheckCheckMeqiyasExamUsers", None, User(userId));
        public Task<ApiResultG<AnnounceDegreeVM>> GetRegisterationInformationAsync(long userId) => GetAsync<AnnounceDegreeVM>(Api + "GetRegisterationInformation", None, User(userId));
        public Task<ApiResultG<List<ProgramAcceptanceVM>>> GetTrackAcceptanceResultAsync(long userId) => GetAsync<List<ProgramAcceptanceVM>>(Api + "GetTrackAcceptanceResult", None, User(userId));
        /// <summary>
        /// No userId parameter here: the DTO is posted as the request body.
        /// </summary>
        public Task<ApiResultG<JToken>> UpdateMobileAndSocialReferencesAsync(AnnounceDegreeUpdateSocialDTO data) => PostAsync<JToken>(Api + "UpdateMobileAndSocialReferences", data, None);
        /// <summary>
        /// Routed through EndPoints rather than the Api prefix, like GetAcceptanceResultAsync.
        /// </summary>
        public Task<ApiResultG<JToken>> UpdateAnnouncementConfirmAsync(AnnounceDegreeSMSConfirmDTO data) => PostAsync<JToken>(EndPoints.UpdateAnnouncementConfirm, data, None);
    }
}
