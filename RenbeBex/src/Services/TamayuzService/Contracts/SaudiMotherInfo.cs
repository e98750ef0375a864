/*
 * Holds one Saudi-mother record as exchanged in JSON through Json.NET attributes: identity and
 * contact fields, document image URLs, the approval value with rejection details, and audit
 * stamps. Every attributed property is nullable or a reference type and uses
 * NullValueHandling.Ignore, so absent or null JSON values leave it null and nulls are left out
 * when the object is written. Only SaudiMotherChk routes its setter through the base class's
 * SetProperty; the rest are plain auto-properties. Six unattributed bool flags sit at the end.
 */
using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using RenbeBex.Models;
using Newtonsoft.Json;

namespace RenbeBex.Services.TamayuzService.Contracts
{
    public class SaudiMotherInfo : NotifyPropertyChange
    {
        /// <summary>
        /// Backing field for SaudiMotherChk; null means the JSON gave no value, which is distinct
        /// from false.
        /// </summary>
        private bool? _SaudiMotherChk;
        [JsonProperty("SaudiMotherChk", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? SaudiMotherChk
        {
            get { return _SaudiMotherChk; }
            set { SetProperty(ref _SaudiMotherChk, value); }
        }

        [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [JsonProperty("RegistrationID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? RegistrationID { get; set; }

        [JsonProperty("StatusCode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string StatusCode { get; set; }

        [JsonProperty("MotherName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string MotherName { get; set; }

        [JsonProperty("MotherMobile", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string MotherMobile { get; set; }

        [JsonProperty("MotherNationalId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string MotherNationalId { get; set; }

        [JsonProperty("MotherIdImgUrl", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string MotherIdImgUrl { get; set; }

        [JsonProperty("BirthIdImgUrl", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string BirthIdImgUrl { get; set; }

        /// <summary>
        /// Kept as a nullable int rather than a bool, so null separates "no value" from a returned
        /// 0 or any other numeric state.
        /// </summary>
        [JsonProperty("SaudiMotherApproval", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? SaudiMotherApproval { get; set; }

        [JsonProperty("SaudiMotherRejectReason", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SaudiMotherRejectReason { get; set; }

        [JsonProperty("AssignedTo", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? AssignedTo { get; set; }

        [JsonProperty("RejectOrReturnNotes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string RejectOrReturnNotes { get; set; }


        [JsonProperty("RejectedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? RejectedBy { get; set; }

        /// <summary>
        /// DateTimeOffset keeps the offset carried in the JSON timestamp instead of converting it
        /// to local time.
        /// </summary>
        [JsonProperty("RejectedDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? RejectedDate { get; set; }

        [JsonProperty("CreatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        [JsonProperty("Created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? Created { get; set; }

        [JsonProperty("ModifiedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? ModifiedBy { get; set; }

        [JsonProperty("Modified", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? Modified { get; set; }

        [JsonProperty("IdentityNo", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string IdentityNo { get; set; }

        [JsonProperty("StatusName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string StatusName { get; set; }

        [JsonProperty("AssignedToEmail", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string AssignedToEmail { get; set; }

        /// <summary>
        /// Typed as object, so Json.NET stores a JSON string as a string but an object or array as
        /// a JObject or JArray, and callers must check the runtime type. The same holds for the
        /// next two properties.
        /// </summary>
        [JsonProperty("CreatedByFullName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public object CreatedByFullName { get; set; }

        [JsonProperty("UserEmailAddress", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public object UserEmailAddress { get; set; }

        [JsonProperty("UserCellularPhoneNumber", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public object UserCellularPhoneNumber { get; set; }



        /// <summary>
        /// These flags have no JsonProperty attribute, so Json.NET still maps them by member name,
        /// and as non-nullable bools a missing value leaves them false.
        /// </summary>
        public bool HasRequest { get; set; }
        public bool IsRejected { get; set; }

        /// <summary>
        /// CanAdd, CanReturn, CanEdit and CanCancel are separate flags; nothing in this class ties
        /// them to SaudiMotherApproval or StatusCode.
        /// </summary>
        public bool CanAdd { get; set; }
        public bool CanReturn { get; set; }
        public bool CanEdit { get; set; }
        public bool CanCancel { get; set; }

    }



}
