/*
 * Drives the account and profile screen. Before the view is shown, it marks the current service
 * type as UserProfile and loads the services available to the signed-in user into Services. The
 * remaining members are commands that push other pages or a language popup onto
 * SharedStatuses.NavigationService. CurrentUser reads the shared user on every get instead of
 * keeping a copy.
 */
using RenbeBex.Controls;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.UserProfileService.Client;
using RenbeBex.ViewModels;
using RenbeBex.Views.Account.AcountTab;
using RenbeBex.Views.Account.BankData;
using RenbeBex.Views.Account.ChangeEmail;
using RenbeBex.Views.Account.ChangePassword;
using RenbeBex.Views.Account.EditUserData;
using RenbeBex.Views.CompleteProfile;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RenbeBex.Views.CompleteProfile.ViewModels
{
    public class EditUserDataVm : ViewModelBase
    {
        private readonly AvailableServicesClient _availableServicesClient = new AvailableServicesClient();
        UserProfileGenService.ServiceName[] _services;
        /// <summary>
        /// The service type is set before the call so that code running during the request sees
        /// UserProfile. Services is assigned only when the response passes the "RES00" check;
        /// otherwise it keeps its earlier value, which is null on first load.
        /// </summary>
        public override async Task BeforeViewModelInitialized()
        {
            SharedStatuses.CurrentServiceType = ServiceType.UserProfile;
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var servicesResponse = await _availableServicesClient.GetAvailableServicesAsync(SharedStatuses.Ibda.IbdaUser.UserId);
                if (await SharedCommands.CheckApiResponseShort(servicesResponse, "RES00"))
                {
                    Services = servicesResponse.ResultObject;
                }
                // Returned only to fit the generic CallServiceFunction; callers do not use it.
                return 0;
            }, isShowLoading: true);
        }
        public User CurrentUser => SharedStatuses.Ibda.IbdaUser;

        public Command OpenChangePasswordCommand
        {
            get
            {
                // PushAsync is not awaited, so the command returns before navigation finishes.
                // ShowBankAccountCommand, by contrast, awaits its push.
                return new Command(() =>
                {
                    SharedStatuses.NavigationService.PushAsync(new ChangePasswordView());
                });
            }
        }
        public Command OpenChangeEmailCommand
        {
            get
            {
                return new Command(() =>
                {
                    SharedStatuses.NavigationService.PushAsync(new ChangeEmailView());
                });
            }
        }
        public AsyncCommand ShowBankAccountCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    await SharedStatuses.NavigationService.PushAsync(new AddBankDataView());
                });
            }
        }
        public Command OpenEditViewCommand
        {
            get
            {
                return new Command(() =>
                {
                    SharedStatuses.NavigationService.PushAsync(new EditUserDataView());
                });
            }
        }
        public Command ChangeAppLanguage
        {
            get
            {
                return new Command(() =>
                {
                    // Opens ChangeLanguage as a popup through the Rg.Plugins.Popup extension
                    // instead of as a pushed page.
                    SharedStatuses.NavigationService.PushPopupAsync(new ChangeLanguage());
                });
            }
        }
        public UserProfileGenService.ServiceName[] Services
        {
            get => _services;
            // SetProperty raises the change notification, so bindings to Services refresh when the
            // load in BeforeViewModelInitialized completes.
            set => SetProperty(ref _services, value);
        }
        public AsyncCommand ShowServicesViewCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                });
            }
        }
        public Command ShowAccountDataCommand
        {
            get
            {
                return new Command(
                    () =>
                    {
                    });
            }
        }
    }
}
