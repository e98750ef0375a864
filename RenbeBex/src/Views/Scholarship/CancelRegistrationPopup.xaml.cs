/*
 * Lets the user decline a scholarship registration by entering a reason, bound through ReasonText.
 * The send command shows a translated alert when the reason is empty; otherwise it sends a false
 * confirmation status with the reason for the registration id given to the constructor, through
 * ServiceCaller. The popup closes only when the response check succeeds.
 */
using RenbeBex.Behaviors;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.Localization;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.Scholarship.Client;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Scholarship
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CancelRegistrationPopup : PopupPage
    {
        private readonly int _registrationId;

        private string _reasonText;
        public string ReasonText
        {
            get => _reasonText;
            set
            {
                if (value != _reasonText)
                {
                    _reasonText = value;
                    // Passing null raises a change notice for every property, not only ReasonText.
                    OnPropertyChanged(null);
                }
            }
        }

        /// <summary>
        /// The getter builds a new command object on each read.
        /// </summary>
        public IAsyncCommand SendCommand => new AsyncCommand(async () =>
        {
            if (!Validator.IsFilled(ReasonText))
            {
                await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("Please enter a reason for not completing your scholarship."), null, TranslateExtension.Translate("OK"));
                return;
            }

            await ServiceCaller.CallServiceFunction(async () =>
            {
                var client = new ScholarshipRegistrationClient();
                // False marks the registration as not confirmed; _reasonText holds the same value
                // that ReasonText returns.
                var result = await client.UpdateRegisterationConfirmationStatusAsync(_registrationId, false, _reasonText);
                // The pipe-separated codes are passed to the check; when it returns false, the
                // popup stays open.
                var parsedResult =
                    await SharedCommands.CheckApiResponse<JToken>(
                        result,
                        "OPP00|RES00|RES-1|RES02",
                        serviceDisplayName: "Update Registration Confirmation Status");
                if (parsedResult)
                {
                    await SharedStatuses.NavigationService.PopPopupAsync();
                }
                // The wrapper expects a value, so the lambda always returns zero.
                return default(int);
            }, true, null, null, true);
        }, null, null);

        public CancelRegistrationPopup(int registrationId)
        {
            // This id is used by every send from this popup.
            _registrationId = registrationId;
            InitializeComponent();
        }
    }
}
