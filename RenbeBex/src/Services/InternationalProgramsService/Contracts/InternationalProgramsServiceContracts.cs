using System;
using System.Linq;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services.CommonContracts;
using Newtonsoft.Json;

namespace RenbeBex.Services.InternationalProgramsService.Contracts
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public class LinkProgramStudentFollowupFile : FollowUpFileBase 
    {
        [JsonProperty("LinkProgramStudentID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? LinkProgramStudentID { get; set; }
    
        [JsonProperty("IsLocked", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsLocked { get; set; }
    
        [JsonProperty("ModifiedByUserFullName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ModifiedByUserFullName { get; set; }
    
        [JsonProperty("StudentFullName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string StudentFullName { get; set; }
    
        [JsonProperty("ProgramName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ProgramName { get; set; }
    
        [JsonProperty("ProgramShortName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ProgramShortName { get; set; }
    
        [JsonProperty("CurrentFollowUpStatusName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CurrentFollowUpStatusName { get; set; }
    
        [JsonProperty("PartnerName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string PartnerName { get; set; }
    
        [JsonProperty("CurrentFollowUpStatusID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? CurrentFollowUpStatusID { get; set; }
    
        [JsonProperty("ManageFileFollowUpStatusID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManageFileFollowUpStatusID { get; set; }
    
        [JsonProperty("PartnerID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? PartnerID { get; set; }
    
        [JsonProperty("ProgramID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ProgramID { get; set; }
    
        [JsonProperty("CoordinatorName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CoordinatorName { get; set; }
    
        [JsonProperty("CoordinatorEmail", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CoordinatorEmail { get; set; }
    
        [JsonProperty("CoordinatorPhoneNumber", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CoordinatorPhoneNumber { get; set; }

        [JsonProperty("ProgramFilePath", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ProgramFilePath { get; set; }

        [JsonProperty("Email", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Email { get; set; }

        [JsonProperty("PhoneNumber", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string PhoneNumber { get; set; }

        [JsonProperty("FollowUpTerminated", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? FollowUpTerminated { get; set; }

        [JsonProperty("FollowUpTerminationReasonID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? FollowUpTerminationReasonID { get; set; }

        [JsonProperty("FollowUpTerminationReasonName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string FollowUpTerminationReasonName { get; set; }

        [JsonProperty("IsRelatedCourses", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? IsRelatedCourses { get; set; }
    }
    public class Payment 
    {
        [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }
    
        [JsonProperty("UserPersonID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string UserPersonID { get; set; }
    
        [JsonProperty("UserArabicFullName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string UserArabicFullName { get; set; }
    
        [JsonProperty("IBAN", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string IBAN { get; set; }
    
        [JsonProperty("PayStatus", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string PayStatus { get; set; }
    
        [JsonProperty("PayStatusName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string PayStatusName { get; set; }
    
        [JsonProperty("ExceptionReason", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ExceptionReason { get; set; }
    
        [JsonProperty("CreatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }
    
        [JsonProperty("RegistrationID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? RegistrationID { get; set; }
    
        [JsonProperty("Fees", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Fees { get; set; }
    
        [JsonProperty("BillingRequestID_Map", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? BillingRequestID_Map { get; set; }
    
        [JsonProperty("BillingAccount", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string BillingAccount { get; set; }
    
        [JsonProperty("Created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }
    
        [JsonProperty("IsDeleted", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsDeleted { get; set; }
    
        [JsonProperty("DeletedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? DeletedBy { get; set; }
    
        [JsonProperty("DeletedOn", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? DeletedOn { get; set; }
    }
    public class PaymentSettingIDs
    {

        public const int ParticipationCost = 1;
        public const int PaymentInstructions = 2;
        public const int AvailableDaysForPayment = 3;
        public const int AvailableDaysForRefund = 4;
    }
    public class PaymentSettings : System.Collections.Generic.List<PaymentSettingsItem>
    {
        public PaymentSettings()
        {

        }
        public PaymentSettings(System.Collections.Generic.List<PaymentSettingsItem> list)
        {
            this.AddRange(list);
        }
        [JsonIgnore]
        public int ParticipationCost
        {
            get
            {

                var item = this.FirstOrDefault(i => i.Id == PaymentSettingIDs.ParticipationCost);
                if (item == null)
                    return 0;
                return item.Value.ToInt();
            }
        }
        [JsonIgnore]
        public int AvailableDaysForPayment
        {
            get
            {

                var item = this.FirstOrDefault(i => i.Id == PaymentSettingIDs.AvailableDaysForPayment);
                if (item == null)
                    return 0;
                return item.Value.ToInt();
            }
        }
        [JsonIgnore]
        public int AvailableDaysForRefund
        {
            get
            {
                var item = this.FirstOrDefault(i => i.Id == PaymentSettingIDs.AvailableDaysForRefund);
                if (item == null)
                    return 0;
                return item.Value.ToInt();
            }
        }
    }

    public class PaymentSettingsItem
    {
        [JsonProperty("ID")]
        public int Id { get; set; }
        public string Description { get; set; }
        public string Value { get; set; }
    }

    public class PaymentsRequestDetails : ApiObject
    {
        public int? ID { get; set; }
        public string NationalId { get; set; }
        public string UserArabicFullName { get; set; }
        public string Email { get; set; }
        public long BeneficaryUserId { get; set; }
        public string Mobile { get; set; }
        public string BillingAccount { get; set; }
        public double? BillAmount { get; set; }
        public long BillingRequestID { get; set; }
        public string PayStatus { get; set; }
        public string Created { get; set; }
        public string ExceptionReason { get; set; }
        public string PayStatusName { get; set; }
        public string ExemptionStatusCode { get; set; }
        public string ExemptionStatus { get; set; }

        public int? RefundStatusID { get; set; }
        public int? RefundRequestId { get; set; }
        public string RefundRejectReason { get; set; }
        public string RefundScienario { get; set; }
        public string RefundStatus { get; set; }
        public double? RefundAmount { get; set; }
        public int? RefundDays { get; set; }
        public int? PaymentDays { get; set; }
        public string ProgramName { get; set; }
        public int ProgramID { get; set; }
        public int AcceptanceDetailID { get; set; }
        public string PaymentDate { get; set; }
        [JsonIgnore]
        public bool HasRefundRequest { get => RefundStatusID != null; }
        public DateTime? PayDate { get; set; }

        public DateTime? BillDate { get; set; }

        public int? ID1 { get; set; }

        public int? AdminCoordinatorId { get; set; }

        public int? Reason { get; set; }

        public string RefundReason { get; set; }

        public string ReissueRequestNotes { get; set; }

        public int? BillsReissueRequestStatusID { get; set; }

        public string ReissueRequestStatus { get; set; }

        public string ExceeptRequestNotes { get; set; }

        [JsonIgnore]
        public RequestType RequestType
        {
            get
            {
                if (RefundStatusID.HasValue)
                {
                    return RequestType.RefundRequest;
                }
                else if (BillsReissueRequestStatusID.HasValue)
                {
                    return RequestType.ReissueRequest;
                }
                else if (ExemptionStatusCode != null)
                {
                    return RequestType.ExemptionRequest;
                }
                return RequestType.None;
            }
        }
    }

    public class PaymentStatus
    {
        public const string NotPaid = "SPS01";
        public const string Paid = "SPS02";
        public const string Exemption = "SPS03";
        public const string Pending = "SPS04";
        public const string Refunded = "SPS05";
        public const string Expired = "SPS06";
        public const string RefundRejected = "SPS07";
    }

    public class RefundRequest 
    {
        [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }
    
        [JsonProperty("PaymentID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? PaymentID { get; set; }
    
        [JsonProperty("RefundStatusID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? RefundStatusID { get; set; }
    
        [JsonProperty("RefundedAmount", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public double? RefundedAmount { get; set; }
    
        [JsonProperty("RefundStatusName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string RefundStatusName { get; set; }
    
        [JsonProperty("ReasonId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ReasonId { get; set; }
    
        [JsonProperty("Reason", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Reason { get; set; }
    
        [JsonProperty("RejectedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? RejectedBy { get; set; }
    
        [JsonProperty("RejectedReason", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string RejectedReason { get; set; }

        [JsonProperty("RefundScienarioID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? RefundScienarioID { get; set; }

        [JsonProperty("RefundScienatioName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string RefundScienatioName { get; set; }

        [JsonProperty("CreatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        [JsonProperty("ModifiedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? ModifiedBy { get; set; }

        [JsonProperty("RefundRequestID_Map", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? RefundRequestID_Map { get; set; }
    }
    public class RefundRequestStatusIDs
    {
        public const int SuspendedOnCoordinator = 1;
        public const int SuspendedOnSupervisor = 2;
        public const int SuspendedOnManager = 3;
        public const int Rejected = 10;
        public const int Approved = 20;
    }
    public class RefundScienatrioIds
    {
        public const int FeesByStudent = 1;
        public const int FeesByEvvalix = 2;
    }
    public class ReIssueRequestStatusIDs
    {
        public const int SuspendedOnCoordinator = 1;
        public const int SuspendedOnSupervisor = 2;
        public const int Rejected = 3;
        public const int Approved = 4;
    }
    public class Scores 
    {
        [JsonProperty("Result")]
        public int Result { get; set; }

        [JsonProperty("QyiasScore")]
        public string QyiasScore { get; set; }

        [JsonProperty("STEPScore")]
        public string StepScore { get; set; }

    }

    public class UserBase: NotifyPropertyChange
    {
        [JsonProperty("UserId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? UserId { get; set; }
    
        [JsonProperty("FullName33", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Fullname { get; set; }
    
        [JsonProperty("Email", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Email { get; set; }
    
        [JsonProperty("Mobile", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Mobile { get => _mobile; set => SetProperty(ref _mobile, value); }
        private string _mobile;
        
        [JsonProperty("PersonalId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string PersonalId { get; set; }
    
        [JsonProperty("Qiyas", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Qiyas { get; set; }
    
        [JsonProperty("Step", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Step { get; set; }
    
        [JsonProperty("EvvalixExam", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? EvvalixExam { get; set; }
    
        [JsonProperty("ExamRequired", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? ExamRequired { get; set; }
    
        [JsonProperty("catId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? CatId { get; set; }
    }
}
