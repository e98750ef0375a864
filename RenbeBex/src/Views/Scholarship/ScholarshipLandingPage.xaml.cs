/*
 * Scholarship landing view that loads the signed-in user's existing registration and then sets
 * bindable flags. These flags decide whether registration can be opened or edited, whether it is
 * closed, and whether requirements can be uploaded. Inside InitialChecks the order matters: the
 * registration is stored first because the later checks read it, and IsRegistrationClosed is set
 * before the requirements check reads it. The two commands push the registration form or the
 * requirements list through the shared navigation service, each wrapped by ServiceCaller.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.Scholarship.Client;
using RenbeBex.Services.Scholarship.Contracts;
using RenbeBex.Views.Scholarship.Registration;
using RenbeBex.Views.Scholarship.Requirements;
using RenbeBex.Views.Service;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Scholarship
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScholarshipLandingPage : StackLayout
    {
	    #region Vars
	    private bool _canEditRegistration;
	    private bool _canUploadRequirements;
	    private bool _isRegistrationClosed;
	    /// <summary>
	    /// Null until InitialChecks stores a result, and stays null when the server returns no
	    /// registration; every check and command treats null as not registered yet.
	    /// </summary>
	    private ScholarshipRegistration _oldRegistration;
	    #endregion

	    #region Getters && Setters
	    public bool CanUploadRequirements
	    {
		    get => _canUploadRequirements;
		    set
		    {
			    // Skipping equal values avoids raising PropertyChanged when nothing changed; the
			    // other two flag setters follow the same rule.
			    if (value == _canUploadRequirements) return;
			    _canUploadRequirements = value;
			    OnPropertyChanged(nameof(CanUploadRequirements));
		    }
	    }

	    public bool CanEditRegistration
	    {
		    get => _canEditRegistration;
		    set
		    {
			    if (value == _canEditRegistration) return;
			    _canEditRegistration = value;
			    OnPropertyChanged(nameof(CanEditRegistration));
		    }
	    }

	    /// <summary>
	    /// The getter builds a new AsyncCommand on each access, so a binding and the direct
	    /// ExecuteAsync call below each get their own instance.
	    /// </summary>
	    public IAsyncCommand OpenRegistrationCommand =>
		    new AsyncCommand(async () =>
		    {
			    // Only citizens reach the form; anyone else gets an alert and nothing is pushed.
			    if (SharedStatuses.Ibda.IbdaUser.IsCitizen)
				    await ServiceCaller.CallServiceFunction(async () =>
				    {
					    // Passing _oldRegistration, which may be null, opens the form either empty
					    // or prefilled; lookups load before the push so the form's lists are
					    // already filled.
					    var vm = new ScholarshipRegistrationVm(_oldRegistration);
					    await vm.Registration.LoadLookups();
					    await SharedStatuses.NavigationService.PushAsync(new ServicePage(
						    new ScholarshipRegistrationView(vm), ServiceType.NoService));
					    return 0;
				    }, true);
			    else
				    await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(
					    TranslateExtension.Translate(
						    "Registration is available to Saudis only, and your account must be activated."),
					    TranslateExtension.Translate("Registration is for Saudis only"),
					    TranslateExtension.Translate("OK"));
		    });

	    public IAsyncCommand OpenRequirementsListCommand =>
		    new AsyncCommand(async () =>
		    {
			    await ServiceCaller.CallServiceFunction(async () =>
			    {
				    if (_oldRegistration != null)
					    await SharedStatuses.NavigationService.PushAsync(
						    new RequirementsListView(_oldRegistration));
				    else
				    {
					    await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate(
						    "Must register first to view the list of requirements?"),
						    TranslateExtension.Translate("OK"));
					    // Without a registration the user is sent on to the registration command,
					    // which repeats the citizen check.
					    await OpenRegistrationCommand.ExecuteAsync();
				    }

				    return 0;
			    }, true);
		    });

	    public bool IsRegistrationClosed
	    {
		    get => _isRegistrationClosed;
		    set
		    {
			    if (value == _isRegistrationClosed) return;
			    _isRegistrationClosed = value;
			    OnPropertyChanged(nameof(IsRegistrationClosed));
		    }
	    }

	    #endregion

	    #region Constructors
	    public ScholarshipLandingPage()
        {
            InitializeComponent();
            // Called without await, so the page appears before the checks finish and the bound
            // flags update as each step completes.
            InitialChecks();
        }
	    #endregion

	    #region Helpers
	    private async Task InitialChecks()
	    {
		    await ServiceCaller.CallServiceFunction(async () =>
		    {
			    //Get Old Registration
			    _oldRegistration = await GetOldRegistration();

			    //Check Registration Button
			    await CheckRegistrationButton();

			    //Show or hide Requirements button
			    ShowOrHideRequirementsButton();

			    //Check whether to show registration continuation pop up or not
			    await CheckContinuation();
			    return 0;
		    }, true);
	    }

	    private void ShowOrHideRequirementsButton()
	    {
		    // Upload is enabled only for a registration whose status is Registered or Nominated
		    // while registration is open; when the outer condition fails, the flag keeps its
		    // current value.
		    if (_oldRegistration != null && !IsRegistrationClosed)
			    CanUploadRequirements = _oldRegistration._RegisterationStatus.Id == (int)RegisterationStatus.Registered ||
			                            _oldRegistration._RegisterationStatus.Id == (int)RegisterationStatus.Nominated;
	    }
	    
	    private async Task CheckRegistrationButton()
	    {
		    var client = new ScholarshipRegistrationClient();
		    var checkResponse = await client.CheckRegisterationNotAvailableAsync(SharedStatuses.Ibda.IbdaUser.ID);
		    // A true result leads to the edit check, where a user with no registration can always
		    // register; a false result marks registration closed.
		    if(await checkResponse.CheckApiResponse("OPP00|RES00|RES-1|RES02"))
		    {
			    if (checkResponse.ResultObject) CanEditRegistration = _oldRegistration == null || await CheckCanUpdate();
			    else IsRegistrationClosed = true;
		    }
	    }

	    private async Task<bool> CheckCanUpdate()
	    {
		    var client = new ScholarshipRegistrationClient();
		    var checkResponse = await client.CheckIsValidUserForUpdateAsync(SharedStatuses.Ibda.IbdaUser.ID);
		    // A result of 0 fails at once; otherwise the response must pass the code check and its
		    // result must be 1 or 3, so a result of 2 denies editing.
		    return checkResponse?.ResultObject != 0 && await checkResponse.CheckApiResponse("OPP00|RES00|RES-1|RES02") &&
		           (checkResponse.ResultObject == 1 || checkResponse.ResultObject == 3);
	    }

	    private async Task CheckContinuation()
	    {
		    // No continuation prompt is shown without an existing registration.
		    if (_oldRegistration == null) return;
		    var client = new ScholarshipRegistrationClient();
		    var canShowWishToContinue = await client.CanShowWishToContinueAsync(SharedStatuses.Ibda.IbdaUser.ID);
		    if (await canShowWishToContinue.CheckApiResponse())
		    {
			    if (!canShowWishToContinue.ResultObject) return;
			    var wantToContinue =
				    await UserDialogs.Instance.ConfirmAsync(
					    TranslateExtension.Translate("Do you want to complete?"), null,
					    TranslateExtension.Translate("Yeah"), TranslateExtension.Translate("No"));

			    if (wantToContinue)
			    {
				    // Confirming first sets the confirmation status to true with an empty string,
				    // and the form opens only if that update passes its check.
				    var statusRes =
					    await client.UpdateRegisterationConfirmationStatusAsync(_oldRegistration.Id, true,
						    string.Empty);
				    if (await statusRes.CheckApiResponse(serviceDisplayName: "Update Registration Confirmation Status"))
				    {
					    var vm = new ScholarshipRegistrationVm(_oldRegistration);
					    await vm.Registration.LoadLookups();
					    await SharedStatuses.NavigationService.PushAsync(new ServicePage(
						    new ScholarshipRegistrationView(vm), ServiceType.NoService));
				    }
			    }
			    else await SharedStatuses.NavigationService.PushPopupAsync(new CancelRegistrationPopup(_oldRegistration.Id));
		    }
	    }

	    private static async Task<ScholarshipRegistration> GetOldRegistration()
	    {
		    var client = new ScholarshipRegistrationClient();
		    var oldRegistrationResponse = await client.GetRegisterationAsync(SharedStatuses.Ibda.IbdaUser.ID);
		    if (await oldRegistrationResponse.CheckApiResponse("RES00|RES-1"))
		    {
			    // Both RES00 and RES-1 pass the check, but only RES00 returns the object; RES-1 or
			    // a failed check yields null, read by callers as no registration.
			    return oldRegistrationResponse.ResultCode == "RES00"
				    ? oldRegistrationResponse.ResultObject
				    : null;
		    }

		    return null;
	    }
	    #endregion
    }
}
