/*
 * Plain data record of a user's program track, acceptance status and notes.
 */
namespace RenbeBex.Models.Taarrof
{
    public class ProgramQualified
    {
        public long UserId { get; set; }
        public string ProgramTrack { get; set; }
        public string AcceptancesStatus { get; set; }
        public string Notes { get; set; }
    }
}
