using System;
using RenbeBex.Models;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;

namespace RenbeBex.Services.TrainingService.Contracts
{
    /// <summary>The student's registration in a track (one per user and track).</summary>
    public class Registeration : NotifyPropertyChange
    {
        /// <summary>
        /// Nullable, like the flags below, so a value never set can be told apart from 0 or false.
        /// </summary>
        public int? ID { get; set; }
        public TrainingUser User { get; set; }
        public int? NominationStudentID { get; set; }
        public string PassportEnglishName { get; set; }
        public string OtherEmailAddress { get; set; }
        public string OtherHowDidYouKnow { get; set; }
        public long? CreatedBy { get; set; }
        public bool? PassedExemptionRequestStep { get; set; }
        public bool? IsRequestingExemption { get; set; }
        public bool? IsSupportedByTakafulCharityFoundation { get; set; }
        public bool? IsHavingLegalStatusAsInsolvencyInstrument { get; set; }
        public bool? IsSonsOfMartyrs { get; set; }
        public bool? IsRelatedToCharities { get; set; }
        public bool? IsFamiliesRegisteredInSocialSecurity { get; set; }
    }

    public class TrainingUser
    {
        /// <summary>
        /// This is an int, while the clients take user ids as long.
        /// </summary>
        public int UserId { get; set; }
        public string Mobile { get; set; }
        public LookupValue Class { get; set; }
    }

    /// <summary>A program track open to the student.</summary>
    public class TrackName
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    public class ProgramShortDetails
    {
        public int ID { get; set; }
        public string ProgramName { get; set; }
    }

    public class LookUp
    {
        public int ID { get; set; }
        public string ArabicName { get; set; }
    }

    public class SystemPeriod
    {
        public int Id { get; set; }
    }

    public class QuestionnaireAnswers
    {
        public int Id { get; set; }
        public string Answer { get; set; }
    }

    /// <summary>The refund record of a cancelled course.</summary>
    public class CanceledStudentCourseHaveRefund
    {
        public int ID { get; set; }
        public int StudentCourseID { get; set; }
        public string Refund_Number { get; set; }
        public string Refund_StatusName { get; set; }
        /// <summary>
        /// TotalRefund and TotalCourseFees are taken as the server sends them; nothing here works
        /// one out from the other.
        /// </summary>
        public decimal TotalRefund { get; set; }
        public decimal TotalCourseFees { get; set; }
        /// <summary>
        /// Not nullable, unlike IsRefundRequestAdded, so it always holds some DateTime.
        /// </summary>
        public DateTime LastRefundDate { get; set; }
        public bool? IsRefundRequestAdded { get; set; }
        public string RefundReason { get; set; }
    }

    public class SaveStudnetCourse_Cancelation
    {
        public int StudentCourseID { get; set; }
        public string Reason { get; set; }
        public long UserID { get; set; }
        public LookupValue RefundScienario { get; set; }
    }

    /// <summary>A program report the student uploads for approval.</summary>
    public class ProgramNominationStudentAggreementRequests
    {
        public int Id { get; set; }
        public LookupValue ApprovalStatus { get; set; }
        public string FileUrl { get; set; }
        public string Notes { get; set; }
        public Program Program { get; set; }
        public int? ProgramNominationStudentId { get; set; }
        public User CreatedBy { get; set; }
    }

    /// <summary>
    /// Numbered from 1 with no 0 member, so the default value of this enum matches none of the
    /// named statuses.
    /// </summary>
    public enum ProgramNominationStudentAggreementRequestsStatus
    {
        Requested = 1,
        Accepted = 2,
        Rejected = 3,
        Returned = 4
    }

    public class TransportationApplyModel
    {
    }
}
