/*
 * Carries one school-education record of a user profile in the JSON shape Newtonsoft.Json reads
 * and writes, with no logic of its own. Each lookup appears as a nullable ID next to a name
 * string, and some also have a free-text Other field. No property is filled from another, so
 * whoever builds or reads the object must keep each pair consistent. NullValueHandling.Ignore on
 * every property leaves nulls out when writing and skips JSON nulls when reading. Attachments are
 * held in a nested collection of SchoolEducationInfoAttachments.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace RenbeBex.Services.CompleteProfileService
{
    public class SchoolEducationInfo
    {
        /// <summary>
        /// ID is a plain int, so it is never null and is always written, as 0 when it was never
        /// set. A missing or null ID in incoming JSON leaves it at 0.
        /// </summary>
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public int ID { get; set; }
        [JsonProperty("UserID", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<long> UserID { get; set; }
        [JsonProperty("LK_CountriesID", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<int> LK_CountriesID { get; set; }
        [JsonProperty("CountryName", NullValueHandling = NullValueHandling.Ignore)]
        public string CountryName { get; set; }
        /// <summary>
        /// OtherCountry, OtherCity and OtherSchool are separate strings with no link in code to the
        /// matching ID. Nothing here enforces that only one of each pair is set.
        /// </summary>
        [JsonProperty("OtherCountry", NullValueHandling = NullValueHandling.Ignore)]
        public string OtherCountry { get; set; }
        [JsonProperty("LK_CitiesID", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<int> LK_CitiesID { get; set; }
        [JsonProperty("CityName", NullValueHandling = NullValueHandling.Ignore)]
        public string CityName { get; set; }
        [JsonProperty("OtherCity", NullValueHandling = NullValueHandling.Ignore)]
        public string OtherCity { get; set; }
        [JsonProperty("LK_AreaID", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<int> LK_AreaID { get; set; }
        [JsonProperty("AreaName", NullValueHandling = NullValueHandling.Ignore)]
        public string AreaName { get; set; }
        [JsonProperty("LK_EducationRegionsID", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<int> LK_EducationRegionsID { get; set; }
        [JsonProperty("EducationRegionsName", NullValueHandling = NullValueHandling.Ignore)]
        public string EducationRegionsName { get; set; }
        [JsonProperty("LK_EducationalLevelsID", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<int> LK_EducationalLevelsID { get; set; }
        [JsonProperty("EducationalLevelsName", NullValueHandling = NullValueHandling.Ignore)]
        public string EducationalLevelsName { get; set; }
        [JsonProperty("LK_schoolsDB_SchoolID", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<int> LK_schoolsDB_SchoolID { get; set; }
        [JsonProperty("SchoolName", NullValueHandling = NullValueHandling.Ignore)]
        public string SchoolName { get; set; }
        [JsonProperty("OtherSchool", NullValueHandling = NullValueHandling.Ignore)]
        public string OtherSchool { get; set; }
        [JsonProperty("LK_EducationalClassID", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<int> LK_EducationalClassID { get; set; }
        [JsonProperty("ClassName", NullValueHandling = NullValueHandling.Ignore)]
        public string ClassName { get; set; }
        [JsonProperty("LK_EducationStatusID", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<int> LK_EducationStatusID { get; set; }
        [JsonProperty("EducationStatusName", NullValueHandling = NullValueHandling.Ignore)]
        public string EducationStatusName { get; set; }
        [JsonProperty("LK_GraduationYearID", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<int> LK_GraduationYearID { get; set; }
        [JsonProperty("GraduationYearName", NullValueHandling = NullValueHandling.Ignore)]
        public string GraduationYearName { get; set; }
        [JsonProperty("CertificateURL", NullValueHandling = NullValueHandling.Ignore)]
        public string CertificateURL { get; set; }
        [JsonProperty("Degree", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<int> Degree { get; set; }
        /// <summary>
        /// Created and Updated are strings rather than DateTime values, so this class does no date
        /// parsing or formatting. Any conversion is up to the caller.
        /// </summary>
        [JsonProperty("Created", NullValueHandling = NullValueHandling.Ignore)]
        public string Created { get; set; }
        /// <summary>
        /// CreatedBy is a non-nullable long, so it is always serialized, as 0 when unset. UpdatedBy
        /// below is nullable and is left out when null.
        /// </summary>
        [JsonProperty("CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long CreatedBy { get; set; }
        [JsonProperty("CreatedByName", NullValueHandling = NullValueHandling.Ignore)]
        public string CreatedByName { get; set; }
        [JsonProperty("Updated", NullValueHandling = NullValueHandling.Ignore)]
        public string Updated { get; set; }
        [JsonProperty("UpdatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<long> UpdatedBy { get; set; }
        [JsonProperty("UpdatedByName", NullValueHandling = NullValueHandling.Ignore)]
        public string UpdatedByName { get; set; }
        /// <summary>
        /// IsDeleted can be true, false or null. A missing key reads as null, so callers must
        /// decide how to treat null rather than assume false.
        /// </summary>
        [JsonProperty("IsDeleted", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<bool> IsDeleted { get; set; }
        /// <summary>
        /// Json.NET fills this interface-typed property with a List when reading. When the key is
        /// absent or null it stays null, not empty, so check it before iterating.
        /// </summary>
        [JsonProperty("SchoolEducationAttachments", NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<SchoolEducationInfoAttachments> SchoolEducationAttachments { get; set; }

    }
}
