using Newtonsoft.Json;
using System;



namespace RenbeBex.Services.InternationalProgramsService.Contracts
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ExemptionFeeRequest : RenbeBex.Models.NotifyPropertyChange
    {
        private bool _isRelatedTheFollowingcategories;
        private string _evidenceReportURL;
        private string _studentIdentityURL;
        private string _guardianIdentityOrFamilyRecordURL;
        
        [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }
        
        [JsonProperty("RegistrationID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? RegistrationID { get; set; }
        
        [JsonProperty("IsRequestingExemption", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsRequestingExemption { get; set; }
        
        [JsonProperty("IsRelatedTheFollowingcategories", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsRelatedTheFollowingcategories 
        {
            get { return _isRelatedTheFollowingcategories; }
            set
            {
                SetProperty(ref _isRelatedTheFollowingcategories, value);
            }
        }
        
        [JsonProperty("ExemptionStatusCode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ExemptionStatusCode { get; set; }
        
        [JsonProperty("ExemptionStatusName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ExemptionStatusName { get; set; }
        
        [JsonProperty("EvidenceReportURL", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EvidenceReportURL
        {
            get { return _evidenceReportURL; }
            set
            {
                SetProperty(ref _evidenceReportURL, value);
            }
        }
        
        [JsonProperty("StudentIdentityURL", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string StudentIdentityURL
        {
            get { return _studentIdentityURL; }
            set
            {
                SetProperty(ref _studentIdentityURL, value);
            }
        }
        
        [JsonProperty("GuardianIdentityOrFamilyRecordURL", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string GuardianIdentityOrFamilyRecordURL
        {
            get { return _guardianIdentityOrFamilyRecordURL; }
            set
            {
                SetProperty(ref _guardianIdentityOrFamilyRecordURL, value);
            }
        }
        
        [JsonProperty("RejectOrReturnNotes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string RejectOrReturnNotes { get; set; }
        
        [JsonProperty("RejectedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? RejectedBy { get; set; }
        
        [JsonProperty("RejectedDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.DateTime? RejectedDate { get; set; }
        
        [JsonProperty("CreatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }
        
        [JsonProperty("AssignedTo", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? AssignedTo { get; set; }
        
        [JsonProperty("AssignedToEmail", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string AssignedToEmail { get; set; }
        
        [JsonProperty("Created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.DateTime? Created { get; set; }
        
        [JsonProperty("CreatedByFullName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CreatedByFullName { get; set; }
        
        [JsonProperty("Mobile", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Mobile { get; set; }
        
        [JsonProperty("CreatedByEmail", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CreatedByEmail { get; set; }
        
        [JsonProperty("ModifiedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? ModifiedBy { get; set; }
        
        [JsonProperty("Modified", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.DateTime? Modified { get; set; }
        
        [JsonProperty("ModifiedByFullName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ModifiedByFullName { get; set; }
        
        [JsonProperty("IdentityNo", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string IdentityNo { get; set; }
        
        [JsonProperty("IsAddedByAdmin", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsAddedByAdmin { get; set; }
    }

}
