/*
 * Holds the input for a research financial-support request and supplies the lookups and validation
 * a form needs for it. Domain, Subject, title, plan and budget URLs, the multi-owner flag and the
 * researcher list are bindable properties set through the base class's SetProperty. LoadSubjects
 * and LoadSubjectsByDomain are async delegates that call SubjectsClient through ServiceCaller and
 * map the results to LookupValue lists. The second one needs Domain to be set first.
 * ValidateFinancialRequestData collects every missing-field message into one alert and returns
 * whether the request may go ahead.
 */
namespace RenbeBex.ViewModels.ResearchSupport
{
    using Acr.UserDialogs;
    using MarkupExtension;
    using Services;
    using Services.CommonContracts;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Text;
    using System.Threading.Tasks;
    using Behaviors;
    using Helpers;
    using Newtonsoft.Json;
    using Services.ResearchSupportService.Client;

    public class FinancialSupportRequestVm: ViewModelBase
    {
        private bool _isMultiOwner;
        private LookupValue _domain;
        private ObservableCollection<ResearcherVm> _researcherses;
        private string _researchPlanUrl;
        private string _researchTitle;
        private string _reserachBudgetUrl;
        private LookupValue _subject;

        public FinancialSupportRequestVm()
        {
            // Starts with an empty list so that validation and bindings do not meet a null
            // collection unless the property is later replaced.
            Researcherses = new ObservableCollection<ResearcherVm>();
        }

        public LookupValue Domain
        {
            get => _domain;
            set => SetProperty(ref _domain, value);
        }

        public LookupValue Subject
        {
            get => _subject;
            set => SetProperty(ref _subject, value);
        }

        public string ResearchTitle
        {
            get => _researchTitle;
            set => SetProperty(ref _researchTitle, value);
        }

        public string ResearchPlanUrl
        {
            get => _researchPlanUrl;
            set => SetProperty(ref _researchPlanUrl, value);
        }

        public string ReserachBudgetUrl
        {
            get => _reserachBudgetUrl;
            set => SetProperty(ref _reserachBudgetUrl, value);
        }

        public bool IsMultiOwner
        {
            get => _isMultiOwner;
            set => SetProperty(ref _isMultiOwner, value);
        }

        public ObservableCollection<ResearcherVm> Researcherses
        {
            get => _researcherses;
            set => SetProperty(ref _researcherses, value);
        }

        /// <summary>
        /// Newtonsoft skips this property when serializing, so the delegate is not written out with
        /// the request data; LoadSubjectsByDomain is marked the same way.
        /// </summary>
        [JsonIgnore]
        public Func<Task<LookupListResultG>> LoadSubjects => async () =>
        {
            var result = await ServiceCaller.CallServiceFunction(async () =>
            {
                var client = new SubjectsClient();
                var apiResult = await client.GetSubjectsAsync();
                if (await SharedCommands.CheckApiResponse(apiResult, "RES00|RES-1"))
                {

                    // RES-1 passes the response check but is handled as "nothing found": the user
                    // is told, and an empty result is returned rather than null.
                    if (apiResult.ResultCode == "RES-1")
                    {
                        await UserDialogs.Instance.NewAlertAsync("There aren’t any fields.".Translate(), "There are no fields.".Translate(), "OK".Translate());

                        return new LookupListResultG();
                    }

                    // Each item takes its Id and Name from the entry's Domain, so this list holds
                    // domain values, not the subject records themselves.
                    var result2 = new LookupListResultG()
                    {
                        ResultObject = apiResult?.ResultObject?.Select(x => new LookupValue()
                            {Id = x.Domain.Id, Name = x.Domain.Name})
                            .ToList()
                    };
                    return result2;

                }
                // Null means the response check failed, which callers can tell apart from the
                // empty result returned for RES-1.
                return null;
            });
            return result;
        };

        [JsonIgnore]
        public Func<Task<LookupListResultG>> LoadSubjectsByDomain => async () =>
        {
            // Subjects are fetched per domain, so with no Domain selected the service is not
            // called, and an empty result follows the alert.
            if (Domain == null)
            {
                await UserDialogs.Instance.NewAlertAsync(
                    "Reserach field must be selected.".Translate(), "Error".Translate(), "OK".Translate());
                return new LookupListResultG();
            }

            var result = await ServiceCaller.CallServiceFunction(async () =>
            {
                var client = new SubjectsClient();
                var apiResult = await client.GetSubjectsByDomainAsync(Domain.Id);
                if (await SharedCommands.CheckApiResponse(apiResult, "RES00|RES-1"))
                {

                    if (apiResult.ResultCode == "RES-1")
                    {
                        await UserDialogs.Instance.NewAlertAsync("There aren’t any topics.".Translate(), "There are no topics.".Translate(), "OK".Translate());

                        return new LookupListResultG();
                    }

                    // Here items take the entry's own ID and Subject fields, unlike the
                    // Domain-based mapping in LoadSubjects.
                    var result2 = new LookupListResultG()
                    {
                        ResultObject = apiResult?.ResultObject?.Select(x => new LookupValue() { Id = x.ID, Name = x.Subject })
                            .ToList()
                    };
                    return result2;

                }
                return null;
            });
            return result;
        };

        public async Task<bool> ValidateFinancialRequestData()
        {
            
            // Researcher-list mode applies only when IsMultiOwner is set and the list has entries.
            // For example, IsMultiOwner true with zero researchers still falls back to checking
            // the single-request fields below.
            var hasListOfValocess = IsMultiOwner && Researcherses != null && Researcherses.Count > 0;

            var builder = new StringBuilder();

            // Each missing field adds its own line, so with Domain null and an empty title the
            // alert shows two lines.
            if (!hasListOfValocess)
            {
                if (Domain == null)
                {
                    builder.AppendLine("* You have to choose the search area ".Translate());
                }

                if (Subject == null)
                {
                    builder.AppendLine("* You have to choose the subject of the search ".Translate());
                }

                if (!Validator.IsFilled(ResearchTitle))
                {
                    builder.AppendLine("* Search address must be entered ".Translate());
                }

                if (!Validator.IsFilled(ResearchPlanUrl))
                {
                    builder.AppendLine("* You have to choose the research plan".Translate());
                }

                if (!Validator.IsFilled(ReserachBudgetUrl))
                {
                    builder.AppendLine("* Budget must be chosen".Translate());
                }
            }
            else
            {
                if (Researcherses == null || (Researcherses != null && Researcherses.Count == 0))
                {
                    builder.AppendLine("* At least one researcher must be admitted ".Translate());
                }
            }

            var message = builder.ToString();
            // Any added line makes the message non-blank, so the user sees every problem in one
            // alert and gets false back, which lets the caller stop before submitting.
            if (!string.IsNullOrWhiteSpace(message))
            {
                await UserDialogs.Instance.NewAlertAsync(message, "Error".Translate(), "OK".Translate());
                return false;
            }

            return true;
        }
    }
}
