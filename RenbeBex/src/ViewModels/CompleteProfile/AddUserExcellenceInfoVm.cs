/*
 * Models one field of excellence on the profile, with its list of examples and its status and
 * owner data. CurrentExample is the editing buffer for the next example before it joins the
 * Examples list. ValidateExampleData checks that buffer and the list size before an add.
 * ValidateUserExcellenceData checks the whole record before saving. LoadExcellences fetches the
 * lookup list for the field picker.
 */
using RenbeBex.Behaviors;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CompleteProfileService;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace RenbeBex.ViewModels.CompleteProfile
{
    public class AddUserExcellenceInfoVm : ViewModelBase
    {
        /// <summary>
        /// Both are set here, so on a new instance ValidateExampleData can read CurrentExample's
        /// fields without a null check, and Examples starts empty rather than null.
        /// </summary>
        public AddUserExcellenceInfoVm()
        {
            Examples = new ObservableCollection<Example>();
            CurrentExample = new Example();
        }

        LookupValue _excellence;
        string _status;
        string _statusName;
        string _userFullName;
        ObservableCollection<Example> _examples;
        Example _currentExample;
        long _createdBy;

        public LookupValue Excellence
        {
            get => _excellence;
            set => SetProperty(ref _excellence, value);
        }
        public ObservableCollection<Example> Examples
        {
            get => _examples;
            set => SetProperty(ref _examples, value);
        }
        public int Id { get; set; }
        public long CreatedBy { get => _createdBy; set => SetProperty(ref _createdBy, value); }


        [JsonIgnore]
        public Func<Task<LookupListResultG?>> LoadExcellences => async () =>
             await ServiceCaller.CallServiceFunction(async () =>
             {
                 LookupsClient clientProxy = new LookupsClient();
                 ApiResultG<List<LookupValue>>? dd = await clientProxy.GetExcellencesAsync();
                 // Gives null when the response or its list is missing; otherwise the four result
                 // fields are copied into a LookupListResultG.
                 return dd?.ResultObject == null ? null : new LookupListResultG
                 {
                     ResultCode = dd.ResultCode,
                     ResultObject = dd.ResultObject,
                     MoreDetails = dd.MoreDetails,
                     ResultMessage = dd.ResultMessage
                 };
             });
        public Example CurrentExample { get => _currentExample; set => SetProperty(ref _currentExample, value); }
        public string Status { get => _status; set => SetProperty(ref _status, value); }
        public string StatusName { get => _statusName; set => SetProperty(ref _statusName, value); }
        public string UserFullName { get => _userFullName; set => SetProperty(ref _userFullName, value); }

        public static async Task<bool> ValidateExampleData(AddUserExcellenceInfoVm addUserExcellenceInfoVm)
        {
            StringBuilder errorSb = new StringBuilder();
            // When the list holds three examples, the buffer is replaced with a blank Example,
            // which discards what the user typed. The limit message is then the only error, and
            // the text and URL checks are skipped.
            if (addUserExcellenceInfoVm.Examples != null && addUserExcellenceInfoVm.Examples.Count == 3)
            {
                addUserExcellenceInfoVm.CurrentExample = new Example();
                errorSb.AppendLine(TranslateExtension.Translate("* No more than three models / examples can be added in the field of excellence  "));

            }
            else
            {
                // Example text is required. A URL is optional, but when it is filled it must pass
                // ValidUrl. These two messages are literal text not passed through
                // TranslateExtension.
                if (!Validator.IsFilled(addUserExcellenceInfoVm.CurrentExample.ExampleText))
                    errorSb.AppendLine("برجاء إضافة نموذج/مثال على مجال التميز.");
                if (Validator.IsFilled(addUserExcellenceInfoVm.CurrentExample.Url) && !Validator.ValidUrl(addUserExcellenceInfoVm.CurrentExample.Url))
                    errorSb.AppendLine("صيغة الرابط غير صحيحة.");
            }

            string error = errorSb.ToString();
            if (!string.IsNullOrWhiteSpace(error))
            {
                await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(error, TranslateExtension.Translate("Error"), TranslateExtension.Translate("OK"));
                return false;
            }

            return true;
        }

        public static async Task<bool> ValidateUserExcellenceData(AddUserExcellenceInfoVm vm)
        {
            StringBuilder errorSb = new StringBuilder();
            if (vm.Excellence == null) errorSb.AppendLine(TranslateExtension.Translate("* You must choose the field of excellence  "));
            // A null list and an empty list both produce the same message; the number of examples
            // is not capped here.
            if (vm.Examples == null || (vm.Examples != null && vm.Examples.Count == 0)) errorSb.AppendLine(TranslateExtension.Translate("* You must add at least one example/model to distinguish  "));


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
