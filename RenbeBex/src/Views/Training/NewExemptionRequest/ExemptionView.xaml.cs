/*
 * Shows and edits one fee-exemption request for a single registration and track. On first
 * appearance it loads the request through the exemption client and maps its status code to a
 * status label, frame colours and whether update and cancel are enabled. The bindable properties
 * raise change notifications so the XAML follows the loaded model. Submitting checks the four
 * yes/no answers and their report URLs, then inserts when the model has no ID or updates
 * otherwise, and pops the page on result code "OPP00". Cancelling asks for confirmation, calls the
 * cancel endpoint, always shows the server message and pops only when the response check passes.
 */
using Acr.UserDialogs;
using RenbeBex.MarkupExtension;
using RenbeBex.Helpers;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Timers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Training.NewExemptionRequest
{ 
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExemptionView : Service.ServicePage
    {
        #region Constructors
        /// <summary>
        /// The registration and track are fixed for the page's lifetime and feed both the load
        /// query and the insert call.
        /// </summary>
        public ExemptionView(Services.TrainingService.Contracts.Registeration _registration, int trackId)
        {
            InitializeComponent();
            Registration = _registration;
            TrackId = trackId;
        }

        public Services.TrainingService.Contracts.Registeration Registration
        {
            get;
        }

        public int TrackId
        {
            get;
        }
        #endregion Constructors

        #region PropertyPerperties
        /// <summary>
        /// Replacing the whole model raises a change notification so bindings to its members
        /// re-read from the new instance; changing a single member of the model does not raise one
        /// here.
        /// </summary>
        public Services.TrainingService.Contracts.ExemptFeeRequest ExemptModel
        {
            get
            {
                return _model;
            }

            set
            {
                _model = value;
                OnPropertyChanged(nameof(ExemptModel));
            }
        }

        /// <summary>
        /// Set together with IsRequestingExemption whenever any of the four category answers
        /// changes.
        /// </summary>
        public bool ShowExamption
        {
            get
            {
                return _showExamption;
            }

            set
            {
                _showExamption = value;

                OnPropertyChanged(nameof(ShowExamption));
            }
        }

        /// <summary>
        /// Filled only for returned and rejected requests, from the request's notes; its emptiness
        /// decides whether MessageLabel is shown.
        /// </summary>
        public string StatusMessage
        {
            get
            {

                return _statusMessage;
            }

            set
            {
                _statusMessage = value;
                OnPropertyChanged(nameof(StatusMessage));
            }
        }
        public string StatusName
        {
            get
            {
                return _statusName;
            }

            set
            {
                _statusName = value;
                OnPropertyChanged(nameof(StatusName));
            }
        }
        /// <summary>
        /// True for a returned request or one not yet sent, both of which can be submitted again.
        /// </summary>
        public bool EnableUpdate
        {
            get
            {
                return _enableUpdate;
            }

            set
            {
                _enableUpdate = value;
                OnPropertyChanged(nameof(EnableUpdate));
            }
        }
        /// <summary>
        /// True for a pending or returned request.
        /// </summary>
        public bool EnableCancel
        {
            get
            {
                return _enableCancel;
            }

            set
            {
                _enableCancel = value;
                OnPropertyChanged(nameof(EnableCancel));
            }
        }
        #endregion PropertyPerperties

        #region Fields
        bool _showExamption;
        string _statusMessage;
        string _statusName;
        bool _enableUpdate;
        bool _enableCancel;

        /// <summary>
        /// Shared by loading and cancelling; Submit creates its own client instance instead.
        /// </summary>
        Services.TrainingService.Client.ExemptFeeRequestsClient service = new Services.TrainingService.Client.ExemptFeeRequestsClient();

        /// <summary>
        /// Starts as an empty request so bindings have a target before the load finishes.
        /// </summary>
        Services.TrainingService.Contracts.ExemptFeeRequest _model = new Services.TrainingService.Contracts.ExemptFeeRequest();
        #endregion Fields
        /// <summary>
        /// Cleared only after the first load completes, so returning to this page later keeps the
        /// current model instead of reloading it.
        /// </summary>
        bool isFirstRender = true;

        protected override async void OnAppearing()
        {
            if (isFirstRender)
            {
                await LoadExemptionRequest();
                isFirstRender = false;
            }
        }

        private void IsYesPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only to the answer controls' IsYes change; other property changes are
            // ignored.
            if (e.PropertyName == "IsYes")
            {
                // Each flag is a nullable bool, so only an explicit true counts; a null answer is
                // treated like no. For example, only IsSonsOfMartyrs true makes both values true.
                ExemptModel.IsRequestingExemption = ShowExamption = ExemptModel.IsFamiliesRegisteredInSocialSecurity == true || ExemptModel.IsHavingLegalStatusAsInsolvencyInstrument == true || ExemptModel.IsRelatedToCharities == true || ExemptModel.IsSonsOfMartyrs == true;
            }
        }

        public async System.Threading.Tasks.Task LoadExemptionRequest()
        {
            // The service wrapper receives a delegate returning a value; the 0 here carries no
            // meaning.
            await ServiceCaller.CallServiceFunction(async () =>
            {
                // Queries by the current user, this track and this registration, and keeps only
                // the first match.
                ApiResultG<Services.TrainingService.Contracts.ExemptFeeRequest[]> customerRequests = await service.GetExemptionRequestsAsync(-1, Registration.User.UserId, -1, TrackId, "", "", Registration.ID);
                // When nothing comes back, the model, status label and buttons stay as they were.
                if (customerRequests.ResultObject != null && customerRequests.ResultObject.Length > 0)
                {
                    ExemptModel = customerRequests.ResultObject[0];
                    // An ID of 0 means the server returned an unsaved request, handled in the else
                    // branch.
                    if (ExemptModel.ID != 0)
                    {
                        // An unmatched code leaves the frame style, status name and buttons
                        // unchanged.
                        switch (ExemptModel.ExemptionStatusCode)
                        {
                            case "ESC02":
                                SetStatusStyle("alert-success");
                                StatusName = TranslateExtension.Translate("Accepted");
                                break;
                            case "ESC01":
                                SetStatusStyle("alert-info");
                                StatusName = TranslateExtension.Translate("Suspended");
                                EnableCancel = true;
                                break;
                            case "ESC04":
                                SetStatusStyle("alert-warning");
                                StatusMessage = ExemptModel.RejectOrReturnNotes;
                                StatusName = TranslateExtension.Translate("Returned");
                                EnableUpdate = EnableCancel = true;
                                break;
                            case "ESC03":
                                SetStatusStyle("alert-danger");
                                StatusMessage = ExemptModel.RejectOrReturnNotes;
                                StatusName = TranslateExtension.Translate("Rejected");
                                break;
                            case "ESC05":
                                SetStatusStyle("alert-danger");
                                StatusName = TranslateExtension.Translate("Canceled");
                                break;
                        }
                        // Runs after the switch so the label reflects any notes set by the
                        // returned or rejected cases.
                        MessageLabel.IsVisible = !String.IsNullOrEmpty(StatusMessage);
                    }
                    else
                    {
                        // Setting the four answers to false rather than leaving them null lets
                        // Validate pass without the user touching every question.
                        StatusName = TranslateExtension.Translate("The request has not yet been sent");
                        ExemptModel.IsFamiliesRegisteredInSocialSecurity = false;
                        ExemptModel.IsHavingLegalStatusAsInsolvencyInstrument = false;
                        ExemptModel.IsRelatedToCharities = false;
                        ExemptModel.IsSonsOfMartyrs = false;
                        SetStatusStyle("alert-info");
                        // Only update is enabled here; there is nothing on the server to cancel
                        // yet.
                        EnableUpdate = true;
                    }
                }
                return 0;
            });
        }

        /// <summary>
        /// Copies the model's answers into the five answer controls once, 3000 ms after being
        /// called, because the timer stops itself on its first tick.
        /// </summary>
        private void AssignValues()
        {
            Timer t = new Timer();
            t.Interval = 3000;
            t.Elapsed += (x, y) =>
            {
                t.Stop();
                IsFamiliesRegisteredInSocialSecurity.IsYes = ExemptModel.IsFamiliesRegisteredInSocialSecurity == true;
                IsHavingLegalStatusAsInsolvencyInstrument.IsYes = ExemptModel.IsHavingLegalStatusAsInsolvencyInstrument == true;
                IsRelatedToCharities.IsYes = ExemptModel.IsRelatedToCharities == true;
                IsSonsOfMartyrs.IsYes = ExemptModel.IsSonsOfMartyrs == true;
                // This control is driven by IsRequestingExemption, not by one category flag.
                IsRelatedTheFollowingcategories.IsYes = ExemptModel.IsRequestingExemption == true;
            };
            t.Start();
        }

        /// <summary>
        /// Returns false after showing an alert, so Submit stops without calling the service.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> Validate()
        {
            // Every answer must be explicitly yes or no; a null means the question was left
            // unanswered.
            if (ExemptModel.IsFamiliesRegisteredInSocialSecurity == null || ExemptModel.IsHavingLegalStatusAsInsolvencyInstrument == null || ExemptModel.IsRelatedToCharities == null || ExemptModel.IsSonsOfMartyrs == null)
            {
                await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate(""), null, null);
                return false;
            }

            // A yes answer requires its matching report URL; a no answer needs no file. For
            // example, IsRelatedToCharities true with RelatedToCharitiesReportURL null fails here.
            if (ExemptModel.IsFamiliesRegisteredInSocialSecurity == true && ExemptModel.FamiliesRegisteredInSocialSecurityReportURL == null
                || ExemptModel.IsHavingLegalStatusAsInsolvencyInstrument == true && ExemptModel.HavingLegalStatusAsInsolvencyInstrumentReportURL == null
                || ExemptModel.IsRelatedToCharities == true && ExemptModel.RelatedToCharitiesReportURL == null
                || ExemptModel.IsSonsOfMartyrs == true && ExemptModel.SonsOfMartyrsReportURL == null
                )
            {
                await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("All required files must be attached."), null, null);
                return false;
            }

            return true;
        }
        /// <summary>
        /// A new command object is built on each read of the property.
        /// </summary>
        public IAsyncCommand SubmitExemptionCommand => new AsyncCommand(() => Submit());
        private async System.Threading.Tasks.Task Submit()
        {
            if (!(await Validate())) return;
            await ServiceCaller.CallServiceFunction(async () =>
            {
                Services.TrainingService.Client.ExemptFeeRequestsClient service = new Services.TrainingService.Client.ExemptFeeRequestsClient();
                // Every submission, new or updated, is sent with status code "ESC01", the same
                // code the load maps to "Suspended".
                ExemptModel.ExemptionStatusCode = "ESC01";
                ExemptModel.RegistrationID = Registration.ID;
                ExemptModel.CreatedBy = Services.SharedStatuses.Ibda.IbdaUser.ID;
                ApiResult result = new ApiResult();
                // The ID decides insert versus update; only the insert also receives the track.
                if (ExemptModel.ID == 0)
                {
                    result = await service.InsertExemptionRequestAsync(ExemptModel, TrackId);
                }
                else
                {
                    result = await service.UpdateExemptionRequestAsync(ExemptModel);
                }
                // On any other result code, the server's message is shown and the page stays open.
                if (result.ResultCode == "OPP00")
                {
                    // The success alert is shown only when at least one category was answered yes;
                    // otherwise the page closes silently.
                    if (ExemptModel.IsRequestingExemption == true)
                    {
                        await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("Exemption Request sent successfully"), null, TranslateExtension.Translate("Ok"));
                    }
                    await Services.SharedStatuses.NavigationService.PopAsync();
                }
                else
                {
                    await UserDialogs.Instance.NewAlertAsync(result.ResultMessage, null, null);
                }
                return true;
            });
        }

        /// <summary>
        /// Sets StatusFrame's background and border from a style name; unknown names fall back to
        /// the same colours as "alert-info".
        /// </summary>
        void SetStatusStyle(string name)
        {
            // Initial values match the default case, so the frame gets valid colours even before
            // the switch assigns them.
            string ColourString = "#cff4fc",BorderColour = "#b6effb";

            switch (name)
            {
                case "alert-info":
                    ColourString = "#cff4fc";
                    BorderColour = "#b6effb";
                    break;
                case "alert-danger":
                    ColourString = "#f8d7da";
                    BorderColour = "#f5c2c7";
                    break;
                case "alert-warning":
                    ColourString = "#fff3cd";
                    BorderColour = "#ffecb5";
                    break;
                case "alert-success":
                    ColourString = "#d1e7dd";
                    BorderColour = "#badbcc";
                    break;
                default:
                    ColourString = "#cff4fc";
                    BorderColour = "#b6effb";
                    break;
            }
            StatusFrame.BackgroundColor = Color.FromHex(ColourString);
            StatusFrame.BorderColor = Color.FromHex(BorderColour);
        }

        public IAsyncCommand CancelCommand => new AsyncCommand(() => CancelAsync());

        private async System.Threading.Tasks.Task CancelAsync()
        {
            // Returns without any call when the user declines the confirmation.
            if (!(await UserDialogs.Instance.ConfirmAsync(TranslateExtension.Translate("Are you sure to cancel the exemption request?"), null, TranslateExtension.Translate("OK"), TranslateExtension.Translate("Cancel"), null))) return;
            await ServiceCaller.CallServiceFunction(async () =>
            {
                // Cancels by registration ID rather than request ID; RegistrationID must have a
                // value or reading Value throws.
                var result = await service.CancelExemptionRequestAsync(ExemptModel.RegistrationID.Value, Services.SharedStatuses.Ibda.IbdaUser.ID);
                // Any of the listed result codes counts as accepted, and the check shows no
                // messages itself because the next line always shows the server's message.
                var response = await SharedCommands.CheckApiResponse<JToken>(result, "OPP00|RES00|RES-1|RES02", showSuccessMessage: false, showErrorMessage: false);

                await UserDialogs.Instance.NewAlertAsync(result.ResultMessage, null, TranslateExtension.Translate("OK"));
                // The page is closed only after the user dismisses the message and the response
                // was accepted.
                if (response)
                {
                    await (Services.SharedStatuses.NavigationService.PopAsync());
                }
                return 0;
            });
        }
    }
}
