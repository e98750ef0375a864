using RenbeBex.Services.CommonContracts;
using System;

namespace RenbeBex.Services.UserProfileService.Client
{
    /// <summary>
    /// School record. Only Class raises change notifications; Grade and the rest are plain, so
    /// views bound to them do not refresh when they are assigned.
    /// </summary>
    [Serializable]
    public class SchoolWithNoor:Models.NotifyPropertyChange
    {
        /// <summary>
        /// Gets or sets the noor identifier.
        /// </summary>
        /// <value>The noor identifier.</value>
        public int NoorId { get; set; }

        private LookupValue _class;
        
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public int ID { get; set; }
        /// <summary>
        /// Gets or sets the name of the school.
        /// </summary>
        /// <value>The name of the school.</value>
        public String SchoolName { get; set; }

        /// <summary>
        /// Gets or sets the name of the school.
        /// </summary>
        /// <value>The name of the school.</value>
        public String SchoolEnglishName { get; set; }

        /// <summary>
        /// Gets or sets the name of the city.
        /// </summary>
        /// <value>The name of the city.</value>
        public String CityName { get; set; }

        /// <summary>
        /// Gets or sets the city identifier.
        /// </summary>
        /// <value>The city identifier.</value>
        public Int32 CityId { get; set; }
        public Int32 EducationalLevelId { get; set; }
        public Int32 GenderId { get; set; }
        public String SchoolPhone { get; set; }

        public CommonLookups.LookUp AdministrativeRegion { get; set; }

        public CommonLookups.LookUp EducationalAdministration { get; set; }

        public CommonLookups.LookUp EducationType { get; set; }

        public CommonLookups.LookUp Type { get; set; }

        private LookupValue _grade;
        /// <summary>
        /// Its Id selects the class range in EducationWorkDTO.LoadClassesAsync, which needs it set
        /// beforehand.
        /// </summary>
        public LookupValue Grade
        {
            get { return _grade; }
            set { _grade = value; }
        }


        /// <summary>
        /// Notifies so that class pickers follow when EducationWorkDTO clears it on a level change.
        /// </summary>
        public LookupValue Class
        {
            get { return _class; }
            set { SetProperty(ref _class, value); }
        }
    }
}
