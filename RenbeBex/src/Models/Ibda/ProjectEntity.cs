/*
 * Holds one project as a flat record: its track, domain, team, supervisor and students, region,
 * written content, show nominations, arbitration results and scores. Many values come as an id
 * with a name field beside it. Most dates are strings, not DateTime. The single method,
 * GetListForReport, gives an empty list.
 */
using System;
using System.Collections.Generic;

namespace RenbeBex.Models.Ibda
{
    public class ProjectEntity
    {
        public int ProjectID { get; set; }
        /// <summary>
        /// The track is kept both as a code string and as a display name.
        /// </summary>
        public string ProjectTrack { get; set; }
        public string ProjectTrackName { get; set; }
        public string ProjectName { get; set; }
        public int ProjectDomainID { get; set; }
        /// <summary>
        /// Dates are strings here, as are ProjectDate, LastModifiedDate and SendDate, so no format
        /// or ordering is enforced.
        /// </summary>
        public string ProjectStartDate { get; set; }
        public bool ParticipatePreviously { get; set; }
        public string ProjectRelated { get; set; }
        public string TestExecutePlace { get; set; }
        public string ProjectCode { get; set; }
        public string ProjectDate { get; set; }
        public string ProjectType { get; set; }
        /// <summary>
        /// Some flags have a matching text field, such as IsCandidateToAreaShowName; nothing in
        /// code keeps the two consistent.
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
        public int SupervisorRegistrationID { get; set; }
        /// <summary>
        /// Students and the supervisor are referenced by registration id, with names and contacts
        /// copied into separate string fields.
        /// </summary>
        public int FirstStudentRegistrationID { get; set; }
        public int SecondStudentRegistrationID { get; set; }
        public string SecondStudentRegistrationName { get; set; }
        public string ProjectTypeName { get; set; }
        public string ProjectTeam { get; set; }
        /// <summary>
        /// The area show, final show, school and region stages each have their own candidate and
        /// participation flags.
        /// </summary>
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
        public string firstUserEmail { get; set; }
        public string FirstStudentRegistrationName { get; set; }
        public string FirstUserMobile { get; set; }
        public string LastModifiedDate { get; set; }
        public int ProjectAccessDatabaseMembers { get; set; }
        public string ProjectDomainName { get; set; }
        public string ProjectDomainDetailName { get; set; }
        public bool IsParticipateWithSchool { get; set; }
        public bool IsCandidateToRegion { get; set; }
        /// <summary>
        /// Two fixed image slots, held as URL strings.
        /// </summary>
        public string ImageURL1 { get; set; }
        public string ImageURL2 { get; set; }
        public string ConcatProjectDomainName { get; set; }
        public string ProjectDomainEnglishName { get; set; }
        /// <summary>
        /// IsSend and SendDate are independent fields; setting one does not set the other.
        /// </summary>
        public bool IsSend { get; set; }
        public string SendDate { get; set; }
        public string ProjectStatusName { get; set; }
        public string GenderName { get; set; }
        public bool UserGender { get; set; }
        public int ProjectStatusID { get; set; }
        /// <summary>
        /// Nullable fields here, and IsValidDomain, IsValidForTrading and
        /// ArbitratorTotalEvaluations, let a missing arbitration value stay distinct from zero or
        /// false.
        /// </summary>
        public Nullable<int> ArbitratorAssignProjectID { get; set; }
        public string ProjectStatusNameForArbitrator { get; set; }
        /// <summary>
        /// A non-nullable decimal, so an unscored project reads as 0.
        /// </summary>
        public decimal ArbitratorSum { get; set; }
        public string ProjectArbitratorNote { get; set; }
        public Nullable<bool> IsValidDomain { get; set; }
        public Nullable<bool> IsValidForTrading { get; set; }
        public bool IsAssigned { get; set; }
        public string ExcludeReason { get; set; }
        public string ProjectItems { get; set; }
        /// <summary>
        /// Stored as int? rather than bool, so it can hold values other than 0 and 1, or none.
        /// </summary>
        public Nullable<int> IsNominatedforIbdaFinalFairByArbitratior { get; set; }
        public string ArbitratiorGeneralEvaluationType { get; set; }
        /// <summary>
        /// Returns a new, empty list on each call and reads no data, so changes to one result never
        /// affect another.
        /// </summary>
        public static IList<ProjectEntity> GetListForReport()
        {
            return new List<ProjectEntity>();
        }
        public bool IsContainProduct { get; set; }
        public bool IsApplyTest { get; set; }
        public bool IsProjectComplementary { get; set; }
        public string ProjectPlan { get; set; }
        public string SupervisorNationalID { get; set; }
        public bool IsHavingTrainingInResearchAndInnovation { get; set; }
        public bool IsOutputsOfEvvalixSummerPrograms { get; set; }
        public string ProjectWritingLanguage { get; set; }
        public string ExecutingAgencyName { get; set; }
        /// <summary>
        /// Per-section evaluation averages as decimals; nothing here ties them to ArbitratorSum or
        /// bounds their range.
        /// </summary>
        public decimal SummeryAverage { get; set; }
        public decimal ProblemAverage { get; set; }
        public decimal StepsAverage { get; set; }
        public decimal ExecusionAverage { get; set; }
        public decimal ResultsAverage { get; set; }
        public decimal ConclusionAverage { get; set; }
        public decimal ReferenceAverage { get; set; }
        public decimal ImagesAverage { get; set; }
        public string NominationType { get; set; }
        public string ProjectPlanFile { get; set; }
        public int SummerProgramID { get; set; }
        public string SummerProgramName { get; set; }
        public string ReSearchDestination { get; set; }
        public Nullable<int> ArbitratorTotalEvaluations { get; set; }
        /// <summary>
        /// Unlike ArbitratorAssignProjectID, this assignment id is a plain int, so no assignment
        /// reads as 0.
        /// </summary>
        public int ScientificCommitteeAssignProjectID { get; set; }
        public bool IsUserProjectFileSaved { get; set; }
        public string ScientificCommitteeEmail { get; set; }
        public string CentralExhibitionEvaluationTypeName { get; set; }
        public string CentralExhibitionEvaluationFullName { get; set; }
    }
}
