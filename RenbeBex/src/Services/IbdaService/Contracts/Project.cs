/*
 * Carries one project record as exchanged with the service. It covers identity, track and domain,
 * research texts, student and supervisor contacts, review and exhibition status, arbitration
 * scores and averages, survey answers and attachments. Nearly every member is a plain
 * auto-property with no logic, so values pass through unchanged. IsChecked alone raises change
 * notifications, through SetProperty, so lists can bind their selection state to it. Many members
 * pair an ID with a display name for the same thing, such as AreaID and AreaName, and this class
 * does nothing to keep such pairs consistent.
 */
using System.Collections.Generic;
using RenbeBex.Helpers;
using RenbeBex.Models;
using RenbeBex.ViewModels.Ibda;

namespace RenbeBex.Services.IbdaService.Contracts
{
    public class Project : NotifyPropertyChange
    {

        public int ProjectID { get; set; }
        public string ProjectTrack { get; set; }
        public string ProjectTrackName { get; set; }
        public string ProjectName { get; set; }
        public int ProjectDomainID { get; set; }
        /// <summary>
        /// ProjectStartDate, ProjectDate, LastModifiedDate and SendDate are strings, so no date
        /// parsing or time zone handling happens in this class.
        /// </summary>
        public string ProjectStartDate { get; set; }
        public bool ParticipatePreviously { get; set; }
        public string ProjectRelated { get; set; }
        public string TestExecutePlace { get; set; }
        public string ProjectCode { get; set; }
        public string ProjectDate { get; set; }
        public string ProjectType { get; set; }
        /// <summary>
        /// IsCandidateToAreaShow and its Name counterpart are set independently; the text is not
        /// derived from the bool.
        /// </summary>
        public bool IsCandidateToAreaShow { get; set; }
        public string IsCandidateToAreaShowName { get; set; }
        public string ResearchIntroduction { get; set; }
        public string ResearchProblem { get; set; }
        public string ResearchProcedures { get; set; }
        public string ResearchResult { get; set; }
        public string Description { get; set; }
        public string IdeaComingHow { get; set; }
        public string WorkHow { get; set; }
        public string Targets { get; set; }
        public bool IsExecuted { get; set; }
        public string ExecuteHow { get; set; }
        public string ExecuteHowOther { get; set; }
        /// <summary>
        /// Registration IDs are non-nullable ints, so an absent value becomes 0 rather than null.
        /// </summary>
        public int SupervisorRegistrationID {get; set;}
        public int FirstStudentRegistrationID { get; set; }
        public int SecondStudentRegistrationID { get; set; }
        public string SecondStudentRegistrationName { get; set; }
        public string ProjectTypeName { get; set; }
        public string ProjectTeam { get; set; }
        public bool IsPrticipateWithAreaShow { get; set; }
        public bool IsCandidateToFinalShow { get; set; }
        public bool IsParticipateWithFinalShow { get; set; }
        public string CandidateToFinalShowDesc { get; set; }
        public string IsPrticipateWithFinalShowDesc { get; set; }
        public int AreaID { get; set; }
        public string AreaName { get; set; }
        public int EducationRegionID { get; set; }
        public string EducationRegionName { get; set; }
        public string ProjectEnglishName { get; set; }
        public string ArabicSummery { get; set; }
        public string EnglishSummery { get; set; }
        public int ProjectDomainDetailID { get; set; }
        public string SupervisorRegistrationName { get; set; }

        public string SupervisorRegistrationMobile { get; set; }
        public string SupervisorRegistrationEMail { get; set; }
        public string SupervisorStudentMobileNumber { get; set; }
        public string SupervisorName { get; set; }
        public string SupervisorMobile { get; set; }
        public string SupervisorEMail { get; set; }

        /// <summary>
        /// Newtonsoft.Json matches property names case-insensitively when reading, so the
        /// lower-case name still binds; on writing it keeps this casing.
        /// </summary>
        public string firstUserEmail { get; set; }
        public string FirstStudentRegistrationName { get; set; }
        public string FirstUserMobile { get; set; }
        public string LastModifiedDate { get; set; }
        public int ProjectAccessDatabaseMembers { get; set; }
        public string ProjectDomainName{ get; set; }
        public string ProjectDomainDetailName { get; set; }
        public bool IsParticipateWithSchool { get; set; }
        public bool IsCandidateToRegion { get; set; }
        public string ImageURL1 { get; set; }
        public string ImageURL2 { get; set; }
        public string ConcatProjectDomainName { get; set; }
        public string ProjectDomainEnglishName { get; set; }
        public bool IsSend { get; set; }
        public string SendDate { get; set; }
        public string ProjectStatusName { get; set; }
        public string GenderName { get; set; }
        public bool UserGender { get; set; }
        public int ProjectStatusID { get; set; }
        /// <summary>
        /// Nullable, unlike the other IDs, so a missing value stays null instead of 0.
        /// </summary>
        public int? ArbitratorAssignProjectID { get; set; }
        public string ProjectStatusNameForArbitrator { get; set; }
        public double ArbitratorSum { get; set; }
        public string ProjectArbitratorNote { get; set; }
        /// <summary>
        /// The nullable bools IsValidDomain and IsValidForTrading keep three states: null, true and
        /// false.
        /// </summary>
        public bool? IsValidDomain { get; set; }
        /// <summary>
        /// A nested domain object rather than an ID; it stays null when the JSON omits it.
        /// </summary>
        public ProjectDomain RecommendedDomain { get; set; }
        public bool? IsValidForTrading { get; set; }
        public bool IsAssigned { get; set; }
        public string ExcludeReason { get; set; }
        public bool IsContainProduct { get; set; }
        public bool IsApplyTest { get; set; }
        public bool IsProjectComplementary { get; set; }
        public string ProjectPlan { get; set; }
        public string ProjectPlanFile { get; set; }
        public int SummerProgramID { get; set; }
        public string SummerProgramName { get; set; }
        public string ReSearchDestination { get; set; }
        public int? ArbitratorTotalEvaluations { get; set; }
        public int ScientificCommitteeAssignProjectID { get; set; }
        public bool IsUserProjectFileSaved { get; set; }
        public string ScientificCommitteeEmail { get; set; }
        public string CentralExhibitionEvaluationTypeName { get; set; }
        public string CentralExhibitionEvaluationFullName { get; set; }
        public string SupervisorNationalID { get; set; }
        public bool IsHavingTrainingInResearchAndInnovation { get; set; }
        public bool IsOutputsOfEvvalixSummerPrograms { get; set; }
        public string ProjectWritingLanguage { get; set; }
        public string ExecutingAgencyName { get; set; }
        public ProjectDomain OldStudentDomain { get; set; }
        /// <summary>
        /// A nested user record, read through SystemUser's own JSON mapping.
        /// </summary>
        public SystemUser DomainUpdatedByArbitratorOfficialManager { get; set; }
        /// <summary>
        /// The per-section averages are doubles held exactly as received; nothing here computes
        /// them.
        /// </summary>
        public double SummeryAverage { get; set; }
        public double ProblemAverage { get; set; }
        public double StepsAverage { get; set; }
        public double ExecusionAverage { get; set; }
        public double ResultsAverage { get; set; }
        public double ConclusionAverage { get; set; }
        public double ReferenceAverage { get; set; }
        public double ImagesAverage { get; set; }
        public string NominationType { get; set; }
        public int userId { get; set; }
        public int FirstStudentUserID { get; set; }
        public int SupervisorUserID { get; set; }
        /// <summary>
        /// QuestinAnswer and SurveyAnswer are plain strings here, unlike IbdaQuestion.SurveyAnswer,
        /// which is a lookup object.
        /// </summary>
        public string QuestinAnswer { get; set; }
        public string SurveyAnswer { get; set; }
        public string SupervisorWorkplace { get; set; }
        public string AcademicSupervisorName { get; set; }
        public string AcademicSupervisorMobile { get; set; }
        public string AcademicSupervisorEmail { get; set; }
        public string ProjectItems { get; set; }
        public string ProjectWritingLanguageStr { get; set; }

        bool _isChecked;

        /// <summary>
        /// The only member here that notifies bound views when it changes.
        /// </summary>
        public bool IsChecked
        {
            get => _isChecked;
            set => SetProperty(ref _isChecked, value);
        }
        /// <summary>
        /// Lower-case name and a list that stays null when the JSON has no attachments.
        /// </summary>
        public List<ProjectAttachmentDTO> projectAttachmentList { get; set; }
    }
}
