using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using RenbeBex.Services.CommonContracts;

namespace RenbeBex.Services.Yassir
{
    /// <summary>
    /// The student's school as the national education register (Talvavia) has it, read live or
    /// from the portal's copy. When the register cannot be reached the calls throw
    /// TalvaviaException (the user then picks the school by hand); other failures ApiException.
    /// </summary>
    public class YassirClient : ClientBase
    {
        /// <summary>
        /// Goes through ReadAsync, so a 503 becomes TalvaviaException and any other failure stays
        /// an ApiException.
        /// </summary>
        public Task<StudentEducationInformation> GetStudentEducationInformationAsync(string id)
            => ReadAsync<StudentEducationInformation>("/api/Yassir/GetStudentEducationInformation", new Dictionary<string, object> { { "id", id } });

        /// <summary>
        /// Reads the portal's copy, yet still goes through ReadAsync, so a 503 here also throws
        /// TalvaviaException.
        /// </summary>
        public Task<StudentEducationInformation> GetStudentEducationInformationFromRepositoryAsync(string id)
            => ReadAsync<StudentEducationInformation>("/api/Yassir/GetStudentEducationInformationFromRepository", new Dictionary<string, object> { { "id", id } });

        /// <summary>
        /// Calls GetAsync directly rather than ReadAsync, so the 503-to-TalvaviaException mapping
        /// does not apply here.
        /// </summary>
        public Task<ApiResultG<StudentExamResult>> GetStudentExamResultsFromTalvaviaAsync(string id, string examType, string examPeriod)
            => GetAsync<StudentExamResult>("/api/Yassir/GetStudentExamResultsFromTalvavia", CancellationToken.None,
                new Dictionary<string, object> { { "id", id }, { "examType", examType }, { "examPeriod", examPeriod } });

        /// <summary>
        /// Although it updates, it is sent as a GET with all six values in the query string, and it
        /// answers with a bool in ApiResultG.
        /// </summary>
        public Task<ApiResultG<bool>> UpdateStudentExamResultsAsync(string id, string examType, string examPeriod, string examCode, int attempt, int userType)
            => GetAsync<bool>("/api/Yassir/UpdateStudentExamResults", CancellationToken.None,
                new Dictionary<string, object> { { "id", id }, { "examType", examType }, { "examPeriod", examPeriod }, { "examCode", examCode }, { "attempt", attempt }, { "userType", userType } });

        private async Task<T> ReadAsync<T>(string path, Dictionary<string, object> query)
        {
            try
            {
                // The body is null because a GET carries only the query.
                return await SendAsync<T>(HttpMethod.Get, path, null, CancellationToken.None, query);
            }
            catch (ApiException ex) when (ex.StatusCode == 503)
            {
                // Only status 503 is taken as the register being out of reach. The response text
                // becomes the message and the ApiException is kept as the inner exception.
                throw new TalvaviaException(ex.Response, ex);
            }
        }
    }

    /// <summary>The national education register could not answer.</summary>
    public class TalvaviaException : Exception
    {
        public TalvaviaException(string message, Exception inner) : base(message, inner) { }
    }

    public class StudentEducationInformation
    {
        public string schoolID { get; set; }
        public int evvalixSchoolID { get; set; }
        public string schoolNameAr { get; set; }
        public string schoolNameEn { get; set; }
        public string educationAreaNameAr { get; set; }
        public string educationAreaNameEn { get; set; }
        public string administrativeAreaNameAr { get; set; }
        public string administrativeAreaNameEn { get; set; }
        public bool TalvaviaIsDown { get; set; }
        public SchoolInfo SchoolInfo { get; set; }
    }

    public class SchoolInfo
    {
        public int AreaId { get; set; }
        public string AreaName { get; set; }
        public int EducationAdministrationId { get; set; }
        public string EducationAdministrationName { get; set; }
        public int SchoolCityId { get; set; }
        public string SchoolCityName { get; set; }
        public int GradeId { get; set; }
        public string GradeName { get; set; }
        public int SchoolTypeId { get; set; }
        public string SchoolTypeName { get; set; }
        public string SchoolPhone { get; set; }
    }

    public class StudentExamResult
    {
        public string ExamResult { get; set; }
    }
}
