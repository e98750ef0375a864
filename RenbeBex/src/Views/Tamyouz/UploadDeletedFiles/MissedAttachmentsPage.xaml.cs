/*
 * Shows a registration's attachments so that files flagged as deleted can be uploaded again, and
 * then saves them. The constructor makes the save button visible only for some registration
 * statuses. When a file is picked for an attachment, that attachment gets status code "AST01". The
 * save command saves only when no attachment still has code "AST03". It then sends the
 * registration through ServiceCaller and, on a good response, replaces the top page with a
 * thank-you page. When the page appears, a fetched setting can be shown as a warning banner.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.TamayuzService.Client.Client;
using RenbeBex.Services.TamayuzService.Contracts;
using RenbeBex.Views.Service;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Tamyouz.UploadDeletedFiles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MissedAttachmentsPage
    {
        public Registeration Registration { get; }
        readonly RegisterationClient _registrationClient = new RegisterationClient();
        public MissedAttachmentsPage(Registeration registration)
        {
            Registration = registration;
            InitializeComponent();
            // A null registration, or any status Id other than 2 or 4, hides the save button, so
            // saving can only be started for those two statuses.
            if (registration != null)
            {
                if (registration.RegisterationStatus.Id == 2 || registration.RegisterationStatus.Id == 4)
                {
                    this.BtnSave.IsVisible = true;
                }
                else
                    this.BtnSave.IsVisible = false;

            }
            else
                this.BtnSave.IsVisible = false;


        }
        /// <summary>
        /// A new AsyncCommand is built on every read of this property. The upload check runs before
        /// any service call, so an incomplete list is never sent.
        /// </summary>
        public IAsyncCommand SaveCommand
            =>
                new AsyncCommand(async () =>
                {
                    if (!await AllMissedAttachmentsAreUploaded())
                        return;
                    await ServiceCaller.CallServiceFunction(async () =>
                    {
                        var result =
                            await (new UserAttachmentsClient()).SaveDeletedUserAttachmentsAsync(Registration);

                        if (await result.CheckApiResponse())
                        {
                            await UiHelper.ReplaceTopPage(SharedStatuses.NavigationService,
                                new ThankYouPage("Deleted files have been uploaded.".Translate(),"الرجوع للرئيسية")
                                );
                        }

                        // The 0 only gives the service-caller delegate a return value; navigation
                        // happens only when CheckApiResponse succeeds.
                        return 0;
                    });
                });

        async Task<bool> AllMissedAttachmentsAreUploaded()
        {
            // An empty attachment list counts as fully uploaded and returns true without an alert.
            var isAllUpload = !Registration.UserAttachmentList.Any(x => x.StatusCode == "AST03");
            if(!isAllUpload)
            {                
                await UserDialogs.Instance.NewAlertAsync("All deleted files must be uploaded.".Translate(), null, "OK".Translate());

            }
            return isAllUpload;
        }

        public IAsyncCommand<UserAttachment> OpenAttachmentUrl
           => new AsyncCommand<UserAttachment>(async attachment => 
           {
               // AttachmentURL is appended directly to a fixed base address, so it is expected to
               // be a relative path.
               await LinkLauncher.OpenAsync("https://services.example" + attachment.AttachmentURL);
           });
        public IAsyncCommand<UserAttachment> FileSelected
          => new AsyncCommand<UserAttachment>(async attachment =>
          {
              // The status change is posted to the main thread, and the command completes without
              // waiting for it. A null attachment is ignored.
              Device.BeginInvokeOnMainThread(async () => {

                  if (attachment != null)
                  {
                      attachment.StatusName = "ملف جديد";
                      // Replacing "AST03" with "AST01" is what lets
                      // AllMissedAttachmentsAreUploaded pass once each flagged attachment has a
                      // file.
                      attachment.StatusCode = "AST01";
                  }                  

              });
          });
        private void FilePicker_SelectedItemChanged()
        {
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The banner stays hidden when no message comes back; nothing here hides it again once
            // it has been shown.
            Device.BeginInvokeOnMainThread(async () => {

                var lastCompleteDate = await GetLastCompleteDateMessage();
                if (lastCompleteDate.showWarningMsg)
                {
                    GridWarning.IsVisible = true;
                    LblWarningText.Text = lastCompleteDate.message;

                }
            });


        }
        /// <summary>
        /// Returns (true, "Name: Value") for the first setting of a Founded result whose Value is
        /// non-empty; for example, Name "Deadline" and Value "X" give "Deadline: X". Any other
        /// result code, an empty list, an empty Value or an exception yields (false, null).
        /// </summary>
        async Task<(bool showWarningMsg, string message)> GetLastCompleteDateMessage()
        {
            try
            {
                var _settingsAndTermsAndConditionsClient = new SettingsAndTermsAndConditionsClient();

                var appSettingList0 = await _settingsAndTermsAndConditionsClient.GetCurrentSettingsAsync(
                     36,
                     -1);
                if (appSettingList0.ResultCode == Models.GenericAPIResultEnum.Founded.ResultCode
                    && appSettingList0.ResultObject != null
                    && appSettingList0.ResultObject.Any())
                {
                    var setting = appSettingList0.ResultObject.FirstOrDefault();
                    if (!string.IsNullOrEmpty(setting.Value))
                    {
                        return (true, setting.Name + ": " + setting.Value);
                    }
                }
                return (false, null);
            }

            catch (Exception)
            {
                return (false, null);
            }
        }

    }
}
