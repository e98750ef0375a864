/*
 * Backs a screen showing the signed-in user's registration request and any exemption request tied
 * to it, and navigates to related pages. InitializeDataAsync loads both requests through
 * RequestsClient inside ServiceCaller.CallServiceFunction and exposes them as bindable properties.
 * The exemption editor command reads CurrentRegisteration.Id, so it depends on InitializeDataAsync
 * having run first. The details command loads the registration form separately and opens it in a
 * wizard page.
 */
using RenbeBex.Helpers;
using RenbeBex.Models;
using RenbeBex.Resources;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.Sofraa;
using RenbeBex.Views.Service;
using RenbeBex.Views.Sofraa.Registration;
using Octane.Xamarin.Forms.VideoPlayer.Events;
using PubSub;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RenbeBex.Views.InternationalPrograms.MyRequests
{
    public class RequestsViewModel : NotifyPropertyChange
    {
        #region Properties

        RequestsClient Service { get; set; } = new RequestsClient();

        RequestDto _registrationRequestModel = new RequestDto();
        public RequestDto CurrentRegisteration
        {
            get { return _registrationRequestModel; }
            set { SetProperty(ref _registrationRequestModel, value); }
        }

        RequestDto _exemptionRequest = new RequestDto();
        public RequestDto ExemptionRequest
        {
            get { return _exemptionRequest; }
            set { SetProperty(ref _exemptionRequest, value); }
        }

        bool _hasExemptionRequest;
        public bool HasExemptionRequest
        {
            get { return _hasExemptionRequest; }
            set { SetProperty(ref _hasExemptionRequest, value); }
        }
        #endregion

        public async Task InitializeDataAsync()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var registrationRequestResult = await Service.GetRegistrationRequestAsync(SharedStatuses.Ibda.IbdaUser.ID);

                // A user with no registration request gets an empty RequestDto, so the next call
                // still has an Id to send and bindings never see null.
                CurrentRegisteration = registrationRequestResult.ResultObject ?? new RequestDto();


                var exemptionResult = await Service.GetExemptionRequestAsync(CurrentRegisteration.Id);
                // The flag is set before ExemptionRequest; when no exemption exists,
                // ExemptionRequest keeps its previous value rather than being cleared.
                HasExemptionRequest = exemptionResult.ResultObject != null;
                if (HasExemptionRequest)
                {
                    ExemptionRequest = exemptionResult.ResultObject;
                }

                // The 0 returned here is not read by this method.
                return 0;
            });
        }



        #region Commands
        /// <summary>
        /// Each read of this property builds a new AsyncCommand.
        /// </summary>
        public AsyncCommand OpenRegistrationRequestDetailsCommand => new AsyncCommand(OpenRegistrationRequestDetailsAsync);
        async Task OpenRegistrationRequestDetailsAsync()
        {
            var service = new RegisterationClient();
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var registrationFormResult = await service.GetRegisterationAsync(SharedStatuses.Ibda.IbdaUser.ID);

                var viewModel = new RegistrationViewModel();
                viewModel.RegistrationModel = registrationFormResult.ResultObject;
                // The view model is initialized before the wizard view is built from it and
                // pushed.
                await viewModel.InitializeViewModelAsync();
                var registrationFormPage = new ServicePage(new RegistrationWizardContainerView(viewModel), ServiceType.NoService);

                await SharedStatuses.NavigationService.PushAsync(registrationFormPage);

                return 0;
            });
        }

        public AsyncCommand OenExemptionEditorCommand => new AsyncCommand(OpenExemptionEditorAsync);
        async Task OpenExemptionEditorAsync()
        {
            // Uses the Id loaded by InitializeDataAsync, which is the Id of an empty RequestDto
            // when the user has no registration request.
            var page = new ExemptionRequestEditorPage(CurrentRegisteration.Id);
            await SharedStatuses.NavigationService.PushAsync(page);
        }

        public AsyncCommand GoBackCommand => new AsyncCommand(GoBackAsync);
        async Task GoBackAsync()
        {
            await SharedStatuses.NavigationService.PopAsync();
        }
        #endregion
    }
}
