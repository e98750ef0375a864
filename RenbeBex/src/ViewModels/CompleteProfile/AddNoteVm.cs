/*
 * Holds a contact message the user is writing: a message type picked from a lookup list, a title
 * and a body, each set through SetProperty so bound views see edits. LoadContactUsMessTypes is a
 * delegate that, when invoked, fetches the message types and wraps them in a LookupListResultG for
 * a picker. ValidateNoteData runs before sending and checks all three fields in one pass, so the
 * user sees every problem in a single alert.
 */
using RenbeBex.Behaviors;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.Services.CompleteProfileService.Client;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Essentials;
#nullable enable
namespace RenbeBex.ViewModels.CompleteProfile
{
    public class AddNoteVm : ViewModelBase
    {
        LookupValue? _messageType = null;
        string? _requestTitle = null;
        string? _requestDetail = null;
        public LookupValue? MessageType
        {
            get => _messageType;
            set => SetProperty(ref _messageType, value);
        }
        public string? RequestTitle
        {
            get => _requestTitle;
            set => SetProperty(ref _requestTitle, value);
        }
        public string? RequestDetail
        {
            get => _requestDetail;
            set => SetProperty(ref _requestDetail, value);
        }

        /// <summary>
        /// JsonIgnore keeps Newtonsoft from serializing this delegate with the note fields. The
        /// getter builds a new delegate on each read, and each call of it creates a new
        /// ContactUsRequestsClient.
        /// </summary>
        [JsonIgnore]
        public Func<Task<LookupListResultG?>> LoadContactUsMessTypes => async () =>
            await ServiceCaller.CallServiceFunction(async () =>
            {
                ContactUsRequestsClient clientProxy = new ContactUsRequestsClient();
                ApiResultG<List<LookupValue>>? dd = await clientProxy.GetContactUsMessTypeAsync();
                // A missing response, or one with no ResultObject, gives null; otherwise the code,
                // list, details and message are copied across unchanged.
                return dd?.ResultObject == null ? null : new LookupListResultG
                {
                    ResultCode = dd.ResultCode,
                    ResultObject = dd.ResultObject,
                    MoreDetails = dd.MoreDetails,
                    ResultMessage = dd.ResultMessage
                };
            });

        public static async Task<bool> ValidateNoteData(AddNoteVm vm)
        {
            StringBuilder errorSb = new StringBuilder();
            if (vm.MessageType == null) errorSb.AppendLine(TranslateExtension.Translate("* You have to choose the type of message "));
            if (!Validator.IsFilled(vm.RequestTitle)) errorSb.AppendLine(TranslateExtension.Translate("* The address of the message must be entered "));
            if (!Validator.IsFilled(vm.RequestDetail)) errorSb.AppendLine(TranslateExtension.Translate("* The text of the message must be entered "));
            // Errors pile up one line per failed check, so an empty builder means every check
            // passed and the method returns true without showing anything.
            string error = errorSb.ToString();
            if (!string.IsNullOrWhiteSpace(error))
            {
                await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(error, TranslateExtension.Translate("Error"), TranslateExtension.Translate("OK"));
                return false;
            }

            return true;
        }
    }
}
