using Acr.UserDialogs;
using RenbeBex.Behaviors;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.TamayuzService.Contracts;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Xamarin.Forms;
using Xamarin.Essentials;
using FFImageLoading;
using System.Windows.Input;
using Lottie.Forms;
using AiForms.Effects;
using FFImageLoading.Cache;
using static Xamarin.Forms.Device;

namespace RenbeBex.Services.TamayuzService.Contracts
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public class UserPrerequisit : NotifyPropertyChange
    {
		[JsonProperty("Id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public int? Id { get; set; }

		[JsonProperty("Prerequisit", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public Prerequisit Prerequisit { get; set; }

		[JsonProperty("UserId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public SystemUser UserId { get; set; }

        string _value;
		[JsonProperty("Value", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string Value { 
            get => _value;
            set => SetProperty(ref _value, value, nameof(Value), () => 
            {
                OnPropertyChanged(nameof(HasValue));
                OnPropertyChanged(nameof(HasFile));

            }); 
        }

		[JsonProperty("Consultant", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public SystemUser Consultant { get; set; }

		[JsonProperty("Employee", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public SystemUser Employee { get; set; }

		[JsonProperty("EmployeeUpdatedOn", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public DateTime? EmployeeUpdatedOn { get; set; }

		[JsonProperty("ConsultantUpdatedOn", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public DateTime? ConsultantUpdatedOn { get; set; }

		[JsonProperty("CreatedOn", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public DateTime? CreatedOn { get; set; }

		[JsonProperty("EmployeeNote", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string EmployeeNote { get; set; } = TranslateExtension.Translate("There is no note");

		[JsonProperty("ConsultantNote", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string ConsultantNote { get; set; } = TranslateExtension.Translate("There is no note");

		[JsonProperty("Status", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public LookupValue Status { get; set; }

		[JsonProperty("RegisterationID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public int? RegisterationID { get; set; }

        [JsonIgnore]
        public bool IsFile => Prerequisit.ValueType.Id == (int)PrerequisitesValuesType.Attachments;

        [JsonIgnore]
        public bool IsDate => Prerequisit.ValueType.Id == (int)PrerequisitesValuesType.DateTime;

        DateTime _dateValue = DateTime.MinValue;

        [JsonIgnore]
        public DateTime DateValue
        {
            get
            {
                return _dateValue;
            }
            set
            {
                SetProperty(ref _dateValue, value, nameof(DateValue), () => Value = value.ToFileTimeUtc().ToString());
            }
        }

        [OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            if (IsDate)
            {
                if (long.TryParse(_value, out long milliSecs))
                    _dateValue = DateTime.FromFileTimeUtc(milliSecs);
                else
                    if (!DateTime.TryParseExact(_value, "MM/dd/yyyy", new CultureInfo("en"), DateTimeStyles.AssumeLocal, out _dateValue))
                    DateTime.TryParseExact(_value, "dd/MM/yyyy", new CultureInfo("en"), DateTimeStyles.AssumeLocal, out _dateValue);

            }
        }

        [JsonIgnore]
        public Keyboard Keyboard
        {
            get
            {
                var valueType = (PrerequisitesValuesType)Prerequisit.ValueType.Id;
                if (valueType == PrerequisitesValuesType.Digital
                    ||
                    valueType == PrerequisitesValuesType.Exams)
                    return Keyboard.Numeric;
                else
                    return Keyboard.Text;
            }
        }

        [JsonIgnore]
        public bool IsValue => !IsDate && !IsFile;

        [JsonIgnore]
        public ICommand OpenFileCommand
        {
            get => new Command(() =>
            {
                Launcher.OpenAsync("https://api.portal.example" + Value);
            });
        }

        [JsonIgnore]
        public bool HasValue => Validator.IsFilled(Value);

        [JsonIgnore]
        public bool HasFile => HasValue && IsFile;

        [JsonIgnore]
        public Color Color
        {
            get
            {
                switch (Status.Id)
                {
                    case 1:
                        return UiHelper.Green;
                    case 2:
                        return UiHelper.Orange;
                    case 3:
                        return UiHelper.Red;
                    default:
                        return Color.Gray;

                }
            }
        }

        [JsonIgnore]
        public bool HasComment => (EmployeeNote != TranslateExtension.Translate("There is no note") && !string.IsNullOrWhiteSpace(EmployeeNote))
            || (ConsultantNote != TranslateExtension.Translate("There is no note") && !string.IsNullOrWhiteSpace(ConsultantNote));
    }

public class UserPresentedUniversity
{

	[JsonProperty("RegisterationID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public int? RegisterationID { get; set; }

	[JsonProperty("UserUniversityScholarshipInfoID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public int? UserUniversityScholarshipInfoID { get; set; }

	[JsonProperty("University", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public Universities University { get; set; }

	[JsonProperty("IsCurrentSystemPeriod", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public bool? IsCurrentSystemPeriod { get; set; }

	[JsonProperty("SystemPeriodID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public int? SystemPeriodID { get; set; }

	[JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public int? ID { get; set; }

	[JsonProperty("Name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public string Name { get; set; }

	[JsonProperty("CreatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public long? CreatedBy { get; set; }

	[JsonProperty("Created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public DateTime? Created { get; set; }

	[JsonProperty("ModifiedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public long? ModifiedBy { get; set; }

	[JsonProperty("CreatedByFullName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public string CreatedByFullName { get; set; }

	[JsonProperty("ModifiedByFullName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public string ModifiedByFullName { get; set; }

	[JsonProperty("Modified", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public DateTime? Modified { get; set; }


}

public class UserScholarshipOrders
{

	[JsonProperty("RegistrationID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public int? RegistrationID { get; set; }

	[JsonProperty("UserUniversityScholarshipInfoID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public int? UserUniversityScholarshipInfoID { get; set; }

	[JsonProperty("Scholarship", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public FollowUpLookUp Scholarship { get; set; }

	[JsonProperty("OrderID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public int? OrderID { get; set; }

	[JsonProperty("IsCurrentSystemPeriod", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public bool? IsCurrentSystemPeriod { get; set; }

	[JsonProperty("SystemPeriodID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public int? SystemPeriodID { get; set; }

	[JsonProperty("IsChoosed", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public bool? IsChoosed { get; set; }

	[JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public int? ID { get; set; }

	[JsonProperty("Name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public string Name { get; set; }

	[JsonProperty("CreatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public long? CreatedBy { get; set; }

	[JsonProperty("Created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public DateTime? Created { get; set; }

	[JsonProperty("ModifiedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public long? ModifiedBy { get; set; }

	[JsonProperty("CreatedByFullName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public string CreatedByFullName { get; set; }

	[JsonProperty("ModifiedByFullName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public string ModifiedByFullName { get; set; }

	[JsonProperty("Modified", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public DateTime? Modified { get; set; }


}

public class UserUniversityScholarshipInfo
{
	[JsonProperty("RegistrationID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public int? RegistrationID { get; set; }

	[JsonProperty("IsUniversityAccepted", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public bool? IsUniversityAccepted { get; set; }

	[JsonProperty("NonAcceptingReason", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public string NonAcceptingReason { get; set; }

	[JsonProperty("SystemPeriodID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public int? SystemPeriodID { get; set; }

	[JsonProperty("IsCurrentSystemPeriod", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public bool? IsCurrentSystemPeriod { get; set; }

	[JsonProperty("ID", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public int? ID { get; set; }

	[JsonProperty("Name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public string Name { get; set; }

	[JsonProperty("CreatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public long? CreatedBy { get; set; }

	[JsonProperty("Created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public DateTime? Created { get; set; }

	[JsonProperty("ModifiedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public long? ModifiedBy { get; set; }

	[JsonProperty("CreatedByFullName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public string CreatedByFullName { get; set; }

	[JsonProperty("ModifiedByFullName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public string ModifiedByFullName { get; set; }

	[JsonProperty("Modified", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
	public DateTime? Modified { get; set; }
}
}
