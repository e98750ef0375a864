/*
 * Holds one arbitrator's score for one criterion of a project, keyed by project code, with
 * free-text notes and a numeric Degree.
 */
namespace RenbeBex.Models.Ibda
{
    public class IbdaProjectArbitration
    {
        #region Data Members

        public string ProjectCode { get; set; }
        public int ArbitratorID { get; set; }
        public int ArbitrationCriteriaID { get; set; }
        public string CriteriaNotes { get; set; }
        public int Degree { get; set; }

        #endregion
    }
}
