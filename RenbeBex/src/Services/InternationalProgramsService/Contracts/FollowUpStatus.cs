/*
 * A plain follow-up status record with an ID, a name, basic and active flags, and activation text.
 */
namespace RenbeBex.Services.InternationalProgramsService.Contracts
{
    public class FollowUpStatus
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public bool IsBasic { get; set; }
        public bool IsActive { get; set; }
        public string Activation{get;set;}
    }
}
