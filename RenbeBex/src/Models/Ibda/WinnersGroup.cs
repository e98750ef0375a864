/*
 * A titled list of winners; the constructor adds the given items in order, and items must not be
 * null.
 */
using System.Collections.Generic;

namespace RenbeBex.Models.Ibda
{
    public class WinnersGroup : List<WinnerData>
    {
        #region Public Constructors

        public WinnersGroup(string title, List<WinnerData> items)
        {
            Title = title;
            AddRange(items);
        }

        #endregion Public Constructors

        #region Public Properties

        public string Title { get; private set; }

        #endregion Public Properties
    }
}
