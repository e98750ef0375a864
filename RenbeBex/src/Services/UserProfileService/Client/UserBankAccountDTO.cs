using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CommonLookups;
using System;

namespace RenbeBex.Services.UserProfileService.Client
{
    /// <summary>
    /// A user's bank account details. Properties are plain, with no change notification.
    /// </summary>
    [Serializable]
    public class UserBankAccountDTO
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public int ID { get; set; }

        /// <summary>
        /// Gets or sets the user identifier.
        /// </summary>
        /// <value>The user identifier.</value>
        public Int64 UserID { get; set; }

        /// <summary>
        /// Gets or sets the bank.
        /// </summary>
        /// <value>The bank.</value>
        public UserProfileGenService.Bank Bank { get; set; }

        /// <summary>
        /// Gets or sets the name of the branch.
        /// </summary>
        /// <value>The name of the branch.</value>
        public String BranchName { get; set; }

        /// <summary>
        /// Gets or sets the name of the owner.
        /// </summary>
        /// <value>The name of the owner.</value>
        public String OwnerName { get; set; }

        /// <summary>
        /// Gets or sets the iban.
        /// </summary>
        /// <value>The iban.</value>
        public string IBAN { get; set; }


        /// <summary>
        /// Gets or sets the account type.
        /// </summary>
        /// <value>The account type.</value>
        public LookUp BankType { get; set; }

        /// <summary>
        /// Gets or sets the account no.
        /// </summary>
        /// <value>The account no.</value>
        public string AccountNo { get; set; }

        /// <summary>
        /// Gets or sets the name of the bank.
        /// </summary>
        /// <value>The name of the bank.</value>
        public string BankName { get; set; }
        /// <summary>
        /// Free-text address and name fields; no format is checked here.
        /// </summary>
        public string BankAddress { get; set; }
        public string BeneficiaryAddress { get; set; }
        public string BeneficiaryOwnerEnglishName { get; set; }
        #region Family Cash

        /// <summary>
        /// Gets or sets the type of the fsuser.
        /// </summary>
        /// <value>The type of the fsuser.</value>
        public Int32 FSUserTypeID { get; set; }
        /// <summary>
        /// Gets or sets the name of the fsuser type.
        /// </summary>
        /// <value>The name of the fsuser type.</value>
        public String FSUserTypeName { get; set; }


        #endregion

        /// <summary>
        /// Gets or sets the employer.
        /// </summary>
        /// <value>The employer.</value>
        public string Employer { get; set; }
        /// <summary>
        /// Gets or sets the passport no.
        /// </summary>
        /// <value>The passport no.</value>
        public string PassportNo { get; set; }
        /// <summary>
        /// Gets or sets the swift code.
        /// </summary>
        /// <value>The swift code.</value>
        public string SwiftCode { get; set; }
        /// <summary>
        /// Gets or sets the country.
        /// </summary>
        /// <value>The country.</value>
        public LookupValue Country { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is current.
        /// </summary>
        /// <value><c>true</c> if this instance is current; otherwise, <c>false</c>.</value>
        public bool IsCurrent { get; set; }

        /// <summary>
        /// Default to 0 when unset.
        /// </summary>
        public Int64 UpdatedBy { get; set; }
        public Int64 CreatedBy { get; set; }
        public LookUp EducationalLevel { get; set; }
        /// <summary>
        /// Creates Bank, BankType, EducationalLevel, Country and TitleType so that reading their
        /// members does not start from null. Numbers stay 0 and strings stay null.
        /// </summary>
        public UserBankAccountDTO()
        {
            Bank = new UserProfileGenService.Bank();
            BankType = new LookUp();
            EducationalLevel = new LookUp();
            Country = new LookupValue();
            TitleType = new LookupValue();
        }
        
        /// <summary>
        /// Gets or sets the ABA number sort code.
        /// </summary>
        /// <value>The ABA number sort code.</value>
        public string ABANumberSortCode { get; set; }

        /// <summary>
        /// Gets or sets the type of the title.
        /// </summary>
        /// <value>The type of the title.</value>
        public LookupValue TitleType { get; set; }
    }
}
