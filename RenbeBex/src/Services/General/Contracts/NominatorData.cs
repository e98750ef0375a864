/*
 * Nominator record returned by GetNominatorByUserId. Its user references are full User objects,
 * the education department is a LookupValue, and the timestamps stay as strings.
 */
using RenbeBex.Services.CommonContracts;
namespace RenbeBex.Services.General.Contracts
{
    public class NominatorData
    {
        public int Id { get; set; }

        public int PeriodId { get; set; }

        public User UserId { get; set; }
        public LookupValue EduDepId { get; set; }
        public bool Status { get; set; }
        public User CreatedBy { get; set; }

        public string CreatedOn { get; set; }

        public User UpdatedBy { get; set; }

        public string UpdatedOn { get; set; }
        public int AreaId { get; set; }

        public int NominatorUserId { get; set; }
    }
}
