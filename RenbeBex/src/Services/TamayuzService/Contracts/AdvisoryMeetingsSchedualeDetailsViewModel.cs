/*
 * Flattens one booked advisory slot for display. It adds formatted messages and flags computed
 * from its dates and status.
 */
using RenbeBex.MarkupExtension;
using RenbeBex.Services.CommonContracts;
using Newtonsoft.Json;
using System;
using System.Globalization;

namespace RenbeBex.Services.TamayuzService.Contracts
{
    public class AdvisoryMeetingsSchedualeDetailsViewModel
    {
        public int ID { get; set; }
        public int AdvisoryMeetingsSchedualeID { get; set; }
        public LookupValue AppointmentStatus { get; set; }
        public int Duration { get; set; }
        public string SessionName { get; set; }
        /// <summary>
        /// Dates in this class are parsed by DateConverter, not by the default date handling.
        /// </summary>
        [JsonConverter(typeof(DateConverter))]
        public DateTime SessionStartDate { get; set; }

        [JsonConverter(typeof(DateConverter))]
        public DateTime SessionEndDate { get; set; }
        public long CreatedBy { get; set; }
        public string CreatedByName { get; set; }

        [JsonConverter(typeof(DateConverter))]
        public DateTime InterviewDay { get; set; }
        public LookupValue InterviewStatus { get; set; }
        public int SystemPeriodID { get; set; }
        public int AdvisoryMeetingsSchedualeDetailsID { get; set; }
        public AdvisoryMeetingsInterviewer Interviewer { get; set; }
        [JsonIgnore] public string DaySessionMessage => string.Format(new CultureInfo("en"), TranslateExtension.Translate("🕜\u00A0Interview Day {0: d / M / yyyy}\u00A0({1})"), SessionStartDate, SessionName);

        [JsonIgnore]
        public string SessionTimeMessage => string.Format(new CultureInfo("en"), TranslateExtension.Translate("From {0:h: mm tt} To {1:h: mm tt}"), SessionStartDate, SessionEndDate);

        /// <summary>
        /// True when today is on or after the session's end date and the status id is not 4. For
        /// example, a session that ended yesterday gives Days = 1. AppointmentStatus must be set,
        /// or this throws.
        /// </summary>
        [JsonIgnore]
        public bool CanExcuse => (DateTime.Now.Date - SessionEndDate.Date).Days >= 0 && AppointmentStatus.Id != 4;

        /// <summary>
        /// True only while the current time is before InterviewDay. An InterviewDay at midnight
        /// stops allowing changes from that midnight onward.
        /// </summary>
        [JsonIgnore]
        public bool CanChange => (DateTime.Now - InterviewDay).TotalDays < 0;

        [JsonProperty("InterviewUrl")]
        public string InterviewUrl { get; set; }
        public bool HasInterviewUrl => !string.IsNullOrEmpty(InterviewUrl);
    }
}
