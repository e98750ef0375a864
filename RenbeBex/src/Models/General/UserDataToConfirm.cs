/*
 * Holds a subset of the user profile fields, typed as in ProfileInfo: nationality, residence and
 * city, the four Arabic names, residence number, Hijri and Gregorian birth dates, and the person
 * id.
 */
using System;

namespace RenbeBex.Models.General
{
    public class UserDataToConfirm
    {
        public int UserNationalityId { get; set; }
        public int UserResidenceId { get; set; }
        public int ResidenceCities { get; set; }
        public string UserArabicFirstName { get; set; }
        public string UserArabicSecondName { get; set; }
        public string UserArabicThirdName { get; set; }
        public string UserArabicFamilyName { get; set; }
        public string ResidenceNumber { get; set; }
        public string UserHijriBirthdate { get; set; }
        public DateTime UserBirthDate { get; set; }
        public decimal UserPersonId { get; set; }
    }
}
