// The e-portfolio service clients (https://api.portal.example/CompleteProfileService/api/<Controller>/<Action>):
// one short method per call; Controller is the class name less "Client", Action the method name less "Async".
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CompleteProfileService.Contracts;

namespace RenbeBex.Services.CompleteProfileService
{
    public abstract class ProfileClientBase : ClientBase
    {
        private string Route(string method) => "/api/" + GetType().Name.Substring(0, GetType().Name.Length - 6) + "/" + method.Substring(0, method.Length - 5);
        private static Dictionary<string, object> Query(object args) => args?.GetType().GetProperties().ToDictionary(p => p.Name, p => p.GetValue(args));
        /// <summary>GET with the properties of args as query parameters.</summary>
        protected Task<ApiResultG<T>> Get<T>(object args = null, [CallerMemberName] string method = null) => GetAsync<T>(Route(method), CancellationToken.None, Query(args));
        /// <summary>POST of body as JSON, with the properties of args as query parameters.</summary>
        protected Task<ApiResultG<T>> Post<T>(object body, object args = null, [CallerMemberName] string method = null) => PostAsync<T>(Route(method), body, CancellationToken.None, Query(args));
        /// <summary>POST answered as the untyped ApiResult.</summary>
        protected Task<ApiResult> Post(object body, object args = null, [CallerMemberName] string method = null) => SendAsync<ApiResult>(HttpMethod.Post, Route(method), body, CancellationToken.None, Query(args));
    }

    public class CommonClient : ProfileClientBase
    {
        public Task<ApiResultG<AgreementApproved[]>> CheckUserAgreementAsync(long userId) => Get<AgreementApproved[]>(new { userId });
        public Task<ApiResultG<int>> UpdateUserAgreementApprovalAsync(long userId, bool isApproved) => Post<int>(null, new { userId, isApproved });
        public Task<ApiResultG<List<EPortfolioLog>>> GetEPortfolioLogsAsync(long userId, int logType, string id) => Get<List<EPortfolioLog>>(new { userId, logType, id });
    }

    public class EPortfolioUserClient : ProfileClientBase
    {
        public Task<ApiResultG<Notification[]>> GetNotificationsForUserAsync(long userId) => Get<Notification[]>(new { userId });
        public Task<ApiResultG<MSPIStudent[]>> GetUserSchoolandClassAsync(long userId) => Get<MSPIStudent[]>(new { userId });
        public Task<ApiResultG<UserRassedData[]>> GetRassedUserDataAPIV2Async(long userId, int? systemTypeId, int? systemId) => Get<UserRassedData[]>(new { userId, systemTypeId, systemId });
        public Task<ApiResultG<UserSharakahParticipation[]>> GetUserSharakahParticipationsAsync(long userId) => Get<UserSharakahParticipation[]>(new { userId });
    }

    public class UsersClient : ProfileClientBase
    {
        public Task<ApiResultG<User>> GetByUserIdAsync(long userId) => Get<User>(new { userId });
    }

    public class EducationsInfoClient : ProfileClientBase
    {
        public Task<ApiResultG<SchoolEducationInfo[]>> GetSchoolEducationInfoAsync(long id, long userId) => Get<SchoolEducationInfo[]>(new { id, userId });
        public Task<ApiResultG<int>> InsertSchoolEducationInfoAsync(SchoolEducationInfo item) => Post<int>(item);
        public Task<ApiResultG<int>> UpdateSchoolEducationInfoAsync(SchoolEducationInfo item) => Post<int>(item);
        public Task<ApiResult> DeleteSchoolEducationInfoAsync(SchoolEducationInfo item) => Post(item);
        public Task<ApiResultG<UniversityEducationInfo[]>> GetUniversityEducationInfoAsync(long id, long userId) => Get<UniversityEducationInfo[]>(new { id, userId });
        public Task<ApiResultG<int>> InsertUniversityEducationInfoAsync(UniversityEducationInfo item) => Post<int>(item);
        public Task<ApiResultG<int>> UpdateUniversityEducationInfoAsync(UniversityEducationInfo item) => Post<int>(item);
        public Task<ApiResult> DeleteUniversityEducationInfoAsync(UniversityEducationInfo item) => Post(item);
        public Task<ApiResultG<GraduateStudiesInfo[]>> GetGraduateStudiesInfoAsync(long id, long userId) => Get<GraduateStudiesInfo[]>(new { id, userId });
        public Task<ApiResultG<int>> InsertGraduateStudiesInfoAsync(GraduateStudiesInfo item) => Post<int>(item);
        public Task<ApiResultG<int>> UpdateGraduateStudiesInfoAsync(GraduateStudiesInfo item) => Post<int>(item);
        public Task<ApiResult> DeleteGraduateStudiesInfoAsync(GraduateStudiesInfo item) => Post(item);
    }

    public class UserExperiencesClient : ProfileClientBase
    {
        public Task<ApiResultG<UserExperiences[]>> GetUserExperiencesByIDOrUserIDAsync(long id, long userId) => Get<UserExperiences[]>(new { id, userId });
        public Task<ApiResultG<int>> InsertUserExperiencesAsync(UserExperiences item) => Post<int>(item);
        public Task<ApiResultG<int>> UpdateUserExperiencesAsync(UserExperiences item) => Post<int>(item);
        public Task<ApiResult> DeleteUserExperiencesAsync(UserExperiences item) => Post(item);
    }

    public class UserActivitiesClient : ProfileClientBase
    {
        public Task<ApiResultG<UserActivities[]>> GetUserActivitiesAsync(long id, long userId) => Get<UserActivities[]>(new { id, userId });
        public Task<ApiResultG<List<LookupValue>>> GetActivitiesTypeAsync() => Get<List<LookupValue>>();
        public Task<ApiResultG<int>> InsertUserActivitiesAsync(UserActivities item) => Post<int>(item);
        public Task<ApiResultG<int>> UpdateUserActivitiesAsync(UserActivities item) => Post<int>(item);
        public Task<ApiResult> DeleteUserActivitiesAsync(long id, long userId) => Post(null, new { id, userId });
        public Task<ApiResult> DeleteUserActivityAttachmentAsync(long id, long userId) => Post(null, new { id, userId });
    }

    public class UserInterestsClient : ProfileClientBase
    {
        public Task<ApiResultG<UserIntersets[]>> GetUserInterestsAsync(long userId) => Get<UserIntersets[]>(new { userId });
        public Task<ApiResultG<List<LookupValue>>> GetInterestingTypesAsync() => Get<List<LookupValue>>();
        public Task<ApiResultG<int>> InsertUserIntresetsandTagsAsync(long userId, string tags, long interestingTypeId, long createdBy, long updatedBy)
            => Post<int>(null, new { userId, tags, interestingTypeId, createdBy, updatedBy });
    }

    public class UserExamsClient : ProfileClientBase
    {
        public Task<ApiResultG<UserExams[]>> GetAllUserExamsAsync(long userId) => Get<UserExams[]>(new { userId });
        public Task<ApiResultG<UserExams[]>> GetAllUserExamsExtraAsync(long userId, long? examId) => Get<UserExams[]>(new { userId, examId });
        public Task<ApiResultG<int>> InsertUserExamsAsync(UserExams item) => Post<int>(item);
        public Task<ApiResultG<int>> UpdateUserExamsAsync(UserExams item) => Post<int>(item);
        public Task<ApiResult> DeleteUserExamsAsync(UserExams item) => Post(item);
    }

    public class UserPrizesClient : ProfileClientBase
    {
        public Task<ApiResultG<UserPrizes[]>> GetUserPrizesAsync(long id, long userId) => Get<UserPrizes[]>(new { id, userId });
        public Task<ApiResultG<List<Prizes>>> GetPrizesAsync() => Get<List<Prizes>>();
        public Task<ApiResultG<int>> InsertUserPrizesAsync(UserPrizes item) => Post<int>(item);
        public Task<ApiResultG<int>> UpdateUserPrizesAsync(UserPrizes item) => Post<int>(item);
        public Task<ApiResult> DeleteUserPrizesAsync(UserPrizes item) => Post(item);
    }

    public class UserIntroductionClient : ProfileClientBase
    {
        public Task<ApiResultG<UserIntroduction>> GetUserIntroductionAsync(long id, long userId) => Get<UserIntroduction>(new { id, userId });
        public Task<ApiResultG<int>> InsertUserIntroductionAsync(UserIntroduction item) => Post<int>(item);
    }

    public class UsersNotesClient : ProfileClientBase
    {
        public Task<ApiResultG<UsersNotes[]>> GetUsersNotesAsync(long id, long userId) => Get<UsersNotes[]>(new { id, userId });
    }

    public class UserSurveyDesiresClient : ProfileClientBase
    {
        public Task<ApiResultG<UserSurveyDesires[]>> GetUserSurveyDesiresAsync(long userId) => Get<UserSurveyDesires[]>(new { userId });
        public Task<ApiResultG<UserSurveyDesires[]>> GetAvailableSurveyDesiresAsync(long userId) => Get<UserSurveyDesires[]>(new { userId });
        public Task<ApiResultG<UserSurveyDesires[]>> GetAssaignSurveyDesiresDetailsAsync(long userId, long surveyDesireId) => Get<UserSurveyDesires[]>(new { userId, surveyDesireId });
        public Task<ApiResultG<int>> InsertUserSurveyDesiresAsync(UserSurveyDesires item) => Post<int>(item);
    }

    public class UserLanguagesClient : ProfileClientBase
    {
        public Task<ApiResultG<UserLanguages[]>> GeUserLanguagesAsync(long id, long userId) => Get<UserLanguages[]>(new { id, userId });
        public Task<ApiResult> InsertUserLanguagesAsync(IEnumerable<UserLanguages> items, long userId, long createdBy) => Post(items, new { userId, createdBy });
        public Task<ApiResult> UpdateUserLanguagesAsync(UserLanguages item) => Post(item);
        public Task<ApiResult> DeleteUserLanguagesAsync(long id, long userId) => Post(null, new { id, userId });
    }

    public class UserContactsClient : ProfileClientBase
    {
        public Task<ApiResultG<UserContacts[]>> GetUserContactsAsync(long id, long userId) => Get<UserContacts[]>(new { id, userId });
        public Task<ApiResultG<int>> InsertUserContactsAsync(UserContacts item) => Post<int>(item);
        public Task<ApiResultG<int>> UpdateUserContactsAsync(UserContacts item) => Post<int>(item);
    }

    public class UserExcellencesInfoClient : ProfileClientBase
    {
        public Task<ApiResultG<UserExcellencesInfo[]>> GeUserExcellencesWithExamplesAsync(long id, long userId) => Get<UserExcellencesInfo[]>(new { id, userId });
        public Task<ApiResultG<int>> InsertUserExcellencesInfoAsync(UserExcellencesInfo item) => Post<int>(item);
        public Task<ApiResultG<int>> UpdateUserExcellencesInfoAsync(UserExcellencesInfo item) => Post<int>(item);
        public Task<ApiResult> DeleteUserExcellencesInfoAsync(long id, long userId) => Post(null, new { id, userId });
    }

    public class PrintingClient : ProfileClientBase
    {
        public Task<ApiResultG<List<PrintType>>> GetPrintingTypesAsync() => Get<List<PrintType>>();
    }

    public class UsersRelationShipsClient : ProfileClientBase
    {
        public Task<ApiResultG<UsersRelationShips[]>> GetUsersRelationShipsAsync(long userId, int? parentTypesId) => Get<UsersRelationShips[]>(new { userId, parentTypesId });
    }

    /// <summary>A school of Lookups/GetSchools: the ministry's SchoolId and its name.</summary>
    public class SchoolInfo
    {
        public int SchoolId { get; set; }
        public string SchoolName { get; set; }
    }

    public class LookupsClient : ProfileClientBase
    {
        public Task<ApiResultG<List<LookupValue>>> GetCountriesAsync() => Get<List<LookupValue>>();
        public Task<ApiResultG<List<LookupValue>>> GetAreasAsync() => Get<List<LookupValue>>();
        public Task<ApiResultG<List<LookupValue>>> GetCitiesAsync(long countryId, long areaId) => Get<List<LookupValue>>(new { countryId, areaId });
        public Task<ApiResultG<List<LookupValue>>> GetEducationalAdministrationByAreaIDAsync(long areaId, bool gender) => Get<List<LookupValue>>(new { areaId, gender });
        public Task<ApiResultG<List<SchoolInfo>>> GetSchoolsAsync(long regionId, int gender, long levelId) => Get<List<SchoolInfo>>(new { regionId, gender, levelId });
        public Task<ApiResultG<List<Universities>>> GetUniversitiesAsync() => Get<List<Universities>>();
        public Task<ApiResultG<List<LookupValue>>> GetUniversitiesSpecialitiesAsync() => Get<List<LookupValue>>();
        public Task<ApiResultG<List<LookupValue>>> GetGraduationYearsAsync() => Get<List<LookupValue>>();
        public Task<ApiResultG<List<LookupValue>>> GetStudyYearsAsync() => Get<List<LookupValue>>();
        public Task<ApiResultG<List<LookupValue>>> GetMaxDegreesValuesAsync() => Get<List<LookupValue>>();
        public Task<ApiResultG<List<LookupValue>>> GetStudyLevelsAsync() => Get<List<LookupValue>>();
        public Task<ApiResultG<List<LookupValue>>> GetEducationStatusAsync() => Get<List<LookupValue>>();
        public Task<ApiResultG<List<LookupValue>>> GetUniversityStudyTypeAsync() => Get<List<LookupValue>>();
        public Task<ApiResultG<List<LookupValue>>> GetUniversityTypeAsync() => Get<List<LookupValue>>();
        public Task<ApiResultG<List<LookupValue>>> GetGraduateStudiesTypeAsync() => Get<List<LookupValue>>();
        public Task<ApiResultG<List<LookupValue>>> GetJobTypeAsync() => Get<List<LookupValue>>();
        public Task<ApiResultG<List<LookupValue>>> GetExcellencesAsync() => Get<List<LookupValue>>();
        public Task<ApiResultG<List<ExperianceFields>>> GetExperianceFieldsAllOrByIDAsync() => Get<List<ExperianceFields>>();
        public Task<ApiResultG<List<LookUp>>> GetLanguagesAsync() => Get<List<LookUp>>();
        public Task<ApiResultG<List<LookUp>>> GetLanguageLevelsAsync() => Get<List<LookUp>>();
    }
}

namespace RenbeBex.Services.CompleteProfileService.Client
{
    public class ContactUsRequestsClient : ProfileClientBase
    {
        public Task<ApiResultG<List<LookupValue>>> GetContactUsMessTypeAsync() => Get<List<LookupValue>>();
        public Task<ApiResultG<int>> InsertContactUsRequestsAsync(ContactUsRequests item) => Post<int>(item);
    }

    public class UserOrganizationFavoritesClient : ProfileClientBase
    {
        public Task<ApiResultG<UserOrganizationFavorites[]>> GetUserOrganizationFavoritesAsync(long userId) => Get<UserOrganizationFavorites[]>(new { userId });
        public Task<ApiResult> InsertUserOrganizationFavoritesAsync(IEnumerable<UserOrganizationFavorites> items) => Post(items);
    }
}
