/*
 * Carries the fields of one offered course together with the student's registration, billing and
 * refund fields for it, and derives card display values from them. The computed members read only
 * TheRemainingSeats, IsCourseRegistionClosed and the course dates: seat count picks the hint text,
 * its colour and whether the count is shown, while an empty or closed course greys out and
 * disables the card. They are recomputed on every get, and the class raises no change
 * notifications itself, so a bound view sees new values only when it reads the property again.
 */
using RenbeBex.Helpers;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Drawing;
using System;
using RenbeBex.MarkupExtension;

namespace RenbeBex.Services.TrainingService.Contracts
{
    public class AvailableProgramCourseV2
    {
        public string TermsAndConditionsUrl { get; set; }
        public string ConditionAndTermsText { get; set; }

        public bool IsStartEndDateVisible { get; set; }

        public int ID { get; set; }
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
        public bool IsVisible_ExecutingAgency_Location { get; set; }
        public bool IsVisible_ScheduleTime { get; set; }
        public string ScheduleTime_From { get; set; }
        public string ScheduleTime_To { get; set; }
        public int CancelationDaysCount { get; set; }
        public bool IsVisible_CourseDistricts { get; set; }
        public string GeneralNotes { get; set; }
        public int AddedDaysForLastPaymentDate { get; set; }
        public string LastRefundDateByCode { get; set; }
        public DateTime? LastRefundDateByDate { get; set; }
        public string LastRefundDateByDateString { get; set; }
        public int LastRefundDateByDays { get; set; }
        public int SystemPeriodID { get; set; }
        public int ProgramCourseID { get; set; }
        public int TheRemainingSeats { get; set; }

        /// <summary>
        /// Joins a fixed host prefix to InfoFileURL, so InfoFileURL supplies the rest of the
        /// address; a null InfoFileURL yields just the prefix, since C# string concatenation treats
        /// null as empty.
        /// </summary>
        public string ImageUrl => "https://services.portal.example" + InfoFileURL;

        public int ThePercentageOfVATForInvoice { get; set; }

        public decimal TotalCourseFees { get; set; }
        /// <summary>
        /// pay back to user
        /// </summary>
        public decimal TotalRefund { get; set; }
        /// <summary>
        /// A string kept alongside the decimal TotalRefund; no code in this class derives one from
        /// the other.
        /// </summary>
        public string TotalRefund2 { get; set; }
        public decimal CourseFeesWhenRegistered { get; set; }
        public bool DoYouNeedTransportation { get; set; }
        public int StudentCourseID { get; set; }
        public string StudentCourseStatusName { get; set; }
        public string StudentCourseStatusCode { get; set; }
        public int ProgramID { get; set; }
        public string Refund_Number { get; set; }
        public string Refund_StatusName { get; set; }
        public string LanguageName { get; set; }
        public bool IsVisible_CompleteTransportationData { get; set; }

        /// <summary>
        /// Picks one of three translated texts by seat count: 0 gives the booking-complete text, 1
        /// to 5 the urgent text, and anything else, including a negative count, the plain "Left
        /// Seats {0}." text. For example 3 seats gives the translation of "Book NOW! Only {0} seats
        /// left." with {0} replaced by 3. Translations of the two formatted keys must keep the {0}
        /// placeholder, and stray braces in a translation would make string.Format throw.
        /// </summary>
        public string HintMessage
        {
            get
            {
                if (TheRemainingSeats == 0)
                {
                    return TranslateExtension.Translate("No seats available (Booking complete).");
                }

                if (TheRemainingSeats >= 1 && TheRemainingSeats <= 5)
                {
                    return string.Format(TranslateExtension.Translate("Book NOW! Only {0} seats left."), TheRemainingSeats);
                }

                return string.Format(TranslateExtension.Translate("Left Seats {0}."), TheRemainingSeats);
            }
        }

        /// <summary>
        /// True exactly for 0 to 5 seats, the same range HintMessageColor paints red; above 5 or
        /// below 0 it is false.
        /// </summary>
        public bool SeatsNumVisible
        {
            get
            {
                if (TheRemainingSeats == 0 || (TheRemainingSeats >= 1 && TheRemainingSeats <= 5))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// 0 to 5 seats give red, above 5 green, so only a negative count reaches DimGray. The
        /// range test repeats the one in SeatsNumVisible, so change both together.
        /// </summary>
        public Color HintMessageColor
        {
            get
            {
                if (TheRemainingSeats == 0 || (TheRemainingSeats >= 1 && TheRemainingSeats <= 5))
                {
                    return UiHelper.Red;
                }

                if (TheRemainingSeats > 5)
                {
                    return UiHelper.Green;
                }

                return Color.DimGray;
            }
        }

        /// <summary>
        /// Greys the card when no seats remain or registration is closed, with the Xamarin.Forms
        /// colour converted to the System.Drawing.Color return type. The condition is the same as
        /// in IsCardEnabled, so a disabled card is always grey.
        /// </summary>
        public Color CardColor
        {
            get
            {
                if (TheRemainingSeats == 0 || IsCourseRegistionClosed)
                {
                    return Xamarin.Forms.Color.FromHex("#DEDEDE");
                }

                return Color.White;
            }
        }

        /// <summary>
        /// Same test as CardColor; a negative seat count still leaves the card enabled.
        /// </summary>
        public bool IsCardEnabled
        {
            get
            {
                if (TheRemainingSeats == 0 || IsCourseRegistionClosed)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// "yyy" prints at least three year digits, so a four-digit year prints in full, and "/"
        /// becomes the current culture's date separator, which can vary by device language. An
        /// unset date prints DateTime.MinValue's text; StartEndDateVisible reports that case.
        /// </summary>
        public string CourseStartedDateDisplay => $"{CourseStartedDate:dd/MM/yyy}";
        public string CourseEndedDateDisplay => $"{CourseEndedDate:dd/MM/yyy}";

        /// <summary>
        /// Treats DateTime.MinValue, the default of an unset DateTime, as no start date. It ignores
        /// CourseEndedDate and is computed apart from the settable IsStartEndDateVisible.
        /// </summary>
        public bool StartEndDateVisible
        {
            get
            {
                return CourseStartedDate != DateTime.MinValue;
            }
        }

        public int CourseFeesWithOutVAT { get; set; }

        public int BillsStatusID { get; set; }
        public string BillsStatusName { get; set; }
        public long BillsSessionID { get; set; }

        public string BillingAccount { get; set; }
        public bool HasInvoice { get; set; }
        public bool ShowPaymentSection { get; set; }
        public bool IsRelocatedCourseWillHaveNewBill { get; set; }
        public bool IsRelocatedCourse { get; set; }
        public bool IsRelocatedCourseWillHaveNewRefundRequest { get; set; }
        public int RelocatedFormStudentCourseID { get; set; }

        public string CourseLanguageName { get; set; }

        public IList<CourseClass> CourseClasses { get; set; }
        /// <summary>
        /// A constant address that does not depend on this course's data.
        /// </summary>
        public string PaymentInstructionsUrl => "https://registration.portal.example/TrainingCourses/#/Courses/PaymentInstructions";

        /// <summary>
        /// Together with TheRemainingSeats == 0, this flag drives CardColor and IsCardEnabled.
        /// </summary>
        public bool IsCourseRegistionClosed { get; set; }
        public string AttendanceTypeName { get; set; }
    }
}
