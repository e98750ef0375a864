/*
 * Maps a course record to JSON through Newtonsoft.Json, with every member nullable and named
 * explicitly. With NullValueHandling.Ignore, null members are left out when serializing, so a
 * partly filled object writes only the fields that were set. On reading, JSON nulls are skipped,
 * and absent fields leave the property at null. This lets a caller tell "not sent" apart from 0 or
 * false. Dates appear twice, as a DateTime? and as a separate string, and the class does nothing
 * to keep each pair in agreement.
 */
using Newtonsoft.Json;
using System;

namespace RenbeBex.Services.TrainingService.Contracts
{
    public class Course
    {

        /// <summary>
        /// The JSON name repeats the property name, so renaming the C# property leaves the wire
        /// name unchanged; the same holds for every member below.
        /// </summary>
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [JsonProperty("MainCourseID", NullValueHandling = NullValueHandling.Ignore)]
        public int? MainCourseID { get; set; }

        [JsonProperty("ProgramCourseID", NullValueHandling = NullValueHandling.Ignore)]
        public int? ProgramCourseID { get; set; }

        [JsonProperty("CourseName", NullValueHandling = NullValueHandling.Ignore)]
        public string CourseName { get; set; }

        [JsonProperty("Capacity", NullValueHandling = NullValueHandling.Ignore)]
        public int? Capacity { get; set; }

        [JsonProperty("GenderCode", NullValueHandling = NullValueHandling.Ignore)]
        public string GenderCode { get; set; }

        [JsonProperty("GenderName", NullValueHandling = NullValueHandling.Ignore)]
        public string GenderName { get; set; }

        [JsonProperty("CityID", NullValueHandling = NullValueHandling.Ignore)]
        public int? CityID { get; set; }

        [JsonProperty("CityName", NullValueHandling = NullValueHandling.Ignore)]
        public string CityName { get; set; }

        [JsonProperty("AreaID", NullValueHandling = NullValueHandling.Ignore)]
        public int? AreaID { get; set; }

        [JsonProperty("AreaName", NullValueHandling = NullValueHandling.Ignore)]
        public string AreaName { get; set; }

        [JsonProperty("ExecutingAgencyName", NullValueHandling = NullValueHandling.Ignore)]
        public string ExecutingAgencyName { get; set; }

        /// <summary>
        /// The DateTime? is read as a date value while the matching string field is stored as
        /// given; the two are set independently and may disagree.
        /// </summary>
        [JsonProperty("CourseStartedDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? CourseStartedDate { get; set; }

        [JsonProperty("CourseStartedDateString", NullValueHandling = NullValueHandling.Ignore)]
        public string CourseStartedDateString { get; set; }

        [JsonProperty("CourseEndedDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? CourseEndedDate { get; set; }

        [JsonProperty("CourseEndedDateString", NullValueHandling = NullValueHandling.Ignore)]
        public string CourseEndedDateString { get; set; }

        [JsonProperty("RegistrationStartedDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? RegistrationStartedDate { get; set; }

        [JsonProperty("RegistrationStartedDateString", NullValueHandling = NullValueHandling.Ignore)]
        public string RegistrationStartedDateString { get; set; }

        [JsonProperty("RegistrationEndedDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? RegistrationEndedDate { get; set; }

        [JsonProperty("RegistrationEndedDateString", NullValueHandling = NullValueHandling.Ignore)]
        public string RegistrationEndedDateString { get; set; }

        /// <summary>
        /// A whole number here, unlike the decimal CourseFees in AvailableProgramCourseV2, so
        /// copying between the two types needs a conversion.
        /// </summary>
        [JsonProperty("CourseFees", NullValueHandling = NullValueHandling.Ignore)]
        public int? CourseFees { get; set; }

        [JsonProperty("InfoFileURL", NullValueHandling = NullValueHandling.Ignore)]
        public string InfoFileURL { get; set; }

        [JsonProperty("LocationCourseFileURL", NullValueHandling = NullValueHandling.Ignore)]
        public string LocationCourseFileURL { get; set; }

        [JsonProperty("Description", NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get; set; }

        [JsonProperty("Notes", NullValueHandling = NullValueHandling.Ignore)]
        public string Notes { get; set; }

        /// <summary>
        /// These bool? flags have three states: null means the field was absent or null in the JSON
        /// and differs from false. Test them with == true or GetValueOrDefault(), since reading
        /// .Value on a null throws InvalidOperationException.
        /// </summary>
        [JsonProperty("IsHidden", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsHidden { get; set; }

        [JsonProperty("IsRelatedToProgram", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsRelatedToProgram { get; set; }

        [JsonProperty("IsSelectedInProgram", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsSelectedInProgram { get; set; }

        /// <summary>
        /// User identifiers are long? while the record's own IDs are int?.
        /// </summary>
        [JsonProperty("CreatedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        [JsonProperty("Created", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Created { get; set; }

        [JsonProperty("ModifiedBy", NullValueHandling = NullValueHandling.Ignore)]
        public long? ModifiedBy { get; set; }

        [JsonProperty("Modified", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Modified { get; set; }

        [JsonProperty("ModifiedUserFullName", NullValueHandling = NullValueHandling.Ignore)]
        public string ModifiedUserFullName { get; set; }

        [JsonProperty("CoordinatorName", NullValueHandling = NullValueHandling.Ignore)]
        public string CoordinatorName { get; set; }

        /// <summary>
        /// These permission flags are only carried here; nothing in this class computes or checks
        /// them.
        /// </summary>
        [JsonProperty("HasRegisteredStudents", NullValueHandling = NullValueHandling.Ignore)]
        public bool? HasRegisteredStudents { get; set; }

        [JsonProperty("CanDeleteIt", NullValueHandling = NullValueHandling.Ignore)]
        public bool? CanDeleteIt { get; set; }

        [JsonProperty("CanEditIt", NullValueHandling = NullValueHandling.Ignore)]
        public bool? CanEditIt { get; set; }

        [JsonProperty("CanHideIt", NullValueHandling = NullValueHandling.Ignore)]
        public bool? CanHideIt { get; set; }

        [JsonProperty("CourseDistricts", NullValueHandling = NullValueHandling.Ignore)]
        public string CourseDistricts { get; set; }

        [JsonProperty("ProgramTrackID", NullValueHandling = NullValueHandling.Ignore)]
        public int? ProgramTrackID { get; set; }

        [JsonProperty("ExecutingAgencyID", NullValueHandling = NullValueHandling.Ignore)]
        public int? ExecutingAgencyID { get; set; }

        [JsonProperty("CourseCategoryID", NullValueHandling = NullValueHandling.Ignore)]
        public int? CourseCategoryID { get; set; }

        [JsonProperty("CourseCategoryName", NullValueHandling = NullValueHandling.Ignore)]
        public string CourseCategoryName { get; set; }

        [JsonProperty("IsVisible_ExecutingAgency_Location", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsVisible_ExecutingAgency_Location { get; set; }

        [JsonProperty("IsVisible_ScheduleTime", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsVisible_ScheduleTime { get; set; }

        [JsonProperty("ScheduleTime_From", NullValueHandling = NullValueHandling.Ignore)]
        public string ScheduleTime_From { get; set; }

        [JsonProperty("ScheduleTime_To", NullValueHandling = NullValueHandling.Ignore)]
        public string ScheduleTime_To { get; set; }

        [JsonProperty("CancelationDaysCount", NullValueHandling = NullValueHandling.Ignore)]
        public int? CancelationDaysCount { get; set; }

        [JsonProperty("IsVisible_CourseDistricts", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsVisible_CourseDistricts { get; set; }

        [JsonProperty("GeneralNotes", NullValueHandling = NullValueHandling.Ignore)]
        public string GeneralNotes { get; set; }

        [JsonProperty("AddedDaysForLastPaymentDate", NullValueHandling = NullValueHandling.Ignore)]
        public int? AddedDaysForLastPaymentDate { get; set; }

        /// <summary>
        /// The last refund date is kept in three forms side by side: a code, a date with its
        /// string, and a day count. Nothing in this class picks which one applies.
        /// </summary>
        [JsonProperty("LastRefundDateByCode", NullValueHandling = NullValueHandling.Ignore)]
        public string LastRefundDateByCode { get; set; }

        [JsonProperty("LastRefundDateByDate", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? LastRefundDateByDate { get; set; }

        [JsonProperty("LastRefundDateByDateString", NullValueHandling = NullValueHandling.Ignore)]
        public string LastRefundDateByDateString { get; set; }

        [JsonProperty("LastRefundDateByDays", NullValueHandling = NullValueHandling.Ignore)]
        public int? LastRefundDateByDays { get; set; }

        [JsonProperty("SystemPeriodID", NullValueHandling = NullValueHandling.Ignore)]
        public int? SystemPeriodID { get; set; }

        /// <summary>
        /// StepDegree and IsStepDegreeFilter are independent values, and a null StepDegree is left
        /// out of the output like any other null.
        /// </summary>
        [JsonProperty("IsStepDegreeFilter", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsStepDegreeFilter { get; set; }

        [JsonProperty("StepDegree", NullValueHandling = NullValueHandling.Ignore)]
        public int? StepDegree { get; set; }

        /// <summary>
        /// An int?, not a bool, and unrelated in this class to ProgramCourseID; both are carried as
        /// sent.
        /// </summary>
        [JsonProperty("Has_ProgramCourseID", NullValueHandling = NullValueHandling.Ignore)]
        public int? Has_ProgramCourseID { get; set; }
    }
}
