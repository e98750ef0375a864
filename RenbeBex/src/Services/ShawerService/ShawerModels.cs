/*
 * Defines JSON contracts for consultation replies, the users attached to them and subsystem
 * settings, all read and written through Newtonsoft.Json. Every mapped property carries
 * Required.DisallowNull with NullValueHandling.Ignore. A property may therefore be absent from
 * incoming JSON, but an explicit null for it makes deserialization throw, and null values are left
 * out when serializing. ConsultationReply adds JsonIgnore properties computed from its stored
 * fields for display: a translated type label, an image source built from raw bytes, and checks
 * that its two URLs are present. CounselUser appears both as a reply's author and as a subsystem's
 * admin.
 */
using System;
using Newtonsoft.Json;
using static RenbeBex.MarkupExtension.TranslateExtension;
using Xamarin.Forms;
using System.IO;
using RenbeBex.Behaviors;
using RenbeBex.Services.Scholarship.Contracts;
using RenbeBex.Models;

namespace RenbeBex.Services.ShawerService
{
    /// <summary>
    /// A reply nests the whole Consultation object it belongs to, not just an id, and names its
    /// author as a CounselUser.
    /// </summary>
    public class ConsultationReply
    {

        [JsonProperty("Id", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public System.Int32? Id { get; set; }

        [JsonProperty("Consultation", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public Consultation Consultation { get; set; }

        [JsonProperty("Reply", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Reply { get; set; }

        /// <summary>
        /// ReplyType is nullable. A null value falls to the default branch of TypeText and counts
        /// as a consultant reply in IsConsultantReply.
        /// </summary>
        [JsonProperty("ReplyType", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public ConsultationReplyReplyType? ReplyType { get; set; }

        [JsonProperty("ReplyBy", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public CounselUser ReplyBy { get; set; }

        [JsonProperty("CreatedOn", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public System.DateTime? CreatedOn { get; set; }

        /// <summary>
        /// Newtonsoft reads and writes byte arrays as base64 strings. IsImageExist and
        /// OptionalImageSource work on these raw bytes.
        /// </summary>
        [JsonProperty("OptionalImage", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public byte[] OptionalImage { get; set; }

        [JsonProperty("Thumb", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public byte[] Thumb { get; set; }

        [JsonProperty("ExternalUrl", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string ExternalUrl { get; set; }

        [JsonProperty("CounselUrl", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string CounselUrl { get; set; }

        [JsonProperty("IsDraft", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsDraft { get; set; }

        [JsonProperty("Approved", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool? Approved { get; set; }

        /// <summary>
        /// The display date arrives already formatted as text, so nothing here parses or formats
        /// CreatedOn.
        /// </summary>
        [JsonProperty("DateToDisplay", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public System.String DateToDisplay { get; set; }

        [JsonIgnore]
        public string TypeText
        {
            get
            {
                // Only the three named enum values get their own label. Any other value, including
                // a null ReplyType, gets the unknown-type text.
                switch (ReplyType)
                {
                    case ConsultationReplyReplyType.Reply:
                        return Translate("Consultant Reply");
                    case ConsultationReplyReplyType.RequestForClarify:
                        return Translate("Request for Clarification");
                    case ConsultationReplyReplyType.AnswerForClarifyRequest:
                        return Translate("Respond to Request for Clarification");
                    default:
                        return Translate("Reply Type Unknown");
                }
            }
        }

        /// <summary>
        /// True for every value except RequestForClarify, so AnswerForClarifyRequest and a null
        /// ReplyType both count as consultant replies.
        /// </summary>
        [JsonIgnore]
        public bool IsConsultantReply => ReplyType != ConsultationReplyReplyType.RequestForClarify;

        /// <summary>
        /// Needs more than one byte. An empty array or a single-byte array both count as no image.
        /// </summary>
        [JsonIgnore]
        public bool IsImageExist => OptionalImage != null && OptionalImage.Length > 1;

        /// <summary>
        /// FromStream takes a factory, so a new MemoryStream over the same array is created each
        /// time the factory runs. The property returns null when IsImageExist is false.
        /// </summary>
        [JsonIgnore]
        public ImageSource OptionalImageSource => IsImageExist ? ImageSource.FromStream(() => new MemoryStream(OptionalImage)) : null;

        /// <summary>
        /// Besides Validator.IsFilled, the URL needs at least 9 characters, so an 8-character value
        /// counts as absent. Because of the &amp;&amp; short-circuit, Length is read only after
        /// IsFilled passes.
        /// </summary>
        [JsonIgnore]
        public bool IsExternalUrlExist => Validator.IsFilled(ExternalUrl) && ExternalUrl.Length >= 9;

        /// <summary>
        /// Uses the same two conditions as IsExternalUrlExist, applied to CounselUrl.
        /// </summary>
        [JsonIgnore]
        public bool IsCounselUrlExist => Validator.IsFilled(CounselUrl) && CounselUrl.Length >= 9;
    }

    /// <summary>
    /// Inherits NotifyPropertyChange, but Mobile is the only property here routed through
    /// SetProperty. All the others are plain auto-properties.
    /// </summary>
    public class CounselUser : NotifyPropertyChange
    {

        [JsonProperty("UserId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public System.Int32? UserId { get; set; }

        /// <summary>
        /// The JSON key is "FullName33", not the property name, so incoming data must use that
        /// exact key for Fullname to be filled.
        /// </summary>
        [JsonProperty("FullName33", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Fullname { get; set; }

        [JsonProperty("Gender", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool? Gender { get; set; }

        [JsonProperty("Email", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Email { get; set; }

        [JsonProperty("Username", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Username { get; set; }

        /// <summary>
        /// Backing field for Mobile. The setter hands it to the base class's SetProperty rather
        /// than assigning it directly.
        /// </summary>
        private string _mobile;

        [JsonProperty("Mobile", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Mobile
        {
            get => _mobile;
            set => SetProperty(ref _mobile, value);
        }

        [JsonProperty("LandLine", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string LandLine { get; set; }

        [JsonProperty("IsOwner", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsOwner { get; set; }

        [JsonProperty("PersonalImageUrl", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string PersonalImageUrl { get; set; }

        /// <summary>
        /// City uses LookUp, which converts implicitly to and from LookupValue and passes null
        /// through unchanged.
        /// </summary>
        [JsonProperty("City", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public LookUp City { get; set; }

        [JsonProperty("AssignedConsultations", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? AssignedConsultations { get; set; }
    }

    /// <summary>
    /// Settings for one subsystem: name, admin user, description, URL, two group names, agreement
    /// text and five nullable period values.
    /// </summary>
    public class SubSystem
    {

        [JsonProperty("Id", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public System.Int32? Id { get; set; }

        [JsonProperty("SysName", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string SysName { get; set; }

        [JsonProperty("Admin", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public CounselUser Admin { get; set; }

        [JsonProperty("Disc", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Disc { get; set; }

        /// <summary>
        /// Each period is an int? under the same attribute rules, so a null period is dropped from
        /// serialized JSON rather than written as null.
        /// </summary>
        [JsonProperty("CoorPendingPeriod", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? CoorPendingPeriod { get; set; }

        [JsonProperty("ConEmailNotifyPeriod", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? ConEmailNotifyPeriod { get; set; }

        [JsonProperty("ConPendingPeriod", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? ConPendingPeriod { get; set; }

        [JsonProperty("EndUserClarifyPeriod", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? EndUserClarifyPeriod { get; set; }

        [JsonProperty("EndUserReplyPeriod", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? EndUserReplyPeriod { get; set; }

        [JsonProperty("SysUrl", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string SysUrl { get; set; }

        [JsonProperty("SysOrganizersGroup", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string SysOrganizersGroup { get; set; }

        /// <summary>
        /// Group names are stored as plain strings, with no parsing or lookup in this class.
        /// </summary>
        [JsonProperty("SysConsultsGroup", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string SysConsultsGroup { get; set; }

        [JsonProperty("Agreement", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Agreement { get; set; }
    }
}
