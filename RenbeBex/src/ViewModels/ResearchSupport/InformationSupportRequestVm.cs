/*
 * Holds the fields of an information support request, loads the choices for the required
 * information type from the research support lookups service, and checks the entered fields before
 * the request can move on. ValidateInformationSupportData reads the selected
 * RequiredInformationType to decide which extra fields are mandatory, so the type must be chosen
 * before the other rules take full effect. Every failed rule adds one translated line, and all
 * failures are shown together in a single alert rather than one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using RenbeBex.Behaviors;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using Newtonsoft.Json;
using Validator = RenbeBex.Behaviors.Validator;

namespace RenbeBex.ViewModels.ResearchSupport
{
    public class InformationSupportRequestVm : ViewModelBase
    {
        /// <summary>
        /// Starts with an empty list so RequiredInformationTypes is not null until something
        /// replaces it.
        /// </summary>
        public InformationSupportRequestVm()
        {
            RequiredInformationTypes = new List<LookupValue>();
        }
        LookupValue requiredInformationType;
        public LookupValue RequiredInformationType
        {
            get => requiredInformationType;
            set => SetProperty(ref requiredInformationType, value);
        }
        string researchTitle;
        public string ResearchTitle
        {
            get => researchTitle;
            set => SetProperty(ref researchTitle, value);
        }
        string researchPlanUrl;
        public string ResearchPlanUrl
        {
            get => researchPlanUrl;
            set => SetProperty(ref researchPlanUrl, value);
        }
        string instituteApprovalFileUrl;
        public string InstituteApprovalFileUrl
        {
            get => instituteApprovalFileUrl;
            set => SetProperty(ref instituteApprovalFileUrl, value);
        }
        string specializedInformationRequired;
        public string SpecializedInformationRequired
        {
            get => specializedInformationRequired;
            set => SetProperty(ref specializedInformationRequired, value);
        }
        string relatedInstitute;
        public string RelatedInstitute
        {
            get => relatedInstitute;
            set => SetProperty(ref relatedInstitute, value);
        }
        string researchDescription;
        public string ResearchDescription
        {
            get => researchDescription;
            set => SetProperty(ref researchDescription, value);
        }
        string researchMethodology;
        public string ResearchMethodology
        {
            get => researchMethodology;
            set => SetProperty(ref researchMethodology, value);
        }
        List<LookupValue> requiredInformationTypes;

        public List<LookupValue> RequiredInformationTypes
        {
            get => requiredInformationTypes;
            set => SetProperty(ref requiredInformationTypes,value);

        }
        /// <summary>
        /// Kept out of JSON; yields a delegate that, when invoked, fetches the required information
        /// types through ServiceCaller. It returns null when the response or its ResultObject is
        /// null; otherwise it copies the code, message and details and puts the items into a new
        /// list built by Select(x =&gt; x).ToList().
        /// </summary>
        [JsonIgnore]
        public Func<Task<LookupListResultG>> LoadRequiredInformationTypes =>
            async () => await ServiceCaller.CallServiceFunction(async() =>
            {
                var result = await new Services.ResearchSupportService.Client.LookupsClient().GetRequiredInformationTypesAsync();
                if (result?.ResultObject != null)
                    return new LookupListResultG()
                    {
                        ResultCode = result.ResultCode,
                        ResultObject = result.ResultObject.Select(x => x).ToList(),
                        MoreDetails = result.MoreDetails,
                        ResultMessage = result.ResultMessage
                    };
                return null;
            },true,null);
        string surveyFileUrl;
        public string SurveyFileUrl
        {
            get => surveyFileUrl;
            set => SetProperty(ref surveyFileUrl, value);
        }
        
        public async Task<bool> ValidateInformationSupportData()
        {
            var errorMessage = new StringBuilder();

            // Leaving the type empty adds its own message and also turns off the Id-based rules
            // below, since each of those needs a non-null type.
            if (RequiredInformationType == null)
                errorMessage.AppendLine("* You have to choose the search area ".Translate());

            if (!Validator.IsFilled(ResearchTitle))
                errorMessage.AppendLine("* Search address must be entered ".Translate());

            if (!Validator.IsFilled(ResearchPlanUrl))
                errorMessage.AppendLine("* You have to choose the research plan".Translate());
            // These three fields are required only when the chosen type has Id 2; with any other
            // type, or none, they may stay empty. Example: Id 2 with RelatedInstitute blank adds
            // one line, while Id 1 with it blank adds none.
            if (!Validator.IsFilled(RelatedInstitute) && RequiredInformationType != null && RequiredInformationType.Id == 2)
                errorMessage.AppendLine("* You must enter the person who follows the search ".Translate());
            if (!Validator.IsFilled(ResearchDescription) && RequiredInformationType != null && RequiredInformationType.Id == 2)
                errorMessage.AppendLine("* You must enter the description of the search ".Translate());
            if (!Validator.IsFilled(ResearchMethodology) && RequiredInformationType != null && RequiredInformationType.Id == 2)
                errorMessage.AppendLine("* Research methodology must be introduced ".Translate());
            if (!Validator.IsFilled(SpecializedInformationRequired))
                errorMessage.AppendLine("* A selection must be entered".Translate());

            // SurveyFileUrl is required only when the chosen type has Id 3.
            if (!Validator.IsFilled(SurveyFileUrl) && RequiredInformationType != null && RequiredInformationType.Id == 3)
                errorMessage.AppendLine("* The resolution model must be selected ".Translate());

            // An empty builder means no rule failed; otherwise the lines are shown in one alert,
            // and the method returns false after the alert is awaited.
            var validateData = errorMessage.ToString();
            if (!string.IsNullOrWhiteSpace(validateData))
            {
                await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(validateData, "Error".Translate(), "OK".Translate());
                return false;
            }

            return true;
        }
    }
}
