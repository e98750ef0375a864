using RenbeBex.Helpers;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Models;
using Newtonsoft.Json;
using System;
using System.Globalization;
using Xamarin.Forms;

using static RenbeBex.MarkupExtension.TranslateExtension;

namespace RenbeBex.Services.TamayuzService.Contracts
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AdvisoryMeetingsSchedualeDetails : NotifyPropertyChange
    {
        private bool _isSelected;

        [Newtonsoft.Json.JsonPropertyAttribute("ID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int ID { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("AdvisoryMeetingsSchedualeID", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AdvisoryMeetingsSchedualeID { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("AppointmentStatus", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public RenbeBex.Services.CommonContracts.LookupValue AppointmentStatus { get; set; }

        [JsonIgnore]
        public bool IsAvailable => AppointmentStatus.Id == (int)AppointmentStatusType.Available;


        [JsonIgnore]
        public Color Color => IsAvailable ? UiHelper.Green : UiHelper.Red;

        [Newtonsoft.Json.JsonPropertyAttribute("Duration", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Duration { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("SessionStartDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? SessionStartDate { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("SessionEndDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? SessionEndDate { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("CreatedBy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? CreatedBy { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("Interviewer", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public AdvisoryMeetingsInterviewer Interviewer { get; set; }

        [JsonIgnore]
        public string FromToTimeMessage => string.Format(new CultureInfo("en"), Translate("From {0:HH: mm tt} To {1:HH: mm tt}"), SessionStartDate, SessionEndDate);

        [JsonIgnore]
        public bool IsSelected
        {
            get { return _isSelected; }
            set => SetProperty(ref _isSelected, value);
        }

    }
}
