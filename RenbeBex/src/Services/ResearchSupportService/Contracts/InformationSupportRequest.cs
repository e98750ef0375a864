/*
 * Carries one information support request as a Newtonsoft.Json contract. It holds the research
 * description and methodology, several file links (approval, survey, agreement, requested
 * information, research plan) and a lookup for the kind of information required. These come ahead
 * of the requester, consultant, status and audit fields that the other request types share. Nulls
 * are omitted when serializing and ignored when reading, except for the plain-int Id.
 */
using System;
using Newtonsoft.Json;

namespace RenbeBex.Services.ResearchSupportService.Contracts
{
    public class InformationSupportRequest
    {
        [JsonProperty("ResearchDescription", NullValueHandling = NullValueHandling.Ignore)]
        public string ResearchDescription { get; set; }

        [JsonProperty("ResearchMethodology", NullValueHandling = NullValueHandling.Ignore)]
        public string ResearchMethodology { get; set; }

        [JsonProperty("InstituteApprovalFileUrl", NullValueHandling = NullValueHandling.Ignore)]
        public string InstituteApprovalFileUrl { get; set; }

        [JsonProperty("SurveyFileUrl", NullValueHandling = NullValueHandling.Ignore)]
        public string SurveyFileUrl { get; set; }

        /// <summary>
        /// AgreementFileUrl and UserAgreementFileUrl are two distinct keys. Each is filled only
        /// from its own name in the JSON.
        /// </summary>
        [JsonProperty("AgreementFileUrl", NullValueHandling = NullValueHandling.Ignore)]
        public string AgreementFileUrl { get; set; }

        /// <summary>
        /// RequestedInformationFileUrl has no counterpart in FinancialSupportRequest.
        /// </summary>
        [JsonProperty("RequestedInformationFileUrl", NullValueHandling = NullValueHandling.Ignore)]
        public string RequestedInformationFileUrl { get; set; }

        /// <summary>
        /// RequiredInformationType is a nested LookUp object with its own nullable Id and Value, so
        /// it may arrive with only one of them set.
        /// </summary>
        [JsonProperty("RequiredInformationType", NullValueHandling = NullValueHandling.Ignore)]
        public LookUp RequiredInformationType { get; set; }

        [JsonProperty("RelatedInstitute", NullValueHandling = NullValueHandling.Ignore)]
        public string RelatedInstitute { get; set; }

        [JsonProperty("SpecializedInformationRequired", NullValueHandling = NullValueHandling.Ignore)]
        public string SpecializedInformationRequired { get; set; }

        [JsonProperty("UserAgreementFileUrl", NullValueHandling = NullValueHandling.Ignore)]
        public string UserAgreementFileUrl { get; set; }

        /// <summary>
        /// ResearchPlanUrl uses the same key as in FinancialSupportRequest.
        /// </summary>
        [JsonProperty("ResearchPlanUrl", NullValueHandling = NullValueHandling.Ignore)]
        public string ResearchPlanUrl { get; set; }


        /// <summary>
        /// Id is a non-nullable int, so it is always serialized, and 0 stands for an unset id.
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
        /// CreatedOn, ConsultantReplyOn and ModifiedOn are nullable, so they are left out of the
        /// JSON rather than written as a default date.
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
