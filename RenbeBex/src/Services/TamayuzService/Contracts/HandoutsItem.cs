/*
 * Maps one handout item, derived from ApiObject, whose JSON title key differs from its property
 * name. It exposes a computed URL from the first detail entry.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RenbeBex.Services.CommonContracts;
using System;
using System.Linq.Expressions;

namespace RenbeBex.Services.TamayuzService.Contracts
{
    public class HandoutsItem : ApiObject
    {
        /// <summary>
        /// Reads and writes the JSON key Announcement, not AdTitle.
        /// </summary>
        [JsonProperty("Announcement")]
        public string AdTitle { get; set; }

        [JsonIgnore]
        public string FileUrl
        {
            get
            {
                // Returns an empty string, not null, when the detail array is missing or empty.
                // Otherwise only element 0 is used, e.g. with three details the first one's
                // AttachmentURL wins.
                if (ProgramHandoutsDetails == null || ProgramHandoutsDetails.Length == 0) return string.Empty;
                return ProgramHandoutsDetails[0].AttachmentURL;
            }
        }

        public int SystemPeriodID { get; set; }
        public ProgramHandoutsDetail[] ProgramHandoutsDetails { get; set; }
        public bool IsCurrentSystemPeriod { get; set; }
        /// <summary>
        /// JToken keeps whatever JSON shape arrives here, such as a string, null or an object,
        /// without a typed conversion.
        /// </summary>
        public JToken AttachmentURL { get; set; }
        public int ID { get; set; }
        public JToken Name { get; set; }
        public int CreatedBy { get; set; }
        public DateTime Created { get; set; }
        public int ModifiedBy { get; set; }
        public string CreatedByFullName { get; set; }
        public JToken ModifiedByFullName { get; set; }
        public string Modified { get; set; }
    }
}
