/*
 * Holds one exam or certificate entry of a profile and validates it before it is accepted.
 * ValidateExamData trims the reference link, collects one line per failed rule, and then either
 * shows them together in one alert and returns false, or returns true. OpenUrlCommand opens a path
 * relative to a fixed base address.
 */
using Acr.UserDialogs;
using RenbeBex.Behaviors;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using System;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace RenbeBex.ViewModels.CompleteProfile
{
    public class AddExamVm : ViewModelBase
    {
        string _title;
        string _details;
        DateTime _passDate;
        string _degree;
        string _certificateUrl;
        string _referenceLink;
        long _id;
        long? _createdBy;
        bool _isEvvalixExams;

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public string Details
        {
            get => _details;
            set => SetProperty(ref _details, value);

        }

        public DateTime PassDate
        {
            get => _passDate;
            set => SetProperty(ref _passDate, value);

        }

        public string Degree
        {
            get => _degree;
            set => SetProperty(ref _degree, value);

        }

        public string CertificateUrl
        {
            get => _certificateUrl;
            set => SetProperty(ref _certificateUrl, value);
        }

        public string ReferenceLink
        {
            get => _referenceLink;
            set => SetProperty(ref _referenceLink, value);

        }

        public long Id { get => _id; set => SetProperty(ref _id, value); }

        public long? CreatedBy { get => _createdBy; set => SetProperty(ref _createdBy, value); }

        public bool IsEvvalixExams { get => _isEvvalixExams; set => SetProperty(ref _isEvvalixExams, value); }

        /// <summary>
        /// JsonIgnore keeps the command out of Newtonsoft.Json output. Each read builds a new
        /// Command that appends its parameter to a fixed base address and passes the result to the
        /// shared open-URI command.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ICommand OpenUrlCommand
        {
            get => new Command(parameter =>
            {
                SharedCommands.OpenUriCommand.Execute($"{"https://services.portal.example"}{parameter}");
            });
        }
        public async Task<bool> ValidateExamData(AddExamVm addExamVm)
        {
            // The link is trimmed in place before any check, so the stored value loses surrounding
            // whitespace even when validation fails.
            if (!string.IsNullOrEmpty(addExamVm.ReferenceLink))
            {
                addExamVm.ReferenceLink = addExamVm.ReferenceLink.Trim();
            }

            StringBuilder examError = new StringBuilder();
            if (!Validator.IsFilled(addExamVm.Title))
                examError.AppendLine(TranslateExtension.Translate("* The test name must be entered "));
            // This message is a literal appended without Translate, so it shows the same text in
            // every language.
            if (!Validator.IsFilled(addExamVm.Degree))
                examError.AppendLine("* برجاء إدخال الدرجة الحاصل عليها");

            // PassDate is read from this instance, not from addExamVm; an unset DateTime, its
            // default value, counts as missing.
            if (PassDate == default(DateTime))
            {
                examError.AppendLine(TranslateExtension.Translate("* Please enter the test pass date"));
            }

            if (!Validator.IsFilled(addExamVm.CertificateUrl))
                examError.AppendLine(TranslateExtension.Translate("* Please choose a copy of the certificate"));
            // The reference link is optional, but once it is filled it must pass ValidUrl.
            if (Validator.IsFilled(addExamVm.ReferenceLink))
                if (!Validator.ValidUrl(addExamVm.ReferenceLink))
                    examError.AppendLine(TranslateExtension.Translate("* The link format is invalid."));

            var banError_ = examError.ToString();

            if (!string.IsNullOrWhiteSpace(banError_))
            {
                await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(banError_,
                    TranslateExtension.Translate("Error"), TranslateExtension.Translate("OK"));
                return false;
            }

            return true;
        }
    }
}
