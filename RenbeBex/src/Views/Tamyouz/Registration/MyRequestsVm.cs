/*
 * Drives a screen that shows a student's current registration along with the state of any cancel
 * or refund request and any fee exemption request. InitializeData stores the registration and
 * resolves the current period through TamyouzHelper. Only when a period exists does it refresh the
 * cancel state and then the exemption state. The cancel-or-refund command sends a cancellation
 * request through RegisterationClient and re-reads the cancel state after a successful send. The
 * other two commands open the exemption request page or a read-only view of the registration, and
 * the period ID resolved at initialization is reused whenever cancel state is refreshed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Acr.UserDialogs;
using RenbeBex.Behaviors;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.ContentsService;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.TamayuzService.Client;
using RenbeBex.Services.TamayuzService.Client.Client;
using RenbeBex.Services.TamayuzService.Contracts;
using RenbeBex.ViewModels.Tamyouz;
using RenbeBex.Views.Tamyouz.ExemptFeeRequest;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;

namespace RenbeBex.Views.Tamyouz.Registration
{
    public class MyRequestsVm : NotifyPropertyChange
    {
        #region Data

        /// <summary>
        /// Set by InitializeData: hasPeriod decides whether any further loading happens, and
        /// periodId is what SetCancelSettings passes to the eligibility check.
        /// </summary>
        private (bool hasPeriod, int periodId) _periodId;

        private CanceledRegisterRefundClient _cancelClient =
            new CanceledRegisterRefundClient();

        private Services.TamayuzService.Contracts.Registeration _currentReg;

        public Services.TamayuzService.Contracts.Registeration CurrentRegisteration
        {
            get => _currentReg;
            set => SetProperty(ref _currentReg, value);
        }

        private RefundCancelRequest _refundCancelRequest;

        public RefundCancelRequest RefundCancelRequest
        {
            get => _refundCancelRequest;
            set => SetProperty(ref _refundCancelRequest, value);
        }

        private Services.TamayuzService.Contracts.ExemptFeeRequest _exemptRequest;

        public Services.TamayuzService.Contracts.ExemptFeeRequest CurrentRequest
        {
            get => _exemptRequest;
            set => SetProperty(ref _exemptRequest, value);
        }

        private ExemptFeeRequestsClient exemptRequestClient = new ExemptFeeRequestsClient();

        private bool _hasCancelRequest;

        public bool HasCancelRequest
        {
            get => _hasCancelRequest;
            set => SetProperty(ref _hasCancelRequest, value);
        }

        /// <summary>
        /// Computed from the two backing fields rather than stored, so it reflects whichever of
        /// HasCancelRequest or CanCancel is true at the moment it is read.
        /// </summary>
        public bool ShowCancelRequestSection => _hasCancelRequest || _canCancelt;

        private bool _canCancelt;

        public bool CanCancel
        {
            get => _canCancelt;
            set => SetProperty(ref _canCancelt, value);
        }

        private bool _canRefund;

        public bool CanRefund
        {
            get => _canRefund;
            set => SetProperty(ref _canRefund, value);
        }

        private bool _hasCancelError;

        public bool HasCancelError
        {
            get => _hasCancelError;
            set => SetProperty(ref _hasCancelError, value);
        }

        private string _cancelErrorMsg;

        public string CancelErrorMsg
        {
            get => _cancelErrorMsg;
            set => SetProperty(ref _cancelErrorMsg, value);
        }

        private string _cancelButonText;

        public string CancelButtonText
        {
            get => _cancelButonText;
            set => SetProperty(ref _cancelButonText, value);
        }

        #endregion Data

        public MyRequestsVm()
        {
        }

        #region Methods

        /// <summary>
        /// When no current period is found, the method returns right after storing the
        /// registration, so the cancel flags and CurrentRequest keep whatever values they already
        /// had.
        /// </summary>
        public async Task InitializeData(Registeration registration)
        {
            CurrentRegisteration = registration;
            _periodId = await TamyouzHelper.GetCurrentPeriodId(registration.SystemPeriodIdAsInt);
            if (!_periodId.hasPeriod)
                return;
            // Cancel state is loaded before exemption state; the two calls set separate
            // properties.
            await SetCancelSettings();
            await SetExemptionSettings();
        }

        #endregion Methods

        #region Commands

        /// <summary>
        /// A new command instance is built on every read of this property. Cancel is tried first,
        /// and Refund is reached only when CanCancel is false or Cancel returns false. The cancel
        /// state is re-read only after a request was sent successfully.
        /// </summary>
        public ICommand CancelOrRefundCommand => new AsyncCommand(async () =>
        {
            if (CanCancel && await Cancel())
            {
                await SetCancelSettings();
            }
            else if (CanRefund && await Refund())
            {
                await SetCancelSettings();
            }
        });

        public ICommand OpenExceptionRequestCommand => new AsyncCommand(async () =>
        {
            // The exemption view model is initialized before its page is pushed, so the page opens
            // with its data already loaded.
            var addVm = new ExemptRequestViewModel();

            await addVm.InitializeDataAsync();

            await SharedStatuses.NavigationService.PushAsync(new AddExemptRequest(addVm));
        });

        public ICommand ViewRequestCommand => new AsyncCommand(async () =>
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                // The flag is set on the same registration object this view model holds, not on a
                // copy, before that object is handed to the registration view model.
                CurrentRegisteration.IsReadOnly = true;

                var m = new TamyouzRegistrationVm();

                await m.InitializeDataAsync(CurrentRegisteration);

                await SharedCommands.OpenViewInServicePage(new TamyouzRegistrationView(m));

                // The returned 0 only satisfies the result type CallServiceFunction expects;
                // nothing here reads it.
                return 0;
            });
        });

        /// <summary>
        /// Asks for a reason in a popup, then sends a cancellation with the same scenario ID and
        /// status code that Cancel uses; unlike Cancel, the reason is sent untrimmed. Returns true
        /// only when the response passes CheckApiResponse, after a success alert.
        /// </summary>
        private async Task<bool> Refund()
        {
            var result = await SharedCommands.ShowInputPopup("Refund request".Translate(), "Reason for retrieval".Translate(), "Send the request".Translate(),
             input =>
             {
                 // Empty input is refused; the alert is not awaited because the callback has to
                 // return a bool synchronously.
                 if (Validator.IsFilled(input)) return true;
                 UserDialogs.Instance.NewAlertAsync("The reason for the retrieval must be written.".Translate(), okText: "OK".Translate());
                 return false;
             });

            // When inputTrue is false, no request is built or sent and the method reports failure.
            if (!result.inputTrue)
                return false;

            var client = new RegisterationClient();

            var con = new StudentRegisteration_Cancelation
            {
                UserID = SharedStatuses.Ibda.IbdaUser.ID,
                Reason = result.result,
                RegisterationID = CurrentRegisteration.ID,
                RefundScienario = new Services.CommonContracts.LookupValue { Id = 2 },
                StatusCode = "CRS01"
            };

            var useless = await SharedCommands.CheckApiResponse<JToken>(await client.CancelStudentRegistrationAsync(con));
            if (useless)
            {
                await UserDialogs.Instance.NewAlertAsync("The request was sent successfully.".Translate());
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same flow as Refund with a different prompt and validation message, except that the
        /// reason is trimmed before sending. The command calls it only while CanCancel is true.
        /// </summary>
        private async Task<bool> Cancel()
        {
            var result =  await SharedCommands.ShowInputPopup("Request to cancel the registration".Translate(), "Reason for canceling registration".Translate(), "Send the request".Translate(),
             input =>
             {
                 if (Validator.IsFilled(input)) return true;
                 UserDialogs.Instance.NewAlertAsync("Please enter the reason for canceling your registration.".Translate(), okText: "OK".Translate());
                 return false;
             });

            if (!result.inputTrue)
                return false;

            var client = new RegisterationClient();

            var con = new StudentRegisteration_Cancelation
            {
                RegisterationID = CurrentRegisteration.ID,
                UserID = SharedStatuses.Ibda.IbdaUser.ID,
                Reason = result.result.Trim(),
                RefundScienario = new Services.CommonContracts.LookupValue { Id = 2 },
                StatusCode = "CRS01"
            };

            var useless = await SharedCommands.CheckApiResponse<JToken>(await client.CancelStudentRegistrationAsync(con));

            if (useless)
            {
                await UserDialogs.Instance.NewAlertAsync("The request was sent successfully.".Translate());
                return true;
            }

            return false;
        }

        private async Task SetCancelSettings()
        {
            // Existing requests are fetched first. When any exist, the first one is shown and
            // cancelling is turned off without asking whether the user is eligible.
            var cancelRequestsResponse = await _cancelClient.GetCanceledRegisterRefundsAsync(SharedStatuses.Ibda
                .IbdaUser.ID, -1);

            if (await SharedCommands.CheckApiResponse(cancelRequestsResponse) &&
                cancelRequestsResponse.ResultObject.Count > 0)
            {
                HasCancelRequest = true;

                RefundCancelRequest = cancelRequestsResponse.ResultObject[0];

                CanCancel = false;

                return;
            }

            // RefundCancelRequest is not cleared on this path, so a request stored by an earlier
            // call still forces CanCancel to false below.
            HasCancelRequest = false;

            var response = (await _cancelClient.IsStudentCanCancelOrRefundMyRegistrationAsync
                (SharedStatuses.Ibda.IbdaUser.ID, _periodId.periodId));

            // When the eligibility result is null, CanCancel and the error flags keep their
            // previous values.
            if (response.ResultObject != null)
            {
                CanCancel = response.ResultObject.IsCancelEnabled && response.ResultObject.IsRefundEnabled;

                // Any result code other than CHK01 surfaces the server message as the cancel
                // error, but CanCancel is still computed from the enable flags below.
                if (response.ResultCode != "CHK01")
                {
                    CancelErrorMsg = response.ResultMessage;

                    HasCancelError = true;
                }

                // Example: IsCancelEnabled false and IsRefundEnabled true with no stored request
                // gives CanCancel true, so either enabled action makes the button available.
                CanCancel = (RefundCancelRequest == null) && (response.ResultObject.IsCancelEnabled || response.ResultObject.IsRefundEnabled);
            }
        }

        private async Task SetExemptionSettings()
        {
            // The result object is turned into text with ToString and parsed as a JSON list of
            // exemption requests.
            var res = await exemptRequestClient.GetExemptFeeRequestsAsync(-1, SharedStatuses.Ibda.IbdaUser.ID);

            if (res.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
            {
                var requests = JsonConvert.DeserializeObject<List<Services.TamayuzService.Contracts.ExemptFeeRequest>>(res.ResultObject.ToString());

                if (requests != null && requests.Any())
                {
                    CurrentRequest = requests.FirstOrDefault();

                    CurrentRequest.HasRequest = true;
                    // Status codes ESC03 and ESC04 both count as rejected; any other code leaves
                    // IsRejected false.
                    CurrentRequest.IsRejected = CurrentRequest.ExemptionStatusCode == "ESC03" || CurrentRequest.ExemptionStatusCode == "ESC04";

                    return;
                }
            }

            // Reached when the result code is not Founded or the parsed list is null or empty. A
            // blank request with HasRequest, IsRejected, CanEdit and CanCancel all false is
            // stored, so CurrentRequest is not null after this method.
            CurrentRequest = new Services.TamayuzService.Contracts.ExemptFeeRequest();

            CurrentRequest.HasRequest = false;

            CurrentRequest.IsRejected = false;

            CurrentRequest.CanEdit = false;

            CurrentRequest.CanCancel = false;
        }

        #endregion Commands
    }
}
