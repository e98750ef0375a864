/*
 * Describes one interview appointment slot read from JSON and adds display-only values: a green or
 * red colour, translated period and day strings, and whether the slot can still be changed. Every
 * derived property reads AppointmentStatus or AppointmentStartDate, so a slot with a null status
 * throws from IsAvailable, Color and CanChange.
 */
using System;
using System.Globalization;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services.CommonContracts;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace RenbeBex.Services.TamayuzService.Contracts
{
    public class SchedualeDetail : NotifyPropertyChange
    {
    private bool _isSelected;

	[JsonProperty("ID")]
	public int Id { get; set; }

	[JsonProperty("InterviewsSchedualeID")]
	public long InterviewsSchedualeId { get; set; }

	[JsonProperty("AppointmentStatus")]
	public LookupValue AppointmentStatus { get; set; }

	/// <summary>
	/// Requires AppointmentStatus to be non-null. Only Available counts as available.
	/// </summary>
	[JsonIgnore]
	public bool IsAvailable => AppointmentStatus.Id == (int)AppointmentStatusType.Available;

	[JsonIgnore]
	public Color Color										
		=> IsAvailable ? UiHelper.Green : UiHelper.Red;

	[JsonProperty("Duration")]
	public long Duration { get; set; }

	[JsonProperty("AppointmentStartDate")]
	public DateTime AppointmentStartDate { get; set; }

	[JsonProperty("AppointmentEndDate")]
	public DateTime AppointmentEndDate { get; set; }

        [JsonProperty("CreatedBy")]
        public long CreatedBy { get; set; }					

	[JsonIgnore]
	public bool IsSelected						
	{
		get => _isSelected;
		set => SetProperty(ref _isSelected, value);
    }

	/// <summary>
	/// Formats with the en culture so AM/PM stays English; a 9:30 start shows as "9: 30 AM". The
	/// translated text must keep the {0} and {1} placeholders or String.Format throws.
	/// </summary>
	[JsonIgnore]
	public string PeriodText => String.Format(new CultureInfo("en"),						  TranslateExtension.Translate("From {0:h: mm tt} To {1:h: mm tt}"), AppointmentStartDate, AppointmentEndDate);

	/// <summary>
	/// No format provider is passed, so the date separator and the calendar follow the current
	/// culture.
	/// </summary>
	[JsonIgnore]
	public string DayMessage => string.Format(TranslateExtension.Translate("📅\u00A0Interview Day: {0:dd / MM / yyyy}"), AppointmentStartDate);				    

	[JsonIgnore]
	public bool CanChange
	{
		get
		{
			// Counts from today's midnight. A start at tomorrow 00:00 gives 1.0 and passes, while
			// today at 23:00 gives 0.96 and fails. FinishedOrExpired always blocks.
			return  AppointmentStartDate.Subtract(DateTime.Today).TotalDays >= 1 && 
                    AppointmentStatus.Id != (int)AppointmentStatusType.FinishedOrExpired;
        }
	}

	[JsonProperty("InterviewUrl")]
	public string InterviewUrl { get; set; }
   
	/// <summary>
	/// Whitespace-only URLs count as present.
	/// </summary>
	public bool HasInterviewUrl => !string.IsNullOrEmpty(InterviewUrl);

    }
  }
