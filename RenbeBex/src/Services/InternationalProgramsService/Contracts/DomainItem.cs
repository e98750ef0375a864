/*
 * Holds a numeric ID paired with a domain name string, with no logic of its own.
 */
namespace RenbeBex.Services.InternationalProgramsService.Contracts
{
    public class DomainItem
    {
        public int ID { get; set; }
        public string DomainName { get; set; }
    }
}
