/*
 * Json.NET-bound data classes for lookup entries, audit-stamped entities, a log entry, and
 * graduate-studies records with their attachments. Most properties carry the same JsonProperty
 * attribute: incoming JSON must contain each listed key but may set it to null, in which case the
 * property keeps its default value. The same attribute leaves null properties out of serialized
 * output. The classes link by nesting: audit fields point to User objects, Department points to
 * its level, its type and its parent department, and a graduate-studies record holds a collection
 * of attachments. Only EPortfolioLog and GraduateStudiesInfo add logic, as computed display
 * strings.
 */
using System;
using System.Collections.Generic;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.CompleteProfileService;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace RenbeBex.Services.CompleteProfileService
{
    /// <summary>
    /// Three-field lookup entry. Because every key is Required.AllowNull, JSON that omits ID, Name
    /// or Created makes Json.NET throw a JsonSerializationException during deserialization, while
    /// an explicit null is accepted.
    /// </summary>
    public class AccountType
    {
        /// <summary>
        /// Required.AllowNull demands the key but accepts null. NullValueHandling.Ignore then skips
        /// a null, so ID stays null, and it drops ID from serialized output when it is null. The
        /// same pair repeats on every attributed property below.
        /// </summary>
        [JsonProperty("ID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { set; get; }

        [JsonProperty("Name", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { set; get; }

        [JsonProperty("Created", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { set; get; }
    }

    /// <summary>
    /// Two-field lookup. Both keys must appear in incoming JSON even when their value is null.
    /// </summary>
    public class ActivityTypes
    {
        [JsonProperty("ID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { set; get; }

        [JsonProperty("Name", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { set; get; }
    }

    /// <summary>
    /// Rejection-reason lookup with flags and audit data. Its creator and updater are plain numeric
    /// IDs with separate full-name strings, not nested User objects as in BaseEntity02.
    /// </summary>
    public class AttachmentsRejectReasons
    {
        [JsonProperty("ID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { set; get; }

        [JsonProperty("Reason", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Reason { set; get; }

        /// <summary>
        /// IsActive and ISCanDeleted are bool?, so a JSON null leaves them null rather than false.
        /// A test such as == true treats null like false, while a test of == false does not match
        /// null.
        /// </summary>
        [JsonProperty("IsActive", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsActive { set; get; }

        [JsonProperty("ISCanDeleted", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool? ISCanDeleted { set; get; }

        [JsonProperty("Created", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { set; get; }

        [JsonProperty("CreatedBy", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { set; get; }

        [JsonProperty("CreatedByFullName", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string CreatedByFullName { set; get; }

        [JsonProperty("Updated", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Updated { set; get; }

        [JsonProperty("UpdatedBy", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public long? UpdatedBy { set; get; }

        [JsonProperty("UpdatedByFullName", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string UpdatedByFullName { set; get; }
    }

    /// <summary>
    /// Named entity with full audit data. CreatedBy and UpdatedBy are nested User objects, so each
    /// JSON value must be an object that User's own mapping can read, or null.
    /// </summary>
    public class BaseEntity02
    {
        [JsonProperty("Updated", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Updated { set; get; }

        [JsonProperty("UpdatedBy", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public User UpdatedBy { set; get; }

        [JsonProperty("Created", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { set; get; }

        [JsonProperty("CreatedBy", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public User CreatedBy { set; get; }

        [JsonProperty("ID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { set; get; }

        [JsonProperty("Name", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { set; get; }

        [JsonProperty("Details", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Details { set; get; }
    }

    /// <summary>
    /// Lookup with creation audit only, with no Updated fields. Its CreatedBy is a nested User.
    /// </summary>
    public class BeneficiaryType
    {
        [JsonProperty("ID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { set; get; }

        [JsonProperty("Created", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { set; get; }

        [JsonProperty("CreatedBy", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public User CreatedBy { set; get; }

        [JsonProperty("Name", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { set; get; }

        [JsonProperty("Details", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Details { set; get; }
    }

    /// <summary>
    /// Carries both Name and NameEn from separate keys. Nothing in this class chooses between them,
    /// so the caller decides which one to show.
    /// </summary>
    public class CertificateTemplatePublicVariable
    {
        [JsonProperty("ID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { set; get; }

        [JsonProperty("NameEn", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string NameEn { set; get; }

        [JsonProperty("Created", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { set; get; }

        [JsonProperty("CreatedBy", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public User CreatedBy { set; get; }

        [JsonProperty("Name", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { set; get; }

        [JsonProperty("Details", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Details { set; get; }
    }

    /// <summary>
    /// Department with its level, type, manager, parent and audit data. Every nested reference is
    /// deserialized through its own class's mapping.
    /// </summary>
    public class Department
    {
        [JsonProperty("Level", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DepartmentLevel Level { set; get; }

        [JsonProperty("Type", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DepartmentType Type { set; get; }

        [JsonProperty("Manager", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public User Manager { set; get; }

        /// <summary>
        /// Parent is itself a Department, so ancestors arrive as nested JSON objects, one level per
        /// ancestor. The chain ends where Parent is null. Because the key is required, even the
        /// topmost department's JSON must contain "Parent": null, and code walking upward must stop
        /// at a null Parent.
        /// </summary>
        [JsonProperty("Parent", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public Department Parent { set; get; }

        [JsonProperty("Updated", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Updated { set; get; }

        [JsonProperty("UpdatedBy", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public User UpdatedBy { set; get; }

        [JsonProperty("Created", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { set; get; }

        [JsonProperty("CreatedBy", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public User CreatedBy { set; get; }

        [JsonProperty("ID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { set; get; }

        [JsonProperty("Name", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { set; get; }

        [JsonProperty("Details", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Details { set; get; }
    }

    /// <summary>
    /// Same shape as BeneficiaryType and DepartmentType: an ID, a name, details and creation audit.
    /// Department refers to it through its Level property.
    /// </summary>
    public class DepartmentLevel
    {
        [JsonProperty("ID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { set; get; }

        [JsonProperty("Created", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { set; get; }

        [JsonProperty("CreatedBy", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public User CreatedBy { set; get; }

        [JsonProperty("Name", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { set; get; }

        [JsonProperty("Details", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Details { set; get; }
    }

    /// <summary>
    /// Referenced by Department.Type. It has the same fields and key rules as DepartmentLevel.
    /// </summary>
    public class DepartmentType
    {
        [JsonProperty("ID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { set; get; }

        [JsonProperty("Created", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { set; get; }

        [JsonProperty("CreatedBy", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public User CreatedBy { set; get; }

        [JsonProperty("Name", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { set; get; }

        [JsonProperty("Details", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Details { set; get; }
    }

    /// <summary>
    /// Period lookup with nullable start, end and current flag. This class enforces no ordering
    /// between StartDate and EndDate and no limit on how many entries have IsCurrent set.
    /// </summary>
    public class EducationalYears
    {
        [JsonProperty("ID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { set; get; }

        [JsonProperty("Title", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Title { set; get; }

        [JsonProperty("StartDate", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? StartDate { set; get; }

        [JsonProperty("EndDate", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? EndDate { set; get; }

        [JsonProperty("IsCurrent", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsCurrent { set; get; }
    }

    /// <summary>
    /// Two-field lookup whose ID corresponds to GraduateStudiesInfo.LK_EducationStatusID.
    /// </summary>
    public class EducationStatus
    {
        [JsonProperty("ID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { set; get; }

        [JsonProperty("Name", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { set; get; }
    }

    /// <summary>
    /// Log entry with no JsonProperty attributes, so Json.NET matches keys by property name and
    /// none is required. A missing key leaves its default: 0 for the IDs and DateTime.MinValue for
    /// Created.
    /// </summary>
    public class EPortfolioLog
    {
        public int ID { get; set; }
        public int ActionID { get; set; }
        public string ActionName { get; set; }
        public string OperationName { get; set; }
        public int OperationID { get; set; }
        public long UserID { get; set; }
        public string CreatedByFullName { get; set; }
        public long StudentUserID { get; set; }
        public string StudentFullName { get; set; }
        public DateTime Created { get; set; }

        /// <summary>
        /// The pattern is first passed through TranslateExtension.Translate, and whatever it
        /// returns becomes the format, so a translation must keep its placeholders within {0} to
        /// {3}. Created fills both {1} and {2}: {1} is the date in dd/MM/yyy, where yyy prints at
        /// least three year digits, and {2} is the 12-hour time with a designator. Both follow the
        /// current culture. Example: ActionName "Upload", Created 5 March 2024 14:30,
        /// CreatedByFullName "N" give "Upload on 05/03/2024 clock 02:30 PM", a line break, then "
        /// by N".
        /// </summary>
        public string Message { get => string.Format(TranslateExtension.Translate("{0} on {1:dd/MM/yyy} clock {2:hh:mm tt}\r\n by {3}"), this.ActionName, this.Created, this.Created, this.CreatedByFullName); }
    }

    /// <summary>
    /// Graduate-studies record. Each choice (study type, university study type, university type,
    /// country, city, university, specialization, education status, graduation year, joining year)
    /// arrives as an ID plus a name. Country, city, university and specialization also have a
    /// free-text alternative field, and the four computed ...NameString properties choose between
    /// the two.
    /// </summary>
    public class GraduateStudiesInfo
    {
        /// <summary>
        /// ID is a non-nullable int. A JSON null is skipped under NullValueHandling.Ignore and
        /// leaves 0. Since an int is never null, serialized output always includes ID.
        /// </summary>
        [JsonProperty("ID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int ID { set; get; }
        [JsonProperty("UserID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public long? UserID { set; get; }
        [JsonProperty("LK_GraduateStudiesTypeID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? LK_GraduateStudiesTypeID { set; get; }

        [JsonProperty("GraduateStudiesTypeName", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string GraduateStudiesTypeName { set; get; }
        [JsonProperty("LK_UniversityStudyTypeID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? LK_UniversityStudyTypeID { set; get; }

        [JsonProperty("UniversityStudyTypeName", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string UniversityStudyTypeName { set; get; }
        [JsonProperty("ScholarshipsSide", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string ScholarshipsSide { set; get; }
        [JsonProperty("LK_UniversityTypeID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? LK_UniversityTypeID { set; get; }

        [JsonProperty("UniversityTypeName", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string UniversityTypeName { set; get; }
        [JsonProperty("LK_CountriesID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? LK_CountriesID { set; get; }

        [JsonProperty("CountryName", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string CountryName { set; get; }
        [JsonProperty("OtherCountry", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string OtherCountry { set; get; }

        /// <summary>
        /// Returns CityName when LK_CitiesID has a value and OtherCity otherwise. Example:
        /// LK_CitiesID 12 with CityName "A" gives "A"; a null LK_CitiesID gives OtherCity even if
        /// CityName is filled. Only HasValue is tested, so an ID of 0 still selects CityName. The
        /// result is null when the chosen field is null. With no setter, deserialization never
        /// assigns this property.
        /// </summary>
        public string CityNameString {
            get {
                if(this.LK_CitiesID.HasValue)
                    return this.CityName;
                else
                    return this.OtherCity;
            }
        }

        /// <summary>
        /// Same rule as CityNameString, keyed on LK_CountriesID and falling back to OtherCountry
        /// when that ID is null.
        /// </summary>
        public string CountryNameString {
            get
            {
                if (this.LK_CountriesID.HasValue)
                    return this.CountryName;
                else
                    return this.OtherCountry;
            }
        }

        /// <summary>
        /// Same rule keyed on LK_UniversityID: it returns UniversityName when the ID is set and
        /// OtherUniversity otherwise.
        /// </summary>
        public string UniversityNameString {
            get
            {
                if (this.LK_UniversityID.HasValue)
                    return this.UniversityName;
                else
                    return this.OtherUniversity;
            }
        }

        /// <summary>
        /// Same rule keyed on LK_SpecializationID, falling back to OtheSpecialization, whose JSON
        /// key has the same spelling. AccurateSpecialization plays no part in the choice.
        /// </summary>
        public string SpecializationNameString
        {
            get
            {
                if (this.LK_SpecializationID.HasValue)
                    return this.SpecializationName;
                else
                    return this.OtheSpecialization;
            }
        }

        /// <summary>
        /// LK_CitiesID is the switch read by CityNameString. Setting it to any value, including 0,
        /// makes CityNameString ignore OtherCity.
        /// </summary>
        [JsonProperty("LK_CitiesID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? LK_CitiesID { set; get; }

        [JsonProperty("CityName", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string CityName { set; get; }
        [JsonProperty("OtherCity", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string OtherCity { set; get; }
        [JsonProperty("LK_UniversityID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? LK_UniversityID { set; get; }

        [JsonProperty("UniversityName", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string UniversityName { set; get; }
        [JsonProperty("OtherUniversity", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string OtherUniversity { set; get; }
        [JsonProperty("LK_SpecializationID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? LK_SpecializationID { set; get; }

        [JsonProperty("SpecializationName", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string SpecializationName { set; get; }
        [JsonProperty("OtheSpecialization", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string OtheSpecialization { set; get; }
        [JsonProperty("AccurateSpecialization", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string AccurateSpecialization { set; get; }
        [JsonProperty("LK_EducationStatusID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? LK_EducationStatusID { set; get; }

        [JsonProperty("EducationStatusName", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string EducationStatusName { set; get; }
        [JsonProperty("LK_GraduationYearID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? LK_GraduationYearID { set; get; }

        [JsonProperty("GraduationYearName", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string GraduationYearName { set; get; }

        [JsonProperty("CertificateURL", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string CertificateURL { set; get; }

        [JsonProperty("UniversityJoiningYearID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? UniversityJoiningYearID { set; get; }
        [JsonProperty("UniversityJoiningYearName", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string UniversityJoiningYearName { set; get; }
        [JsonProperty("PostGraduateProgramName", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string PostGraduateProgramName { set; get; }
        [JsonProperty("GraduationDegree", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? GraduationDegree { set; get; }
        /// <summary>
        /// Created and Updated are strings here, unlike the DateTime? audit fields of the other
        /// classes. Callers get text and must parse it themselves before comparing dates.
        /// </summary>
        [JsonProperty("Created", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Created { set; get; }
        /// <summary>
        /// CreatedBy is a non-nullable long, so a JSON null leaves 0. UpdatedBy below is long?, so
        /// its null stays null.
        /// </summary>
        [JsonProperty("CreatedBy", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public long CreatedBy { set; get; }
        [JsonProperty("CreatedByName", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string CreatedByName { set; get; }
        [JsonProperty("Updated", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Updated { set; get; }
        [JsonProperty("UpdatedBy", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public long? UpdatedBy { set; get; }
        [JsonProperty("UpdatedByName", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string UpdatedByName { set; get; }
        [JsonProperty("IsDeleted", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsDeleted { set; get; } 
        /// <summary>
        /// Declared as ICollection, for which Json.NET creates a List when deserializing. A JSON
        /// null leaves the property null rather than empty, so code iterating the attachments must
        /// check for null first.
        /// </summary>
        [JsonProperty("GraduateStudiesAttachments", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<GraduateStudiesInfoAttachment> GraduateStudiesAttachments { set; get; } 
    }

    /// <summary>
    /// One file attached to a graduate-studies record. GraduateStudiesInfoID refers to the owning
    /// record by its ID, independently of being nested in GraduateStudiesAttachments. Approval
    /// state comes as both StatusName and StatusCode, and CanDeleteIt is bool?, so a null is
    /// distinct from false.
    /// </summary>
    public class GraduateStudiesInfoAttachment
    {
        [JsonProperty("GraduateStudiesInfoID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? GraduateStudiesInfoID { set; get; }
        [JsonProperty("ID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { set; get; }
        [JsonProperty("Name", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { set; get; }
        [JsonProperty("AttachmentURL", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string AttachmentURL { set; get; }
        [JsonProperty("CreatedBy", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { set; get; }
        [JsonProperty("Created", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { set; get; }
        [JsonProperty("ApprovedBy", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public long? ApprovedBy { set; get; }
        [JsonProperty("StatusName", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string StatusName { set; get; }
        [JsonProperty("StatusCode", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string StatusCode { set; get; }
        [JsonProperty("AttachmentTypeCode", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string AttachmentTypeCode { set; get; }
        [JsonProperty("CanDeleteIt", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool? CanDeleteIt { set; get; }
    }
}
