/*
 * Holds the input for one user activity and checks it before it is used. Setting ActivityType
 * recomputes IsCertVisible. LoadActivitiesTypes fetches the type choices from the user activities
 * service, Msg builds a one-line summary from the filled fields, and ValidateActivityData gathers
 * every failed rule into one alert. The certificate rule in the validator keys on the same type
 * ids, 1, 2 and 8, that make IsCertVisible true.
 */
namespace RenbeBex.ViewModels.CompleteProfile
{
    #region Using Directives

    using System;
    using System.Collections.ObjectModel;
    using System.Text;
    using System.Threading.Tasks;
    using Acr.UserDialogs;
    using Behaviors;
    using MarkupExtension;
    using Services.CommonContracts;
    using Services.CompleteProfileService;
    using Services;
    using Newtonsoft.Json;

    #endregion

    /// <summary>
    /// Add Activity View Model
    /// </summary>
    public class AddActivityVm : ViewModelBase
    {
        #region Fields

        private ObservableCollection<ActivityAttachement> _activityAttachements;
        private string _activityDesc;
        private string _activityPlace;
        private string _activitySide;
        private string _activityTitle;
        private LookupValue _activityType;
        private long _createdBy;
        private bool _existAttachements;
        private DateTime _fromDate;
        private int _id;
        private bool _isContinuous;
        private DateTime? _toDate;
        private bool _isCertVisible;

        private string _participationCertificateUrl = string.Empty;
        private string _passCertificateUrl = string.Empty;

        #endregion

        #region Properties

        public int Id
        {
            get { return _id; }
            set { SetProperty(ref _id, value); }
        }

        public DateTime FromDate
        {
            get { return _fromDate; }
            set { SetProperty(ref _fromDate, value); }
        }

        public DateTime? ToDate
        {
            get { return _toDate; }
            set { SetProperty(ref _toDate, value); }
        }

        public bool IsContinuous
        {
            get { return _isContinuous; }
            set { SetProperty(ref _isContinuous, value); }
        }

        public bool IsCertVisible
        {
            get { return _isCertVisible; }
            set { SetProperty(ref _isCertVisible, value); }
        }

        public string ActivityTitle
        {
            get { return _activityTitle; }
            set { SetProperty(ref _activityTitle, value); }
        }

        public string ActivitySide
        {
            get { return _activitySide; }
            set { SetProperty(ref _activitySide, value); }
        }

        public string ActivityPlace
        {
            get { return _activityPlace; }
            set { SetProperty(ref _activityPlace, value); }
        }

        public string ActivityDesc
        {
            get { return _activityDesc; }
            set { SetProperty(ref _activityDesc, value); }
        }

        public LookupValue ActivityType
        {
            get { return _activityType; }
            set
            {
                SetProperty(ref _activityType, value);
                // Runs after SetProperty, so it reads the new value. A null type gives false
                // because null?.Id compares unequal to every number, and ids 1, 2 or 8 give true:
                // Id 2 shows the certificate and Id 3 hides it. It is recomputed even when the
                // same value is assigned again.
                IsCertVisible = _activityType?.Id == 1 || _activityType?.Id == 2 || _activityType?.Id == 8;
            }
        }

        public long CreatedBy
        {
            get { return _createdBy; }
            set { SetProperty(ref _createdBy, value); }
        }

        public ObservableCollection<ActivityAttachement> ActivityAttachements
        {
            get { return _activityAttachements; }
            set { SetProperty(ref _activityAttachements, value); }
        }

        public string ParticipationCertificateUrl
        {
            get
            {
                return _participationCertificateUrl;
            }
            set
            {
                SetProperty(ref _participationCertificateUrl, value);
            }
        }
        public string PassCertificateUrl
        {
            get
            {
                return _passCertificateUrl;
            }
            set
            {
                SetProperty(ref _passCertificateUrl, value);
            }
        }

        public bool ExistAttachements
        {
            get { return _existAttachements; }
            set { SetProperty(ref _existAttachements, value); }
        }

        /// <summary>
        /// A getter that builds a new delegate each time it is read, and JsonIgnore keeps it out of
        /// Newtonsoft serialization. Each call of the delegate creates a fresh UserActivitiesClient
        /// and copies the code, list, details and message into a LookupListResultG. It returns null
        /// when the response or its list is null.
        /// </summary>
        [JsonIgnore]
        public Func<Task<LookupListResultG>> LoadActivitiesTypes =>
            async () => await ServiceCaller.CallServiceFunction(async () =>
            {
                var client = new UserActivitiesClient();

                var result = await client.GetActivitiesTypeAsync();
                if (result?.ResultObject != null)
                    return new LookupListResultG()
                    {
                        ResultCode = result.ResultCode,
                        ResultObject = result.ResultObject,
                        MoreDetails = result.MoreDetails,
                        ResultMessage = result.ResultMessage
                    };

                return null;
            });

        /// <summary>
        /// Requires ActivityType to be non-null. The format pattern is translated first, then
        /// filled with the type name, the place, FromDate, the end date (or the translated word for
        /// Present when ToDate is null) and the side. In both date patterns, '/' is the current
        /// culture's date separator.
        /// </summary>
        [JsonIgnore]
        public string Msg => string.Format(TranslateExtension.Translate("{0} in {1} from {2:dd / MM / yyyy} to {3}  {4}"), this.ActivityType.Name,
            this.ActivityPlace, FromDate, ToDate is null ? TranslateExtension.Translate( "Present") : ToDate.Value.ToString("dd/MM/yyyy"), this.ActivitySide);

        /// <summary>
        /// Checks the passed vm rather than this instance, appending one line per failed rule to a
        /// StringBuilder so the user sees every problem in a single alert. It returns false after
        /// showing the alert and true when nothing was appended. Some lines are fixed text and
        /// others go through TranslateExtension.
        /// </summary>
        public async Task<bool> ValidateActivityData(AddActivityVm vm)
        {
            var sb = new StringBuilder();

            if (!Validator.ValidDate(vm.FromDate))
            {
                sb.AppendLine("* لابد من إدخال تاريخ بدء النشاط/الفعالية");
            }

            // A continuous activity skips both end-date checks, so a null ToDate is accepted.
            // Otherwise the else-if reports either a missing end date or one before FromDate,
            // never both.
            if (!vm.IsContinuous)
            {
                if (!Validator.ValidDate(vm.ToDate))
                {
                    sb.AppendLine("* لابد من إدخال تاريخ إنتهاء النشاط/الفعالية");
                }
                else if (!Validator.ValidAfterOrEqualDate(vm.ToDate, vm.FromDate))
                {
                    sb.AppendLine("* لابد من إختيار تاريخ إنتهاء أكبر من أو يساوي تاريخ البدء");
                }
            }

            if (!Validator.IsFilled(vm.ActivitySide))
            {
                sb.AppendLine(TranslateExtension.Translate("* The name of the entity must be entered "));
            }

            if (!Validator.IsFilled(vm.ActivityDesc))
            {
                sb.AppendLine("* لابد من إدخال وصف النشاط");
            }

            if (vm.ActivityType is null)
            {
                sb.AppendLine(TranslateExtension.Translate("* You must choose the type of activity/event "));
            }
            else
            {
                // Reads the backing field, which holds the same value PassCertificateUrl returns.
                // The certificate is required only for type ids 1, 2 and 8, matching
                // IsCertVisible. With a null type, only the type message is added.
                if (!Validator.IsFilled(vm._passCertificateUrl))
                {
                    if (vm.ActivityType.Id == 1 || vm.ActivityType.Id == 2 || vm.ActivityType.Id == 8)
                    {
                        sb.AppendLine(TranslateExtension.Translate("* Certificate of sisterhood must be entered "));
                    }
                }
            }

            var msg = sb.ToString();

            if (!string.IsNullOrWhiteSpace(msg))
            {
                await UserDialogs.Instance.NewAlertAsync(msg, TranslateExtension.Translate("Error"), TranslateExtension.Translate("OK"));
                return false;
            }

            return true;
        }

        #endregion
    }
}
