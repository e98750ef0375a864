/*
 * Holds one arbitrator's result for one evaluation criterion, keeping the numeric Degree and its
 * display text MarkAsString in step through the Degree setter. The JsonIgnore properties at the
 * end exist only on the client side.
 */
using RenbeBex.Helpers;
using RenbeBex.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Color = Xamarin.Forms.Color;

namespace RenbeBex.Services.IbdaService.Contracts
{
	public class ArbitratorProjectCriteriaResults : NotifyPropertyChange
	{
		public int? ArbitratorProjectCriteriaResultID { get; set; }
		public int? ArbitratorAssignProjectID { get; set; }
		string _markAsString;
		public string MarkAsString
		{
			get => _markAsString;
			set => SetProperty(ref _markAsString, value);
		}

		/// <summary>
		/// Starts at -1 to mark a degree never assigned; MarkAsString stays null until the first
		/// set.
		/// </summary>
		int _degree = -1;
		public int Degree
		{
			get => _degree;
			// Values 0 to 10 are stored as given and anything else stores 0. For example 7 stores
			// 7 and shows entry 7 of SharedStatuses.IbdaaEaluationDegrees, 15 stores 0 and shows
			// entry 0, and -1 stores 0 but sets the text to an empty string.
			set
			{
				if (value>-1 && value < 11)
				{
					SetProperty(ref _degree, value);
				}
				else
				{
					SetProperty(ref _degree, 0);
				}

				// The test reads the incoming value while the index reads the stored _degree, so
				// the lookup is only indexed at 0 through 10.
				MarkAsString = value == -1 ? "" : SharedStatuses.IbdaaEaluationDegrees[_degree];
			}
		}

		string _criteriaNotes;
		public string CriteriaNotes
		{
			get => _criteriaNotes;
			set => SetProperty(ref _criteriaNotes, value);
		}
		public bool? IsSend { get; set; }
		public bool? IsRequired { get; set; }
		public int? UserID { get; set; }
		public int ArbitrationCriteriaID { get; set; }
		public string Name { get; set; }
		public string Type { get; set; }
		public int? MaxScore { get; set; }
		public string ArbitratorName { get; set; }

		string _projectArbitratorNote;
		public string ProjectArbitratorNote
		{
			get => _projectArbitratorNote;
			set => SetProperty(ref _projectArbitratorNote, value);
		}

		List<ArbitrationCriteriaOption> _criteriaOptions;
		public List<ArbitrationCriteriaOption> CriteriaOptions
		{
			get => _criteriaOptions;
			set => SetProperty(ref _criteriaOptions, value);
		}
		/// <summary>
		/// Color, GroupName and IsEditEnabled carry JsonIgnore, so Newtonsoft skips them when
		/// reading or writing JSON.
		/// </summary>
		[JsonIgnore]
		public Color Color { get; set; }
		[JsonIgnore]
		public string GroupName { get; set; }

		[JsonIgnore]
		public bool IsEditEnabled { get; set; }
    }
}
