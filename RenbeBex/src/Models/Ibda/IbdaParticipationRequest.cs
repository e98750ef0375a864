/*
 * Holds one user's participation details: where they live, their school placement, their own
 * contact numbers and their guardian's details.
 */
namespace RenbeBex.Models.Ibda
{
    public class IbdaParticipationRequest
    {
        #region Data Members

        public long UserID { get; set; }
        public int ResidenceCities { get; set; }
        public int EducationAdministrationID { get; set; }
        public int EducationalLevelID { get; set; }
        public int SchoolID { get; set; }
        public int ClassID { get; set; }
        public int EducationalRecordID { get; set; }

        public string MobileNumber { get; set; }
        public string PhoneNumber { get; set; }

        public string GurdianName { get; set; }
        public int GurdianKinshipTypeID { get; set; }
        /// <summary>
        /// This is a long, while MobileNumber and PhoneNumber are strings, so callers must convert
        /// between the two forms.
        /// </summary>
        public long GurdianMobileNumber { get; set; }
        public string GurdianEmailAddress { get; set; }

        #endregion
    }
}
