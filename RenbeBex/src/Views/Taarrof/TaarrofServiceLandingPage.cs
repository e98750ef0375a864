/*
 * Builds the Taarrof service landing page, whose action list depends on the signed-in user's
 * nominator status and existing registration. LoadCommands records nominator status and loads or
 * creates the registration object. The registration command then checks nomination type,
 * nomination class, open registration and accelerated status, and fills in that object. When the
 * user accepts the conditions popup, the same object goes to the nomination view. The view command
 * skips these checks and opens the nomination view with the stored registration.
 */
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using RenbeBex.Helpers;
using RenbeBex.Views.LandingView;
using RenbeBex.ViewModels.Taarrof;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.General;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.TaarrofService;
using RenbeBex.UserControls;
using RenbeBex.Views.Service;
using RenbeBex.Views.WebViews;
using RenbeBex.Views.Qiyas;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Services;

using System;
using Acr.UserDialogs;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Rg.Plugins.Popup.Pages;
using PanCardView.Behaviors;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static RenbeBex.Services.SharedStatuses;
using static RenbeBex.Services.SharedStatuses.Taarrof;

namespace RenbeBex.Views.Taarrof
{
    using Registration = RenbeBex.Services.TaarrofService.Registration;
    public class TaarrofServiceLandingPage : ServiceLandingPageBase
    {
        /// <summary>
        /// Set by LoadCommands and read when it builds the list, so it only gates the Qiyas result
        /// action.
        /// </summary>
        bool _openQiyasResultIsVisible;
        Registration registration;
        /// <summary>
        /// Nomination type from the last registration check, later copied into registration.NomType
        /// when the conditions are accepted.
        /// </summary>
        int _nomType;
        int _nomClassId;

        /// <summary>
        /// Each get builds a new Command. It needs registration to be non-null, so LoadCommands
        /// must run first. The accelerated and nomination fields are reset first so values from an
        /// earlier attempt do not carry over when a check stops early.
        /// </summary>
        public ICommand OpenTaarrofRegistrationCommand => new Command( async () =>
        {
            
            registration.IsAccelerated = false;
            registration.AcceleratedClassID = 0;
            _nomClassId = -1;
            registration.NominationClassID = null;
            // Item1 is the value, with -1 meaning failure; on failure Item2 holds the message
            // shown to the user and the flow stops.
            var nomReponse = SharedCommands.GetValueFromApiResponse(await _registerationV2Client.CheckNominationTypeAsync(
                        TaarrofUser.ID), -1, "OPP00");
            if (nomReponse.Item1 == -1)
            {

                await UserDialogs.Instance.NewAlertAsync(nomReponse.Item2, null, TranslateExtension.Translate("OK"));
                return;
            }
            _nomType = nomReponse.Item1;
            // Only nomination types 3 and 6 need a class lookup. For any other type,
            // NominationClassID stays null and _nomClassId stays -1.
            if (_nomType == 3 || _nomType == 6)
            {
                var nomClassId = SharedCommands.GetValueFromApiResponse(await _registerationV2Client.CheckNominationClassAsync(
                    TaarrofUser.ID, _nomType), -1, "OPP00");
                if( nomClassId.Item1 !=-1)
                {
                    _nomClassId = nomClassId.Item1;
                    registration.NominationClassID = _nomClassId;
                }
                else
                {
                    await UserDialogs.Instance.NewAlertAsync(nomClassId.Item2, null, TranslateExtension.Translate("OK"));
                    return;
                }
            }

            // Uses the type just returned (nomReponse.Item1), so the open-settings check depends
            // on nomination type as well as user.
            var canregster = SharedCommands.GetValueFromApiResponse(await _registerationV2Client.CheckRegisterationOpenSettingsForUserAsync(nomReponse.Item1,
                    TaarrofUser.ID), false, "CHK01");
            if (!canregster.Item1)
            {
                await UserDialogs.Instance.NewAlertAsync(canregster.Item2, null, TranslateExtension.Translate("OK"));
                return;
            }
            
            var accReponse = await _registerationV2Client.GetAcceleratedStudentByUserIdAsync(TaarrofUser.ID);
            if (await SharedCommands.CheckApiResponseShort(accReponse, "OPP00"))
            {
                registration.IsAccelerated = true;
                // If any part of the result chain is null, AcceleratedClassID becomes null, not 0,
                // even though IsAccelerated is still true.
                registration.AcceleratedClassID = accReponse.ResultObject?.Student?.ClassName?.ID;
            }
            var webPage = new NewWebPagePopUp("شروط المشاركة", "https://www.program-portal.example/Ar/programs/selection/Pages/Process.aspx", "أقر بالاطلاع والموافقة علي شروط التسجيل", false, false, "");
            // The popup's acceptance callback continues the flow, so nothing after PushAsync opens
            // the nomination view.
            webPage.OnConditionsAccepted +=WebPage_OnConditionsAccepted;
            await LoadingPopup.Show(string.Empty);
            await LoadingPopup.Hide();
            await PopupNavigation.Instance.PushAsync(webPage, true);
        }
        );

        /// <summary>
        /// Opens the stored registration without re-running the checks and without updating
        /// NomType.
        /// </summary>
        public ICommand ViewTaarrofRegistrationCommand => new Command(async () =>
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await LoadingPopup.Show(string.Empty);
                await Task.Delay(300);
                var nominationVm = new StudentNominationVm(null);
                if (await nominationVm.InitializeDataAsync(registration))
                {
                    await NavigationService.PushAsync(new ServicePage(new SelfNominationView(nominationVm) ));
                }
                await LoadingPopup.Hide();
            });

        }
        );

        /// <summary>
        /// Runs on the main thread because it pushes pages. It copies _nomType into the
        /// registration before initialising the view model, and only navigates if initialisation
        /// returns true. The loading popup is hidden on both paths.
        /// </summary>
        void WebPage_OnConditionsAccepted()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await LoadingPopup.Show(string.Empty);
                await Task.Delay(300);
                var nominationVm = new StudentNominationVm(null);
                registration.NomType = _nomType;
                if (await nominationVm.InitializeDataAsync(registration))
                {
                    await NavigationService.PushAsync(new ServicePage(new SelfNominationView(nominationVm) ));
                }
                await LoadingPopup.Hide();
            });
        }

        /// <summary>
        /// Each get builds a new AsyncCommand.
        /// </summary>
        public IAsyncCommand OpenQiasResultPage
        {
            get => new AsyncCommand(
                async () =>
                {
                    await NavigationService.PushAsync(new QiyasRequstPage());
                });
        }

        public override string ServiceName
            => TranslateExtension.Translate("The National Gifted Scout Program");

        /// <summary>
        /// Settable, unlike the other overrides, which return fixed values.
        /// </summary>
        public override string AlertMessage
        {
            get;set;
        }

        public override ImageSource InfoGraphicImage
            => null;

        public override string HtmlIntroduction
            => null;

        public override bool IsFirstLoad
            => true;

        public override Func<Task<List<CommandData>>> LoadCommandsFunction
            => new Func<Task<List<CommandData>>>(LoadCommands);
        readonly RegisterationV2Client _registerationV2Client = new RegisterationV2Client();
        /// <summary>
        /// Two steps, in order. First the nominator lookup sets the visibility flag, and the page
        /// is popped if there is no Taarrof user. Then the registration lookup sets registration
        /// and picks the actions.
        /// </summary>
        async Task<List<CommandData>> LoadCommands()
        {

            List<CommandData> commands = new List<CommandData>();

            await ServiceCaller.CallServiceFunction(async () => 
            {
                var userService = new UserService();
                if(TaarrofUser != null)
                {
                    var nomRes = await userService.GetNominatorByUserId(TaarrofUser.ID);

                    // A successful nominator lookup makes canNominate false. This marks the user
                    // as a teacher nominator and hides the Qiyas result action. A failed lookup
                    // does the opposite.
                    var canNominate =! await nomRes.CheckApiResponse();

                    SharedStatuses.Taarrof.IsTeacherNomination = !canNominate;
                    _openQiyasResultIsVisible = canNominate;
                    return 0;
                }
                await NavigationService.PopAsync();
                return 0;
            }
            , true, TranslateExtension.Translate("Login to the service"), null);

            // Looks up by CurrentAppUser.ID, not TaarrofUser.ID as the registration checks do.
            var res =  await _registerationV2Client
                .GetRegisterationAsync((int)CurrentAppUser.ID);
            // Both branches offer registration; a found registration can also be viewed. The else branch
            // makes sure registration is never null before OpenTaarrofRegistrationCommand writes to it.
            if(res.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
            {
                registration = res.ResultObject;
                commands.Add(new CommandData(OpenTaarrofRegistrationCommand, "التسجيل"));
                commands.Add(new CommandData(ViewTaarrofRegistrationCommand, TranslateExtension.Translate("Registration Data")));

            }
            else
            {
                registration = new Registration();
                commands.Add(new CommandData(OpenTaarrofRegistrationCommand, "التسجيل"));
            }
            // Reads the flag set inside the service call above, which is awaited first.
            if (_openQiyasResultIsVisible)
                commands.Add(new CommandData(OpenQiasResultPage, TranslateExtension.Translate("Display the degree of measurement")));
            return commands;
        }
        #region ClassConstructor

        public TaarrofServiceLandingPage ( )
		{
		}
		#endregion
    }
}
