/*
 * Validates the bound note view model when save is clicked and, only if validation passes, sends
 * the note's title, detail and message type as a contact-us request for the current user. A
 * success alert appears only when the API response passes its check. The request runs inside
 * ServiceCaller.CallServiceFunction, whose int result the handler discards.
 */
#pragma warning disable 1591

using System;
using RenbeBex.MarkupExtension;

namespace RenbeBex.Views.CompleteProfile.SendNote {
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class _SendNote : global::Xamarin.Forms.StackLayout {
        
        public _SendNote() {
            this.InitializeComponent();
        }

        private async void SaveNote_OnClicked(object sender, System.EventArgs e)
        {
            // The cast throws InvalidCastException if BindingContext holds any type other than
            // AddNoteVm.
            var viewModel = (ViewModels.CompleteProfile.AddNoteVm)this.BindingContext;
            // Validation runs before the service call, so an invalid note never reaches the
            // client.
            if (!await ViewModels.CompleteProfile.AddNoteVm.ValidateNoteData(viewModel))
            {
                return;
            }

            await Services.ServiceCaller.CallServiceFunction<int>(async () =>
            {
                // UserID and CreatedBy both take the shared user's ID, and MessageType must not be
                // null here or reading its Id throws.
                Services.CompleteProfileService.Contracts.ContactUsRequests storeData = new Services.CompleteProfileService.Contracts.ContactUsRequests()
                {
                    UserID = Services.SharedStatuses.Taarrof.TaarrofUser.ID,
                    RequestTitle = viewModel.RequestTitle,
                    RequestDetail = viewModel.RequestDetail,
                    MessageTypeID = viewModel.MessageType.Id,
                    MessageTypeName = viewModel.MessageType.Name,
                    CreatedBy = Services.SharedStatuses.Taarrof.TaarrofUser.ID
                };


                Console.WriteLine(Newtonsoft.Json.JsonConvert.SerializeObject(storeData));
                Services.CompleteProfileService.Client.ContactUsRequestsClient contactUsRequestsClient = new Services.CompleteProfileService.Client.ContactUsRequestsClient();


                var apiResult = await contactUsRequestsClient.InsertContactUsRequestsAsync(storeData);
                if (await Helpers.SharedCommands.CheckApiResponse(apiResult))
                {
                    await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(new Acr.UserDialogs.AlertConfig
                    {
                        Title = "",
                        Message = TranslateExtension.Translate("Saved successfully."),
                        OkText = TranslateExtension.Translate("Done")
                    });

                    // The two-second pause comes after the awaited alert and happens only on
                    // success.
                    await System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(2));
                }

                // The returned 0 only satisfies the int type argument.
                return 0;
            });
        }
    }
}
