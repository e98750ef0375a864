/*
 * Carries one registration record to and from JSON through Newtonsoft.Json, and each property is
 * bound to an explicit JSON name. Every field is nullable. Because each property uses
 * NullValueHandling.Ignore, serializing leaves out any field that is unset. Because each uses
 * Required.Default, a key missing during deserialization just leaves its property null.
 */
using System;
using Newtonsoft.Json;  
 
namespace RenbeBex.Services.Kangaroo.Contracts
{
    public class RegistrationsToExamDTO
    {

        /// <summary>
        /// The JSON names match the property names, so renaming a property keeps the wire name only
        /// while its attribute string stays the same.
        /// </summary>
        [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        /// <summary>
        /// UserID is a long, unlike the int IDs, so values above 2,147,483,647 still round-trip
        /// without overflow.
        /// </summary>
        [JsonProperty("UserID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? UserID { get; set; }

        [JsonProperty("SchoolID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? SchoolID { get; set; }

        [JsonProperty("ExamsSchoolID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ExamsSchoolID { get; set; }

        [JsonProperty("EducationalClassesID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? EducationalClassesID { get; set; }

        [JsonProperty("RegistrationsStatusID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? RegistrationsStatusID { get; set; }

        [JsonProperty("AreaID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? AreaID { get; set; }

        [JsonProperty("EduDepID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? EduDepID { get; set; }

        [JsonProperty("EducationalLevelsID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? EducationalLevelsID { get; set; }

        [JsonProperty("SchoolTypeID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? SchoolTypeID { get; set; }

        /// <summary>
        /// The three Exam-suffixed IDs are separate from AreaID, EduDepID and SchoolTypeID, and
        /// nothing here keeps the two sets consistent.
        /// </summary>
        [JsonProperty("AreaIDExam", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? AreaIDExam { get; set; }

        [JsonProperty("EduDepIDExam", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? EduDepIDExam { get; set; }

        [JsonProperty("SchoolTypeIDExam", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? SchoolTypeIDExam { get; set; }

        [JsonProperty("TypeOfExamPremises", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? TypeOfExamPremises { get; set; }

        /// <summary>
        /// CreatedBy and ModifiedBy are long, the same type as UserID.
        /// </summary>
        [JsonProperty("CreatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        /// <summary>
        /// Newtonsoft parses Created and Modified from the JSON date text; a JSON null leaves them
        /// unset, and they are then omitted again on output.
        /// </summary>
        [JsonProperty("Created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }

        [JsonProperty("ModifiedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? ModifiedBy { get; set; }

        [JsonProperty("Modified", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Modified { get; set; }

 
    }
}
