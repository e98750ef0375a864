/*
 * Describes one attachment of a course requirement for Newtonsoft.Json. It holds the file URL, new
 * and deleted flags, and the users and times of employee and consultant changes, plus notes from
 * each side. Nullable properties with NullValueHandling.Ignore are left out of written JSON when
 * null and keep their current value when the incoming token is null.
 */
using RenbeBex.Services.General.Contracts;
using static RenbeBex.MarkupExtension.TranslateExtension;

namespace RenbeBex.Services.TamayuzService.Contracts
{
    public class CourseRequirementAttachments
    {
        [Newtonsoft.Json.JsonPropertyAttribute("ID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("CourseRequirementID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CourseRequirementID { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("AttachmentURL", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AttachmentURL { get; set; }

        /// <summary>
        /// IsNew and IsDeleted are passed through as given; nothing in this class reads or enforces
        /// them.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("IsNew", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsNew { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("IsDeleted", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsDeleted { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("Created", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? Created { get; set; }

        /// <summary>
        /// CreatedBy, EmployeeUserId and ConsultantUserId are full User objects, unlike the numeric
        /// CreatedBy ids in other contracts, so the JSON must carry an object under each of these
        /// keys.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("CreatedBy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public User CreatedBy { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("EmployeeUserId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public User EmployeeUserId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("ConsultantUserId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public User ConsultantUserId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("EmployeeModifiedOn", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? EmployeeModifiedOn { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("ConsultantModifiedOn", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? ConsultantModifiedOn { get; set; }

        /// <summary>
        /// The default text is translated once, when the object is constructed, using the language
        /// active at that moment. A missing or null note in the JSON keeps this placeholder. The
        /// placeholder is then written back out on serialization unless it has been replaced.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("ConsultantNotes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ConsultantNotes { get; set; } = Translate("There is no note");

        /// <summary>
        /// Same defaulting as ConsultantNotes: a missing or null value keeps the translated
        /// placeholder.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("EmployeeNotes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EmployeeNotes { get; set; } = Translate("There is no note");
    }
}
