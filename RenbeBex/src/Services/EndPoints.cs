/*
 * Holds the relative URL paths of the backend HTTP routes the app calls, as string constants
 * grouped by the service each path begins with. Top-level members cover registration, login,
 * lookups, notifications and surveys. The nested Ibda and UserProfile classes hold routes for
 * those areas, so callers write names such as EndPoints.Ibda.GetProject. Each value starts with a
 * slash and carries no host, so a caller must join it to a base address before sending a request.
 */
using System.Net.Http;
using System.Net.Http.Headers;

namespace RenbeBex.Services
{
	/// <summary>
	/// Because these members are const, their values are copied into referencing code at compile
	/// time, so editing a path here takes effect only after that code is rebuilt.
	/// </summary>
	public class EndPoints
	{
		//General Services
		public const string SendSelfNominationRequest = "/Taarrof/api/Registeration/SaveRegisteration";
		public const string CheckUserAgeRange = "/Taarrof/api/Registeration/CheckUserAgeRange";
		public const string GetRegistration = "/Taarrof/api/Registeration/GetRegisteration";
		public const string UpdateAnnouncementConfirm = "/Taarrof/api/DegreeAnnouncement/UpdateAnnouncementConfirm";
		public const string UpdateStudentInfoConfirmation = "/Taarrof/api/DegreeAnnouncement/UpdateStudentInfoConfirmation";
		public const string GetStudentDegree = "/Taarrof/api/DegreeAnnouncement/GetStudentDegree";
        /// <summary>
        /// The member name and the route differ: this constant points at GetAcceptanceResult, so a
        /// search by route name will not find it.
        /// </summary>
        public const string GetQualifiedPrograms = "/Taarrof/api/DegreeAnnouncement/GetAcceptanceResult";
        /// <summary>
        /// Login and the user lookup below sit under the /UserProfile service even though they
        /// appear in the general group.
        /// </summary>
        public const string Login = "/UserProfile/api/Login/Login";
        public const string GetByEmailOrIdentity = "/UserProfile/api/Users/GetByEmailOrIdentity";
        //Lookups
        public const string LookupGetTitleTypes = "/Lookups/api/Lookup/GetTitleTypes";
        public const string GetCountryCodes = "/Lookups/api/Lookup/GetCountryCodes";
        public const string LookupGetAreas = "/Lookups/api/Lookup/GetAreas";
        public const string LookupGetKinshipType = "/Lookups/api/Lookup/GetKinshipType";
        public const string LookupGetSchoolTypes = "/Lookups/api/Lookup/GetSchoolTypes";
        public const string LookupGetCitiesForTaarrof = "/Lookups/api/Lookup/GetCitiesForTaarrof";
        public const string LookupGetSaudiCities = "/Lookups/api/Lookup/GetSaudiCities";
        public const string LookupGetEducationalAdministrationByAreaId = "/Lookups/api/Lookup/GetEducationalAdministrationByAreaID";
        /// <summary>
        /// Despite the city wording in the name, this path is the GetEducationRegions route of the
        /// /Ibda service, not of /Lookups.
        /// </summary>
        public const string GetEducationalAdministrationByCityId = "/Ibda/api/Lookups/GetEducationRegions";
        public const string LookupGetSchools = "/Taarrof/api/Schools/GetSchools";
        /// <summary>
        /// There are two school lookups: the one above is served by /Taarrof and this one by /Ibda,
        /// so the results may come from different sources.
        /// </summary>
        public const string LookupIbdaGetSchools = "/Ibda/api/Lookups/GetSchools";

        public const string GetNominatorByUserId = "/Taarrof/api/Nominators/GetNominatorByUserId";
        /// <summary>
        /// Document uploads go to a separate SharepointAPIProxy service, not to any of the services
        /// used for registration.
        /// </summary>
        public const string UploadDocument = "/SharepointAPIProxy/api/Documents/UploadDocument";
        public const string SendSMS = "/Notifications/api/SMS/SendSMS";
        public const string SendEmail = "/Notifications/api/Email/SendEmail";


        /// <summary>
        /// These two paths start directly with /api and have no service segment, so they resolve
        /// against whatever base address the caller uses.
        /// </summary>
        public const string GetAnnouncements = "/api/General/GetAnnouncements";
        public const string GetServicesInfo = "/api/General/GetServicesInfo";
        #region Survery
        /// <summary>
        /// The name says the survey was taken, but the route asks whether the user registered for
        /// the survey before.
        /// </summary>
        public const string SurveyCheckSurveyTaken = "/ServicesSurveys/api/Survey/DidUserRegisteredForSurveyBefore";
        public const string SurveyGetQuestions = "/ServicesSurveys/api/Survey/GetQuestions";
        public const string SurveyAnswer = "/ServicesSurveys/api/Survey/Answer";
        /// <summary>
        /// Unlike its neighbours, this is a static field and not a const, so callers read it at run
        /// time. Its path is under /Taarrof/api/Registeration, not /ServicesSurveys.
        /// </summary>
        public static string GetQuestionsList = "/Taarrof/api/Registeration/GetQuestionsList";
		#endregion

        #region Ibda

        /// <summary>
        /// Most Ibda routes are under /Ibda, but the project-release routes at the end use the
        /// separate /IbdaArbitration service.
        /// </summary>
        public class Ibda
        {
            public const string SaveIbdaRegistration = "/Ibda/api/Registeration/SaveRegisteration";
            public const string GetProject = "/Ibda/api/ProjectsV2/GetProjectData";
            public const string GetProjectAttacheFiles = "/Ibda/api/ProjectsV2/GetProjectAttacheFiles";
            public const string UpdateProject = "/Ibda/api/ProjectsV2/UpdateProject";
            public const string InsertProject = "/Ibda/api/ProjectsV2/InsertProject";

            public const string GetProjectDomains = "/Ibda/api/Lookups/GetProjectDomains";
            public const string GetProjectDomainDetails = "/Ibda/api/Lookups/GetProjectDomainDetails";
            public const string GetSummerPrograms = "/Ibda/api/Lookups/GetSummerPrograms";

            //Survey
            public const string GetProjectSurveyQuestions = "/Ibda/api/Projects/GetProjecQuestiontData";
            public const string EncryptData = "/Ibda/api/Helpers/GetEncryptData";
            public const string GetRegisteration = "/Ibda/api/Registeration/GetRegisteration";
            public const string GetYears = "/Ibda/api/Lookups/GetYears";
            public const string GetWinners = "/Ibda/api/Winners/GetWinners";
            //Arbitration
            public const string GetProjectsForArbitratorAdmins = "/Ibda/api/Projects/GetProjectsForArbitratorAdmins";
            public const string IsArbitratorAdmin = "/Ibda/api/Arbitration/IsArbitratorAdmin";
            public const string GetArbitrators = "/Ibda/api/Arbitration/GetArbitrators";
            public const string IsArbitrator = "/Ibda/api/Arbitration/IsArbitrator";
            public const string GetSystemUsers = "/Ibda/api/Lookups/GetSystemUsers";
            public const string AssignProjectsToArbitrator = "/Ibda/api/Arbitration/AssignProjectsToArbitrator";
            public const string ReAssignProjectsToArbitrator = "/Ibda/api/Arbitration/ReAssignProjectsToArbitrator";
            public const string GetProjectAssignForArbitrator = "/Ibda/api/Projects/GetProjectAssignForArbitrator";
            public const string ArbitrateProjects = "/Ibda/api/Arbitration/ArbitrateProjects";
            public const string GetProjectArbitration = "/Ibda/api/Arbitration/GetProjectArbitration";
            
            /// <summary>
            /// The V2 registration routes sit beside the older SaveIbdaRegistration and
            /// GetRegisteration routes above and use different action names.
            /// </summary>
            public const string GetRegisterationV2 = "/Ibda/api/RegisterationV2/GetNewRegistrationDataV2";
            public const string SaveRegisterationV2 = "/Ibda/api/RegisterationV2/NewSaveRegisterationV2";

            public const string SearchProjectsReleases = "/IbdaArbitration/api/ProjectsReleases/SearchProjectsReleases";
            public const string UpdateProjectsReleases = "/IbdaArbitration/api/ProjectsReleases/UpdateProjectReleaseStatus";



        }
        #endregion


        #region UserProfile

        /// <summary>
        /// Holds the user account and bank-information routes of the /UserProfile service, plus a
        /// few /Ibda arbitration routes.
        /// </summary>
        public class UserProfile
        {
            public const string GetUserBankInfo = "/UserProfile/api/UserBank/GetUserBankInfo";
            public const string SaveUserBankInfo = "/UserProfile/api/UserBank/SaveUserBankInfo";
            public const string UpdateUserBankInfo = "/UserProfile/api/UserBank/UpdateUserBankInfo";
            public const string IsUserBankAccountExists = "/UserProfile/api/UserBank/IsUserBankAccountExists";
            public const string SaveRegisteration = "/UserProfile/api/Registeration/SaveRegisteration";
            public const string GetByEmail = "/UserProfile/api/Registeration/GetByEmail";
            public const string CheckIfUserExistByIdentityorEmail = "/UserProfile/api/Registeration/CheckIfUserExistByIdentityorEmail";


            //Ibda Arbitration
            public const string GetProjectAssignForArbitrator = "/Ibda/api/Projects/GetProjectAssignForArbitrator";
            /// <summary>
            /// These arbitration constants and the one above hold the same /Ibda paths as the
            /// same-named members of Ibda, so either class reaches the same route. A path change
            /// must be made in both places.
            /// </summary>
            public const string ArbitrateProjects = "/Ibda/api/Arbitration/ArbitrateProjects";
            public const string GetProjectArbitration = "/Ibda/api/Arbitration/GetProjectArbitration";

            public const string CheckConfirmation = "/UserProfile/api/Users/CheckConfirmation";

        }
        #endregion


    }
}
