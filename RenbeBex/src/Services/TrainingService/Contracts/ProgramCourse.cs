/*
 * Link between a program and a course, carrying the nested Course plus audit fields. It uses the
 * same JsonProperty settings as Program: keys must be present in incoming JSON, nulls are skipped
 * when reading and left out when writing.
 */
using System;
using Newtonsoft.Json;

namespace RenbeBex.Services.TrainingService.Contracts
{
    public class ProgramCourse
    {
        /// <summary>
        /// المعرف
        /// </summary>
        [JsonProperty("ProgramCourseID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? ProgramCourseID { get; set; }

        /// <summary>
        /// Course is a nested JSON object under this key; a null Course is omitted from written
        /// JSON.
        /// </summary>
        [JsonProperty("Course", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public Course Course { get; set; }

        /// <summary>
        /// ProgramID is stored separately from the Program whose collection holds this item, and
        /// nothing here keeps the two in step.
        /// </summary>
        [JsonProperty("ProgramID", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? ProgramID { get; set; }

        [JsonProperty("CreatedBy", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        /// <summary>
        /// تاريخ الإنشاء
        /// </summary>
        [JsonProperty("Created", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }

        [JsonProperty("CreatedByFullName", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string CreatedByFullName { get; set; }

        [JsonProperty("ModifiedBy", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public long? ModifiedBy { get; set; }

        /// <summary>
        /// تاريخ آخر تعديل
        /// </summary>
        [JsonProperty("Modified", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Modified { get; set; }

        [JsonProperty("ModifiedUserFullName", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string ModifiedUserFullName { get; set; }
    }
}
