/*
 * Fee-exemption request exchanged with the service as JSON through Newtonsoft.Json and bound to
 * views. Each property carries the same JsonProperty settings: the key must appear in incoming
 * JSON but may be null. A null value is left out when writing, and a null read from JSON is
 * skipped, so the property keeps its current value. Document URLs and the four yes/no flags, each
 * paired with a report URL, plus IsRequestingExemption, go through SetProperty so bound views see
 * changes; the rest are plain. Two text properties start with translated placeholder text, which
 * survives a null in incoming JSON.
 */
using RenbeBex.Models;
using Newtonsoft.Json;
using System;
using static RenbeBex.MarkupExtension.TranslateExtension;

namespace RenbeBex.Services.TrainingService.Contracts
{
    public class ExemptFeeRequest : NotifyPropertyChange
    {
        /// <summary>
        /// A null ID is dropped from the written JSON rather than sent as null.
        /// </summary>
        [JsonProperty("ID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [JsonProperty("RegistrationID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? RegistrationID { get; set; }
        
        [JsonProperty("ExemptionStatusCode", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string ExemptionStatusCode { get; set; }


        /// <summary>
        /// Starts as translated placeholder text. Because nulls are ignored on reading, a response
        /// with a null status name leaves this text in place, and the text is written out unless
        /// the property is set to null.
        /// </summary>
        string _exemptionStatusName = Translate("The request has not yet been sent");
        [JsonProperty("ExemptionStatusName", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string ExemptionStatusName
        {
            get { return _exemptionStatusName; }

            set { SetProperty(ref _exemptionStatusName, value); }
        }

        /// <summary>
        /// Document URLs notify on change, so a bound view shows a new value as soon as it is
        /// assigned.
        /// </summary>
        string _evidenceReportURL;
        [JsonProperty("EvidenceReportURL", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string EvidenceReportURL
        {
            get { return _evidenceReportURL; }

            set { SetProperty(ref _evidenceReportURL, value); }
        }

        string _studentIdentityURL;
        [JsonProperty("StudentIdentityURL", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string StudentIdentityURL
        {
            get { return _studentIdentityURL; }

            set { SetProperty(ref _studentIdentityURL, value); }
        }

        string _guardianIdentityOrFamilyRecordURL;
        [JsonProperty("GuardianIdentityOrFamilyRecordURL", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string GuardianIdentityOrFamilyRecordURL
        {
            get { return _guardianIdentityOrFamilyRecordURL; }

            set { SetProperty(ref _guardianIdentityOrFamilyRecordURL, value); }
        }


        /// <summary>
        /// Same placeholder pattern as ExemptionStatusName, but as a plain auto-property, so
        /// replacing the text later does not notify a bound view.
        /// </summary>
        [JsonProperty("RejectOrReturnNotes", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string RejectOrReturnNotes { get; set; } = Translate("System administrator notes will appear here.");

        /// <summary>
        /// User ids are long?; a null id is omitted when writing.
        /// </summary>
        [JsonProperty("RejectedBy", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public long? RejectedBy { get; set; }

        [JsonProperty("RejectedDate", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? RejectedDate { get; set; }

        [JsonProperty("CreatedBy", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        [JsonProperty("AssignedTo", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public long? AssignedTo { get; set; }

        [JsonProperty("AssignedToEmail", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string AssignedToEmail { get; set; }

        /// <summary>
        /// Timestamps are nullable; a null in incoming JSON is skipped, so the property keeps
        /// whatever value it already had.
        /// </summary>
        [JsonProperty("Created", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }

        [JsonProperty("CreatedByFullName", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string CreatedByFullName { get; set; }

        [JsonProperty("Mobile", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Mobile { get; set; }

        [JsonProperty("CreatedByEmail", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string CreatedByEmail { get; set; }

        [JsonProperty("ModifiedBy", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public long? ModifiedBy { get; set; }

        [JsonProperty("Modified", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Modified { get; set; }

        [JsonProperty("ModifiedByFullName", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string ModifiedByFullName { get; set; }

        [JsonProperty("IdentityNo", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string IdentityNo { get; set; }

        
        /// <summary>
        /// Three-state value: null is left out of the written JSON, while true and false are both
        /// sent. It is paired with the report URL below, and nothing here clears or checks that URL
        /// when the flag changes.
        /// </summary>
        bool? _IsFamiliesRegisteredInSocialSecurity;
        [JsonProperty("IsFamiliesRegisteredInSocialSecurity", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsFamiliesRegisteredInSocialSecurity
        {
            get { return _IsFamiliesRegisteredInSocialSecurity; }

            set { SetProperty(ref _IsFamiliesRegisteredInSocialSecurity, value); }
        }

        string _FamiliesRegisteredInSocialSecurityReportURL;
        [JsonProperty("FamiliesRegisteredInSocialSecurityReportURL", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string FamiliesRegisteredInSocialSecurityReportURL
        {
            get { return _FamiliesRegisteredInSocialSecurityReportURL; }

            set { SetProperty(ref _FamiliesRegisteredInSocialSecurityReportURL, value); }
        }




        /// <summary>
        /// Same flag-and-report-URL pair as the social security one above.
        /// </summary>
        bool? _IsRelatedToCharities;
        [JsonProperty("IsRelatedToCharities", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsRelatedToCharities
        {
            get { return _IsRelatedToCharities; }

            set { SetProperty(ref _IsRelatedToCharities, value); }
        }

        string _RelatedToCharitiesReportURL;
        [JsonProperty("RelatedToCharitiesReportURL", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string RelatedToCharitiesReportURL
        {
            get { return _RelatedToCharitiesReportURL; }

            set { SetProperty(ref _RelatedToCharitiesReportURL, value); }
        }




        /// <summary>
        /// Same pattern again; nothing in this class requires a report URL when a flag is true.
        /// </summary>
        bool? _IsSonsOfMartyrs;
        [JsonProperty("IsSonsOfMartyrs", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsSonsOfMartyrs
        {
            get { return _IsSonsOfMartyrs; }

            set { SetProperty(ref _IsSonsOfMartyrs, value); }
        }

        string _SonsOfMartyrsReportURL;
        [JsonProperty("SonsOfMartyrsReportURL", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string SonsOfMartyrsReportURL
        {
            get { return _SonsOfMartyrsReportURL; }

            set { SetProperty(ref _SonsOfMartyrsReportURL, value); }
        }




        bool? _IsHavingLegalStatusAsInsolvencyInstrument;
        [JsonProperty("IsHavingLegalStatusAsInsolvencyInstrument", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsHavingLegalStatusAsInsolvencyInstrument
        {
            get { return _IsHavingLegalStatusAsInsolvencyInstrument; }

            set { SetProperty(ref _IsHavingLegalStatusAsInsolvencyInstrument, value); }
        }

        string _HavingLegalStatusAsInsolvencyInstrumentReportURL;
        [JsonProperty("HavingLegalStatusAsInsolvencyInstrumentReportURL", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string HavingLegalStatusAsInsolvencyInstrumentReportURL
        {
            get { return _HavingLegalStatusAsInsolvencyInstrumentReportURL; }

            set { SetProperty(ref _HavingLegalStatusAsInsolvencyInstrumentReportURL, value); }
        }




        /// <summary>
        /// Unlike the four flags above, this one has no report URL of its own; like them, a null is
        /// left out when writing.
        /// </summary>
        bool? _IsRequestingExemption;
        [JsonProperty("IsRequestingExemption", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsRequestingExemption
        {
            get { return _IsRequestingExemption; }

            set { SetProperty(ref _IsRequestingExemption, value); }
        }
    }
}
