/*
 * Holds a user's full profile as one flat record: login data, names in Arabic and English, gender,
 * birth data, nationality and residence, identity numbers with expiry, and activation flags.
 */
using System;

namespace RenbeBex.Models.General
{
    public class ProfileInfo
    {
        #region Public Properties

        public long UserID { get; set; }

        public string UserName { get; set; }

        public string UserEmailAddress { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// The Arabic names have a subtribe part that the English names lack.
        /// </summary>
        public string UserArabicFirstName { get; set; }

        public string UserArabicSecondName { get; set; }

        public string UserArabicThirdName { get; set; }

        public string UserArabicFamilyName { get; set; }

        public string UserArabicSubtribeName { get; set; }

        public string UserEnglishFirstName { get; set; }

        public string UserEnglishSecondName { get; set; }

        public string UserEnglishThirdName { get; set; }

        public string UserEnglishFamilyName { get; set; }

        public bool UserGender { get; set; }

        /// <summary>
        /// The birth date is kept twice, as a Hijri string and as a DateTime, and nothing here
        /// keeps the two in step.
        /// </summary>
        public string UserHijriBirthdate { get; set; }

        public DateTime UserBirthDate { get; set; }

        public int UserNationalityID { get; set; }

        public bool IsCollaborator { get; set; }

        public string Mobile { get; set; }

        public string ProfileType { get; set; }

        public string OtherType { get; set; }

        public string UserBirthPlace { get; set; }

        public int UserResidenceID { get; set; }

        public int ResidenceAreaID { get; set; }

        public int ResidenceCities { get; set; }

        /// <summary>
        /// The person id is a decimal rather than a string, so leading zeros are not kept.
        /// </summary>
        public decimal UserPersonID { get; set; }

        public string ResidenceNumber { get; set; }

        /// <summary>
        /// Expiry dates are plain strings, unlike CreateDate and UserBirthDate.
        /// </summary>
        public string UserPersonIDHijriExpirationDate { get; set; }

        public string ResidenceNumberExpireDate { get; set; }

        public DateTime CreateDate { get; set; }

        public bool EmailActivation { get; set; }

        public bool SmsActivation { get; set; }

        public int VerificationType { get; set; }

        #endregion Public Properties
    }
}
