/*
 * Carries one financial support request as a Newtonsoft.Json contract. It adds a domain, a
 * subject, plan and budget file links, a multi-owner flag and a research team to the requester and
 * consultant fields that the other request types also hold. It also repeats the consultation and
 * information-request keys under the same names, so those parts of a payload bind here as they do
 * on the other types. Each attribute sets NullValueHandling.Ignore, so nulls are skipped on write
 * and ignored on read.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace RenbeBex.Services.ResearchSupportService.Contracts
{
    public class FinancialSupportRequest
    {
        /// <summary>
        /// The wire key "Domian" matches the property name as spelled, so renaming either one
        /// changes what JSON binds here. The value is a whole Domains object, not an id.
        /// </summary>
        [JsonProperty("Domian", NullValueHandling = NullValueHandling.Ignore)]
        public Domains Domian { get; set; }

        [JsonProperty("Subject", NullValueHandling = NullValueHandling.Ignore)]
        public Subjects Subject { get; set; }


        [JsonProperty("ResearchPlanUrl", NullValueHandling = NullValueHandling.Ignore)]
        public string ResearchPlanUrl { get; set; }

        /// <summary>
        /// As with Domian, the key "ReserachBudgetUrl" is tied to this exact spelling on both sides
        /// of the JSON contract.
        /// </summary>
        [JsonProperty("ReserachBudgetUrl", NullValueHandling = NullValueHandling.Ignore)]
        public string ReserachBudgetUrl { get; set; }

        /// <summary>
        /// When IsMultiOwner is null it is omitted entirely, which is different from sending false.
        /// </summary>
        [JsonProperty("IsMultiOwner", NullValueHandling = NullValueHandling.Ignore)]
        public bool ? IsMultiOwner { get; set; }

        /// <summary>
        /// A null team is omitted, while an empty collection is written as []. When reading,
        /// Newtonsoft.Json fills this ICollection with a List&lt;Researchers&gt;.
        /// </summary>
        [JsonProperty("ResearchTeam", NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<Researchers> ResearchTeam { get; set; }


        /// <summary>
        /// Id is a non-nullable int, so 0 is written when it is unset and stays 0 when the key is
        /// missing.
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

        /// <summary>
        /// From here on the keys repeat ones from ConsultationSupportRequest and
        /// InformationSupportRequest. RequiredInformationType is a nested LookUp object, and the
        /// rest are text or file URLs.
        /// </summary>
        [JsonProperty("RequestedConsultation", NullValueHandling = NullValueHandling.Ignore)]
        public string RequestedConsultation { get; set; }

        [JsonProperty("RequiredInformationType", NullValueHandling = NullValueHandling.Ignore)]
        public LookUp RequiredInformationType { get; set; }

        [JsonProperty("InstituteApprovalFileUrl", NullValueHandling = NullValueHandling.Ignore)]
        public string InstituteApprovalFileUrl { get; set; }

        [JsonProperty("RelatedInstitute", NullValueHandling = NullValueHandling.Ignore)]
        public string RelatedInstitute { get; set; }

        [JsonProperty("ResearchDescription", NullValueHandling = NullValueHandling.Ignore)]
        public string ResearchDescription { get; set; }

        [JsonProperty("ResearchMethodology", NullValueHandling = NullValueHandling.Ignore)]
        public string ResearchMethodology { get; set; }

        [JsonProperty("SpecializedInformationRequired", NullValueHandling = NullValueHandling.Ignore)]
        public string SpecializedInformationRequired { get; set; }

        [JsonProperty("SurveyFileUrl", NullValueHandling = NullValueHandling.Ignore)]
        public string SurveyFileUrl { get; set; }
    }
}
