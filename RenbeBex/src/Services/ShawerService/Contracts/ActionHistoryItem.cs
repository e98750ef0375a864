/*
 * Carries one entry of an action history: the action's id and name, the creating CounselUser,
 * details text, three read flags and a preformatted date string.
 */
using RenbeBex.Behaviors;
using Newtonsoft.Json;
using static RenbeBex.MarkupExtension.TranslateExtension;

namespace RenbeBex.Services.ShawerService.Contracts
{
    public class ActionHistoryItem
    {
        public int Id { get; set; }

        public string ActionName { get; set; }

        public int ActionId { get; set; }

        public CounselUser CreatedBy { get; set; }

        public string Details { get; set; }

        public bool ReadByUser { get; set; }

        public bool ReadByOrg { get; set; }

        public bool ReadByCon { get; set; }

        public string ActionDateToDisplay { get; set; }

        /// <summary>
        /// JsonIgnore keeps Title out of the JSON, so it is filled in locally.
        /// </summary>
        [JsonIgnore]
        public string Title { get; set; }
    }
}
