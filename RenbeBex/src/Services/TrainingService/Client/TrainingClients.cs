#pragma warning disable
namespace RenbeBex.Services.TrainingService.Client
{
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Threading.Tasks;
    using RenbeBex.Services.CommonContracts;
    using RenbeBex.Services.TrainingService.Contracts;
    using RenbeBex.Views.WebViews.Payment;
    using None = System.Threading.CancellationToken;
    using Q = System.Collections.Generic.Dictionary<string, object>;

    /// <summary>
    /// The training service's calls, one short method per call, on TrainingCoursesClientBase.BaseUrl
    /// (&lt;BaseUrl&gt;/api/&lt;Controller&gt;/&lt;Action&gt;). Calls answered with an untyped result
    /// return ApiResult.
    /// </summary>
    public class StudentsCoursesClient : TrainingCoursesClientBase
    {
        /// <summary>
        /// Ends in a slash because each action name is appended straight after it. The same holds
        /// for every C in this file.
        /// </summary>
        const string C = "/api/StudentsCourses/";
        /// <summary>
        /// None.None is CancellationToken.None through the alias above, so no call in this file can
        /// be cancelled. The registrationID key is always added, even when its value is null, and
        /// how a null is sent is left to GetAsync.
        /// </summary>
        public Task<ApiResultG<AvailableProgramCourseV2[]>> GetMyCoursesAsync(int studentCourseID, int? registrationID)
            => GetAsync<AvailableProgramCourseV2[]>(C + "GetMyCourses", None.None, new Q { { "studentCourseID", studentCourseID }, { "registrationID", registrationID } });

        /// <summary>
        /// Every key must match the server's parameter name exactly. The collection initializer
        /// calls Add, so a repeated key throws ArgumentException while the call is built, before
        /// anything is sent.
        /// </summary>
        public Task<ApiResultG<AvailableCoursesForStudentDetailed>> GenerateAvailableCoursesForStudentDetailedAsync(int courseID, long userID, int programTrackID, int programID, int registrationID)
            => GetAsync<AvailableCoursesForStudentDetailed>(C + "GenerateAvailableCoursesForStudentDetailed", None.None, new Q { { "courseID", courseID }, { "userID", userID }, { "programTrackID", programTrackID }, { "programID", programID }, { "registrationID", registrationID } });

        /// <summary>
        /// Takes the same five values as the call above, plus the old student course and the
        /// relocation flag.
        /// </summary>
        public Task<ApiResultG<AvailableCoursesForStudentDetailed>> GenerateAvailableCoursesForStudentDetailedForRelocatedWithOldCourseAsync(int courseID, long userID, int programTrackID, int programID, int registrationID, int oldStudentCourseID, bool isRelocate)
            => GetAsync<AvailableCoursesForStudentDetailed>(C + "GenerateAvailableCoursesForStudentDetailedForRelocatedWithOldCourse", None.None, new Q { { "courseID", courseID }, { "userID", userID }, { "programTrackID", programTrackID }, { "programID", programID }, { "registrationID", registrationID }, { "oldStudentCourseID", oldStudentCourseID }, { "isRelocate", isRelocate } });

        /// <summary>
        /// All nine values are sent on every call. A null courseName stays in the query under its
        /// key.
        /// </summary>
        public Task<ApiResultG<AvailableProgramCourseV2[]>> GetAvailableCoursesForStudentAsync(int programTrackID, int courseID, long userID, int programID, string courseName, int cityID, int areaID, int executingAgencyID, int courseCategoryID)
            => GetAsync<AvailableProgramCourseV2[]>(C + "GetAvailableCoursesForStudent", None.None, new Q { { "programTrackID", programTrackID }, { "courseID", courseID }, { "userID", userID }, { "programID", programID }, { "courseName", courseName }, { "cityID", cityID }, { "areaID", areaID }, { "executingAgencyID", executingAgencyID }, { "courseCategoryID", courseCategoryID } });

        /// <summary>
        /// Same query as GetAvailableCoursesForStudentAsync with attendanceTypeID added, so keep
        /// the two in step when a filter changes.
        /// </summary>
        public Task<ApiResultG<AvailableProgramCourseV2[]>> GetAvailableCoursesForStudentWithAttendancesTypesAsync(int programTrackID, int courseID, long userID, int programID, string courseName, int cityID, int areaID, int executingAgencyID, int courseCategoryID, int attendanceTypeID)
            => GetAsync<AvailableProgramCourseV2[]>(C + "GetAvailableCoursesForStudentWithAttendancesTypes", None.None, new Q { { "programTrackID", programTrackID }, { "courseID", courseID }, { "userID", userID }, { "programID", programID }, { "courseName", courseName }, { "cityID", cityID }, { "areaID", areaID }, { "executingAgencyID", executingAgencyID }, { "courseCategoryID", courseCategoryID }, { "attendanceTypeID", attendanceTypeID } });

        /// <summary>
        /// The registration goes out as a GET with all six values in the query string, and the int
        /// comes back typed.
        /// </summary>
        public Task<ApiResultG<int>> RegisterStudentCourseAsync(int courseID, long userID, long createdBy, int programID, bool doYouNeedTransportation, int programTrackID)
            => GetAsync<int>(C + "RegisterStudentCourse", None.None, new Q { { "courseID", courseID }, { "userID", userID }, { "createdBy", createdBy }, { "programID", programID }, { "doYouNeedTransportation", doYouNeedTransportation }, { "programTrackID", programTrackID } });

        /// <summary>
        /// Also a GET. oldStudentCourseID is the course left and newCourseID the one taken, the
        /// same pair that ValidateStudentDataBeforeRelocationsAsync checks.
        /// </summary>
        public Task<ApiResult> RelocateStudentCourseAsync(int newCourseID, int oldStudentCourseID, long userID, long createdBy, int programID, int programTrackID, bool doYouNeedTransportation)
            => SendAsync<ApiResult>(HttpMethod.Get, C + "RelocateStudentCourse", null, None.None, new Q { { "newCourseID", newCourseID }, { "oldStudentCourseID", oldStudentCourseID }, { "userID", userID }, { "createdBy", createdBy }, { "programID", programID }, { "programTrackID", programTrackID }, { "doYouNeedTransportation", doYouNeedTransportation } });

        /// <summary>
        /// The cancellation travels as the body, and programTrackID goes in the query string beside
        /// it rather than inside the body.
        /// </summary>
        public Task<ApiResult> CancelStudentCourseAsync(SaveStudnetCourse_Cancelation cancelation, int programTrackID)
            => SendAsync<ApiResult>(HttpMethod.Post, C + "CancelStudentCourse", cancelation, None.None, new Q { { "programTrackID", programTrackID } });

        public Task<ApiResultG<List<CanceledStudentCourseHaveRefund>>> GetCanceledStudentCourseHaveRefundsAsync(long userID, int programTrackID)
            => GetAsync<List<CanceledStudentCourseHaveRefund>>(C + "GetCanceledStudentCourseHaveRefunds", None.None, new Q { { "userID", userID }, { "programTrackID", programTrackID } });

        public Task<ApiResultG<CanceledStudentCourseHaveRefund>> GetCanceledStudentCourseHaveRefundsByIdAsync(int studentCourseID)
            => GetAsync<CanceledStudentCourseHaveRefund>(C + "GetCanceledStudentCourseHaveRefundsById", None.None, new Q { { "studentCourseID", studentCourseID } });

        /// <summary>
        /// studentCourseStatusCodes is one string, while AllowedClient returns the statuses as
        /// List&lt;string&gt;, so the caller turns them into this single value.
        /// </summary>
        public Task<ApiResultG<AvailableProgramCourseV2[]>> GetStudentCoursesForRelocationAsync(long userID, int programTrackID, string studentCourseStatusCodes, int studentCourseID)
            => GetAsync<AvailableProgramCourseV2[]>(C + "GetStudentCoursesForRelocation", None.None, new Q { { "userID", userID }, { "programTrackID", programTrackID }, { "studentCourseStatusCodes", studentCourseStatusCodes }, { "studentCourseID", studentCourseID } });

        /// <summary>
        /// Same query as GetStudentCoursesForRelocationAsync, sent to the cancellation action.
        /// </summary>
        public Task<ApiResultG<AvailableProgramCourseV2[]>> GetStudentCourses_ForCancelation(long userID, int programTrackID, string studentCourseStatusCodes, int studentCourseID)
            => GetAsync<AvailableProgramCourseV2[]>(C + "GetStudentCourses_ForCancelation", None.None, new Q { { "userID", userID }, { "programTrackID", programTrackID }, { "studentCourseStatusCodes", studentCourseStatusCodes }, { "studentCourseID", studentCourseID } });

        public Task<ApiResultG<TransportationModel>> GetTransportationByCourseIdAsync(int courseID)
            => GetAsync<TransportationModel>(C + "GetTransportationByCourseId", None.None, new Q { { "courseID", courseID } });
    }

    /// <summary>
    /// The student's registration per track, and the answers to its questions.
    /// </summary>
    public class RegisterationClient : TrainingCoursesClientBase
    {
        const string C = "/api/Registeration/";
        /// <summary>
        /// When left out, each of these ids is sent as -1. The key is never dropped from the query.
        /// </summary>
        public Task<ApiResultG<Registeration[]>> GetRegisterationAsync(long userID, int registrationID = -1, int nominationStudentID = -1, int calendarID = -1)
            => GetAsync<Registeration[]>(C + "GetRegisteration", None.None, new Q { { "userID", userID }, { "registrationID", registrationID }, { "nominationStudentID", nominationStudentID }, { "calendarID", calendarID } });

        public Task<ApiResult> InsertRegistrationAsync(Registeration registration)
            => SendAsync<ApiResult>(HttpMethod.Post, C + "InsertRegistration", registration, None.None);

        /// <summary>
        /// Same body as InsertRegistrationAsync; only the action differs.
        /// </summary>
        public Task<ApiResult> SaveRegistrationAsync(Registeration registration)
            => SendAsync<ApiResult>(HttpMethod.Post, C + "SaveRegistration", registration, None.None);

        /// <summary>
        /// Comes back untyped, so the answers sit in ResultObject for the caller to read.
        /// </summary>
        public Task<ApiResult> GetQuestionAnswersAsync(int questionID)
            => SendAsync<ApiResult>(HttpMethod.Get, C + "GetQuestionAnswers", null, None.None, new Q { { "questionID", questionID } });
    }

    public class NominationStudentsClient : TrainingCoursesClientBase
    {
        const string C = "/api/NominationStudents/";
        public Task<ApiResultG<List<TrackName>>> GetAvailableProgramTracksForStudentAsync(long userID)
            => GetAsync<List<TrackName>>(C + "GetAvailableProgramTracksForStudent", None.None, new Q { { "userID", userID } });

        public Task<ApiResultG<List<ProgramShortDetails>>> GetAvailableProgramsForStudentAsync(long userID, int programTrackID, int attendanceTypeID)
            => GetAsync<List<ProgramShortDetails>>(C + "GetAvailableProgramsForStudent", None.None, new Q { { "userID", userID }, { "programTrackID", programTrackID }, { "attendanceTypeID", attendanceTypeID } });

        public Task<ApiResultG<NominationStudent[]>> GetAllProgramNominationStudentsAsync(int nominationStudentID, int programID, long userID, int programTrackID)
            => GetAsync<NominationStudent[]>(C + "GetAllProgramNominationStudents", None.None, new Q { { "nominationStudentID", nominationStudentID }, { "programID", programID }, { "userID", userID }, { "programTrackID", programTrackID } });

        public Task<ApiResultG<ProgramNominationStudentAggreementRequests[]>> GetProgramNominationStudentAggreementRequestsAsync(int id, long userID, int programID, int programTrackID)
            => GetAsync<ProgramNominationStudentAggreementRequests[]>(C + "GetProgramNominationStudentAggreementRequests", None.None, new Q { { "id", id }, { "userID", userID }, { "programID", programID }, { "programTrackID", programTrackID } });

        /// <summary>
        /// Insert and Update post the same request type, and only the action tells the server which
        /// one to do.
        /// </summary>
        public Task<ApiResult> InsertProgramNominationStudentAggreementRequestsAsync(ProgramNominationStudentAggreementRequests request)
            => SendAsync<ApiResult>(HttpMethod.Post, C + "InsertProgramNominationStudentAggreementRequests", request, None.None);

        public Task<ApiResult> UpdateProgramNominationStudentAggreementRequestsAsync(ProgramNominationStudentAggreementRequests request)
            => SendAsync<ApiResult>(HttpMethod.Post, C + "UpdateProgramNominationStudentAggreementRequests", request, None.None);
    }

    public class ExemptFeeRequestsClient : TrainingCoursesClientBase
    {
        const string C = "/api/ExemptFeeRequests/";
        /// <summary>
        /// Optional filters that are left out are still sent as null under their keys.
        /// </summary>
        public Task<ApiResultG<ExemptFeeRequest[]>> GetExemptionRequestsAsync(int id, long userID, int assignedTo, int programTrackID, string exemptionStatusCode = null, string identityNo = null, int? registrationID = null)
            => GetAsync<ExemptFeeRequest[]>(C + "GetExemptionRequests", None.None, new Q { { "id", id }, { "userID", userID }, { "assignedTo", assignedTo }, { "programTrackID", programTrackID }, { "exemptionStatusCode", exemptionStatusCode }, { "identityNo", identityNo }, { "registrationID", registrationID } });

        /// <summary>
        /// programTrackID rides in the query string, and the request itself is the body.
        /// </summary>
        public Task<ApiResult> InsertExemptionRequestAsync(ExemptFeeRequest request, int programTrackID)
            => SendAsync<ApiResult>(HttpMethod.Post, C + "InsertExemptionRequest", request, None.None, new Q { { "programTrackID", programTrackID } });

        public Task<ApiResult> UpdateExemptionRequestAsync(ExemptFeeRequest request)
            => SendAsync<ApiResult>(HttpMethod.Post, C + "UpdateExemptionRequest", request, None.None);

        /// <summary>
        /// Cancels by registration rather than by request id, and does so as a GET.
        /// </summary>
        public Task<ApiResult> CancelExemptionRequestAsync(int registrationID, long userID)
            => SendAsync<ApiResult>(HttpMethod.Get, C + "CancelExemptionRequest", null, None.None, new Q { { "registrationID", registrationID }, { "userID", userID } });

        /// <summary>
        /// Only checks the move, which RelocateStudentCourseAsync then makes. isExempted is sent
        /// here but is not passed to the relocation call.
        /// </summary>
        public Task<ApiResult> ValidateStudentDataBeforeRelocationsAsync(int programTrackID, int oldStudentCourseID, int newCourseID, int programID, bool isExempted, bool doYouNeedTransportation)
            => SendAsync<ApiResult>(HttpMethod.Get, C + "ValidateStudentDataBeforeRelocations", null, None.None, new Q { { "programTrackID", programTrackID }, { "oldStudentCourseID", oldStudentCourseID }, { "newCourseID", newCourseID }, { "programID", programID }, { "isExempted", isExempted }, { "doYouNeedTransportation", doYouNeedTransportation } });

        /// <summary>
        /// Asked of the ExemptFeeRequests controller.
        /// SystemConfigurationClient.ExemptFeeRequestsEnabledAsync asks the SystemConfiguration one
        /// instead.
        /// </summary>
        public Task<ApiResultG<bool>> System_ExemptFeeRequests_IsEnabled(int programTrackID)
            => GetAsync<bool>(C + "System_ExemptFeeRequests_IsEnabled", None.None, new Q { { "programTrackID", programTrackID } });
    }

    /// <summary>
    /// Lookup lists from the training service, each returned as its own type.
    /// </summary>
    public class LookupsClient : TrainingCoursesClientBase
    {
        const string C = "/api/Lookups/";
        /// <summary>
        /// The only call in this client with no query dictionary.
        /// </summary>
        public Task<ApiResultG<List<LookUp>>> GetAttendenceTypesAsync()
            => GetAsync<List<LookUp>>(C + "GetAttendenceTypes", None.None);

        public Task<ApiResultG<List<CourseCategoryName>>> GetCourseCategoriesAsync(int id)
            => GetAsync<List<CourseCategoryName>>(C + "GetCourseCategories", None.None, new Q { { "id", id } });

        /// <summary>
        /// cityID defaults to -2, not the -1 used elsewhere, and -2 is what is sent when it is left
        /// out.
        /// </summary>
        public Task<ApiResultG<List<AgencyName>>> GetExecutingAgenciesViewModelAsync(int id, int programTrackID, bool isActive, int cityID = -2)
            => GetAsync<List<AgencyName>>(C + "GetExecutingAgenciesViewModel", None.None, new Q { { "id", id }, { "programTrackID", programTrackID }, { "isActive", isActive }, { "cityID", cityID } });

        public Task<ApiResultG<List<CourseCity>>> GetUserCourseCities(int programTrackID, int cityID, long userID)
            => GetAsync<List<CourseCity>>(C + "GetUserCourseCities", None.None, new Q { { "programTrackID", programTrackID }, { "cityID", cityID }, { "userID", userID } });

        /// <summary>
        /// Keyed by reason id, with the reason text as the value.
        /// </summary>
        public Task<ApiResultG<Dictionary<int, string>>> GetRefundReasonsAsync(int programTrackID)
            => GetAsync<Dictionary<int, string>>(C + "GetRefundReasons", None.None, new Q { { "programTrackID", programTrackID } });
    }

    /// <summary>
    /// Has only one call, so the route is written out in full instead of using a C prefix.
    /// </summary>
    public class ProgramsClient : TrainingCoursesClientBase
    {
        public Task<ApiResultG<Program>> GetProgramsAsync(int systemPeriodID, int programTrackID, int programID)
            => GetAsync<Program>("/api/Programs/GetPrograms", None.None, new Q { { "systemPeriodID", systemPeriodID }, { "programTrackID", programTrackID }, { "programID", programID } });
    }

    /// <summary>
    /// The Payment controller (singular) on the training base URL. The Tamayuz PaymentsClient also
    /// has GeneratePayment and GetSessionData, on its own host.
    /// </summary>
    public class PaymentClient : TrainingCoursesClientBase
    {
        const string C = "/api/Payment/";
        public Task<ApiResultG<SessionResult>> GeneratePaymentAsync(InvoiceDataModel invoice)
            => PostAsync<SessionResult>(C + "GeneratePayment", invoice, None.None);

        public Task<ApiResultG<SessionResult>> GetSessionDataAsync(InvoiceDataModel invoice)
            => PostAsync<SessionResult>(C + "GetSessionData", invoice, None.None);

        /// <summary>
        /// Read by student course, unlike the Tamayuz call, which takes id and userId.
        /// </summary>
        public Task<ApiResultG<PaymentDetails>> GetStudentCoursePaymentsAsync(int studentCourseID)
            => GetAsync<PaymentDetails>(C + "GetStudentCoursePayments", None.None, new Q { { "studentCourseID", studentCourseID } });

        /// <summary>
        /// A GET, so the refund reason goes in the query string rather than in a body.
        /// </summary>
        public Task<ApiResult> RefundCoursePaymentAsync(int refundID, string refundReason, long userID, int programTrackID)
            => SendAsync<ApiResult>(HttpMethod.Get, C + "RefundCoursePayment", null, None.None, new Q { { "refundID", refundID }, { "refundReason", refundReason }, { "userID", userID }, { "programTrackID", programTrackID } });
    }

    /// <summary>The per-track switches; each answers whether a feature is on for the track.</summary>
    public class SystemConfigurationClient : TrainingCoursesClientBase
    {
        const string C = "/api/SystemConfiguration/";
        /// <summary>
        /// One GET per switch, with programTrackID as the only key. A new bool switch needs only
        /// its action name here.
        /// </summary>
        Task<ApiResultG<bool>> Switch(string action, int programTrackID) => GetAsync<bool>(C + action, None.None, new Q { { "programTrackID", programTrackID } });

        public Task<ApiResultG<SystemPeriod>> GetCurrentSystemPeriodIDAsync() => GetAsync<SystemPeriod>(C + "GetCurrentSystemPeriodID", None.None);
        /// <summary>
        /// Does not go through Switch, because the answer is bool? rather than bool.
        /// </summary>
        public Task<ApiResultG<bool?>> IsViewStartEndDateEnabledAsync(int programTrackID) => GetAsync<bool?>(C + "IsViewStartEndDateEnabled", None.None, new Q { { "programTrackID", programTrackID } });
        public Task<ApiResultG<bool>> ExemptFeeRequestsEnabledAsync(int programTrackID) => Switch("ExemptFeeRequestsEnabled", programTrackID);
        /// <summary>
        /// The action string is the route as the server spells it, so changing the spelling changes
        /// the request.
        /// </summary>
        public Task<ApiResultG<bool>> IsViewingyYourPhotosOnSocialMediaEnabledAsync(int programTrackID) => Switch("IsViewingyYourPhotosOnSocialMediaEnabled", programTrackID);
        public Task<ApiResultG<bool>> Student_AgreeViewingyYourPhotosOnSocialMedia_IsEnabled(int programTrackID) => Switch("Student_AgreeViewingyYourPhotosOnSocialMedia_IsEnabled", programTrackID);
        public Task<ApiResultG<bool>> Student_FillTransportationData_IsEnabled(int programTrackID) => Switch("Student_FillTransportationData_IsEnabled", programTrackID);
        public Task<ApiResultG<bool>> Student_CancelMyCourse_IsEnabledAsync(int programTrackID) => Switch("Student_CancelMyCourse_IsEnabled", programTrackID);
        public Task<ApiResultG<bool>> Student_MyCanceledCoursesRefunds_IsEnabledAsync(int programTrackID) => Switch("Student_MyCanceledCoursesRefunds_IsEnabled", programTrackID);
        public Task<ApiResultG<bool>> Student_RelocateMyCourse_IsEnabledAsync(int programTrackID) => Switch("Student_RelocateMyCourse_IsEnabled", programTrackID);
        public Task<ApiResultG<bool>> Student_FillHealthSurveyData_IsEnabledAsync(int programTrackID) => Switch("Student_FillHealthSurveyData_IsEnabled", programTrackID);
    }

    /// <summary>
    /// Per track, the student-course statuses from which each student action is allowed.
    /// </summary>
    public class AllowedClient : TrainingCoursesClientBase
    {
        const string C = "/api/Allowed/";
        public Task<ApiResultG<List<string>>> Student_CancelMyCourse_Allowed_StudentCourseStatuses(int programTrackID)
            => GetAsync<List<string>>(C + "Student_CancelMyCourse_Allowed_StudentCourseStatuses", None.None, new Q { { "programTrackID", programTrackID } });

        public Task<ApiResultG<List<string>>> Student_RelocateMyCourse_Allowed_StudentCourseStatuses(int programTrackID)
            => GetAsync<List<string>>(C + "Student_RelocateMyCourse_Allowed_StudentCourseStatuses", None.None, new Q { { "programTrackID", programTrackID } });
    }
}
