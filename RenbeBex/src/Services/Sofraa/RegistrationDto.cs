namespace RenbeBex.Services.Sofraa
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.17.0.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class RegistrationDto
    {
        [Newtonsoft.Json.JsonProperty("RegistrationId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RegistrationId { get; set; }

        [Newtonsoft.Json.JsonProperty("UserID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? UserID { get; set; }

        [Newtonsoft.Json.JsonProperty("RegistrationStatusID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RegistrationStatusID { get; set; }

        [Newtonsoft.Json.JsonProperty("SystemPeriodId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SystemPeriodId { get; set; }

        [Newtonsoft.Json.JsonProperty("EducationalLogID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? EducationalLogID { get; set; }

        [Newtonsoft.Json.JsonProperty("DesireId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DesireId { get; set; }

        [Newtonsoft.Json.JsonProperty("ExemptionStatusCode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ExemptionStatusCode { get; set; }

    }
}
