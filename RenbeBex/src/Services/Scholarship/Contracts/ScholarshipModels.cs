using System.CodeDom.Compiler;
using System;
using Newtonsoft.Json;
using System.ComponentModel;
using FluentValidation;
using System.Linq.Expressions;
using AiForms.Effects;
using Xamarin.Forms;
using Newtonsoft.Json.Linq;
using static RenbeBex.MarkupExtension.TranslateExtension;
using Acr.UserDialogs;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Models;

namespace RenbeBex.Services.Scholarship.Contracts
{
    [GeneratedCode("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public class LookUp
    {
        [JsonProperty("Id", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int Id { get; set; }

        /// <summary>
        /// نص القيمة
        /// </summary>
        [JsonProperty("LookupValue", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string LookupValue { get; set; }

        public static implicit operator LookUp(LookupValue x)
        {
            if (x == null) return null;
            return new LookUp { Id = x.Id, LookupValue = x.Name };
        }
        public static implicit operator LookupValue(LookUp x)
        {
            if (x == null) return null;
            return new LookupValue { Id = x.Id, Name = x.LookupValue };
        }
    }

    public class PrerequisitActivities
    {

        [JsonProperty("Id", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int Id { get; set; }

        /// <summary>
        /// اسم النشاط
        /// </summary>
        [JsonProperty("ActivityName", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string ActivityName { get; set; }

        [JsonProperty("ActivityType", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? ActivityType { get; set; }

        [JsonProperty("ActivityHours", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string ActivityHours { get; set; }

        [JsonProperty("PrerequisitId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? PrerequisitId { get; set; }

        [JsonProperty("UserId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? UserId { get; set; }

        [JsonProperty("ActivityTypeValue", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string ActivityTypeValue { get; set; }
    }

    /// <summary>
    /// متطلبات المنحة
    /// </summary>
    public class Prerequisite : NotifyPropertyChange
    {
        public int Id { get; set; }

        /// <summary>
        /// عنوان المتطلب
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// متطلب إلزامي
        /// </summary>
        public bool IsRequired { get; set; }

        /// <summary>
        /// نوع المتطلب
        /// </summary>
        public LookUp Type { get; set; }

        /// <summary>
        /// نوع الفحص - نوع النشاط
        /// </summary>
        public LookUp Class { get; set; }

        public LookUp ExamType { get; set; }

        /// <summary>
        /// ما نوع القيمة المطلوب تعبئتها - هكذا يظهر حقل العلامة أو التاريخ
        /// </summary>
        public bool IsValueRequired { get; set; }

        /// <summary>
        /// هل النشاط مفعل
        /// </summary>
        public bool IsActivated { get; set; }

        /// <summary>
        /// Is Visible in Report
        /// </summary>
        public bool IsVisibleInReport { get; set; }

        /// <summary>
        /// نوع القيمة
        /// </summary>
        public LookUp ValueType { get; set; }

        /// <summary>
        /// ملف إلزامي
        /// </summary>
        public bool IsFileRequired { get; set; }

        /// <summary>
        /// يحتوي رابط
        /// </summary>
        public bool HasUrl { get; set; }

        /// <summary>
        /// رابط ملف المثال
        /// </summary>
        public string Url { get; set; }

        public bool HasDescription { get; set; }

        /// <summary>
        /// الوصف
        /// </summary>
        public string Description { get; set; }

        public DateTime? CreatedOn { get; set; }

        public DateTime? ModifiedOn { get; set; }

        private int _status;
        /// <summary>
        /// الحالة
        /// </summary>
        public int Status
        {
            get => _status;
            set => SetProperty(ref _status, value, nameof(Status), () =>
            {
                OnPropertyChanged("StatusColor");
            });
        }
        [JsonIgnore]
        public Color StatusColor
        {
            get
            {
                switch (Status)
                {
                    case 1:
                        return Color.FromHex("#ffcc00");
                    case 2:
                        return Color.FromHex("#0090ff");
                    case 3:
                        return Color.FromHex("#4cd964");
                    case 4:
                        return Color.FromHex("#ff2147");
                    default:
                        return Color.FromHex("#757575");
                }
            }
        }
    }

    /// <summary>
    /// حالة المتطلب
    /// </summary>
    public class PrerequisiteStatus
    {
        public Prerequisite Prerequisit { get; set; }

        public LookUp Status { get; set; }
    }

    /// <summary>
    /// متطلبات قبول المنحة
    /// </summary>
    [GeneratedCode("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public class PrerequisitsChecklist : NotifyPropertyChange
    {
        [JsonProperty("Id", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? Id { get; set; }

        [JsonProperty("UserId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public SystemUsers UserId { get; set; }

        [JsonProperty("PrerequisitId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? PrerequisitId { get; set; }

        private string _testMark;

        [JsonProperty("TestMark", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string TestMark
        {
            get => _testMark;
            set => SetProperty(ref _testMark, value);
        }

        [JsonProperty("TestDate", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string TestDate { get; set; }

        private DateTime? _testDateValue = DateTime.Today;
        public DateTime? TestDateValue
        {
            get => _testDateValue;
            set => SetProperty(ref _testDateValue, value);
        }

        private string _testImagePath;

        [JsonProperty("TestImagePath", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string TestImagePath
        {
            get => _testImagePath;
            set => SetProperty(ref _testImagePath, value);
        }

        [JsonProperty("RequiredCompleted", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool? RequiredCompleted { get; set; }

        private string _value;

        [JsonProperty("Value", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Value
        {
            get => _value;
            set => SetProperty(ref _value, value);
        }

        private string _filePath;

        [JsonProperty("FilePath", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string FilePath
        {
            get => _filePath;
            set => SetProperty(ref _filePath, value);
        }

        [JsonProperty("NotificationText", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string NotificationText { get; set; }

        [JsonProperty("CreatedBy", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public SystemUsers CreatedBy { get; set; }

        [JsonProperty("CreatedOn", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? CreatedOn { get; set; }
    }

    public class PrerequisitUniversitiesAdmission
    {

        [JsonProperty("Id", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int Id { get; set; }

        [JsonProperty("UniversityName", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public LookUp UniversityName { get; set; }

        [JsonProperty("SpecializationName", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public LookUp SpecializationName { get; set; }

        [JsonProperty("AdmissionFilePath", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string AdmissionFilePath { get; set; }

        [JsonProperty("PrerequisitId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? PrerequisitId { get; set; }

        [JsonProperty("UserId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int? UserId { get; set; }

        [JsonIgnore]
        public string DisplayName => $"{UniversityName.LookupValue}{(SpecializationName != null ? '-' : ' ')}{SpecializationName?.LookupValue}";
    }
}
