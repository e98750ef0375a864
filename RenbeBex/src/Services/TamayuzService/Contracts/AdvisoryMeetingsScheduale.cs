/*
 * Models one advisory meeting schedule as read through Newtonsoft.Json. It holds a day and a
 * status, the period id, the owning session phase and the list of per-slot detail records, plus
 * the same audit fields as the other contracts. Nested objects are bound by type, so the
 * AdvisorySessionPhase and each AdvisoryMeetingsSchedualeDetails entry are built through their own
 * attribute mappings.
 */
using System;
using System.Collections.Generic;

namespace RenbeBex.Services.TamayuzService.Contracts
{
    public class AdvisoryMeetingsScheduale
    {
        /// <summary>
        /// InterviewDay is kept as text; nothing here parses it into a date.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("InterviewDay", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string InterviewDay { get; set; }

        /// <summary>
        /// Status arrives as a LookupValue object rather than a bare code.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("InterviewStatus", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public RenbeBex.Services.CommonContracts.LookupValue InterviewStatus { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("SystemPeriodID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SystemPeriodID { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("AdvisorySessionPhase", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public AdvisorySessionPhase AdvisorySessionPhase { get; set; }

        /// <summary>
        /// With Required.Default and Ignore, an absent or null key leaves this list null, so
        /// callers must check it before iterating. An empty JSON array gives an empty list.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("AdvisorySchedualeDetails", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.List<AdvisoryMeetingsSchedualeDetails> AdvisorySchedualeDetails { get; set; }

        /// <summary>
        /// Non-nullable, so a missing ID reads as 0.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("ID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int ID { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("Name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("CreatedBy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("Created", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? Created { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("ModifiedBy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? ModifiedBy { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("CreatedByFullName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CreatedByFullName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("ModifiedByFullName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ModifiedByFullName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("Modified", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? Modified { get; set; }

        /// <summary>
        /// Unlike the properties above, this one sets no NullValueHandling, so the serializer
        /// settings decide; under Newtonsoft's default a null list is written as an explicit null
        /// key.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("SchedualeDetails", Required = Newtonsoft.Json.Required.Default)]
        public List<SchedualeDetail> SchedualeDetails { get; set; }
    }
}
