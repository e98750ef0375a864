/*
 * Describes one evaluation question: a title and its list of options.
 */
using System.Collections.Generic;

namespace RenbeBex.Models.Ibda
{
    public class IbdaProjectQuestion
    {
        #region Data Members

        public string QuestionTitle { get; set; }

        /// <summary>
        /// Each option is a named tuple of id, display text and a boolean value.
        /// </summary>
        public List<(int optionId, string optionText, bool optionValue)> QuestionOptions { get; set; }

        #endregion
    }
}
