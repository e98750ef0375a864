/*
 * Pair of flags telling whether cancelling and refunding are each enabled.
 */
namespace RenbeBex.Services.TamayuzService.Contracts
{
    public class CancelRefundTuple
    {
        public bool IsCancelEnabled { get; set; } 
        public bool IsRefundEnabled { get; set; } 
    }
}
