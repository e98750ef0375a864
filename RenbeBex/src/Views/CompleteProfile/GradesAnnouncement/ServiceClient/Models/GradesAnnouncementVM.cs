/*
 * Plain data classes for a grades announcement service client: a student profile, flags for which
 * announcement sections to show, two request bodies for updating contact details and confirming by
 * SMS, a result with a list of per-program acceptance entries, and an exclusion record. None of
 * them has logic, shared state or a required call order. Only the two request bodies carry
 * Newtonsoft.Json attributes that map properties to camelCase keys. The other classes use
 * Json.NET's default mapping by property name.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace RenbeBex.Views.CompleteProfile.GradesAnnouncement.ServiceClient.Models
{
    /// <summary>
    /// Every field is a string except Id, so any key the payload lacks stays null, and a missing Id
    /// stays 0.
    /// </summary>
    public class AnnounceDegreeVM
    {
        public int Id { get; set; }

        public string ArabicFullName { get; set; }
        public string EnglishFullName { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string ResidenceCity { get; set; }
        public string EducationAdministration { get; set; }
        public string EducationStage { get; set; }
        public string EducationClass { get; set; }
        public string SchoolName { get; set; }
        public string GurdianMobile { get; set; }
        public string TweeterUrl { get; set; }
        public string LinkedinProfileUrl { get; set; }
        public string PersonalWebsite { get; set; }
    }

    /// <summary>
    /// A flag absent from the payload reads as false, and an absent TaarrofSystemPeriodId or
    /// ActionID reads as 0. A false therefore does not tell the caller whether the service actually
    /// sent the key.
    /// </summary>
    public class AnnounceDegreeSectionsVisibilitySettingsDTO
    {
        public string ExamAnnounceResultNotes { get; set; }
        public bool AllDegreeTypesDescriptionVisible { get; set; }
        public int TaarrofSystemPeriodId { get; set; }
        public string YearName { get; set; }
        public int ActionID { get; set; }
        public bool FeatureIsEnabled { get; set; }
        public bool DegreesDescriptionVisible { get; set; }
        public bool ExamResultVisible { get; set; }
        public bool StudentCompletedHisData { get; set; }
        public bool ShowBanner { get; set; }
        public bool CurrentRequestIsDegree { get; set; }
    }

    public class AnnounceDegreeUpdateSocialDTO
    {
        /// <summary>
        /// UserId is a long, so it can never be null when serialized. On deserialization,
        /// Required.DisallowNull lets the key be absent and leave 0, but a JSON null for userId
        /// raises an error.
        /// </summary>
        [JsonProperty("userId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public long UserId { get; set; }

        /// <summary>
        /// With NullValueHandling.Ignore, a null string is left out of the JSON entirely. For
        /// example, a body with UserId 5 and only Mobile set yields userId and mobile, with no
        /// linkedInProfile, website or tweeter keys.
        /// </summary>
        [JsonProperty("mobile", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Mobile { get; set; }

        [JsonProperty("linkedInProfile", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string LinkedInProfile { get; set; }

        [JsonProperty("website", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Website { get; set; }

        [JsonProperty("tweeter", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Tweeter { get; set; }

        /// <summary>
        /// Email has no attribute, so it is written under the key "Email" rather than camelCase.
        /// Its null handling follows the serializer's own settings instead of being dropped like
        /// the fields above.
        /// </summary>
        public string Email { get; set; }
    }

    public class AnnounceDegreeSMSConfirmDTO
    {

        /// <summary>
        /// Same userId rules as the social update body: the key may be absent, but a JSON null is
        /// rejected.
        /// </summary>
        [JsonProperty("userId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public long UserId { get; set; }

        /// <summary>
        /// A null SmsConfirm is omitted, so the body then carries only userId.
        /// </summary>
        [JsonProperty("smsConfirm", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SmsConfirm { get; set; }
    }

    public class AnnounceDegreeResultVM
    {
        public bool IsNotAcheved { get; set; }
        public string QiyasDegreeRange { get; set; }
        public string QiyasYear { get; set; }
        public string QiyasDegree { get; set; }
        public string QiyasDegreePart1 { get; set; }
        public string QiyasDegreePart2 { get; set; }
        public string QiyasDegreePart3 { get; set; }
        public string QiyasDegreePart4 { get; set; }
        public string QiyasDegreeePart1Description { get; set; }
        public string QiyasDegreeePart2Description { get; set; }
        public string QiyasDegreeePart3Description { get; set; }
        public string QiyasDegreeePart4Description { get; set; }
        public string ExamLanguage { get; set; }
        public string StudentLevel { get; set; }
        public string ExamAttendanceType { get; set; }
        public string ExamUserIDEnc { get; set; }
        public string QiyasDegreeDescription { get; set; }
        /// <summary>
        /// These nullable flags have three states. A missing key leaves null, which stays distinct
        /// from an explicit false.
        /// </summary>
        public bool? AnnouncementConfirm { get; set; }

        public bool? QiyasDegreeRangeVisible { get; set; }
        public bool? QiyasDegreeDescriptionVisible { get; set; }
        public bool? QiyasDegreePartsDescriptionsIsVisable { get; set; }

        /// <summary>
        /// If the key is absent, this stays null rather than an empty list.
        /// </summary>
        public List<ProgramAcceptanceVM> ProgramsAcceptancesStatuses { get; set; }
    }

    public class StudentsExcludedDegree
    {
        /// <summary>
        /// ID is an int, while BlockingTypeID and UserID are longs, so the identifiers here are not
        /// interchangeable without conversion.
        /// </summary>
        public int ID { get; set; }
        public long BlockingTypeID { get; set; }
        public string BlockingTypeName { get; set; }
        public string ExcludedDetails { get; set; }
        public long UserID { get; set; }
        public string UserFullName { get; set; }
        public string ExcludedMessageReason { get; set; }
        public string ExcludedMessageMoreInfo { get; set; }
        public string MoreInfoURL { get; set; }
    }

    public class ProgramAcceptanceVM
    {
        /// <summary>
        /// Each entry describes one program track. The caller receives the display colour, button
        /// text, navigation URL and visibility flags as ready values rather than deriving them.
        /// </summary>
        public int TrackId { get; set; }
        public string ProgramNameArabic { get; set; }
        public string ProgramNameEnglish { get; set; }
        public string ProgramInformation { get; set; }
        public string AcceptanceStatus { get; set; }
        public bool IsQualified { get; set; }
        public bool ConditionsIsVisible { get; set; }
        public string StatusColor { get; set; }
        public string RegisterButtonText { get; set; }
        public string RegisterButtonNavigationUrl { get; set; }
        public string RegistrationInformation { get; set; }
        public bool RegisterButtonVisible { get; set; }
        public bool TrackVisible { get; set; }
        public string RegisterationInformationAccepted { get; set; }
        public string RegisterationInformationNotAccepted { get; set; }
        public string RegisterationInformationNotApplicable { get; set; }
        public string StudentAcceptedNotificationEmailTemplate { get; set; }
        public string StudentAcceptedNotificationSMSTemplate { get; set; }
    }
}
