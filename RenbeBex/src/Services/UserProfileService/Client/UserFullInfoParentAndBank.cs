using RenbeBex.MarkupExtension;
using System;
using Newtonsoft.Json;
using RenbeBex.Models;
using Xamarin.Forms;
using XamForms.Enhanced.Extensions;

namespace RenbeBex.Services.UserProfileService.Client
{
    /// <summary>
    /// Aggregate of a user's profile with nested education, guardian, bank and contact parts. Only
    /// IsSaudiMother raises change notifications; the other setters are plain auto-properties.
    /// </summary>
    [Serializable]
    public class UserFullInfoParentAndBank : NotifyPropertyChange
    {
        /// <summary>
        /// Gets or sets the is saudi mother pending approval.
        /// </summary>
        /// <value>The is saudi mother pending approval.</value>
        public bool? IsSaudiMotherPendingApproval { get; set; }

        /// <summary>
        /// Gets or sets the name of the saudi mother request status.
        /// </summary>
        /// <value>The name of the saudi mother request status.</value>
        public string SaudiMotherRequestStatusName { get; set; }

        /// <summary>
        /// Gets or sets the name of the saudi mother request status en.
        /// </summary>
        /// <value>The name of the saudi mother request status en.</value>
        public string SaudiMotherRequestStatusNameEn { get; set; }

        /// <summary>
        /// Gets or sets the user identifier.
        /// </summary>
        /// <value>The user identifier.</value>
        public Int64 UserID { get; set; }

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        /// <value>The email.</value>
        public String Email { get; set; }


        /// <summary>
        /// Gets or sets the gender.
        /// </summary>
        /// <value>The gender.</value>
        public bool Gender { get; set; }


        /// <summary>
        /// Display form of Gender: false shows as the translated "Female", true as the translated
        /// "Male".
        /// </summary>
        public string GenderText
        {
            get
            {
                if (Gender == false)
                    return "Female".Translate();
                else
                    return "Male".Translate();
            }

            set
            {
                // Compares against the translated "Male" text, so any other string, including null
                // or text in another language, sets Gender to false.
                Gender = value == "Male".Translate();
            }
        }

        /// <summary>
        /// Gets or sets the birth date.
        /// </summary>
        /// <value>The birth date.</value>
        public DateTime? BirthDate { get; set; }

        /// <summary>
        /// Gets or sets the birth date hijri.
        /// </summary>
        /// <value>The birth date hijri.</value>
        public String BirthDateHijri { get; set; }

        /// <summary>
        /// Gets or sets the type of the account.
        /// </summary>
        /// <value>The type of the account.</value>
        public UserProfileGenService.AccountType AccountType { get; set; }

        /// <summary>
        /// Gets or sets the nationality.
        /// </summary>
        /// <value>The nationality.</value>
        public RenbeBex.Services.CommonLookups.LookUp Nationality { get; set; }

        /// <summary>
        /// Gets or sets the mobile.
        /// </summary>
        /// <value>The mobile.</value>
        public String Mobile { get; set; }

        /// <summary>
        /// Gets or sets the yakeen identifier.
        /// </summary>
        /// <value>The yakeen identifier.</value>
        public Decimal? YakeenID { get; set; }

        /// <summary>
        /// Kept out of JSON because it only mirrors YakeenID and has no setter.
        /// </summary>
        [JsonIgnore]
        /// <summary>
        /// Gets or sets the yakeen identifier string.
        /// </summary>
        /// <value>The yakeen identifier string.</value>
        public string YakeenIDString
        {
            get
            {
                // The cast to long drops any fractional part, and "D" writes plain digits with no
                // separators, so 1234567890.0 becomes "1234567890". A value outside the long range
                // throws OverflowException. When unset, the result is an empty string.
                if (YakeenID.HasValue)
                    return ((long)YakeenID.Value).ToString("D");
                else return string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        /// <value>The first name.</value>
        public String FirstName { get; set; }

        /// <summary>
        /// Gets or sets the second name.
        /// </summary>
        /// <value>The second name.</value>
        public String SecondName { get; set; }

        /// <summary>
        /// Gets or sets the third name.
        /// </summary>
        /// <value>The third name.</value>
        public String ThirdName { get; set; }

        /// <summary>
        /// Gets or sets the family name.
        /// </summary>
        /// <value>The family name.</value>
        public String FamilyName { get; set; }

        /// <summary>
        /// Gets or sets the name of the high tribe.
        /// </summary>
        /// <value>The name of the high tribe.</value>
        public String SubtribeName { get; set; }

        /// <summary>
        /// An assigned non-empty name wins over the composed one. Assigning null or "" goes back to
        /// composing the name from its parts.
        /// </summary>
        private string _fullName = "";
        /// <summary>
        /// Gets or sets the name of the full.
        /// </summary>
        /// <value>The name of the full.</value>
        public string FullName
        {
            get
            {
                if (string.IsNullOrEmpty(_fullName))
                {
                    // Without a first name the result is null, not empty, even when other parts
                    // are present. ToString passes this null on.
                    if (this.FirstName.IsNullOrEmpty())
                        return null;

                    // Each part is trimmed and empty parts are skipped, so "A ", null, " B" yields
                    // "A B".
                    return FirstName.Trim() +
                   (this.SecondName.IsNullOrEmpty() ? "" : (" " + SecondName.Trim())) +
                   (this.ThirdName.IsNullOrEmpty() ? "" : " " + ThirdName.Trim()) +
                   (this.FamilyName.IsNullOrEmpty() ? "" : " " + FamilyName.Trim()) +
                   (this.SubtribeName.IsNullOrEmpty() ? "" : " " + SubtribeName.Trim());
                }
                return _fullName;
            }
            set
            {
                _fullName = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the english first.
        /// </summary>
        /// <value>The name of the english first.</value>
        public String EnglishFirstName { get; set; }

        /// <summary>
        /// Gets or sets the name of the english second.
        /// </summary>
        /// <value>The name of the english second.</value>
        public String EnglishSecondName { get; set; }

        /// <summary>
        /// Gets or sets the name of the english third.
        /// </summary>
        /// <value>The name of the english third.</value>
        public String EnglishThirdName { get; set; }

        /// <summary>
        /// Gets or sets the name of the english family.
        /// </summary>
        /// <value>The name of the english family.</value>
        public String EnglishFamilyName { get; set; }

        /// <summary>
        /// Gets the name of the english full.
        /// </summary>
        /// <value>The name of the english full.</value>
        public string EnglishFullName
        {
            get
            {
                // Unlike FullName, this returns empty rather than null when the first name is
                // missing, and it has no subtribe part.
                if (this.EnglishFirstName.IsNullOrEmpty())
                    return string.Empty;

                return EnglishFirstName.Trim() +
                       (this.EnglishSecondName.IsNullOrEmpty() ? "" : " " + EnglishSecondName.Trim()) +
                       (this.EnglishThirdName.IsNullOrEmpty() ? "" : " " + EnglishThirdName.Trim()) +
                       (this.EnglishFamilyName.IsNullOrEmpty() ? "" : " " + EnglishFamilyName.Trim());
            }
        }

        /// <summary>
        /// Gets or sets the residence city.
        /// </summary>
        /// <value>The residence city.</value>
        public RenbeBex.Services.CommonLookups.LookUp ResidenceCity { get; set; }

        /// <summary>
        /// Gets or sets the name of the residence other city.
        /// </summary>
        /// <value>The name of the residence other city.</value>
        public String ResidenceOtherCity { get; set; }

        /// <summary>
        /// Gets or sets the home phone.
        /// </summary>
        /// <value>The home phone.</value>
        public String HomePhone { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is yakeen.
        /// </summary>
        /// <value><c>true</c> if this instance is yakeen; otherwise, <c>false</c>.</value>
        public bool? IsYakeen { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is muqeem.
        /// </summary>
        /// <value><c>true</c> if this instance is muqeem; otherwise, <c>false</c>.</value>
        public bool? IsMuqeem { get; set; }


        /// <summary>
        /// Gets or sets the iqama identifier.
        /// </summary>
        /// <value>The iqama identifier.</value>
        public string IqamaID { get; set; }

        /// <summary>
        /// Null until the first read. The getter fills it once and keeps it.
        /// </summary>
        private UserProfileGenService.UserVerificationType? _verificationType = null;
        /// <summary>
        /// Gets or sets the type of the verification.
        /// </summary>
        /// <value>The type of the verification.</value>
        public UserProfileGenService.UserVerificationType VerificationType
        {
            get {
                // Derived only on the first read. After that, changing IsYakeen or IsMuqeem has no
                // effect; only the setter changes the value.
                if (_verificationType == null)
                {
                    // Yakeen takes precedence when both flags are true. A null flag counts as
                    // false, and with neither flag set the type is User.
                    if (IsYakeen != null && IsYakeen.Value == true)
                        _verificationType = UserProfileGenService.UserVerificationType.Yakeen;
                    else if (IsMuqeem != null && IsMuqeem.Value == true)
                        _verificationType = UserProfileGenService.UserVerificationType.Muqeem;
                    else
                        _verificationType = UserProfileGenService.UserVerificationType.NotVerified;
                }
                return _verificationType.Value;
            }
            set {
                _verificationType = value;
            }
        }



        private bool? _isSaudiMother = null;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is saudi mother.
        /// </summary>
        /// <value><c>true</c> if this instance is saudi mother; otherwise, <c>false</c>.</value>
        public bool? IsSaudiMother
        {
            get { return _isSaudiMother; }
            // SetProperty raises the change notification so bound views update.
            set { SetProperty(ref _isSaudiMother, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [account activation].
        /// </summary>
        /// <value><c>true</c> if [account activation]; otherwise, <c>false</c>.</value>
        public bool? AccountActivation { get; set; }

        /// <summary>
        /// Returns a <see cref="T:System.String" /> that represents the current <see cref="T:System.Object" />.
        /// </summary>
        /// <returns>A <see cref="T:System.String" /> that represents the current <see cref="T:System.Object" />.</returns>
        public override string ToString()
        {
            // May return null when FirstName is empty.
            return this.FullName;
        }


        public Int64? SchoolMinistryID { get; set; }
        public Int32? OldClassID { get; set; }

        public EducationWorkDTO userEducation { get; set; }

        public UserGuardianDTO userGuardian { get; set; }

        /// <summary>
        /// Gets or sets the bank account.
        /// </summary>
        /// <value>The bank account.</value>
        public UserBankAccountDTO userBankAccount { get; set; }
        public UserContactDTO UserContact { get; set; }

        /// <summary>
        /// These flags all derive from VerificationType, so reading any of them fixes its cached
        /// value. IsVisitor is true for User and for any type other than Yakeen and Muqeem.
        /// </summary>
        public bool IsSaudi { get => this.VerificationType == UserProfileGenService.UserVerificationType.Yakeen; }
        public bool IsNotSaudi => this.VerificationType != UserProfileGenService.UserVerificationType.Yakeen;
        public bool IsMoqeem { get => this.VerificationType == UserProfileGenService.UserVerificationType.Muqeem;}
        public bool IsSaudiOrMoqeem => this.VerificationType == UserProfileGenService.UserVerificationType.Yakeen || this.VerificationType == UserProfileGenService.UserVerificationType.Muqeem;
        public bool IsVisitor => this.VerificationType != UserProfileGenService.UserVerificationType.Yakeen && this.VerificationType != UserProfileGenService.UserVerificationType.Muqeem;
    }
}
