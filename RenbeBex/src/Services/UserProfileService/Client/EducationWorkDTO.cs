using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CommonLookups;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace RenbeBex.Services.UserProfileService.Client
{
    /// <summary>
    /// A student's education record. EducationalLevel decides which classes Classes offers.
    /// </summary>
    [Serializable]
    public class EducationWorkDTO : NotifyPropertyChange
    {
        private List<CommonContracts.LookupValue> _classes;
        private LookupValue _class;
        private LookupValue _educationalLevel;
        private List<LookupValue> _educationalLevels;

        public Int64 UserID { get; set; } = 0;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is student.
        /// </summary>
        /// <value><c>true</c> if this instance is student; otherwise, <c>false</c>.</value>
        public Boolean? IsStudent { get; set; }

        /// <summary>
        /// Gets or sets the grade.
        /// </summary>
        /// <value>The grade.</value>
        public LookUp Grade { get; set; }

        /// <summary>
        /// Gets or sets the school.
        /// </summary>
        /// <value>The school.</value>
        public SchoolWithNoor School { get; set; }

        /// <summary>
        /// Gets or sets the graduation year.
        /// </summary>
        /// <value>The graduation year.</value>
        public Int32? GraduationYear { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        public Boolean IsValid { get; set; }

        /// <summary>
        /// Gets or sets the academic track.
        /// </summary>
        /// <value>The academic track.</value>
        public LookUp AcademicTrack { get; set; }

        /// <summary>
        /// Gets or sets the class confirmtion URL.
        /// </summary>
        /// <value>The class confirmtion URL.</value>
        public string ClassConfirmtionURL { get; set; }

        /// <summary>
        /// Gets or sets the user education change class approval status identifier.
        /// </summary>
        /// <value>The user education change class approval status identifier.</value>
        public int UserEducationalClassRequestStatusID { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is rejected.
        /// </summary>
        /// <value><c>true</c> if this instance is rejected; otherwise, <c>false</c>.</value>
        public bool? IsRejected => (UserEducationalClassRequestStatusID == 3);

        /// <summary>
        /// True while a class-change request is pending, or after status ID 3, which IsRejected
        /// also treats as rejected. A null pending flag counts as not pending.
        /// </summary>
        public bool? HasStatus => IsClassRequestPendingApproval == true || UserEducationalClassRequestStatusID == 3;

        /// <summary>
        /// Gets or sets the name of the user education change class rejection reason.
        /// </summary>
        /// <value>The name of the user education change class rejection reason.</value>
        public string ClassRequestsRejectReason { get; set; }

        /// <summary>
        /// Gets or sets the name of the user education change class approval status.
        /// </summary>
        /// <value>The name of the user education change class approval status.</value>
        public string ClassRequestStatusName { get; set; }

        /// <summary>
        /// Gets or sets the name of the user education change class approval status en.
        /// </summary>
        /// <value>The name of the user education change class approval status en.</value>
        public string ClassRequestRequestStatusNameEn { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is user education change class approval pending.
        /// </summary>
        /// <value><c>null</c> if [is user education change class approval pending] contains no value, <c>true</c> if [is user education change class approval pending]; otherwise, <c>false</c>.</value>
        public bool? IsClassRequestPendingApproval { get; set; }

        /// <summary>
        /// Pre-creates Grade, and School with its Class, Type, EducationalAdministration and
        /// AdministrativeRegion, so bindings do not start from null. School.Grade is left null.
        /// </summary>
        public EducationWorkDTO()
        {
            Grade = new LookUp();
            School = new SchoolWithNoor();
            School.Class = new Services.CommonContracts.LookupValue();
            School.Type = new LookUp();
            School.EducationalAdministration = new LookUp();
            School.AdministrativeRegion = new LookUp();
        }


        /// <summary>
        /// Gets or sets the classes.
        /// </summary>
        /// <value>The classes.</value>
        public List<CommonContracts.LookupValue> Classes
        {
            get { return _classes; }
            set { SetProperty(ref _classes, value); }
        }

        /// <summary>
        /// Gets all classes.
        /// </summary>
        /// <value>All classes.</value>
        public List<CommonContracts.LookupValue> AllClasses => new List<CommonContracts.LookupValue>() { new Services.CommonContracts.LookupValue() { Id = 1, Name = "First grade primary".Translate() }, new Services.CommonContracts.LookupValue() { Id = 2, Name = "Second grade primary".Translate() }, new Services.CommonContracts.LookupValue() { Id = 3, Name = "Third grade primary".Translate() }, new Services.CommonContracts.LookupValue() { Id = 4, Name = "fourth grade primary".Translate() }, new Services.CommonContracts.LookupValue() { Id = 5, Name = "fifth year primary".Translate() }, new Services.CommonContracts.LookupValue() { Id = 6, Name = "sixth grade primary".Translate() }, new Services.CommonContracts.LookupValue() { Id = 7, Name = "Middle First Grade".Translate() }, new Services.CommonContracts.LookupValue() { Id = 8, Name = "Middle Second Grade".Translate() }, new Services.CommonContracts.LookupValue() { Id = 9, Name = "Middle third grade".Translate() }, new Services.CommonContracts.LookupValue() { Id = 10, Name = "First grade high school".Translate() }, new Services.CommonContracts.LookupValue() { Id = 11, Name = "Second grade high school".Translate() }, new Services.CommonContracts.LookupValue() { Id = 12, Name = "Third grade high school".Translate() }};

        /// <summary>
        /// Gets or sets the educational levels.
        /// </summary>
        /// <value>The educational levels.</value>
        public List<LookupValue> EducationalLevels
        {
            get { return _educationalLevels; }
            set { SetProperty(ref _educationalLevels, value); }
        }

        /// <summary>
        /// Gets or sets the educational level.
        /// </summary>
        /// <value>The educational level.</value>
        public LookupValue EducationalLevel
        {
            get { return _educationalLevel; }
            set
            {
                // Clears the chosen class only when an already set level is replaced, so the first
                // assignment after loading keeps the stored class. This runs before SetProperty,
                // so listeners of the level change already see the cleared class.
                if (this._educationalLevel != null && _educationalLevel != value)
                    School.Class = null;
                SetProperty(ref _educationalLevel, value);
                // - الابتدائية من ١ الى ٦
                // - المتوسطة من ٧ الى ٩
                // - يمكن اختيار الثانوية من ١٠ الى ١٢
                if (value != null)
                    switch (value.Id)
                    {
                        case 1:
                            // The slicing assumes AllClasses stays ordered by Id 1 to 12: level 1
                            // gives Ids 1-6, level 2 gives 7-9, level 3 gives 10-12. AllClasses
                            // builds a new list with freshly translated names on every read.
                            Classes = AllClasses.Take(6).ToList();
                            break;
                        case 2:
                            Classes = AllClasses.Skip(6).Take(3).ToList();
                            break;
                        case 3:
                            Classes = AllClasses.Skip(9).Take(3).ToList(); ;
                            break;
                        default:
                            // Any other level Id offers all twelve classes. A null level leaves
                            // Classes as it was.
                            Classes = AllClasses;
                            break;
                    }
            }
        }




        /// <summary>
        /// Loads the classes asynchronous.
        /// </summary>
        /// <returns>Task.</returns>
        public async Task LoadClassesAsync()
        {

            // Awaits the lookup before filling Classes. If the lookup fails, EducationalLevels
            // becomes an empty list.
            EducationalLevels = await this.LoadEducationalLevels();
            // School.Grade must be set before this call, because its Id is read directly. This
            // mapping mirrors the EducationalLevel setter and must be kept in step with it. Unlike
            // that setter, it leaves School.Class untouched.
            switch (School.Grade.Id)
            {
                case 1:
                    Classes = AllClasses.Take(6).ToList();
                    break;
                case 2:
                    Classes = AllClasses.Skip(6).Take(3).ToList(); ;
                    break;
                case 3:
                    Classes = AllClasses.Skip(9).Take(3).ToList(); ;
                    break;
                default:
                    Classes = AllClasses;
                    break;
            }
        }

        /// <summary>
        /// Loads the educational levels.
        /// </summary>
        /// <returns>Task&lt;List&lt;LookupValue&gt;&gt;.</returns>
        public async Task<List<LookupValue>> LoadEducationalLevels()
        {
            // Creates a new client on each call, so every call queries the service again.
            var lookupsClient = new Kangaroo.Client.LookupsClient();
            var educationalLevelsResult = await lookupsClient.GetEducationalLevelsWithEnglishAsync();
            // The result code is compared as text. Any other code yields an empty list rather than
            // null. Each name joins both languages, so "X" and "Y" become "X - Y".
            if (educationalLevelsResult.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                return educationalLevelsResult.ResultObject.Select(a => new LookupValue() { Name = a.ArabicName + " - " + a.EnglishName, Id = a.ID }).ToList();
            return new List<LookupValue>();
        }
    }
}
