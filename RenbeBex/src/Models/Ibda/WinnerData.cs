/*
 * Holds one winner entry read from JSON, with display helpers for the student name and a color.
 */
using Newtonsoft.Json;
using Xamarin.Forms;

namespace RenbeBex.Models.Ibda
{
    public class WinnerData
    {
        #region Public Properties

        [JsonProperty("WinnerID")]
        public int WinnerId { get; set; }

        [JsonProperty("WinnersGroupID")]
        public int WinnersGroupId { get; set; }

        public string WinnersGroupName { get; set; }

        public string Level { get; set; }

        [JsonProperty("ProjectID")]
        public int ProjectId { get; set; }

        public string ProjectName { get; set; }

        public string StudentName { get; set; }

        /// <summary>
        /// Replaces one exact horizontal-rule HTML tag with a line break, so names separated by
        /// that tag show on separate lines; null gives an empty string.
        /// </summary>
        public string StudentNameDisplay => StudentName?.Replace(@"<hr style=""width: 80%; height: 1px; border-style: none; color: #CCC; background-color: #CCC;text-algin:center"" />", "\n") ?? string.Empty;

        public string CityName { get; set; }

        public string SchoolName { get; set; }

        public string EducationRegionArabicName { get; set; }

        public int Order { get; set; }

        public Color Color
        {
            get
            {
                // Red and blue are zero and green grows with Order; Order 0 gives black.
                return  new Color(0,Order*255, 0);
            }
        }

        #endregion Public Properties
    }
}
