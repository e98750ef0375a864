/*
 * Groups one AvailableProgramCourseV2 with page-level seat counts, fee and refund text and
 * visibility flags, plus registration data typed through an alias of
 * AvailableCoursesForStudentDetailed.MyClass.
 */
namespace RenbeBex.Services.TrainingService.Contracts
{
    using RegistrationDataForStudentCourse = AvailableCoursesForStudentDetailed.MyClass;
    public class CourseDetails
    {
        public AvailableProgramCourseV2 AvailableProgramCourse { get; set; }

        /// <summary>
        /// This is separate from AvailableProgramCourse.TheRemainingSeats, and nothing here copies
        /// one into the other, so each is set on its own.
        /// </summary>
        public int TheRemainingSeats { get; set; }

        /// <summary>
        /// Seats Reserved For child Register(Immediate Relocation)
        /// </summary>
        public int ReservedSeatsCount { get; set; }

        public string CourseNameWithCity { get; set; }

        public bool RegistrationIsEnded { get; set; }

        /// <summary>
        /// A string here, while AvailableProgramCourseV2 holds the same name as int.
        /// </summary>
        public string ThePercentageOfVATForInvoice { get; set; }

        public decimal CourseFees { get; set; }

        public string TotalFees { get; set; }
        public string TotalRefund { get; set; }
        public string TermsAndConditionsUrl { get; set; }

        public bool IsStartEndDateVisible { get; set; }
        public bool IsCityVisible { get; set; }

        public RegistrationDataForStudentCourse RegistrationDataForStudentCourse { get; set; }


    }
}
