using System.Collections.Generic;
using RenbeBex.Models;
using Xamarin.Forms;

namespace RenbeBex.Services.IbdaService
{
    /// <summary>Base address of the portal's services (the Ibda routes add their service prefix).</summary>
    public static class BaseUris
    {
        /// <summary>
        /// Same host as IbdaClientBase.BaseUrl, without its "/Ibda" prefix.
        /// </summary>
        public const string BASE_URL = "https://api.portal.example";
    }

    /// <summary>The competition registration of a user (RegisterationV2).</summary>
    public class Registration
    {
        public int ID { get; set; }
        public long UserID { get; set; }
    }

    public class LookUp
    {
        public int ID { get; set; }
        public string ArabicName { get; set; }
    }

    /// <summary>A required form of the project completion step; FileCode decides whether it is asked for.</summary>
    public class ProjectFile : NotifyPropertyChange
    {
        public int FileID { get; set; }
        public string FileCode { get; set; }
        public string ArabicName { get; set; }
        public string EnglishName { get; set; }
        public string ArabicFilePath { get; set; }
        public string EnglishFilePath { get; set; }
        string _newFileURL;
        public string NewFileURL { get => _newFileURL; set => SetProperty(ref _newFileURL, value); }
    }

    /// <summary>A file the student uploaded for the project, with its review status (AttachmentsStatusTypes).</summary>
    public class UserProjectFile : NotifyPropertyChange
    {
        public int? ID { get; set; }
        public int ProjectID { get; set; }
        public string Name { get; set; }
        public string AttachmentTypeCode { get; set; }
        public string AttachmentURL { get; set; }
        public string ProjectFileArURL { get; set; }
        public string StatusCode { get; set; }
        public string StatusName { get; set; }
        public bool? IsDeleted { get; set; }
        public string AttachmentRejectReason { get; set; }
        string _newFileURL;
        public string NewFileURL { get => _newFileURL; set => SetProperty(ref _newFileURL, value); }
        /// <summary>
        /// These are plain properties with no change notification; only NewFileURL raises
        /// PropertyChanged. A binding sees later changes to these, or to StatusCode, IsRejected or
        /// Color, only when it re-reads them.
        /// </summary>
        public bool UploadFileVisible { get; set; }
        public bool ReturnFileVisible { get; set; }
        public bool IsRejected => StatusCode == AttachmentsStatusTypes.Returned || StatusCode == AttachmentsStatusTypes.Rejected;
        /// <summary>
        /// Returned or Rejected shows red and Published shows green. Every other code, a null
        /// StatusCode included, shows orange.
        /// </summary>
        public Color Color => IsRejected ? Color.FromHex("#E74C3C") : StatusCode == AttachmentsStatusTypes.Published ? Color.FromHex("#27AE60") : Color.FromHex("#F39C12");
    }

    public class ProjectUserFilesDTO
    {
        public bool IsUpdated { get; set; }
        public int ProjectID { get; set; }
        public int UserID { get; set; }
        public List<UserProjectFile> UserAttachment { get; set; }
    }

    public class ProjectCompletionQuestionsAnswersDTO
    {
        public int CurrentUserId { get; set; }
        public int ProjectId { get; set; }
        public int ProjectStatusId { get; set; }
        public List<string> QuestionsAnswers { get; set; }
    }

    /// <summary>A saved answer of the project's survey.</summary>
    public class ProjectAnswer
    {
        public int QuestionID { get; set; }
        public int AnswerID { get; set; }
        public string Description { get; set; }
        public bool IsSelected { get; set; }
    }

    /// <summary>The counts of a judge's assigned projects.</summary>
    public class ArbitratorAssignProjectsCount
    {
        public int TotalArbitratorProjectCount { get; set; }
        public int TotalAssignedProjectCount { get; set; }
        public int TotalUnderAbitrationProjectCount { get; set; }
        public int TotalAbitratedProjectCount { get; set; }
    }

    /// <summary>The central exhibition evaluator's evaluation of a project.</summary>
    public class ProjectCentralExhibitionEvaluation
    {
        public long ID { get; set; }
        public string EvaluatorOfCentralExhibitionNote { get; set; }
        public string EvaluatorOfCentralExhibitionNoteForStudent { get; set; }
        public LookUp CentralExhibitionEvaluationType { get; set; }
    }

    /// <summary>The groups of the judging criteria (ArbitratorProjectCriteriaResults.Type).</summary>
    public enum ArbitrationCriteriaType
    {
        /// <summary>
        /// Members take the values 0, 1 and 2 in this order; reordering or inserting a member
        /// changes those values.
        /// </summary>
        ProjectSummary,
        ProjectPlan,
        ProjectOther
    }

    /// <summary>One mark a judge can give a criterion, with its text.</summary>
    public class ArbitrationCriteriaOption : NotifyPropertyChange
    {
        public int CriteriaId { get; set; }
        public int Mark { get; set; }
        public string Option { get; set; }
        public string MarkAsString { get; set; }
        bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            // Every colour below depends on IsSelected and raises no change of its own, so each is
            // announced here. A new IsSelected-based property must be added to this list.
            set { SetProperty(ref _isSelected, value); OnPropertyChanged(nameof(BackgroundColor)); OnPropertyChanged(nameof(BorderColor)); OnPropertyChanged(nameof(TextColor)); OnPropertyChanged(nameof(CheckBoxColor)); }
        }
        public Color BackgroundColor => IsSelected ? Color.FromHex("#ECF1FF") : Color.White;
        public Color BorderColor => IsSelected ? Color.FromHex("#3B5998") : Color.LightGray;
        public Color TextColor => IsSelected ? Color.FromHex("#3B5998") : Color.Black;
        public Color CheckBoxColor => IsSelected ? Color.FromHex("#3B5998") : Color.Gray;
    }
}
