/*
 * Builds the landing page's command list for the scholarship service from server checks on the
 * current user. LoadCommands first fetches the user's existing registration into _oldRegistration,
 * then runs CheckRegistrationButton, ShowOrHideRequirementsButton and CheckContinuation. All three
 * read _oldRegistration, and the requirements check also reads IsRegistrationClosed, so the
 * registration fetch and the registration check must run first. The resulting flags decide which
 * of the two commands are offered. CheckContinuation may also ask the user whether to continue and
 * then open the registration form or a cancel popup.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.Scholarship.Contracts;
using Xamarin.Forms;
using Newtonsoft.Json.Linq;
using FFImageLoading.Svg.Forms;
using RenbeBex.Helpers;
using RenbeBex.Services;
using RenbeBex.Views.LandingView;
using RenbeBex.Services.Scholarship.Client;
using RenbeBex.Views.Scholarship.Requirements;
using RenbeBex.Views.Scholarship.Registration;
using RenbeBex.Views.Service;
using Acr.UserDialogs;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.General.Contracts;
using Rg.Plugins.Popup.Extensions;
using static RenbeBex.Services.SharedStatuses;
using static RenbeBex.Services.SharedStatuses.Ibda;
using static RenbeBex.Helpers.SharedCommands;

namespace RenbeBex.Views.Scholarship
{
    public class ScholarshipServiceLandingPage : ServiceLandingPageBase
    {
        public bool CanUploadRequirements { get; set; }
        public bool CanEditRegistration { get; set; }
        /// <summary>
        /// Null means the user has no registration, or LoadCommands has not run yet. The commands
        /// below and every check read it.
        /// </summary>
        private ScholarshipRegistration _oldRegistration = null;
        /// <summary>
        /// The expression body builds a new AsyncCommand on each read. Users who are not citizens
        /// only get an alert.
        /// </summary>
        public IAsyncCommand OpenRegistrationCommand => new AsyncCommand(async () =>
        {
            if (IbdaUser.IsCitizen)
            {
                await ServiceCaller.CallServiceFunction(async () =>
                {
                    var vm = new ScholarshipRegistrationVm(_oldRegistration);
                    // Lookups finish loading before the form is pushed.
                    await vm.Registration.LoadLookups();
                    await NavigationService.PushAsync(new ServicePage(new ScholarshipRegistrationView(vm), ServiceType.NoService, null));

                    return 0;

                }, true);
            }
            else
            {
                await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("Registration is available to Saudis only, and your account must be activated."), TranslateExtension.Translate("Registration is for Saudis only"), TranslateExtension.Translate("OK"));
            }
            
        });
        /// <summary>
        /// Without a registration, the user is alerted and then sent through the registration
        /// command, including its citizen check.
        /// </summary>
        public IAsyncCommand OpenRequirementsListCommand => new AsyncCommand(async () =>
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                if (_oldRegistration != null)
                {
                    await NavigationService.PushAsync(new RequirementsListView(_oldRegistration));
                }
                else
                {
                    await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("Must register first to view the list of requirements?"), TranslateExtension.Translate("OK"));
                    await OpenRegistrationCommand.ExecuteAsync();
                }
                return 0;
            }, true);

        });
        public bool IsRegistrationClosed { get; set; }
        public override string ServiceName => TranslateExtension.Translate("Talent mission");

        public override ImageSource InfoGraphicImage => null;

        public override string HtmlIntroduction => null;


        public override bool IsFirstLoad => true;
        public override Func<Task<List<CommandData>>> LoadCommandsFunction => () => LoadCommands();
        public override string AlertMessage { get; set; }

        /// <summary>
        /// The flags are assigned only on the paths shown below, so on a repeated load any flag not
        /// reassigned keeps its earlier value.
        /// </summary>
        private async Task<List<CommandData>> LoadCommands()
        {

            List<CommandData> commands = new List<CommandData>();


            await ServiceCaller.CallServiceFunction(async () =>
            {
                _oldRegistration = await GetOldRegistration();
                await CheckRegistrationButton();
                ShowOrHideRequirementsButton();
                await CheckContinuation();

                return 0;
            }, true);

            // When registration is closed the returned list is empty, whatever the other flags
            // say.
            if (!IsRegistrationClosed)
            {
                if (CanEditRegistration)
                {
                    commands.Add(new CommandData(OpenRegistrationCommand, TranslateExtension.Translate("Registration")));
                }

                if (CanUploadRequirements)
                {
                    commands.Add(new CommandData(OpenRequirementsListCommand, TranslateExtension.Translate("Raise requirements")));
                }

            }

            // Set on every load, whichever commands were added.
            AlertMessage = TranslateExtension.Translate("Registration for a talent mission is currently pending review of scholarship requests.");

            return commands;
        }

        private void ShowOrHideRequirementsButton()
        {
            // When there is no registration or registration is closed, CanUploadRequirements is
            // left unchanged.
            if (_oldRegistration != null && !IsRegistrationClosed)
            {
                // For example, a Registered or Nominated status gives true, and any other status
                // gives false.
                CanUploadRequirements = _oldRegistration._RegisterationStatus.Id == (int)RegisterationStatus.Registered ||
                                        _oldRegistration._RegisterationStatus.Id == (int)RegisterationStatus.Nominated;
            }
        }

        private async Task CheckRegistrationButton()
        {
            var client = new ScholarshipRegistrationClient();
            var checkResponse = await client.CheckRegisterationNotAvailableAsync(IbdaUser.ID);

            // If the response fails this check, none of the flags are touched.
            if (await SharedCommands.CheckApiResponse<bool>(checkResponse, "OPP00|RES00|RES-1|RES02"))
            {
                // A false result marks registration closed. A true result leads on to the edit
                // permission check.
                if (!checkResponse.ResultObject)
                {
                    IsRegistrationClosed = true;
                }
                else
                {
                    // With no registration, editing is allowed outright, and the || skips the
                    // update check call.
                    CanEditRegistration = _oldRegistration == null || await CheckCanUpdate();
                }
            }
        }

        private async Task<bool> CheckCanUpdate()
        {
            var client = new ScholarshipRegistrationClient();
            var checkResponse = await client.CheckIsValidUserForUpdateAsync(IbdaUser.ID);

            // A result of 0 returns false before the response check runs. Otherwise the response
            // must pass the check and the result must be 1 or 3, so a result of 2 gives false.
            return checkResponse?.ResultObject != 0 && await SharedCommands.CheckApiResponse<int>(checkResponse, "OPP00|RES00|RES-1|RES02")
                   && (checkResponse.ResultObject == 1 || checkResponse.ResultObject == 3);

        }

        private async Task CheckContinuation()
        {
            // Without a registration there is nothing to continue, so no server call is made.
            if (_oldRegistration == null)
            {
                return;
            }

            var client = new ScholarshipRegistrationClient();

            var canShowWishToContinue = await client.CanShowWishToContinueAsync(IbdaUser.ID);

            if (await SharedCommands.CheckApiResponse<bool>(canShowWishToContinue, "OPP00|RES00|RES-1|RES02"))
            {
                if (!canShowWishToContinue.ResultObject)
                {
                    return;
                }

                // "Yeah" sends a true confirmation with an empty string and opens the registration
                // form only if that response passes its check. "No" opens the cancel popup for
                // this registration id.
                if (await UserDialogs.Instance.ConfirmAsync(TranslateExtension.Translate("Do you want to complete?"),
                    okText: TranslateExtension.Translate("Yeah"), cancelText: TranslateExtension.Translate("No")))
                {
                    var response = await client.UpdateRegisterationConfirmationStatusAsync(_oldRegistration.Id, true, string.Empty);

                    if (await SharedCommands.CheckApiResponse<JToken>(response, "OPP00|RES00|RES-1|RES02", null, null, true, true, "Update Registration Confirmation Status"))
                    {
                        var vm = new ScholarshipRegistrationVm(_oldRegistration);
                        await vm.Registration.LoadLookups();
                        await NavigationService.PushAsync(new ServicePage(new ScholarshipRegistrationView(vm), ServiceType.NoService, null));
                    }
                }
                else
                {
                    await NavigationService.PushPopupAsync(new CancelRegistrationPopup(_oldRegistration.Id));
                }
            }
        }



        /// <summary>
        /// A "RES-1" code passes the check but still returns null, so it counts as no registration,
        /// as does any response failing the check. Only "RES00" yields the registration object.
        /// </summary>
        private static async Task<ScholarshipRegistration> GetOldRegistration()
        {
            ScholarshipRegistrationClient client = new ScholarshipRegistrationClient();
            var oldRegistrationResponse = await client.GetRegisterationAsync(IbdaUser.ID);

            if (await SharedCommands.CheckApiResponse<ScholarshipRegistration>(oldRegistrationResponse, "RES00|RES-1"))
            {
                return oldRegistrationResponse.ResultCode == "RES00" ? oldRegistrationResponse.ResultObject : null;
            }

            return null;
        }
    }
}
