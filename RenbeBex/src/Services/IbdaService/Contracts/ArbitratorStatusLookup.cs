/*
 * Pairs a nullable numeric id with the status text it names.
 */
namespace RenbeBex.Services.IbdaService.Contracts
{
    public class ArbitratorStatusLookup
    {
        public int? Id { get; set; }
        public string Status { get; set; }
    }
}
