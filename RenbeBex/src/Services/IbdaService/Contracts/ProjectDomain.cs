/*
 * Lookup records for project domains, their detail subdivisions and summer programs, as read from
 * the service.
 */
using Newtonsoft.Json;

namespace RenbeBex.Services.IbdaService.Contracts
{
    public class ProjectDomain
    {
        public int? Id { get; set; }
        /// <summary>
        /// The JSON key "ProjectDomainID" binds to this property; Id is a separate, nullable field.
        /// </summary>
        [JsonProperty("ProjectDomainID")]
        public int ProjectDomainId { get; set; }
        public string Code { get; set; }
        public string EnglishName { get; set; }
        public string ArabicName { get; set; }
        public string ConcatName { get; set; }
        public string DomainName { get; set; }
    }

    public class ProjectDomainDetail
    {
        public int ProjectDomainDetailID { get; set; }
        /// <summary>
        /// Holds the ID of the domain this detail belongs to.
        /// </summary>
        public int ProjectDomainID { get; set; }
        public string ArabicName { get; set; }
        public string EnglishName { get; set; }
        public string ConcatName { get; set; }
    }

    public class SummerProgram
    {
        public int ID { get; set; }
        public string ArabicName { get; set; }
        public string EnglishName { get; set; }
    }
}
