/*
 * Holds one work-experience entry for the profile: dates, whether the job is ongoing, job title,
 * company, description, certificate link and several lookup selections. Two delegates fetch the
 * lookup lists for the field and job-type pickers. Msg formats a one-line summary from the date
 * range and company. ValidateProfessionalSkillData gathers all field errors into one alert before
 * the entry is accepted.
 */
using RenbeBex.Behaviors;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.Services.CompleteProfileService.Contracts;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace RenbeBex.ViewModels.CompleteProfile
{
    public class AddProfessionalSkillVm : ViewModelBase
    {
        int _id;
        DateTime _fromDate;
        DateTime? _toDate;
        bool _isCurrentlyWork;
        LookupValue _jobType;
        LookupValue _experianceField;
        LookupValue _desireExperianceField;
        LookupValue _workVolunteerExperianceField;

        string _companyName;
        string _experienceDesc;
        string _certificateUrl;
        long _createdBy;
        bool _existAttachements;

        public int Id { get => _id; set => SetProperty(ref _id, value); }
        public DateTime FromDate { get => _fromDate; set => SetProperty(ref _fromDate, value); }
        public DateTime? ToDate { get => _toDate; set => SetProperty(ref _toDate, value); }
        public bool IsCurrentlyWork { get => _isCurrentlyWork; set => SetProperty(ref _isCurrentlyWork, value); }

        /// <summary>
        /// Unlike the other properties, JobTitle does not go through SetProperty, so setting it
        /// raises no change notification.
        /// </summary>
        public string JobTitle { get; set; }
        public LookupValue ExperianceField { get => _experianceField; set => SetProperty(ref _experianceField, value); }
        public LookupValue DesireExperianceField { get => _desireExperianceField; set => SetProperty(ref _desireExperianceField, value); }
        public LookupValue WorkVolunteerExperianceField { get => _workVolunteerExperianceField; set => SetProperty(ref _workVolunteerExperianceField, value); }
        public LookupValue JobType { get => _jobType; set => SetProperty(ref _jobType, value); }
        public string CompanyName { get => _companyName; set => SetProperty(ref _companyName, value); }
        public string ExperienceDesc { get => _experienceDesc; set => SetProperty(ref _experienceDesc, value); }
        public string CertificateUrl { get => _certificateUrl; set => SetProperty(ref _certificateUrl, value); }
        public long CreatedBy { get => _createdBy; set => SetProperty(ref _createdBy, value); }
        public bool ExistAttachements { get => _existAttachements; set => SetProperty(ref _existAttachements, value); }

        [JsonIgnore]
        public Func<Task<LookupListResultG?>> LoadExperianceFields => async () =>
            await ServiceCaller.CallServiceFunction(async () =>
            {
                LookupsClient clientProxy = new LookupsClient();
                ApiResultG<List<ExperianceFields>>? dd = await clientProxy.GetExperianceFieldsAllOrByIDAsync();
                // Only responses that CheckApiResponse accepts for the pipe-separated codes RES00
                // and RES-1 go on; for any other response the load ends with null.
                if (!await SharedCommands.CheckApiResponse(dd, "RES00|RES-1"))
                    return null;
                // RES-1 counts as an empty list: the user gets an alert, and the caller receives a
                // LookupListResultG with no ResultObject assigned here, rather than null.
                if (dd.ResultCode == "RES-1")
                {
                    await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(
                        TranslateExtension.Translate("There aren’t any fields."),
                        TranslateExtension.Translate("There are no fields."),
                        TranslateExtension.Translate("OK"));
                    return new LookupListResultG();
                }
                // Other accepted responses are mapped item by item, ID to Id and FieldName to
                // Name. Only ResultObject is filled, so the response's code and messages are not
                // carried over.
                return new LookupListResultG
                {
                    ResultObject = dd?.ResultObject?.Select(x => new LookupValue { Id = x.ID, Name = x.FieldName }).ToList()
                };
            });

        [JsonIgnore]
        public Func<Task<LookupListResultG?>> LoadJobTypes => async () =>
            await ServiceCaller.CallServiceFunction(async () =>
            {
                LookupsClient clientProxy = new LookupsClient();
                ApiResultG<List<LookupValue>>? dd = await clientProxy.GetJobTypeAsync();
                // Same null rule as the other lookup loaders: no response or no list gives null;
                // otherwise all four result fields are copied.
                return dd?.ResultObject == null ? null : new LookupListResultG
                {
                    ResultCode = dd.ResultCode,
                    ResultObject = dd.ResultObject,
                    MoreDetails = dd.MoreDetails,
                    ResultMessage = dd.ResultMessage
                };
            });

        /// <summary>
        /// Example: FromDate 5 March 2020, ToDate null and CompanyName "Main Branch" give "From 05
        /// / 03 / 2020 to Present in Main Branch", as long as the translated pattern keeps its
        /// placeholders. A set ToDate is formatted with "dd/MM/yyyy" instead of the spaced pattern
        /// used for FromDate. In both, the slash becomes the current culture's date separator.
        /// </summary>
        [JsonIgnore]
        public string Msg => string.Format(TranslateExtension.Translate("From {0:dd / MM / yyyy} to {1} in {2}"),
          FromDate, ToDate == null ?
          TranslateExtension.Translate("Present") :
          ToDate.Value.ToString("dd/MM/yyyy"), CompanyName);

        /// <summary>
        /// Checks the vm that is passed in, not this instance. The two date messages are literal
        /// text appended without TranslateExtension, unlike the other messages.
        /// </summary>
        public async Task<bool> ValidateProfessionalSkillData(AddProfessionalSkillVm vm)
        {
            StringBuilder errorSb = new StringBuilder();

            if (!Validator.ValidPastDate(vm.FromDate))
                errorSb.AppendLine("* تاريخ الإلتحاق يجب أن يكون أقل من تاريخ اليوم");

            if (!Validator.IsFilled(vm.JobTitle)) 
                errorSb.AppendLine(TranslateExtension.Translate("* The name of the job must be entered "));

            if (vm.ExperianceField == null)
                errorSb.AppendLine(TranslateExtension.Translate("* You have to choose the field of profession "));

            // The end date is checked only when the job is not marked as current, so an ongoing
            // job's ToDate is ignored here.
            if (vm.IsCurrentlyWork == false && !Validator.ValidPastDate(vm.ToDate))
                errorSb.AppendLine("* تاريخ إنتهاء الوظيفة يجب أن يكون أقل من تاريخ اليوم");

            if (vm.JobType == null) 
                errorSb.AppendLine(TranslateExtension.Translate("* You have to choose the nature of the job "));

            if (!Validator.IsFilled(vm.CompanyName)) 
                errorSb.AppendLine(TranslateExtension.Translate("* The name of the entity must be entered "));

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
