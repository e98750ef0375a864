/*
 * Describes one winning project: its name, level and track, its winners group, and its school and
 * education administration ids.
 */
namespace RenbeBex.Models.Ibda
{
    public class IbdaWinnerData
    {
        #region Data Members

        public string Level { get; set; }
        public string ProjectName { get; set; }
        public int WinnersGroupId { get; set; }
        public int SchoolId { get; set; }
        public int EducationAdministrationId { get; set; }
        public string ProjectTrack { get; set; }

        #endregion
    }
}
