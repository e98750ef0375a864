/*
 * Loads the current Ibda user's bank transactions through UserBankClient when the view model
 * initializes, and exposes them for binding. Each service Transaction becomes a
 * TransactionToDisplay whose object-typed properties copy its amounts, treatment, status and
 * bank-account fields, with null checks on the nested treatment, account and bank. The load runs
 * inside ServiceCaller.CallServiceFunction with a translated loading message. It then sets
 * Transactions and IsDataExist, and both raise change notifications through SetProperty.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.UserProfileService.Client;
using RenbeBex.Services.UserProfileService.Contracts;

namespace RenbeBex.ViewModels.Account
{
    public class TransactionToDisplay
    {
        public object TreatmentIdMsg
        {
            get
            { 
                // The template is translated before formatting, so its translation must keep the
                // {0} placeholder. When Treatment was null, TreatmentID is null and string.Format
                // renders it as empty text.
                return string.Format("Bank transaction number {0}".Translate(), TreatmentID);
            }
        }

        public object TreatmentID { get; set; }
        public object TransferDate { get; set; }
        public object Rewards { get; set; }
        public object HousingLiving { get; set; }
        public object Tickets { get; set; }
        public object CompensateFollowers { get; set; }
        public object TotalMoney { get; set; }
        public object TreatmentDepartmentName { get; set; }

        public object StatusName { get; set; }
        public object UserBankAccountBankName { get; set; }
        public object UserBankAccountIBAN { get; set; }

        public TransactionToDisplay(Transaction x)
        {
            TransferDate = x.TransferDate;
            Rewards = x.Rewards;
            HousingLiving = x.HousingLiving;
            Tickets = x.Tickets;
            CompensateFollowers = x.CompensateFollowers;
            TotalMoney = x.TotalMoney;

            // Without a treatment, both treatment fields stay null; likewise the bank name stays
            // null when the account has no bank.
            if (x.Treatment != null)
            {
                TreatmentID = x.Treatment.ID;
                TreatmentDepartmentName = x.Treatment.Department.Name;
            }
            StatusName = x.StatusName;
            if (x.UserBankAccount != null)
            {
                if (x.UserBankAccount.Bank != null)
                {
                    UserBankAccountBankName = x.UserBankAccount.Bank.Name;
                }

                UserBankAccountIBAN = x.UserBankAccount.IBAN;
            }
        }
    }
    public class UserBankTransactionsVm : ViewModelBase
    {
        private TransactionToDisplay[] _transactions;
        private bool _isDataExist;

        private readonly UserBankClient _bankClient = new UserBankClient();
        public override async Task BeforeViewModelInitialized()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                // The user ID comes from SharedStatuses.Ibda.IbdaUser, so that user must be set
                // before this view model initializes.
                var transactions =
                    await _bankClient.GetAllUserBeneficiarieInfoAsync("-1", 0, SharedStatuses.Ibda.IbdaUser.ID);
                if (transactions.ResultObject != null)
                {
                    var result = transactions.ResultObject;
                    // The array is assigned before the flag, so bound views receive the list
                    // first. IsDataExist becomes true only when at least one transaction was
                    // mapped, and false when ResultObject is null.
                    Transactions = result.Select(x => new TransactionToDisplay(x)).ToArray();
                    if (Transactions != null && Transactions.Length != 0)
                    {
                        IsDataExist = true;
                    }
                }
                else
                {
                    IsDataExist = false;
                }

                return 0;
            },loadingMessage:"Loading bank transactions ...".Translate());
           
        }

        public TransactionToDisplay[] Transactions
        {
            get { return _transactions; }
            set { SetProperty(ref _transactions, value, nameof(Transactions)); }
        }

        public bool IsDataExist
        {
            get { return _isDataExist; }
            set { SetProperty(ref _isDataExist, value, nameof(IsDataExist)); }
        }
    }
}
