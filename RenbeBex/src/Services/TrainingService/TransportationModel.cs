/*
 * Carries one training course's transportation schedule: reception and departure dates and times,
 * headquarters and notes. Each DateTime has a read-only companion string that renders it with the
 * shared yyyy-MM-dd pattern, while the from/to times stay as caller-supplied strings. All other
 * members are plain settable values.
 */
using RenbeBex.Helpers;
using RenbeBex.ViewModels;
using System;
using Xamarin.Forms;

namespace RenbeBex.Services.TrainingService
{
    public class TransportationModel: ViewModelBase
    {
        public int ID { get; set; }
        public string Year { get; set; }
        public string CourseName { get; set; }
        public string ExecutingDepartment { get; set; }
        /// <summary>
        /// Single pattern behind all five Formatted getters, so changing it alters every displayed
        /// date together.
        /// </summary>
        private readonly string format = "yyyy-MM-dd";
        public int ReminderDays { get; set; }
        

        public DateTime EnteringTransportationDatalastDate { get; set; }
        /// <summary>
        /// Recomputed on every read; an unset date yields DateTime's default value in this pattern,
        /// never an empty string.
        /// </summary>
        public string FormattedEnteringTransportationDatalastDate
        {
            get
            {
                return EnteringTransportationDatalastDate.ToString(format);
            }
        }

        public DateTime ActualDateOfProgram { get; set; }
        public string FormattedActualDateOfProgram
        {
            get
            {
                return ActualDateOfProgram.ToString(format);
            }
        }
        
        public DateTime ReceptionParticipatingStudentsDate { get; set; }
        public string FormattedReceptionParticipatingStudentsDate
        {
            get
            {
                return ReceptionParticipatingStudentsDate.ToString(format);
            }
        }
        /// <summary>
        /// Stored as raw strings, so reception times get no parsing, validation or formatting here.
        /// </summary>
        public string ReceptionFromTime { get; set; }
        public string ReceptionToTime { get; set; }
        public string ReceptionProgramHeadquarter { get; set; }

        public DateTime ProgramEndDate { get; set; }
        public string FormattedProgramEndDate
        {
            get
            {
                return ProgramEndDate.ToString(format);
            }
        }
        public DateTime ProgramLeavesDate { get; set; }
        public string FormattedProgramLeavesDate
        {
            get
            {
                return ProgramLeavesDate.ToString(format);
            }
        }
        /// <summary>
        /// Departure times are likewise passed through unchanged.
        /// </summary>
        public string ProgramLeavesFromTime { get; set; }
        public string ProgramLeavesToTime { get; set; }
        public string LeavesProgramHeadquarter { get; set; }
        public string DepartureNotes { get; set; }
        public string ArrivalNotes { get; set; }
        public int CourseID { get; set; }
        public string ExecutingAgencyName { get; set; }
    }
}
