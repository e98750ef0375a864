/*
 * Menu entry mapped by Json.NET; only SystemPeriodId has an explicit JSON name, and the others
 * match by member name.
 */
using Newtonsoft.Json;

namespace RenbeBex.Services.TamayuzService.Contracts
{
    public class TamayouzMenuItem
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsDisplayed { get; set; }

        [JsonProperty("SystemPeriodID")]
        public int SystemPeriodId { get; set; }
    }
}
