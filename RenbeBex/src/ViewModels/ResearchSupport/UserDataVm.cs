/*
 * Holds the applicant's personal and professional details for a research support request, supplies
 * loaders for the nationality and educational level lookup lists, and validates the data in two
 * steps. ValidatePersonalData1 covers identity and contact fields. ValidatePersonalData2 covers
 * address, qualification and work fields, and adds CV and experience checks according to the
 * service type it is given. Each validator gathers every failed rule as a translated line, shows
 * them together in one alert and returns false; it returns true only when no line was added.
 */
using RenbeBex.Behaviors;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.LookupService;
using static RenbeBex.Services.SharedStatuses;
using Newtonsoft.Json;
using System;
using System.Text;
using System.Threading.Tasks;
using RenbeBex.Services;

namespace RenbeBex.ViewModels.ResearchSupport
{
    public class UserDataVm : ViewModelBase
    {
	    long userId;
        public long UserId
        {
            get => userId;
            set => SetProperty(ref userId, value);
        }

        /// <summary>
        /// Serialized under the name Fullname. As an auto-property it does not go through
        /// SetProperty, unlike the other fields here.
        /// </summary>
        [JsonProperty("Fullname")]
        public string FullName { get; set; }

        string mobileNumber;
        public string MobileNumber
        {
            get => mobileNumber;
            set => SetProperty(ref mobileNumber, value);
        }

        string email;
        public string Email
        {
            get => email;
            set => SetProperty(ref email, value);
        }

		LookupValue nationality;
        public LookupValue Nationality
        {
            get => nationality;
            set => SetProperty(ref nationality, value);
        }

		string identificationNumber;
        public string IdentificationNumber
        {
            get => identificationNumber;
            set => SetProperty(ref identificationNumber, value);
        }

		/// <summary>
		/// Nullable so a date that was never entered stays distinct from any real date;
		/// ValidatePersonalData1 rejects null.
		/// </summary>
		DateTime? dateOfBirth;
        public DateTime? DateOfBirth
        {
            get => dateOfBirth;
            set => SetProperty(ref dateOfBirth, value);
        }
        /// <summary>
        /// Read-only text form of the date as day-month-year. For 5 March 1990 it gives 05-03-1990.
        /// When no date is set, GetValueOrDefault yields DateTime.MinValue, which gives 01-01-0001.
        /// </summary>
        public string DateofBirthStr => DateOfBirth.GetValueOrDefault().ToString("dd-MM-yyyy");

		string address;
        public string Address
        {
            get => address;
            set => SetProperty(ref address, value);
        }

		LookupValue qualification;
        public LookupValue Qualification
        {
            get => qualification;
            set => SetProperty(ref qualification, value);
        }

		string specialization;
        public string Specialization
        {
            get => specialization;
            set => SetProperty(ref specialization, value);
        }

		string employer;
        public string Employer
        {
            get => employer;
            set => SetProperty(ref employer, value);
        }

		string cvFileUrl;
        public string CVFileUrl
        {
            get => cvFileUrl;
            set => SetProperty(ref cvFileUrl, value);
        }

		string workExperience;
        public string WorkExperience
        {
            get => workExperience;
            set => SetProperty(ref workExperience, value);
        }
        
        /// <summary>
        /// Kept out of JSON. The delegate asks LookupClient from the LookupService namespace for
        /// nationalities through ServiceCaller. It returns null when the response or its
        /// ResultObject is null; otherwise it returns a LookupListResultG carrying the same code,
        /// items, details and message.
        /// </summary>
        [JsonIgnore]
        public Func<Task<LookupListResultG>> LoadNationalities =>
            async () => await ServiceCaller.CallServiceFunction(async() =>
            {
                LookupClient client = new LookupClient();
                var result = await client.GetNationalitiesAsync();
                if (result?.ResultObject != null)
                    return new LookupListResultG()
                    {
                        ResultCode = result.ResultCode,
                        ResultObject = result.ResultObject,
	                    MoreDetails = result.MoreDetails,
	                    ResultMessage = result.ResultMessage
                    };
                return null;
            },true,null);
        

        /// <summary>
        /// Same shape as LoadNationalities, but the educational levels come from the research
        /// support lookups client.
        /// </summary>
        [JsonIgnore]
        public Func<Task<LookupListResultG>> LoadEducationalLevels =>
            async () => await ServiceCaller.CallServiceFunction(async () =>
            {
                var client = new Services.ResearchSupportService.Client.LookupsClient();
                var result = await client.GetEducationalLevelsAsync();
                if (result?.ResultObject != null)
                    return new LookupListResultG()
                    {
                        ResultCode = result.ResultCode,
                        ResultObject = result.ResultObject,
                        MoreDetails = result.MoreDetails,
                        ResultMessage = result.ResultMessage
                    };
                return null;
            }, true, null);
        

        public async Task<bool> ValidatePersonalData1()
        {
            var errorMessage = new StringBuilder();

            if (!Validator.IsFilled(FullName))
                errorMessage.AppendLine("* The four-name name must be entered ".Translate());

            // The mobile number goes through its own validator, while the email is only checked
            // for being filled, not for its format.
            if (!Validator.NotNullValidSaudiMobileNumber(MobileNumber))
                errorMessage.AppendLine("* You must enter a valid mobile number ".Translate());

            if (!Validator.IsFilled(Email))
                errorMessage.AppendLine("* Please enter email".Translate());

            if (Nationality == null)
                errorMessage.AppendLine("* Nationality must be chosen".Translate());

            // Checks presence only, so any date, including one in the future, passes.
            if (!DateOfBirth.HasValue)
                errorMessage.AppendLine("* The date of birth must be entered".Translate());

			if (!Validator.IsFilled(IdentificationNumber))
			    errorMessage.AppendLine("* ID number must be entered".Translate());

			var validateData = errorMessage.ToString();
            if (!string.IsNullOrWhiteSpace(validateData))
            {
                await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(validateData, "Error".Translate(), "OK".Translate());
                return false;
            }
            
            return true;
        }

        public async Task<bool> ValidatePersonalData2(ServiceType serviceType)
        {
            var errorMessage = new StringBuilder();

            if (!Validator.IsFilled(Address))
                errorMessage.AppendLine("* Address must be entered ".Translate());

            if (Qualification == null)
                errorMessage.AppendLine("* You must choose a scientific qualification ".Translate());

            if (!Validator.IsFilled(Specialization))
                errorMessage.AppendLine("* Specialty must be introduced ".Translate());

            if (!Validator.IsFilled(Employer))
                errorMessage.AppendLine("* Please enter your place of work".Translate());
            // Extra rules depend on the service type. A financial request needs both the CV and
            // work experience, and an information request needs only the CV. Any other type, such
            // as the consultation request passed by the base wizard's command, adds neither.
            if (serviceType == ServiceType.ResearchSupportFinancialRequest)
            {
                if (!Validator.IsFilled(CVFileUrl))
                    errorMessage.AppendLine("* Please attach a CV".Translate());
                if (!Validator.IsFilled(WorkExperience))
                    errorMessage.AppendLine("* Please enter functional expertise".Translate());
            }
            else if (serviceType == ServiceType.ResearchSupportInformationRequest)
            {
                if (!Validator.IsFilled(CVFileUrl))
                    errorMessage.AppendLine("* Please attach a CV".Translate());
            }

            // Example: an empty Address and Employer on a consultation request give two lines in
            // the alert and a false result.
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
