using RenbeBex.Services.CommonContracts;
using System;
using Newtonsoft.Json;
using RenbeBex.Models;

namespace RenbeBex.Services.UserProfileService.Client
{
    /// <summary>
    /// Guardian and parent details, including the mother-nationality request. Properties are plain
    /// with no change notification, so bound views refresh only when the whole object is replaced.
    /// </summary>
    [Serializable]
    public class UserGuardianDTO
    {
        /// <summary>
        /// Gets or sets the user identifier.
        /// </summary>
        /// <value>The user identifier.</value>
        public Int64 UserID { get; set; }

        /// <summary>
        /// Gets or sets the alternate email address.
        /// </summary>
        /// <value>The alternate email address.</value>
        public String AlternateEmailAddress { get; set; }

        /// <summary>
        /// Gets or sets the house tel.
        /// </summary>
        /// <value>The house tel.</value>
        public String HouseTel { get; set; }

        /// <summary>
        /// Gets or sets the guardian email.
        /// </summary>
        /// <value>The guardian email.</value>
        public String GuardianEmail { get; set; }


        /// <summary>
        /// Gets or sets the full name of the guardian.
        /// </summary>
        /// <value>The full name of the guardian.</value>
        public String GuardianFullName { get; set; }


        /// <summary>
        /// Gets or sets the relation ship.
        /// </summary>
        /// <value>The relation ship.</value>
        public int RelationShip { get; set; }

        /// <summary>
        /// Gets or sets the guardian kindship.
        /// </summary>
        /// <value>The guardian kindship.</value>
        public LookupValue GuardianKindship { get; set; }

        /// <summary>
        /// Gets or sets the guardian mobile.
        /// </summary>
        /// <value>The guardian mobile.</value>
        public String GuardianMobile { get; set; }

        /// <summary>
        /// Gets or sets the guardian work phone.
        /// </summary>
        /// <value>The guardian work phone.</value>
        public String GuardianWorkPhone { get; set; }


        /// <summary>
        /// Gets or sets a value indicating whether this instance is student.
        /// </summary>
        /// <value><c>true</c> if this instance is student; otherwise, <c>false</c>.</value>
        public Boolean IsStudent { get; set; }

        /// <summary>
        /// Gets or sets the user father job title.
        /// </summary>
        /// <value>The user father job title.</value>
        public String UserFatherJobTitle { get; set; }

        /// <summary>
        /// Gets or sets the user father educational level.
        /// </summary>
        /// <value>The user father educational level.</value>
        public LookupValue UserFatherEducationalLevel { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is non saudi with saudi mother].
        /// </summary>
        /// <value><c>null</c> if [is non saudi with saudi mother] contains no value, <c>true</c> if [is non saudi with saudi mother]; otherwise, <c>false</c>.</value>
        public bool? IsNonSaudiWithSaudiMother { get; set; }

        /// <summary>
        /// Gets or sets the name of the mother.
        /// </summary>
        /// <value>The name of the mother.</value>
        public string MotherName { get; set; }

        /// <summary>
        /// Gets or sets the mother national identifier.
        /// </summary>
        /// <value>The mother national identifier.</value>
        public string MotherNationalId { get; set; }

        /// <summary>
        /// Gets or sets the mother mobile.
        /// </summary>
        /// <value>The mother mobile.</value>
        public string MotherMobile { get; set; }

        /// <summary>
        /// Gets or sets the mother identifier img URL.
        /// </summary>
        /// <value>The mother identifier img URL.</value>
        public string MotherIdImgUrl { get; set; }

        /// <summary>
        /// Gets or sets the student birth identifier img URL.
        /// </summary>
        /// <value>The student birth identifier img URL.</value>
        public string StudentBirthIdImgUrl { get; set; }

        /// <summary>
        /// The status ID and the pending flag are separate values; HasStatus combines them.
        /// </summary>
        public int SaudiMotherRequestStatusID { get; set; }
        public string SaudiMotherRejectReason { get; set; }
        /// <summary>
        /// Status ID 3 is read as rejected, the same convention as the class request in
        /// EducationWorkDTO. Both flags are computed and have no setter.
        /// </summary>
        public bool? IsRejected => (SaudiMotherRequestStatusID == 3);
        /// <summary>
        /// True while the request is pending or rejected. A null pending flag counts as not
        /// pending, so null and false behave alike here.
        /// </summary>
        public bool? HasStatus => IsSaudiMotherPendingApproval == true || SaudiMotherRequestStatusID == 3;

        public string SaudiMotherRequestStatusName { get; set; }
        public string SaudiMotherRequestStatusNameEn { get; set; }
        public bool? IsSaudiMotherPendingApproval { get; set; }

        
    }

}
