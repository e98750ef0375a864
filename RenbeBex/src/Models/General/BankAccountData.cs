/*
 * Carries a user's bank account: the bank type, local and international bank detail objects, and
 * the owner name.
 */
namespace RenbeBex.Models.General
{
    public class BankAccountData
    {
        #region Public Properties

        public long UserId { get; set; }

        public int BankTypeId { get; set; }

        public LocalBankData LocalBankData { get; set; }

        public InternationalBankData InternationalBankData { get; set; }

        public string OwnerName { get; set; }

        #endregion Public Properties
    }
}
