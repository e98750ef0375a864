/*
 * Tag read from JSON; only TagName goes through the base SetProperty, so edits to ID or
 * InterestingTyepsID bypass it.
 */
using RenbeBex.Models;
using Newtonsoft.Json;

namespace RenbeBex.Services.CompleteProfileService.Contracts
{
    public class UserTags : NotifyPropertyChange
    {
        /// <summary>
        /// Nullable, so a tag without an ID is written with the key omitted.
        /// </summary>
        [JsonProperty("ID", NullValueHandling = NullValueHandling.Ignore)]
        public int? ID { get; set; }

        [JsonProperty("TagName", NullValueHandling = NullValueHandling.Ignore)]
        public string TagName
        {
            get => _tagName;
            set => SetProperty(ref _tagName, value);
        }

        [JsonProperty("InterestingTyepsID", NullValueHandling = NullValueHandling.Ignore)]
        public int InterestingTyepsID { get; set; }

        private string _tagName;
    }
}
