/*
 * Holds an international bank account: bank id, branch, owner, IBAN, and the owner's employer and
 * educational level.
 */
namespace RenbeBex.Models.General
{
    public class InternationalBankData
    {
        #region Public Properties

        public int BankId { get; set; }

        public string BranchName { get; set; }

        public int EducationalLevelId { get; set; }

        public string Employer { get; set; }

        public string OwnerName { get; set; }

        public string Iban { get; set; }

        #endregion Public Properties
    }
}
