/*
 * Defines the data shapes that carry registration, questionnaire and survey data to and from the
 * Taarrof endpoints. TaarrofRegistration is the JSON body posted when a registration is saved and
 * the payload returned when one is loaded, with survey and questionnaire answers nested inside it
 * as lists. InclinationQuestion adds behaviour on top of its data: it presents its answers as
 * LookupValue items and keeps the chosen one in SelectedAnswer. The remaining types are property
 * bags filled by JSON deserialization or set once through a constructor.
 */
using RenbeBex.Models;
using RenbeBex.Services.CommonContracts;
using System.Collections.Generic;
using System.Linq;

namespace RenbeBex.Services.TaarrofService.Contracts
{
    /// <summary>
    /// One answer option for an inclination question; instances arrive inside the Answers list of
    /// each question returned by GetInclinationQuestions.
    /// </summary>
    public class InclinationAnswer
    {
        public int Id { get; set; }
        public string Answer { get; set; }
        public int Degree { get; set; }
    }

    public class InclinationQuestion : NotifyPropertyChange
    {
        public int Id { get; set; }
        public string Question { get; set; }
        public List<InclinationAnswer> Answers { get; set; }
        /// <summary>
        /// Rebuilt on every read, so each access returns a new list, copying Id from the answer's
        /// Id and Name from its Answer text. It yields null when Answers is null and an empty list
        /// when Answers is empty. Because the items are new instances, a SelectedAnswer taken from
        /// one read is not reference-equal to the items of a later read.
        /// </summary>
        public List<LookupValue> AnswersLookup => Answers?.Select(x => new LookupValue { Id = x.Id, Name = x.Answer }).ToList();

        private LookupValue _selectedAnswer;
        public LookupValue SelectedAnswer
        {
            // The setter goes through SetProperty from the NotifyPropertyChange base class, which
            // receives the backing field by ref so it can assign it.
            get => _selectedAnswer; set => SetProperty(ref _selectedAnswer, value);
        }
    }

    /// <summary>
    /// Pairs a question id with the chosen answer id; GetInclinationQuestionsAnswers returns a list
    /// of these for an earlier registration.
    /// </summary>
    public class InclinationQuestionAnswer
    {
        public int QuestionId { get; set; }
        public int AnswerId { get; set; }
    }

    public class ProgramQualified
    {
        public long UserId { get; set; }
        public string ProgramTrack { get; set; }
        public string AcceptancesStatus { get; set; }
        public string Notes { get; set; }
    }

    public class Question
    {
        public int QuestionID { get; set; }
        public string QuestionText { get; set; }
        public int UserType { get; set; }
        public int Classification { get; set; }
        public string ClassificationName { get; set; }
        public int Rank { get; set; }
        public int SelectedAnswer { get; set; }
    }

    public class QuestionnaireUsersAnswers
    {
        public int Id { get; set; }
        public int QuestionId { get; set; }
        public int NominationLogId { get; set; }
        public int AnswerId { get; set; }
        public int Degree { get; set; }
    }

    public class SchoolInfo
    {
        /// <summary>
        /// Maps the JSON key "ID" onto Id, so that value stays apart from SchoolId, which binds by
        /// its own name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ID")]
        public int Id { get; set; }
        public int SchoolId { get; set; }
        public int NoorId { get; set; }
        public string SchoolName { get; set; }
        public object DepartmentName { get; set; }
    }

    /// <summary>
    /// One survey answer tied to a registration, returned in lists by GetQuestionsSurveyAnswers and
    /// carried in TaarrofRegistration.SurveyAnswers.
    /// </summary>
    public class StudSurvey
    {
        public int Id { get; set; }
        public int NomLogId { get; set; }
        public int QId { get; set; }
        public int AnswerValue { get; set; }
    }

    /// <summary>
    /// Values are set once in the constructor and every property is get-only, so an instance cannot
    /// change after it is created.
    /// </summary>
    public class TaarrofConfirmDataArgs
    {
        public TaarrofConfirmDataArgs(string email, string mobileNumber, string guardianName, string guardianMobileNo)
        {
            Email = email;
            MobileNumber = mobileNumber;
            GuardianName = guardianName;
            GuardianMobileNo = guardianMobileNo;
        }

        public string Email { get; }
        public string MobileNumber { get; }
        public string GuardianName { get; }
        public string GuardianMobileNo { get; }
    }

    /// <summary>
    /// SendSelfNominationRequest serializes this type as the JSON body, and
    /// GetTaarrofRegistrationData deserializes it from the response. CreatedOn and UpdatedOn are
    /// kept as strings rather than parsed dates.
    /// </summary>
    public class TaarrofRegistration
    {
        public int Id { get; set; }
        public string Mobile { get; set; }
        public int PeriodId { get; set; }
        /// <summary>
        /// Holds a whole User object despite its Id-like name, so the user's id is read as
        /// UserId.UserId.
        /// </summary>
        public User UserId { get; set; }
        public LookupValue Status { get; set; }
        public int NomType { get; set; }
        public double EnglishLastYear { get; set; }
        public double TotalLastYear { get; set; }
        public double LastYearScience { get; set; }
        public double LastYearMath { get; set; }
        public string QiyasExamLanguage { get; set; }
        public int EducationalLogId { get; set; }
        public string IdentityDocUrl { get; set; }
        public string HowDidYouKnow { get; set; }
        public bool WishToGoInt { get; set; }
        public string CreatedOn { get; set; }
        public User NomBy { get; set; }
        public User UpdatedBy { get; set; }
        public string UpdatedOn { get; set; }
        public LookupValue SchoolArea { get; set; }
        public LookupValue SchoolEducationalRegion { get; set; }
        public LookupValue SchoolType { get; set; }
        public LookupValue SchoolName { get; set; }
        public string HomePhone { get; set; }
        public string GurdianName { get; set; }
        public string GurdianMobile { get; set; }
        public LookupValue GurdianRelationshipType { get; set; }
        public LookupValue Area { get; set; }
        public LookupValue City { get; set; }
        public LookupValue HousingDistrict { get; set; }
        public LookupValue SchoolClass { get; set; }
        public string MotherName { get; set; }
        public string MotherNationalId { get; set; }
        public string MotherMobile { get; set; }
        public string MotherIdImgUrl { get; set; }
        public string StudentBirthIdImgUrl { get; set; }
        public bool IsSaudiMotherCheck { get; set; }
        public int SaudiMotherApproval { get; set; }
        public string SaudiMotherRejectReason { get; set; }
        public bool AnnouncementConfirm { get; set; }
        public List<StudSurvey> SurveyAnswers { get; set; }
        public List<QuestionnaireUsersAnswers> QuestionnaireAnswers { get; set; }
    }
}
