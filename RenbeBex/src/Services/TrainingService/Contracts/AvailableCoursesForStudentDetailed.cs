/*
 * Holds the detail data for one course offered to a student: the course record, seat counts, fee,
 * VAT and refund text, class list, registration result and, for a course move, the fee difference.
 * Five properties go through SetProperty from NotifyPropertyChange, so bound views are notified
 * when they change. Every other property is a plain auto-property with no notification. The
 * relocation members at the end are computed only from OldCourseName and
 * RelocatedCourseFeesdifference, so setting those two switches the object into its relocation
 * form.
 */
using RenbeBex.Models;
using System;
using System.Collections.Generic;
using Xamarin.Forms;


namespace RenbeBex.Services.TrainingService.Contracts
{
    public class AvailableCoursesForStudentDetailed : NotifyPropertyChange
    {
        private bool _needTransportation;
        /// <summary>
        /// Set through SetProperty, so a view bound to this flag is notified of each change; the
        /// other three flags before IsStartEndDateVisible follow the same pattern.
        /// </summary>
        public bool NeedTransportation
        {
            get
            {
                return _needTransportation;
            }

            set
            {
                SetProperty(ref _needTransportation, value);
            }
        }

        private bool _showNeedTransportation;
        public bool ShowNeedTransportation
        {
            get
            {
                return _showNeedTransportation;
            }

            set
            {
                SetProperty(ref _showNeedTransportation, value);
            }
        }


        private bool _showAgreeViewPhotosInSocialMedia;
        public bool ShowAgreeViewPhotosInSocialMedia
        {
            get
            {
                return _showAgreeViewPhotosInSocialMedia;
            }

            set
            {
                SetProperty(ref _showAgreeViewPhotosInSocialMedia, value);
            }
        }

        private bool _agreeViewPhotosInSocialMedia;
        public bool AgreeViewPhotosInSocialMedia
        {
            get
            {
                return _agreeViewPhotosInSocialMedia;
            }

            set
            {
                SetProperty(ref _agreeViewPhotosInSocialMedia, value);
            }
        }


        /// <summary>
        /// These flags and the plain properties after them raise no change notification, so a view
        /// already bound to them does not pick up later assignments.
        /// </summary>
        public bool IsStartEndDateVisible { get; set; }
        public bool IsCityVisible { get; set; }
        public bool IsRefundDataVisible { get; set; }
        public bool IsExecutingAgencyVisible { get; set; }

        
        public AvailableProgramCourseV2 AvailableProgramCourse { get; set; }
        public int TheRemainingSeats { get; set; }


        public int ReservedSeatsCount { get; set; }
        
        public string CourseNameWithCity { get; set; }
        public bool RegistrationIsEnded { get; set; }
        
        /// <summary>
        /// The VAT percentage, total fees and total refund are held as strings while CourseFees is
        /// a decimal, so any arithmetic on them needs parsing first.
        /// </summary>
        public string ThePercentageOfVATForInvoice { get; set; }
        public decimal CourseFees { get; set; }
        public string TotalFees { get; set; }

        public string TotalRefund { get; set; }
        public string TermsAndConditionsUrl { get; set; }
        public string ConditionAndTermsText { get; set; }


        /// <summary>
        /// Nothing in this class builds CourseClassesString from CourseClasses; the two are
        /// assigned separately, and only the string raises a change notification.
        /// </summary>
        public IList<CourseClass> CourseClasses { get; set; }

        string _CourseClassesString;
        public string CourseClassesString
        {
            get
            {
                return _CourseClassesString;
            }

            set
            {
                SetProperty(ref _CourseClassesString, value);
            }
        }


        /// <summary>
        /// LastPaymentDate is a non-nullable DateTime, so it reads as DateTime.MinValue when never
        /// set; DiscountPercentage holds whole percentages only.
        /// </summary>
        [Serializable]
        public class MyClass
        {
            public string StatusCode { get; set; }
            public string Message { get; set; }
            public bool DoesGrantAnException { get; set; }
            public bool DoesGrantAFeeException { get; set; }
            public int DiscountPercentage { get; set; }
            public DateTime LastPaymentDate { get; set; }
        }
        public MyClass RegistrationDataForStudentCourse { get; set; }



        public bool IsVisible_ScheduleTime { get; set; }
        public string ScheduleTime_From { get; set; }
        public string ScheduleTime_To { get; set; }


        public class CourseClass
        {
            public int ID { get; set; }
            public int CourseID { get; set; }
            public int EducationalClassID { get; set; }
            public string EducationalClassName { get; set; }
        }



        //**************************** Relocate ***************************



        public decimal transferredCourseFees { get; set; }
        public decimal transferredCourseTotalFees { get; set; }



        /// <summary>
        /// Signed amount: a negative value selects the refund caption in FinalCourseFeesText, while
        /// zero or positive selects the amount-to-pay caption.
        /// </summary>
        public decimal RelocatedCourseFeesdifference { get; set; }
        public string OldCourseName { get; set; }
        public bool IsRelocatedCourseWillHaveNewBill { get; set; }
        public bool IsRelocatedCourseWillHaveNewRefundRequest { get; set; }



        /// <summary>
        /// Any non-empty OldCourseName, even one of only spaces, marks the object as a relocation;
        /// null or empty means a normal registration.
        /// </summary>
        public bool IsRelocate => !string.IsNullOrEmpty(OldCourseName);

        /// <summary>
        /// Absolute value of the difference: -150 becomes 150 and 200 stays 200, so the sign is
        /// carried only by FinalCourseFeesText.
        /// </summary>
        public decimal FinalCourseFeesdifference => RelocatedCourseFeesdifference < 0 ? RelocatedCourseFeesdifference * -1 : RelocatedCourseFeesdifference;
        /// <summary>
        /// Zero counts as an amount to pay, so a move with no fee change shows the amount-to-pay
        /// caption with 0.
        /// </summary>
        public string FinalCourseFeesText => RelocatedCourseFeesdifference < 0 ? "القيمة المستردة" : "القيمة المطلوب سدادها";




    }
}
