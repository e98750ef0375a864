/*
 * Constant string codes for three alert states: unread, awaiting action and done.
 */
namespace RenbeBex.Services.TamayuzService.Contracts
{
    public class AlertStatusCodes
    {
        public const string UnRead = "ASC01";
        public const string WaitingAction = "ASC02";
        public const string Done = "ASC03";
    }
}
