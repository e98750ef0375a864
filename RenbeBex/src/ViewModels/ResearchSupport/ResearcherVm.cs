/*
 * Holds one researcher's details and validates that the name, institute and CV file of a given
 * researcher are filled.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using RenbeBex.Behaviors;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.CommonContracts;

namespace RenbeBex.ViewModels.ResearchSupport
{
    public class ResearcherVm: ViewModelBase
    {
	    /// <summary>
	    /// Nullable, so an unset id stays null instead of reading as zero.
	    /// </summary>
	    int? id;
        public int? Id
        {
            get => id;
            set => SetProperty(ref id, value);
        }

		int? requestId;
        public int? RequestId
        {
            get => requestId;
            set => SetProperty(ref requestId, value);
        }

		string fullname;
        public string Fullname
        {
            get => fullname;
            set => SetProperty(ref fullname, value);
        }

		LookupValue gender;
        public LookupValue Gender
        {
            get => gender;
            set => SetProperty(ref gender, value);
        }

		string institute;
        public string Institute
        {
            get => institute;
            set => SetProperty(ref institute, value);
        }

		string cVUrl;
        public string CVUrl
        {
            get => cVUrl;
            set => SetProperty(ref cVUrl, value);
        }
        
        /// <summary>
        /// Checks the researcher passed in rather than this instance. The flag only decides whether
        /// failures are also shown in an alert, and the result is false on any failure either way.
        /// Example: a blank Fullname and CVUrl give two lines and false, shown only if
        /// ShowPopupValidation is true.
        /// </summary>
        public async Task<bool> ValidateResearcherData(ResearcherVm researcher, bool ShowPopupValidation = false)
        {
            var errorMessage = new StringBuilder();

            if (!Validator.IsFilled(researcher.Fullname))
                errorMessage.AppendLine("* The name of the researcher must be entered ".Translate());

            if (!Validator.IsFilled(researcher.Institute))
                errorMessage.AppendLine("* Please enter the side".Translate());

			if (!Validator.IsFilled(researcher.CVUrl))
				errorMessage.AppendLine("* You must choose your CV file".Translate());
			
            var validateData = errorMessage.ToString();
            if (!string.IsNullOrWhiteSpace(validateData))
            {
                if (ShowPopupValidation)
                    await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(validateData, "Error".Translate(), "OK".Translate());
                return false;
            }

            return true;
        }
    }
}
