/*
 * Carries one consultation support request as a flat JSON contract read and written with
 * Newtonsoft.Json. It holds the requester's profile text, the consultation asked for, the reply
 * texts and attachment links, and nested user and lookup objects. Each property is bound to a JSON
 * key spelled exactly like the property, and each attribute sets NullValueHandling.Ignore. So null
 * strings, objects and dates are left out when serializing, and a JSON null leaves the property as
 * it was when reading. The class has no logic of its own.
 */
using System;
using Newtonsoft.Json;

namespace RenbeBex.Services.ResearchSupportService.Contracts
{
    public class ConsultationSupportRequest
    {
        [JsonProperty("RequestedConsultation", NullValueHandling = NullValueHandling.Ignore)]
        public string RequestedConsultation { get; set; }

        /// <summary>
        /// ConsultationReply and ConsultantReply further down are separate keys, as are their
        /// attached file URLs, so a value sent under one key never fills the other.
        /// </summary>
        [JsonProperty("ConsultationReply", NullValueHandling = NullValueHandling.Ignore)]
        public string ConsultationReply { get; set; }

        [JsonProperty("ConsultationReplyAttachedFileUrl", NullValueHandling = NullValueHandling.Ignore)]
        public string ConsultationReplyAttachedFileUrl { get; set; }


        /// <summary>
        /// Id is a plain int, so NullValueHandling has no effect on it. An unset Id is written as
        /// 0, and a payload without Id leaves it at 0.
        /// </summary>
        [JsonProperty("Id", NullValueHandling = NullValueHandling.Ignore)]
        public int Id { get; set; }

        [JsonProperty("RequestedBy", NullValueHandling = NullValueHandling.Ignore)]
        public SystemUsers RequestedBy { get; set; }

        [JsonProperty("EducationalLevel", NullValueHandling = NullValueHandling.Ignore)]
        public string EducationalLevel { get; set; }

        [JsonProperty("Specialization", NullValueHandling = NullValueHandling.Ignore)]
        public string Specialization { get; set; }

        [JsonProperty("ResearchTitle", NullValueHandling = NullValueHandling.Ignore)]
        public string ResearchTitle { get; set; }

        [JsonProperty("WorkExperience", NullValueHandling = NullValueHandling.Ignore)]
        public string WorkExperience { get; set; }

        [JsonProperty("CvUrl", NullValueHandling = NullValueHandling.Ignore)]
        public string CvUrl { get; set; }

        [JsonProperty("Consultant", NullValueHandling = NullValueHandling.Ignore)]
        public SystemUsers Consultant { get; set; }

        [JsonProperty("Status", NullValueHandling = NullValueHandling.Ignore)]
        public LookUp Status { get; set; }

        /// <summary>
        /// Because CreatedOn is nullable, an unset value is omitted from the JSON rather than
        /// written as DateTime.MinValue. The same holds for ConsultantReplyOn and ModifiedOn.
        /// </summary>
        [JsonProperty("CreatedOn", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime ? CreatedOn { get; set; }

        [JsonProperty("ConsultantReply", NullValueHandling = NullValueHandling.Ignore)]
        public string ConsultantReply { get; set; }

        [JsonProperty("ConsultantReplyAttachedFileUrl", NullValueHandling = NullValueHandling.Ignore)]
        public string ConsultantReplyAttachedFileUrl { get; set; }

        [JsonProperty("ConsultantReplyOn", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime ? ConsultantReplyOn { get; set; }

        [JsonProperty("RequestType", NullValueHandling = NullValueHandling.Ignore)]
        public LookUp RequestType { get; set; }

        [JsonProperty("ModifiedBy", NullValueHandling = NullValueHandling.Ignore)]
        public SystemUsers ModifiedBy { get; set; }

        [JsonProperty("ModifiedOn", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime ? ModifiedOn { get; set; }

        [JsonProperty("Address", NullValueHandling = NullValueHandling.Ignore)]
        public string Address { get; set; }

        [JsonProperty("Employer", NullValueHandling = NullValueHandling.Ignore)]
        public string Employer { get; set; }

        [JsonProperty("LastNotes", NullValueHandling = NullValueHandling.Ignore)]
        public string LastNotes { get; set; }
    }
}
