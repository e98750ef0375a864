/*
 * Flat record of one course offered within a program, with its place, agency, dates, fees,
 * schedule and refund deadline. It has no behavior, and every DateTime except LastRefundDateByDate
 * is non-nullable, so a missing date reads as DateTime.MinValue.
 */
using System;

namespace RenbeBex.Services.TrainingService.Contracts
{
    public class AvailableProgramCourse_v2
    {
        public int CourseID { get; set; }
        public int MainCourseID { get; set; }
        public string CourseName { get; set; }
        public int Capacity { get; set; }
        public string GenderCode { get; set; }
        public string GenderName { get; set; }
        public int CityID { get; set; }
        public string CityName { get; set; }
        public int AreaID { get; set; }
        public string AreaName { get; set; }
        public DateTime CourseStartedDate { get; set; }
        public DateTime CourseEndedDate { get; set; }
        public DateTime RegistrationStartedDate { get; set; }
        public DateTime RegistrationEndedDate { get; set; }
        public decimal CourseFees { get; set; }
        public string InfoFileURL { get; set; }
        public string LocationCourseFileURL { get; set; }
        public string Description { get; set; }
        public string Notes { get; set; }
        public int ProgramTrackID { get; set; }
        public string CourseDistricts { get; set; }
        public int ExecutingAgencyID { get; set; }
        public string ExecutingAgencyName { get; set; }
        public string ExecutingAgency_Location { get; set; }
        public int CourseCategoryID { get; set; }
        public string CourseCategoryName { get; set; }
        /// <summary>
        /// Each IsVisible_ flag is a separate boolean; nothing here ties it to whether the matching
        /// value is filled in.
        /// </summary>
        public bool IsVisible_ExecutingAgency_Location { get; set; }
        public bool IsVisible_ScheduleTime { get; set; }
        /// <summary>
        /// Schedule times are plain strings, not time values, so comparing or sorting them works on
        /// text.
        /// </summary>
        public string ScheduleTime_From { get; set; }
        public string ScheduleTime_To { get; set; }
        public int CancelationDaysCount { get; set; }
        public bool IsVisible_CourseDistricts { get; set; }
        public string GeneralNotes { get; set; }
        public int AddedDaysForLastPaymentDate { get; set; }
        /// <summary>
        /// The refund deadline comes in three forms: a code, a nullable date with its text, and a
        /// day count. Only the date form can be null, so an absent day count reads as 0.
        /// </summary>
        public string LastRefundDateByCode { get; set; }
        public DateTime? LastRefundDateByDate { get; set; }
        public string LastRefundDateByDateString { get; set; }
        public int LastRefundDateByDays { get; set; }
        public int SystemPeriodID { get; set; }
        public int ProgramCourseID { get; set; }
        public int TheRemainingSeats { get; set; }
        public string LanguageName { get; set; }
        public int ProgramID { get; set; }
    }
}
