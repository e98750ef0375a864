/*
 * Lets the user upload a signed agreement file for an information support request. When the popup
 * appears, it fetches the agreement template's location through LookupsClient and stores it in
 * DownloadedAgreementFileUrl. The send command first checks that AgreementFileUrl is filled. It
 * then copies that value onto the request passed to the constructor, uploads it through
 * RequestsClient, and closes the popup after a confirmation alert. Both service calls run inside
 * ServiceCaller.CallServiceFunction.
 */
using RenbeBex.MarkupExtension;
using RenbeBex.Services.ResearchSupportService.Client;
using RenbeBex.Services.ResearchSupportService.Contracts;
using Acr.UserDialogs;
using RenbeBex.Behaviors;
using RenbeBex.Common;
using RenbeBex.Helpers;
using System;
using System.Text;
using System.Threading.Tasks;
using RenbeBex.Services;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.ResearchSupport.InformationRequest
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UploadAgreementPopup: PopupPage
    {
        /// <summary>
        /// Backing field for AgreementFileUrl; the send command reads it through the property.
        /// </summary>
        private string _agreementFileUrl;

        private string _downloadedAgreementFileUrl;
        /// <summary>
        /// Request given by the opener; the send command writes UserAgreementFileUrl onto this same
        /// instance before uploading it.
        /// </summary>
        readonly InformationSupportRequest InformationSupport;

        public UploadAgreementPopup(InformationSupportRequest informationSupportRequest)
        {
            
            InformationSupport = informationSupportRequest;
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, so reopening the popup fetches the template location
            // again.
            await GetAgreementFileUrl();

        }

        public string AgreementFileUrl
        {
            get => _agreementFileUrl;
            set
            {
                // Skipping equal values keeps OnPropertyChanged from firing when nothing changed.
                if (value == _agreementFileUrl)
                    return;
                _agreementFileUrl = value;
                OnPropertyChanged();
            }
        }

        public string DownloadedAgreementFileUrl
        {
            get => _downloadedAgreementFileUrl;
            set
            {
                if (value == _downloadedAgreementFileUrl)
                    return;
                _downloadedAgreementFileUrl = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The getter builds a new AsyncCommand on each read; validation failure ends it before any
        /// service call is made.
        /// </summary>
        public IAsyncCommand ValidateConsultationDataAndSendCommand =>
            new AsyncCommand(async () =>
            {
                if (!await ValidatePopup())
                    return;
             
                    await ServiceCaller.CallServiceFunction(async () =>
                            {
                                RequestsClient requestsClient = new();
                                // The URL is copied onto the request only after validation passes,
                                // so a rejected attempt leaves the request unchanged.
                                InformationSupport.UserAgreementFileUrl = AgreementFileUrl;

                               
                                // The upload response goes straight to CheckApiResponse; when it
                                // returns false, no alert is shown and the popup stays open.
                                if (await SharedCommands.CheckApiResponse(
                                        await requestsClient.UploadUserAggreementAsync(InformationSupport)))
                                {
                                    await UserDialogs.Instance.NewAlertAsync(new AlertConfig()
                                        { Title = "", Message = TranslateExtension.Translate("The commitment file has been successfully uploaded"), OkText = TranslateExtension.Translate("Done") });
                                    // The alert is awaited, so navigation back happens only after
                                    // the user dismisses the confirmation, and only when the
                                    // upload response passes the check.
                                    // This popup by name: the loading popup is the top one here.
                                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.RemovePageAsync(this);

                                }


                                // CallServiceFunction takes a value-returning function; the
                                // command ignores this 0.
                                return 0;
                            }
                    );
            });

        private async Task<bool> ValidatePopup()
        {
            StringBuilder errorMessage = new StringBuilder();
            // If AgreementFileUrl is not filled, for example null, one translated error line is
            // added.
            if (!Validator.IsFilled(AgreementFileUrl))
            {
                errorMessage.AppendLine(TranslateExtension.Translate("* You must choose the pledge file "));
            }

            // AppendLine always adds a newline, so the whitespace check, rather than a length
            // check, decides whether any message was actually added.
            if (!string.IsNullOrWhiteSpace(errorMessage.ToString()))
            {
                await UserDialogs.Instance.NewAlertAsync(errorMessage.ToString(),
                    TranslateExtension.Translate("Error"), TranslateExtension.Translate("OK"));
                return false;
            }

            return true;
        }



        private async Task GetAgreementFileUrl()
        {
                await ServiceCaller.CallServiceFunction(async () =>
                {
                    LookupsClient lookupsClient = new();
                    var response = await lookupsClient.GetAggrementFileTemplateUrlAsync();
                    // ResultObject is read only after the response check passes and it is
                    // non-null; otherwise DownloadedAgreementFileUrl keeps its previous value.
                    if (await SharedCommands.CheckApiResponse(response) && response.ResultObject != null)
                    {

                        // The template result's Name is what gets stored as the download location.
                        DownloadedAgreementFileUrl = response.ResultObject.Name;
                        

                    }

                    // The returned empty string is discarded by GetAgreementFileUrl.
                    return string.Empty;
                });
        }

        private async void TapGestureRecognizer_OnTapped(object sender, System.EventArgs e)
        {
        }
    }
}
