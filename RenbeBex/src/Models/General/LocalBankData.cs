/*
 * Holds a local bank account: passport and account numbers, bank name and address, SWIFT code,
 * beneficiary address and a country id.
 */
namespace RenbeBex.Models.General
{
    public class LocalBankData
    {
        #region Public Properties

        public string PassportNo { get; set; }

        public string AccountNo { get; set; }

        public string BankName { get; set; }

        public string BankAddress { get; set; }

        public string SwiftCode { get; set; }

        public string BeneficiaryAddress { get; set; }

        public int CountryId { get; set; }

        #endregion Public Properties
    }
}
