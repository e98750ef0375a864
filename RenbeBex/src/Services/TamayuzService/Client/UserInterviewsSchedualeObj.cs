/*
 * Holds three settable integer properties and no logic; unset properties default to zero.
 */
namespace RenbeBex.Services.TamayuzService.Client
{
    public class UserInterviewsSchedualeObj
    {
        public int RegisterationID { get; set; }
        public int InterviewsSchedualeDetailID { get; set; }
        public int createdBy { get; set; }
    }
}
