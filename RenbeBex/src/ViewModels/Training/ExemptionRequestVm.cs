/*
 * Backs the screen for one fee exemption request on a track. It wraps either an existing request
 * or a blank one, maps the request's status code to a status value, and sends, updates or cancels
 * the request through a single exemption client. Sending checks that all three file URLs are
 * filled and finds the registration ID, either from the given registration or by looking up the
 * user's registration on the track. It then stamps the current user's identity number and ID and
 * sets the code to "ESC01". Every server reply is judged by SharedCommands.CheckApiResponse
 * against the same accepted result codes.
 */
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.Services.TrainingService.Client;
using RenbeBex.Services.TrainingService.Contracts;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Threading.Tasks;

namespace RenbeBex.ViewModels.Training
{
    using Ibda = RenbeBex.Services.SharedStatuses.Ibda;
    public class ExemptionRequestVm : Models.NotifyPropertyChange
    {
        private readonly Registeration _registration;
        private readonly int _trackId;
        private ExemptFeeRequest _exemptFeeRequest;
        private string _exemptionMessage;
        private readonly ExemptFeeRequestsClient _exemptFeeRequestsClient = new ExemptFeeRequestsClient();
        private bool _isNewRequest;
        /// <summary>
        /// Passing a request marks it as existing with IsNewRequest false; passing null starts a
        /// blank request with IsNewRequest true.
        /// </summary>
        public ExemptionRequestVm(int trackId, Registeration registration, ExemptFeeRequest exemptionRequest = null)
        {
            _trackId = trackId;
            _registration = registration;
            if (exemptionRequest != null)
            {
                ExemptFeeRequest = exemptionRequest;
                IsNewRequest = false;
            }
            else
            {
                ExemptFeeRequest = new ExemptFeeRequest();
                IsNewRequest = true;
            }
        }

        public bool IsNewRequest
        {
            get { return _isNewRequest; }
            set { SetProperty(ref _isNewRequest, value); }
        }

        /// <summary>
        /// Computed on every read from the request's code, so "ESC03" gives Rejected. An empty or
        /// unknown code gives None, and NewRequest comes back only when ExemptFeeRequest is null.
        /// </summary>
        public ExemptionRequestStatus Status
        {
            get
            {
                if (ExemptFeeRequest != null)
                {
                    switch (ExemptFeeRequest.ExemptionStatusCode)
                    {
                        case "ESC01":
                            return ExemptionRequestStatus.Suspended;
                        case "ESC02":
                            return ExemptionRequestStatus.Accepted;
                        case "ESC03":
                            return ExemptionRequestStatus.Rejected;
                        case "ESC04":
                            return ExemptionRequestStatus.Returned;
                        case "ESC05":
                            return ExemptionRequestStatus.Canceled;
                        default:
                            return ExemptionRequestStatus.None;
                    }
                }

                return ExemptionRequestStatus.NewRequest;
            }
        }

        public ExemptFeeRequest ExemptFeeRequest
        {
            get { return _exemptFeeRequest; }
            set { SetProperty(ref _exemptFeeRequest, value); }
        }

        public string ExemptionMessage
        {
            get { return _exemptionMessage; }
            set { SetProperty(ref _exemptionMessage, value); }
        }

        /// <summary>
        /// Identity number of the current user, read from Ibda.IbdaUser on each access.
        /// </summary>
        public string Nid => Ibda.IbdaUser.IdNumber;

        public async Task<bool> SendRequest()
        {
            return await ServiceCaller.CallServiceFunction(async () =>
            {


                // All three attachments must be uploaded first; if any URL is null or empty, the
                // user is alerted and false is returned without a server call.
                if (string.IsNullOrEmpty(ExemptFeeRequest.EvidenceReportURL) || string.IsNullOrEmpty(ExemptFeeRequest.StudentIdentityURL) || string.IsNullOrEmpty(ExemptFeeRequest.GuardianIdentityOrFamilyRecordURL))
                {
                    Acr.UserDialogs.UserDialogs.Instance.Alert("يجب رفع جميع الملفات", "تنبيه", "حسناً");
                    return false;
                }

                ApiResult response;

                // A registration that has an ID is used as it is. Otherwise the user's existing
                // registration on this track is fetched, and if there is none the send stops with
                // an alert.
                if (_registration.ID.HasValue)
                {
                    ExemptFeeRequest.RegistrationID = _registration.ID;
                }
                else
                {
                    var oldRegistration = await GetOldRegistration();
                    if (oldRegistration == null)
                    {
                        Acr.UserDialogs.UserDialogs.Instance.Alert("You are not registered with the track, you must register first.".Translate(), "تنبيه", "حسناً");
                        return false;
                    }
                    ExemptFeeRequest.RegistrationID = oldRegistration.ID;
                }

                ExemptFeeRequest.IdentityNo = Ibda.IbdaUser.IdNumber;
                ExemptFeeRequest.CreatedBy = Ibda.IbdaUser.ID;


                // Rejected or Returned requests are updated in place, and any other status inserts
                // a new request for this track. Both paths set the code to "ESC01", which Status
                // maps to Suspended.
                if (Status == ExemptionRequestStatus.Rejected || Status == ExemptionRequestStatus.Returned)
                {
                    ExemptFeeRequest.ExemptionStatusCode = "ESC01";
                    response = await _exemptFeeRequestsClient.UpdateExemptionRequestAsync(ExemptFeeRequest);
                }
                else
                {

                    ExemptFeeRequest.ExemptionStatusCode = "ESC01";
                    response = await _exemptFeeRequestsClient.InsertExemptionRequestAsync(ExemptFeeRequest, _trackId);
                }

                // The pipe-separated accepted codes and the translated success text are handed to
                // CheckApiResponse, whose bool becomes the result.
                return await SharedCommands.CheckApiResponse<JToken>(response, "OPP00|RES00|RES-1|RES02", "Exemption Request sent successfully".Translate());

            });
        }

        /// <summary>
        /// Looks up the current user's registration for this track, passing -1 for the two middle
        /// arguments. It returns the first match, or null when the result list is empty.
        /// </summary>
        private async Task<Registeration> GetOldRegistration()
        {
            var client = new RegisterationClient();
            var oldRegisterationResponse = await client.GetRegisterationAsync(Ibda.IbdaUser.ID, -1, -1, _trackId);

            return oldRegisterationResponse.ResultObject.Any() ? oldRegisterationResponse.ResultObject[0] : null;
        }

        /// <summary>
        /// Sends the request as it stands, without the file checks, registration lookup or status
        /// change that SendRequest applies.
        /// </summary>
        public async Task<bool> UpdateOldRequest()
        {
            return await ServiceCaller.CallServiceFunction(async () =>
            {

                var response = await _exemptFeeRequestsClient.UpdateExemptionRequestAsync(ExemptFeeRequest);

                return await SharedCommands.CheckApiResponse<JToken>(response, "OPP00|RES00|RES-1|RES02");

            });

        }

        /// <summary>
        /// Cancels by the request's registration ID and the current user's ID.
        /// </summary>
        public async Task<bool> CancelOldRequest()
        {

            return await ServiceCaller.CallServiceFunction(async () =>
            {

                // The request is cancelled by its registration; a request without one sends 0.
                var response = await _exemptFeeRequestsClient.CancelExemptionRequestAsync(ExemptFeeRequest.RegistrationID.GetValueOrDefault(), Ibda.IbdaUser.ID);

                return await SharedCommands.CheckApiResponse<JToken>(response, "OPP00|RES00|RES-1|RES02");

            });

        }

    }
}
