/*
 * Holds one fee-exemption record exchanged as JSON through Newtonsoft, with every mapped member
 * nullable and tagged to skip nulls. A null is then left out when the object is serialized, and a
 * JSON null is skipped on read, so the member keeps its prior value. Four bool? flags store into
 * private fields through SetProperty from the NotifyPropertyChange base, while all other members
 * are plain auto-properties. Four auto-property bools carry no JsonProperty attribute, so
 * Newtonsoft still maps them under their own names and always writes them, because they cannot be
 * null.
 */
using Newtonsoft.Json;
using System;
using RenbeBex.Models;

namespace RenbeBex.Services.TamayuzService.Contracts
{
    public class ExemptFeeRequest : NotifyPropertyChange
    {
        /// <summary>
        /// With NullValueHandling.Ignore, a JSON null leaves this unset rather than failing. If no
        /// ID is set, the key is omitted from the output entirely.
        /// </summary>
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [JsonProperty("RegistrationID", NullValueHandling = NullValueHandling.Ignore)]
        public int? RegistrationID { get; set; }

        [JsonProperty("ExemptionStatusCode", NullValueHandling = NullValueHandling.Ignore)]
        public string ExemptionStatusCode { get; set; }

        [JsonProperty("ExemptionStatusName", NullValueHandling = NullValueHandling.Ignore)]
        public string ExemptionStatusName { get; set; }

        [JsonProperty("EvidenceReportURL", NullValueHandling = NullValueHandling.Ignore)]
        public string EvidenceReportURL { get; set; }

        [JsonProperty("StudentIdentityURL", NullValueHandling = NullValueHandling.Ignore)]
        public string StudentIdentityURL { get; set; }

        [JsonProperty("GuardianIdentityOrFamilyRecordURL", NullValueHandling = NullValueHandling.Ignore)]
        public string GuardianIdentityOrFamilyRecordURL { get; set; }

        [JsonProperty("RejectOrReturnNotes", NullValueHandling = NullValueHandling.Ignore)]
        public string RejectOrReturnNotes { get; set; }

        [JsonProperty("RejectedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long? RejectedBy { get; set; }

        /// <summary>
        /// DateTimeOffset keeps the offset sent in the JSON, so a value ending in +03:00 reads back
        /// with that same offset, unlike the DateTime? fields in FollowUpLookUp and PaymentDetails.
        /// </summary>
        [JsonProperty("RejectedDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? RejectedDate { get; set; }

        [JsonProperty("CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        [JsonProperty("AssignedTo", NullValueHandling = NullValueHandling.Ignore)]
        public long? AssignedTo { get; set; }

        [JsonProperty("AssignedToEmail", NullValueHandling = NullValueHandling.Ignore)]
        public string AssignedToEmail { get; set; }

        [JsonProperty("Created", NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? Created { get; set; }

        [JsonProperty("CreatedByFullName", NullValueHandling = NullValueHandling.Ignore)]
        public string CreatedByFullName { get; set; }

        [JsonProperty("Mobile", NullValueHandling = NullValueHandling.Ignore)]
        public string Mobile { get; set; }

        [JsonProperty("CreatedByEmail", NullValueHandling = NullValueHandling.Ignore)]
        public string CreatedByEmail { get; set; }

        [JsonProperty("ModifiedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long? ModifiedBy { get; set; }

        [JsonProperty("Modified", NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? Modified { get; set; }

        [JsonProperty("ModifiedByFullName", NullValueHandling = NullValueHandling.Ignore)]
        public string ModifiedByFullName { get; set; }

        [JsonProperty("IdentityNo", NullValueHandling = NullValueHandling.Ignore)]
        public string IdentityNo { get; set; }

        /// <summary>
        /// The attribute spans two lines only for length. It is the same mapping and null rule as
        /// the single-line members above.
        /// </summary>
        [JsonProperty("FamiliesRegisteredInSocialSecurityReportURL",
            NullValueHandling = NullValueHandling.Ignore)]
        public string FamiliesRegisteredInSocialSecurityReportURL { get; set; }

        [JsonProperty("RelatedToCharitiesReportURL", NullValueHandling = NullValueHandling.Ignore)]
        public string RelatedToCharitiesReportURL { get; set; }

        [JsonProperty("SonsOfMartyrsReportURL", NullValueHandling = NullValueHandling.Ignore)]
        public string SonsOfMartyrsReportURL { get; set; }

        [JsonProperty("HavingLegalStatusAsInsolvencyInstrumentReportURL",
            NullValueHandling = NullValueHandling.Ignore)]
        public string HavingLegalStatusAsInsolvencyInstrumentReportURL { get; set; }

        /// <summary>
        /// These four have no JsonProperty attribute and are non-nullable, so they serialize as
        /// true or false under their C# names. A missing key on read leaves them false.
        /// </summary>
        public bool HasRequest { get; set; }
        public bool IsRejected { get; set; }
        public bool CanEdit { get; set; }
        public bool CanCancel { get; set; }

        /// <summary>
        /// Explicit null is the same as the default for bool?. Null means no answer, distinct from
        /// an explicit false.
        /// </summary>
        private bool? _isFamiliesRegisteredInSocialSecurity = null;

        /// <summary>
        /// Each flag sits beside a ReportURL string property of the same stem. Each is the only
        /// kind of member here whose setter goes through SetProperty.
        /// </summary>
        [JsonProperty("IsFamiliesRegisteredInSocialSecurity", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsFamiliesRegisteredInSocialSecurity
        {
            get => _isFamiliesRegisteredInSocialSecurity;
            // Routing the write through SetProperty in the NotifyPropertyChange base is what
            // separates these four setters from the auto-properties. Keep any new flag of this
            // kind on the same pattern.
            set => SetProperty(ref _isFamiliesRegisteredInSocialSecurity, value);
        }

        private bool? _isRelatedToCharities = null;

        [JsonProperty("IsRelatedToCharities", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsRelatedToCharities
        {
            get => _isRelatedToCharities;
            set => SetProperty(ref _isRelatedToCharities, value);
        }

        private bool? _isSonsOfMartyrs = null;

        [JsonProperty("IsSonsOfMartyrs", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsSonsOfMartyrs
        {
            get => _isSonsOfMartyrs;
            set => SetProperty(ref _isSonsOfMartyrs, value);
        }

        private bool? _isHavingLegalStatusAsInsolvencyInstrument = null;

        [JsonProperty("IsHavingLegalStatusAsInsolvencyInstrument", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsHavingLegalStatusAsInsolvencyInstrument
        {
            get => _isHavingLegalStatusAsInsolvencyInstrument;
            set => SetProperty(ref _isHavingLegalStatusAsInsolvencyInstrument, value);
        }
    }
}
