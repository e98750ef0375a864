/*
 * Backs a StackLayout view with compiled XAML and two fixed Id/Name lookup lists: who a
 * consultation concerns, and age ranges.
 */
using System.Collections.Generic;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.CommonContracts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Shawer.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class _AddConsultationPersonalData : StackLayout
	{
		public _AddConsultationPersonalData ()
		{
			// Builds the XAML-declared children, so it runs before anything touches them.
			InitializeComponent ();
		}

		
			/// <summary>
			/// Builds a new list on every read, with Ids 1 to 4 and each label passed through
			/// Translate at that moment.
			/// </summary>
			public List<LookupValue> AboutItems
			{
				get
				{
					return new List<LookupValue>
					{
						new LookupValue{ Id = 1, Name = "Personal".Translate()},
						new LookupValue{ Id = 2, Name = "Son /Daughter".Translate()},
						new LookupValue{ Id = 3, Name = "Student".Translate()},
						new LookupValue{ Id = 4, Name = "Other".Translate()}
					};
				}
			}

			/// <summary>
			/// Same pattern; Ids 1 to 5 go from the youngest range to the oldest.
			/// </summary>
			public List<LookupValue> AgeList
			{
				get
				{
					return new List<LookupValue>
					{
						new LookupValue{ Id = 1, Name = "Less than 6 years".Translate()},
						new LookupValue{ Id = 2, Name = "Between 6 and 12 years".Translate()},
						new LookupValue{ Id = 3, Name = "Between 13 to 18 years".Translate()},
						new LookupValue{ Id = 4, Name = "Between 19 and 22 years".Translate()},
						new LookupValue{ Id = 5, Name = "More than 22 years".Translate()}
					};
				}
			}

	}
}
