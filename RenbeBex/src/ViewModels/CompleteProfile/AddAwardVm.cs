/*
 * Holds the input for one prize or achievement entry. LoadPrizes fetches the prize list from the
 * prizes service and keeps up to twenty of them in Prizes, plus an extra entry with ID -1. It
 * returns the same entries as a lookup list for selection into SelectedPrize. ValidateAwardData
 * then checks the chosen prize, organization name, date and certificate, and reports all failures
 * in one alert.
 */
namespace RenbeBex.ViewModels.CompleteProfile
{
    #region Using Directives

    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using Acr.UserDialogs;
    using Behaviors;
    using MarkupExtension;
    using Services.CommonContracts;
    using Services.CompleteProfileService;
    using Helpers;
    using Services;
    using Newtonsoft.Json;

    #endregion

    public class AddAwardVm : ViewModelBase
    {
        private ObservableCollection<Prizes> _prizes;
        private int _id;
        private LookupValue _prizeName;
        private long? _createdBy;
        private int _updatedBy;
        private string _otherPrizeName;
        private bool _otherPrizeVisible;
        private string _prizeDesc;
        private string _organizaionName;
        private DateTime? _prizeDate;
        private string _certificateUrl;
        /// <summary>
        /// Starts Prizes as an empty collection so bindings see a non-null list before LoadPrizes
        /// replaces it.
        /// </summary>
        public AddAwardVm()
        {
            Prizes = new ObservableCollection<Prizes>();
        }

        /// <summary>
        /// IsEdit, Number and SuccessMessage are plain auto-properties and raise no change
        /// notification, unlike the SetProperty-backed properties.
        /// </summary>
        public bool IsEdit { get; set; }
        public string Number { get; set; }

        public string SuccessMessage { get; set; }

        /// <summary>
        /// Backed by _prizeName. Holds the chosen LookupValue, whose Id is -1 for the extra entry
        /// added by LoadPrizes.
        /// </summary>
        public LookupValue SelectedPrize
        {
            get { return this._prizeName; }
            set { SetProperty(ref this._prizeName, value); }
        }
        public string OtherPrizeName
        {
            get { return _otherPrizeName; }
            set { SetProperty(ref this._otherPrizeName, value); }
        }

        public bool OtherPrizeVisible
        {
            get { return this._otherPrizeVisible; }
            set { SetProperty(ref this._otherPrizeVisible, value); }
        }
        public string PrizeDesc
        {
            get { return this._prizeDesc; }
            set { SetProperty(ref this._prizeDesc, value); }
        }
        public string OrganizaionName
        {
            get { return this._organizaionName; }
            set { SetProperty(ref this._organizaionName, value); }
        }

        public DateTime? PrizeDate
        {
            get { return this._prizeDate; }
            set { SetProperty(ref this._prizeDate, value); }
        }

        public string CertificateUrl
        {
            get { return this._certificateUrl; }
            set { SetProperty(ref this._certificateUrl, value); }
        }

        /// <summary>
        /// JsonIgnore keeps this delegate out of serialization. The response is passed to
        /// SharedCommands.CheckApiResponse with RES00 and RES-1 as the accepted codes. RES-1 shows
        /// an alert and returns an empty result with no list, and any response that fails the check
        /// returns null.
        /// </summary>
        [JsonIgnore]
        public Func<Task<LookupListResultG>> LoadPrizes => async () => await ServiceCaller.CallServiceFunction(async () =>
        {
            var client = new UserPrizesClient();

            var r = await client.GetPrizesAsync();

            if (await SharedCommands.CheckApiResponse(r, "RES00|RES-1"))
            {
                if (r.ResultCode == "RES-1")
                {
                    await UserDialogs.Instance.NewAlertAsync(
                        TranslateExtension.Translate("There aren’t any prizes."),
                        TranslateExtension.Translate("There are no prizes."), 
                        TranslateExtension.Translate("OK"));

                    return new LookupListResultG();
                }

                // Replaces Prizes, with change notification, by at most the first 20 server
                // entries, then appends the ID -1 entry. For example, 25 prizes from the server
                // give 21 items, the last with Id -1, and the lookup list keeps that order.
                Prizes = new ObservableCollection<Prizes>(r.ResultObject.Take(20).ToList());
                Prizes.Add(new Prizes() { ID = -1, PrizeName = "أخرى" });

                var result = new LookupListResultG()
                {
                    ResultObject = Prizes?.Select(x => new LookupValue()
                    {
                        Id = x.ID,
                        Name = x.PrizeName
                    }
                 ).ToList()
                };

                return result;
            }

            return null;
        });

        public ObservableCollection<Prizes> Prizes
        {
            get { return _prizes; }
            set { SetProperty(ref _prizes, value); }
        }

        public int Id
        {
            get => _id;
            set => SetProperty(ref _id, value);
        }
        public long? CreatedBy
        {
            get => _createdBy;
            set => SetProperty(ref _createdBy, value);
        }

        public int UpdatedBy
        {
            get => _updatedBy;
            set => SetProperty(ref _updatedBy, value);

        }

        /// <summary>
        /// Appends one line per failed rule and shows them all in a single alert, returning false
        /// in that case and true otherwise. The prize, organization and certificate checks read the
        /// argument, while the date checks read this instance's PrizeDate.
        /// </summary>
        public async Task<bool> ValidateAwardData(AddAwardVm addAwardVm)
        {
            var sb = new System.Text.StringBuilder();
            if (addAwardVm.SelectedPrize == null)
            {
                sb.AppendLine(TranslateExtension.Translate("* You must choose the name of the prize / achievement "));
            }

            if (!Validator.IsFilled(addAwardVm.OrganizaionName))
            {
                sb.AppendLine(TranslateExtension.Translate("* The name of the entry of the side must be "));
            }

            // A message is added only when PrizeDate is null. A non-null date that fails
            // ValidPastDate adds nothing and does not block the result.
            if (!Validator.ValidPastDate(PrizeDate))
            {
                if(PrizeDate == null)
                {
                    sb.AppendLine(TranslateExtension.Translate("* Please enter the date"));
                }
              
            }

            if (!Validator.IsFilled(addAwardVm.CertificateUrl))
            {
                sb.AppendLine(TranslateExtension.Translate("* Please choose a certificate to document the prize/achievement"));
            }

            var msg = sb.ToString();

            if (!string.IsNullOrWhiteSpace(msg))
            {
                await UserDialogs.Instance.NewAlertAsync(msg, TranslateExtension.Translate("Error"), TranslateExtension.Translate("OK"));
                return false;
            }

            return true;
        }
    }
}
