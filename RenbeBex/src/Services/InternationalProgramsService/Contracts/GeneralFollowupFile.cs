using Newtonsoft.Json;
using Xamarin.Forms;

namespace RenbeBex.Services.InternationalProgramsService.Contracts
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GeneralFollowupFile : FollowUpFileBase
    {
        public GeneralFollowupFile()
        {
            IsGeneral = true;
        }

        [JsonProperty("AcceptanceDetailID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? AcceptanceDetailID { get; set; }

        [JsonProperty("GeneralFilePath", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string GeneralFilePath { get; set; }

        [JsonProperty("IsFollowUpApproved", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsFollowUpApproved { get; set; }




    }

}
