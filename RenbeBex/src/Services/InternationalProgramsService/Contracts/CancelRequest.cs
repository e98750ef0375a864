/*
 * Describes a cancel request that wraps a Payment object and a UserBase for the last updater, plus
 * its own id and two timestamps. Newtonsoft serializes the nested objects as JSON sub-objects, and
 * any that are null are omitted from the output.
 */
namespace RenbeBex.Services.InternationalProgramsService.Contracts
{
    using System;
    using System.Net.Http;
    using System.CodeDom.Compiler;

    public class CancelRequest 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("Id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Id { get; set; }

        /// <summary>
        /// A null PaymentRequest is skipped on write, and a missing key leaves it null on read, so
        /// callers must check it before reading its members.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("PaymentRequest", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Payment PaymentRequest { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("Created", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? Created { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("Updated", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? Updated { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("UpdatedBy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public UserBase UpdatedBy { get; set; }
    }
}
