/*
 * Maps a school's ID and name from JSON; ID is a non-nullable int, so a missing key leaves it 0.
 */
using Newtonsoft.Json;

namespace RenbeBex.Services.Kangaroo.Contracts
{
    public class SchoolDTO
    {

        [JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int ID { get; set; }

        [JsonProperty("SchoolName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SchoolName { get; set; }
    }
}
