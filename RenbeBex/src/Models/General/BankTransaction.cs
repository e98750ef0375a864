/*
 * Describes one money transfer to a user. It holds the transfer date and separate amounts for
 * rewards, housing and living, tickets and compensating followers. It also holds a total, the
 * current bank and IBAN, and a status with a rejection reason.
 */
using System;

namespace RenbeBex.Models.General
{
    public class BankTransaction
    {
        #region Public Properties

        public long UserId { get; set; }

        public int TreatmentsId { get; set; }

        public DateTime TransferDate { get; set; }

        public decimal Rewards { get; set; }

        public decimal HousingLiving { get; set; }

        public decimal Tickets { get; set; }

        public decimal CompensateFollowers { get; set; }

        public decimal TotalMoney { get; set; }

        public int DepartmentId { get; set; }

        public int Status { get; set; }

        public int CurrentBankId { get; set; }

        public string CurrentIban { get; set; }

        public string RejectReason { get; set; }

        #endregion Public Properties
    }
}
