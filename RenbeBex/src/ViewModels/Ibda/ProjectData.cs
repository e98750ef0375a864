/*
 * Holds the editable state of an Ibda project form: title, dates, domain, summer program,
 * language, summary, plan, research fields, images and attachments. Most of these raise change
 * notifications through SetProperty from NotifyPropertyChange. The view invokes Func properties
 * that fetch the domain and summer-program lookups through IbdaService, while languages start from
 * DummyData. Boolean flags record validation per field, and IsStepOneValid and IsStepFourValid
 * combine them per form step; their setters write one value into the underlying flags.
 * ProjectAttachmentDTO carries one attachment's URL, status and audit fields for the attachment
 * list.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.IbdaService;
using RenbeBex.Services.IbdaService.Contracts;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace RenbeBex.ViewModels.Ibda
{
    public class ProjectData : NotifyPropertyChange
    {
        private string _imageOneUrl;
        private string _imageTwoUrl;
        private bool _isApplyTest;
        private bool _isContainProduct;
        private bool _isHavingTrainingInResearchAndInnovation;
        private bool _isOutputsOfEvvalixSummerPrograms;
        private bool _isProjectComplementary;
        private bool _isProjectDomainValid;
        private bool _isProjectStartDateValid;
        private bool _isProjectTitleValid;
        private LookupValue _language;
        private string _plan;
        private string _projectCode;
        private LookupValue _projectDomain;
        private List<LookupValue> _summerPrograms;
        private string _projectImplementingEntity;
        private DateTime _projectStartDate;
        private string _projectTitle;
        private string _summary;
        private bool _hadCode;
        private string _researchPaper;
        private string _ReSearchDestination;
        private string _projectStatus;
        private LookupValue _projectDomainDetail;

        public string ProjectCode { get => _projectCode; set => SetProperty(ref _projectCode, value); }

        public string ProjectStatus
        {
            get => _projectStatus;
            set { SetProperty(ref _projectStatus, value); }
        }

        /// <summary>
        /// A single IbdaService instance per ProjectData serves both lookup loaders.
        /// </summary>
        private readonly IbdaService _ibdaService =new IbdaService();

        public string ProjectTitle { get => _projectTitle; set => SetProperty(ref _projectTitle, value); }

        private List<LookupValue> _projectDomains;
        /// <summary>
        /// Starts as DummyData.Languages, so the language picker has items before anything else is
        /// loaded.
        /// </summary>
        private List<LookupValue> _languages = DummyData.Languages;
        private LookupValue _summerProgram;
        private bool _isReSearchDestinationValid;

        public List<LookupValue> ProjectDomains
        {
            get => _projectDomains;
            set => SetProperty(ref _projectDomains, value);
        }

        public List<LookupValue> SummerPrograms
        {
            get => _summerPrograms;
            set => SetProperty(ref _summerPrograms, value);
        }

        public LookupValue ProjectDomain
        {
            get => _projectDomain;
            set
            {
                // ProjectDomainDetail is cleared before the new domain is stored, so a detail
                // chosen under the old domain does not survive the switch. Assigning the same
                // domain again leaves the detail in place.
                if (_projectDomain != value)
                {
                    ProjectDomainDetail = null;
                }
                SetProperty(ref _projectDomain, value);
            }
        }

        public LookupValue ProjectDomainDetail { get => _projectDomainDetail;
            set => SetProperty(ref _projectDomainDetail, value); }

        public LookupValue SummerProgram
        {
            get => _summerProgram;
            set => SetProperty(ref _summerProgram, value);
        }

        /// <summary>
        /// Each read of this property builds a new delegate. Invoking it fetches the domains,
        /// stores the list in ProjectDomains for binding and returns the whole result to the
        /// caller.
        /// </summary>
        public Func<Task<LookupListResultG>> LoadProjectDomains =>
            async () =>
            {
                var result = await _ibdaService.GetProjectDomains();
                ProjectDomains = result.ResultObject;
                return result;
            };

        /// <summary>
        /// Unlike LoadProjectDomains, this loader only returns the result and does not assign
        /// SummerPrograms, so the caller decides where the list goes.
        /// </summary>
        public Func<Task<LookupListResultG>> LoadGetSummerPrograms =>
            async () => await _ibdaService.GetSummerPrograms();

        public DateTime ProjectStartDate { get => _projectStartDate; set => SetProperty(ref _projectStartDate, value); }

        public List<LookupValue> Languages
        {
            get => _languages;
            set => SetProperty(ref _languages, value);
        }

        public LookupValue Language { get => _language; set => SetProperty(ref _language, value); }
        public string Summary { get => _summary; set => SetProperty(ref _summary, value); }
        public string Plan { get => _plan; set => SetProperty(ref _plan, value); }
        public bool IsContainProduct { get => _isContainProduct; set => SetProperty(ref _isContainProduct, value); }

        public bool IsApplyTest { get => _isApplyTest; set => SetProperty(ref _isApplyTest, value); }

        public bool IsProjectComplementary
        {
            get { return _isProjectComplementary; }
            set { SetProperty(ref _isProjectComplementary, value); }
        }

        public bool IsHavingTrainingInResearchAndInnovation
        {
            get { return _isHavingTrainingInResearchAndInnovation; }
            set { SetProperty(ref _isHavingTrainingInResearchAndInnovation, value); }
        }

        public bool IsOutputsOfEvvalixSummerPrograms
        {
            get => _isOutputsOfEvvalixSummerPrograms;
            set => SetProperty(ref _isOutputsOfEvvalixSummerPrograms, value);
        }

        public bool IsProjectTitleValid { get => _isProjectTitleValid; set => SetProperty(ref _isProjectTitleValid, value); }
        public bool IsReSearchDestinationValid { get => _isReSearchDestinationValid;
           set => SetProperty(ref _isReSearchDestinationValid,value);
        }
        public bool IsProjectDomainValid { get => _isProjectDomainValid; set => SetProperty(ref _isProjectDomainValid, value); }

        public bool IsProjectStartDateValid { get => _isProjectStartDateValid; set => SetProperty(ref _isProjectStartDateValid, value); }
        public string ProjectImplementingEntity { get => _projectImplementingEntity; set => SetProperty(ref _projectImplementingEntity, value); }

        /// <summary>
        /// The step passes only when both the title flag and the start-date flag are true. Setting
        /// it writes one value to both, for example false to mark the whole step invalid at once.
        /// </summary>
        public bool IsStepOneValid
        {
            get => IsProjectTitleValid && IsProjectStartDateValid;
            set => IsProjectTitleValid = IsProjectStartDateValid = value;
        }

        /// <summary>
        /// The domain check counts only when IsOutputsOfEvvalixSummerPrograms is true. The research
        /// destination is always required. The setter writes both flags but leaves
        /// IsOutputsOfEvvalixSummerPrograms unchanged.
        /// </summary>
        public bool IsStepFourValid
        {
            // Example: with the destination valid, summer-program output on and the domain
            // invalid, the result is false. With summer-program output off and the same flags, it
            // becomes true.
            get =>
                IsReSearchDestinationValid && ( !IsOutputsOfEvvalixSummerPrograms ||
                                               (IsOutputsOfEvvalixSummerPrograms &&
                                                IsProjectDomainValid));
            // The chained assignment runs right to left, so IsProjectDomainValid is set and
            // notified before IsReSearchDestinationValid.
            set =>
                IsReSearchDestinationValid =  IsProjectDomainValid= value;
        }
        /// <summary>
        /// Words are counted with the WordCount extension, and both bounds are inclusive: 79 words
        /// fails, 80 and 300 pass, 301 fails.
        /// </summary>
        public bool IsValidSummary(string summary)
        {
            int result = summary.WordCount();

            return result >= 80 && result <= 300;
        }

        public bool IsValidPlan(string plan)
        {
            return !string.IsNullOrEmpty(ProjectPlanFile);
        }

        /// <summary>
        /// True when ProjectPlanFile is non-null and non-empty. ProjectPlanFile is a plain
        /// auto-property without change notification, so views bound to it or to this property are
        /// not told when it changes.
        /// </summary>
        public bool HasValidPlan => !string.IsNullOrEmpty(ProjectPlanFile);

        public string ProjectPlanFile { get; set; }
        public string SummerProgramName { get; set; }
        public string ImageOneUrl { get => _imageOneUrl; set => SetProperty(ref _imageOneUrl, value); }
        public string ImageTwoUrl { get => _imageTwoUrl; set => SetProperty(ref _imageTwoUrl, value); }

        /// <summary>
        /// Plain auto-properties like this one raise no change notification, unlike the
        /// SetProperty-backed ones around them, so a view sees their new values only when it reads
        /// them again.
        /// </summary>
        public int? ArbitratorTotalEvaluations { get; set; }
        /// <summary>
        /// Backed by the field _hadCode, but notifications are raised under the name
        /// HasProjectCode.
        /// </summary>
        public bool HasProjectCode { get => _hadCode; set => SetProperty(ref _hadCode, value); }
        public bool IsUserProjectFileSaved { get; set; }
        public string ScientificCommitteeEmail { get; set; }
        public string CentralExhibitionEvaluationTypeName { get; set; }
        public string CentralExhibitionEvaluationFullName { get; set; }
        public long userId { get; set; }
        public long FirstStudentUserID { get; set; }
        public long SupervisorUserID { get; set; }
        public string QuestinAnswer { get; set; }
        public string SurveyAnswer { get; set; }
        public string ResearchPaper { get => _researchPaper; set => SetProperty(ref _researchPaper,value); }
        public string ReSearchDestination { get => _ReSearchDestination; set => SetProperty(ref _ReSearchDestination, value); }
        public string AcademicSupervisorName { get; set; }
        public string AcademicSupervisorMobile { get; set; }

        public string AcademicSupervisorEmail { get; set; }
        public List<ProjectAttachmentDTO> projectAttachmentList { get; set; }
    }

    /// <summary>
    /// One entry of projectAttachmentList. Only Name and AttachmentURL notify on change, so a bound
    /// view updates live only for those two.
    /// </summary>
    public class ProjectAttachmentDTO : NotifyPropertyChange
    {
        private string _name;
        private string _attachmentURL;

        public int ID { get; set; }
        public string Name { get => _name; set => SetProperty(ref _name, value); }

        public string AttachmentURL { get => _attachmentURL; set => SetProperty(ref _attachmentURL, value); }

        public int ProjectID { get; set; }

        public long CreatedBy { get; set; }

        public DateTime Created { get; set; }

        /// <summary>
        /// Nullable, so an attachment may carry no approver ID.
        /// </summary>
        public long? ApprovedBy { get; set; }

        public string StatusName { get; set; }

        public string StatusCode { get; set; }
        public string AttachmentRejectReason { get; set; }
        public bool CanDeleteIt { get; set; }
        public bool IsDeleted { get; set; }
    }
}
