/*
 * Describes a student's education profile: country, level, school, class, university and
 * graduation year, each as an ID-and-name pair.
 */
using Newtonsoft.Json;

namespace RenbeBex.Services.CompleteProfileService.Contracts
{
	public class MSPIStudent
	{
		public int UserID { get; set; }

		/// <summary>
		/// Unattributed properties use the property name as the JSON key and are written even when
		/// null. The object-typed ones accept whatever JSON value arrives: a number reads as a
		/// boxed long, and a string as a string.
		/// </summary>
		public object LK_CountriesID { get; set; }

		public object CountryName { get; set; }

		public object LK_EducationalLevelsID { get; set; }

		public object EducationalLevelsName { get; set; }

		public object LK_schoolsDB_SchoolID { get; set; }

		public string SchoolName { get; set; }

		public int LK_EducationalClassID { get; set; }
		public string ClassName { get; set; }

		/// <summary>
		/// Only MSPIStudents is left out of output when null.
		/// </summary>
		[JsonProperty("MSPIStudents", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
		public string MSPIStudents { get; set; }

		public object LK_UniversityStudyTypeID { get; set; }

		public object UniversityStudyTypeName { get; set; }

		public object LK_UniversityTypeID { get; set; }

		public object UniversityTypeName { get; set; }

		public object LK_UniversityID { get; set; }

		public object UniversityName { get; set; }

		public object LK_SpecializationID { get; set; }

		public object SpecializationName { get; set; }

		public object LK_GraduationYearID { get; set; }

		public string GraduationYearName { get; set; }
	}
}
