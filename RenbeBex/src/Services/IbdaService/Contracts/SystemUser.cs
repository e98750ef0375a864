/*
 * User summary embedded in project and arbitration records. The JSON key "UserID" binds to UserId,
 * which is nullable, so a missing ID stays null rather than 0.
 */
using Newtonsoft.Json;

namespace RenbeBex.Services.IbdaService.Contracts
{
    public class SystemUser
    {
        [JsonProperty("UserID")]
        public int? UserId { get; set; }
        public bool? IsAdmin { get; set; }
        public string UserFullName { get; set; }
        public string UserEmailAddress { get; set; }
        public string NameAndEmail { get; set; }
        public string UserName { get; set; }
        public string Status { get; set; }
        public string Mobile { get; set; }
    }
}
