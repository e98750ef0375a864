/*
 * Holds the fields for updating a registration. It uses the same JSON names and nullable types as
 * RegistrationsToExamDTO, without CreatedBy and Created. With NullValueHandling.Ignore on every
 * property, only the fields a caller sets are written, so a field left null is absent from the
 * serialized body rather than sent as null.
 */
using System;
using Newtonsoft.Json;

namespace RenbeBex.Services.Kangaroo.Contracts
{
    public class RegistrationsToExamUpdateDTO
    {

    


        /// <summary>
        /// ModifiedBy and Modified are declared first, so Newtonsoft, which writes properties in
        /// declaration order by default, emits them ahead of ID.
        /// </summary>
        [JsonProperty("ModifiedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? ModifiedBy { get; set; }

        [JsonProperty("Modified", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Modified { get; set; }

 
        /// <summary>
        /// ID is nullable and, like every field here, is dropped from output when null; nothing in
        /// this type forces it to be set.
        /// </summary>
        [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        /// <summary>
        /// UserID is a long, matching the type of ModifiedBy.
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
        /// The Exam-suffixed IDs are independent of AreaID, EduDepID and SchoolTypeID; setting one
        /// set does not fill the other.
        /// </summary>
        [JsonProperty("AreaIDExam", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? AreaIDExam { get; set; }

        [JsonProperty("EduDepIDExam", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? EduDepIDExam { get; set; }

        [JsonProperty("SchoolTypeIDExam", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? SchoolTypeIDExam { get; set; }

        /// <summary>
        /// TypeOfExamPremises is the last property, so when it is set it is written last.
        /// </summary>
        [JsonProperty("TypeOfExamPremises", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? TypeOfExamPremises { get; set; }
    }
}
