/*
 * Page that lets the user submit a fee exemption request for one registration. The send command
 * validates the bound request, fills in the creator, registration and exemption fields, and posts
 * it through the payment client. Only on an accepted response does it show a confirmation, pop the
 * page and raise Done with true. Invalid input or a rejected response leaves the page open and
 * does not notify subscribers.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using FluentValidation;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.Localization;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.InternationalProgramsService.Client;
using RenbeBex.Services.InternationalProgramsService.Contracts;
using RenbeBex.Services.Sofraa;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.UserControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.InternationalPrograms.Payment
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExemptionPopup : ContentPage
    {
        private readonly RegistrationDto _registration;

        private readonly ExemptionFeeRequestValidator _validator =
            new ExemptionFeeRequestValidator();

        private ExemptionFeeRequest _request = new ExemptionFeeRequest();

        public ExemptionPopup(RegistrationDto registration)
        {
            _registration = registration;
            InitializeComponent();
        }

        /// <summary>
        /// A new command object is built each time this property is read.
        /// </summary>
        public IAsyncCommand SendCommand =>
            new AsyncCommand(async () =>
            {
                // Stops before any service call when the validator rejects the current request.
                if (!ExtensionMethods.IsDataStepValid(_validator, Request)) return;

                await ServiceCaller.CallServiceFunction(async () =>
                {
                    var client = new PaymentClient();

                    // These fields are set just before sending, so any values bound to them from
                    // the page are overwritten.
                    Request.CreatedBy = Services.SharedStatuses.Ibda.IbdaUser.ID;
                    Request.RegistrationID = _registration.RegistrationId;
                    Request.IsRequestingExemption = true;
                    Request.ExemptionStatusCode = "ESC01";

                    if (await SharedCommands.CheckApiResponse(await client.InsertExemptionRequestsAsync(Request)))
                    {
                        await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("Request has been sent."), null, TranslateExtension.Translate("OK"));
                        await NavigationService.PopAsync();
                        // Done is raised only after the page has been popped, so handlers run once
                        // the popup is off the navigation stack.
                        await OnDone(true);
                    }

                    // The lambda returns 0 whether or not the response was accepted.
                    return 0;
                }, true);
            });

        public ExemptionFeeRequest Request
        {
            get { return _request; }
            set
            {
                // Assigning the same instance again raises no change notification.
                if (value == _request) return;
                _request = value;
                OnPropertyChanged(nameof(Request));
            }
        }

        public event Func<bool, Task> Done;

        /// <summary>
        /// With no subscribers this returns a completed task, so the await in the send command
        /// still finishes.
        /// </summary>
        protected virtual Task OnDone(bool arg) => Done?.Invoke(arg) ?? Task.CompletedTask;
    }
}
