/*
 * Holds one user's university education entry as read from and written to JSON by Json.NET,
 * pairing each lookup ID with a display name. For city, country, university and specialization it
 * also keeps an Other* free-text value. Get-only properties choose between the looked-up name and
 * the Other* text by checking whether the lookup ID is null, and Message builds a one-line summary
 * from the names and years. The entry's attachments travel nested in
 * UniversityEducationAttachments.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace RenbeBex.Services.CompleteProfileService
{
    public class UniversityEducationInfo
    {
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public int ID { get; set; }

        [JsonProperty("UserID", NullValueHandling = NullValueHandling.Ignore)]
        public long? UserID { get; set; }

        [JsonProperty("LK_UniversityStudyTypeID", NullValueHandling = NullValueHandling.Ignore)]
        public int? LK_UniversityStudyTypeID { get; set; }

        [JsonProperty("UniversityStudyTypeName", NullValueHandling = NullValueHandling.Ignore)]
        public string UniversityStudyTypeName { get; set; }

        [JsonProperty("ScholarshipsSide", NullValueHandling = NullValueHandling.Ignore)]
        public string ScholarshipsSide { get; set; }

        [JsonProperty("LK_UniversityTypeID", NullValueHandling = NullValueHandling.Ignore)]
        public int? LK_UniversityTypeID { get; set; }

        [JsonProperty("UniversityTypeName", NullValueHandling = NullValueHandling.Ignore)]
        public string UniversityTypeName { get; set; }

        [JsonProperty("LK_CountriesID", NullValueHandling = NullValueHandling.Ignore)]
        public int? LK_CountriesID { get; set; }

        [JsonProperty("CountryName", NullValueHandling = NullValueHandling.Ignore)]
        public string CountryName { get; set; }

        [JsonProperty("OtherCountry", NullValueHandling = NullValueHandling.Ignore)]
        public string OtherCountry { get; set; }
        /// <summary>
        /// Picks OtherCity when LK_CitiesID is null and CityName otherwise, whether or not the
        /// chosen string is itself null: for example, LK_CitiesID 5 with CityName null returns null
        /// even if OtherCity is set. This has a public getter and no JsonIgnore, so Json.NET writes
        /// it under its own name when serializing, as it does the three properties below. Json.NET
        /// skips it when reading because it has no setter.
        /// </summary>
        public string CityNameString
        {
            get
            {
                return LK_CitiesID == null ? OtherCity : CityName;
            }
        }
        /// <summary>
        /// Same rule for country: OtherCountry when LK_CountriesID is null, otherwise CountryName.
        /// </summary>
        public string CountryNameString
        {
            get
            {
                return LK_CountriesID == null ? OtherCountry : CountryName;
            }
        }
        /// <summary>
        /// University: OtherUniversity when LK_UniversityID is null, otherwise UniversityName.
        /// </summary>
        public string UniversityNameString
        {
            get
            {
                return LK_UniversityID == null ? OtherUniversity : UniversityName;
            }
        }
        /// <summary>
        /// Specialization: OtheSpecialization when LK_SpecializationID is null, otherwise
        /// SpecializationName.
        /// </summary>
        public string SpecializationNameString
        {
            get
            {
                return LK_SpecializationID == null ? OtheSpecialization : SpecializationName;
            }
        }

        [JsonProperty("LK_CitiesID", NullValueHandling = NullValueHandling.Ignore)]
        public int? LK_CitiesID { get; set; }

        [JsonProperty("CityName", NullValueHandling = NullValueHandling.Ignore)]
        public string CityName { get; set; }

        [JsonProperty("OtherCity", NullValueHandling = NullValueHandling.Ignore)]
        public string OtherCity { get; set; }

        [JsonProperty("LK_UniversityID", NullValueHandling = NullValueHandling.Ignore)]
        public int? LK_UniversityID { get; set; }

        [JsonProperty("UniversityName", NullValueHandling = NullValueHandling.Ignore)]
        public string UniversityName { get; set; }

        [JsonProperty("OtherUniversity", NullValueHandling = NullValueHandling.Ignore)]
        public string OtherUniversity { get; set; }

        [JsonProperty("LK_SpecializationID", NullValueHandling = NullValueHandling.Ignore)]
        public int? LK_SpecializationID { get; set; }

        [JsonProperty("SpecializationName", NullValueHandling = NullValueHandling.Ignore)]
        public string SpecializationName { get; set; }

        [JsonProperty("OtheSpecialization", NullValueHandling = NullValueHandling.Ignore)]
        public string OtheSpecialization { get; set; }

        [JsonProperty("AccurateSpecialization", NullValueHandling = NullValueHandling.Ignore)]
        public string AccurateSpecialization { get; set; }

        [JsonProperty("LK_EducationStatusID", NullValueHandling = NullValueHandling.Ignore)]
        public int? LK_EducationStatusID { get; set; }

        [JsonProperty("EducationStatusName", NullValueHandling = NullValueHandling.Ignore)]
        public string EducationStatusName { get; set; }

        [JsonProperty("Degrees", NullValueHandling = NullValueHandling.Ignore)]
        public string Degrees { get; set; }

        [JsonProperty("MaxDegrees", NullValueHandling = NullValueHandling.Ignore)]
        public string MaxDegrees { get; set; }

        [JsonProperty("LK_GraduationYearID", NullValueHandling = NullValueHandling.Ignore)]
        public int? LK_GraduationYearID { get; set; }

        [JsonProperty("GraduationYearName", NullValueHandling = NullValueHandling.Ignore)]
        public string GraduationYearName { get; set; }

        [JsonProperty("StudyYear", NullValueHandling = NullValueHandling.Ignore)]
        public string StudyYear { get; set; }

        [JsonProperty("CertificateURL", NullValueHandling = NullValueHandling.Ignore)]
        public string CertificateURL { get; set; }

        [JsonProperty("UniversityJoiningYearID", NullValueHandling = NullValueHandling.Ignore)]
        public int? UniversityJoiningYearID { get; set; }

        [JsonProperty("UniversityJoiningYearName", NullValueHandling = NullValueHandling.Ignore)]
        public string UniversityJoiningYearName { get; set; }

        /// <summary>
        /// Created and Updated are strings here, unlike the DateTime? audit fields in the other
        /// types, so nothing in this class parses or compares them as dates.
        /// </summary>
        [JsonProperty("Created", NullValueHandling = NullValueHandling.Ignore)]
        public string Created { get; set; }

        /// <summary>
        /// CreatedBy is a non-nullable long ID rather than a User object. A JSON null is skipped
        /// and leaves 0, and the value is always written out.
        /// </summary>
        [JsonProperty("CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long CreatedBy { get; set; }

        [JsonProperty("CreatedByName", NullValueHandling = NullValueHandling.Ignore)]
        public string CreatedByName { get; set; }

        [JsonProperty("Updated", NullValueHandling = NullValueHandling.Ignore)]
        public string Updated { get; set; }

        [JsonProperty("UpdatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long? UpdatedBy { get; set; }

        [JsonProperty("UpdatedByName", NullValueHandling = NullValueHandling.Ignore)]
        public string UpdatedByName { get; set; }

        [JsonProperty("IsDeleted", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsDeleted { get; set; }

        /// <summary>
        /// Attachment objects for this entry. The property is null when the JSON omits the key or
        /// gives null.
        /// </summary>
        [JsonProperty("UniversityEducationAttachments", NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<UniversityEducationInfoAttachment> UniversityEducationAttachments { get; set; }

        /// <summary>
        /// JsonIgnore keeps this summary out of serialized output and out of deserialization.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore()]
        public string Message
        {
            get
            {
                // Unlike the *NameString properties, this uses ?? on the names instead of checking
                // the lookup IDs, so a non-null UniversityName wins even when LK_UniversityID is
                // null. Nulls interpolate as empty text. For example, EducationStatusName
                // "Graduated", UniversityName null, OtherUniversity "A", SpecializationName "B"
                // and years "2015" and "2019" give "Graduated - A - B (2015-2019)". With both
                // years null, the tail is "(-)".
                return $"{EducationStatusName} - {(UniversityName ?? OtherUniversity)} - {(SpecializationName ?? OtheSpecialization)} ({UniversityJoiningYearName}-{GraduationYearName})";
            }
        }
    }
}
