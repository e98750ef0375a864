/*
 * A program entry with its partner and coordinator contact details, plus its follow-up status and
 * termination data.
 */
namespace RenbeBex.Services.InternationalProgramsService.Contracts
{
    public class InternationalProgram
    {
        public int ID { get; set; }
        public int ProgramID { get; set; }
        public string ProgramName { get; set; }
        public string ProgramShortName { get; set; }
        public string PartnerName { get; set; }
        public string CoordinatorName { get; set; }
        public string CoordinatorEmail { get; set; }
        public string CoordinatorPhoneNumber { get; set; }
       
        public string FollowUpStatusName { get; set; }
        /// <summary>
        /// The current and plain follow-up status IDs are separate values, and nothing here ties
        /// them together.
        /// </summary>
        public int CurrentFollowUpStatusID { get; set; }
        public int FollowUpStatusID { get; set; }
        public int PartnerID { get; set; }
        public int LinkProgramStudentID { get; set; }
        /// <summary>
        /// Termination flag and reason ID are nullable, so null means no value was given rather
        /// than false or zero.
        /// </summary>
        public bool? FollowUpTerminated { get; set; }
        public int? FollowUpTerminationReasonID { get; set; }
        public string FollowUpTerminationReasonName { get; set; }

    }
}
