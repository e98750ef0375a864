/*
 * Holds a flat record of one course a student is registered in, with its course, location,
 * schedule, fee, refund, transportation and status fields. Its value-type members are not
 * nullable. When it is filled from data that lacks them, they keep their defaults: 0, false, or
 * DateTime.MinValue for the two dates. A caller cannot tell a missing value from a real zero or
 * false.
 */
using System;

namespace RenbeBex.Services.TrainingService.Contracts
{
    public class ShowMyCourseInfo
    {
        public int MainCourseID { get; set; }
        public int CourseID { get; set; }
        public string CourseName { get; set; }
        public string CourseCategoryName { get; set; }
        public string GenderName { get; set; }
        public string CityName { get; set; }
        public string AreaName { get; set; }
        public string ExecutingAgencyName { get; set; }
        public string ExecutingAgency_Location { get; set; }
        public bool IsVisible_ExecutingAgency_Location { get; set; }
        /// <summary>
        /// An unset date stays DateTime.MinValue rather than null, so check for that before
        /// formatting it for display.
        /// </summary>
        public DateTime CourseStartedDate { get; set; }
        public DateTime CourseEndedDate { get; set; }
        public bool IsVisible_ScheduleTime { get; set; }
        public string ScheduleTime_From { get; set; }
        public string ScheduleTime_To { get; set; }
        public decimal CourseFees { get; set; }
        /// <summary>
        /// A decimal here, an int in AvailableProgramCourseV2 and a string in CourseDetails, so
        /// copying between these types needs a conversion.
        /// </summary>
        public decimal ThePercentageOfVATForInvoice { get; set; }
        public decimal TotalCourseFees { get; set; }
        public decimal TotalRefund { get; set; }
        public decimal CourseFeesWhenRegistered { get; set; }
        public bool DoYouNeedTransportation { get; set; }
        public string InfoFileURL { get; set; }
        public string LocationCourseFileURL { get; set; }
        public string Description { get; set; }
        public string Notes { get; set; }
        public bool IsVisible_CourseDistricts { get; set; }
        public string CourseDistricts { get; set; }
        public string GeneralNotes { get; set; }
        public int StudentCourseID { get; set; }
        public string StudentCourseStatusName { get; set; }
        public int ProgramTrackID { get; set; }
        public string CourseLanguageName { get; set; }
        public bool DoYouAgreeViewingYourPhotosOnSocialMedia { get; set; }
        public bool IsVisible_CompleteTransportationData { get; set; }
        public bool IsVisible_ExamDegree { get; set; }
        public string ConditionAndTermsText { get; set; }
        public string StudentCourseStatusCode { get; set; }
        /// <summary>
        /// Starts with a lowercase letter, unlike the ProgramID member of AvailableProgramCourseV2.
        /// </summary>
        public int programID { get; set; }
        public int RegistrationID { get; set; }
    }
}
