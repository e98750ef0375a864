/*
 * One selectable year with its id, name and whether it is current.
 */
namespace RenbeBex.Models.Ibda
{
    public class Year
    {
        #region Public Properties

        public int YearID { get; set; }

        public string YearName { get; set; }

        public bool IsCurrent { get; set; }

        #endregion Public Properties
    }
}
