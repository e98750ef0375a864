/*
 * Arbitrator inherits every ArbitratorAdmin member and adds nothing of its own.
 */
using RenbeBex.Models;

namespace RenbeBex.Services.IbdaService.Contracts
{
    public class Arbitrator : ArbitratorAdmin
    {
    }
}
