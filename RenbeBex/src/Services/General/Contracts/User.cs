/*
 * User profile model returned by Login and GetUserByEmailOrIdentity. Most members are plain
 * JSON-mapped values. Derived read-only members compute display text and flags from
 * VerificationType, Gender, Types and YakeenID. The class inherits NotifyPropertyChange, but only
 * Mobile and SetPropertye raise change notifications. JsonIgnore marks members that are derived or
 * kept only on the client.
 */
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General;
using RenbeBex.Services.General.Contracts;
using Newtonsoft.Json;
using Plugin.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace RenbeBex.Services.General.Contracts
{
    public class User : NotifyPropertyChange
    {
        /// <summary>
        /// Shows EnglishFullName unless the app flow direction is RightToLeft, where FullName is
        /// shown.
        /// </summary>
        public string FullNameDisplay => AppSettings.FlowDirection != Xamarin.Forms.FlowDirection.RightToLeft ? EnglishFullName : FullName;
        public int UserId { get; set; }
        public string SubtribeName { get; set; }
		/// <summary>
		/// The getter joins the four name parts with single spaces, so null parts leave extra
		/// spaces. The setter splits on spaces and drops empty entries. With fewer than four parts
		/// it changes nothing, and parts past the fourth are ignored, e.g. "A B C D E" sets
		/// FirstName A through FamilyName D.
		/// </summary>
		public string FullName
        {

            get
            {
                return $"{FirstName} {SecondName} {ThirdName} {FamilyName}";
            }
            set
            {
                if (value == null) return;
                var arr = value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (arr.Length <= 3)
                {
                    return;
                }
                else
                {
                    FamilyName = arr[3];
                    ThirdName = arr[2];
                    SecondName = arr[1];
                    FirstName = arr[0];
                }

            }
        }

        public string EnglishFirstName { get; set; }
        public string EnglishSecondName { get; set; }
        public string EnglishThirdName { get; set; }
        public string EnglishFamilyName { get; set; }

        /// <summary>
        /// Read-only and joined the same way as FullName, so it cannot be set as a whole.
        /// </summary>
        public string EnglishFullName
        {
            get { return $"{EnglishFirstName} {EnglishSecondName} {EnglishThirdName} {EnglishFamilyName}"; }
        }

        public string BirthPlace { get; set; }
        public LookupValue BirthCountry { get; set; }
        public string Age { get; set; }
        public string IsAlive { get; set; }
        public LookupValue ResidenceCountry { get; set; }
        public string ResidenceArea { get; set; }
        public LookupValue ResidenceCity { get; set; }
        public string ResidenceOtherCity { get; set; }
        public string PostalCode { get; set; }
        public string MailBoxNumber { get; set; }
        public string HomePhone { get; set; }
        public string Fax { get; set; }
        public string IsYakeen { get; set; }
        public string YakeenIssuePlace { get; set; }
        public string YakeenIssueHijriDate { get; set; }
        public string YakeenExpirationHijriDate { get; set; }
        public bool? IsMuqeem { get; set; }
        /// <summary>
        /// Derived only from VerificationType 3, independent of the stored IsMuqeem value.
        /// </summary>
        public bool IsMuqeemm => VerificationType == 3;
        /// <summary>
        /// True for every code except 2 and 3, including 0, 1 and unknown values.
        /// </summary>
        public bool IsVistor => VerificationType != 3 && VerificationType != 2;
        public string IqamaID { get; set; }
        public string IqamaIssuePlace { get; set; }
        public string IqamaIssueDate { get; set; }
        public string IqamaExpirationDate { get; set; }
        public int VerificationType { get; set; }
        /// <summary>
        /// Codes 5 to 7 extend the list in the inline comment, and any other number yields the
        /// translated "NO DATA".
        /// </summary>
        [JsonIgnore]
        public string VerificationString
        {
            get
            {
                //0: Any value #1: Unrealized #2: Saudi 3: resident #4: without
                switch (VerificationType)
                {
                    case 0:
                        return "Any value".Translate();
                    case 1:
                        return "Unrealized".Translate();
                    case 2:
                        return "Saudi".Translate();
                    case 3:
                        return "resident".Translate();
                    case 4:
                        return "without".Translate();
                    case 5:
                        return "Gulf".Translate();
                    case 6:
                        return "Resident - Expired".Translate();
                    case 7:
                        return "visitor".Translate();
                    default:
                        return "NO DATA".Translate();
                }
            }
        }
        public string VerificationDate { get; set; }
        public bool? IsSaudiMother { get; set; }
        public bool? MobileActivation { get; set; }
        public bool? EmailActivation { get; set; }
        public AccountType AccountType { get; set; }
        public string AccountActivation { get; set; }
        public string IsActiveDirectoryEnabled { get; set; }
        public string ActiveDirectoryGuid { get; set; }
        public string ActivationByID { get; set; }
        public string Activation { get; set; }
        public string UserPassportNumber { get; set; }
        public string UserPassportExpireDate { get; set; }
        public User UpdatedBy { get; set; }
        public string Temp { get; set; }
        public string PersonalImageUrl { get; set; }
        public string LastLoginDate { get; set; }
        public string LastUpdated { get; set; }
        public string SchoolMinistryID { get; set; }
        public string ClassID { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
        public bool Gender { get; set; }
        /// <summary>
        /// Gender false reads as Female and true as Male. Setting any text other than the
        /// translated "Male" stores false, so the comparison depends on the current language.
        /// </summary>
        public string GenderText { get { if (Gender == false) return "Female".Translate(); else return "Male".Translate(); } set { Gender = value == "Male".Translate(); } }
        public string BirthDate { get; set; }
        public string BirthDateHijri { get; set; }
        public LookupValue Nationality { get; set; }
        /// <summary>
        /// Backing field for Mobile, the only property here whose setter calls SetProperty to
        /// notify bindings.
        /// </summary>
        string _mobile;
        public string Mobile { get { return _mobile; } set { SetProperty(ref _mobile, value); } }
        public string FirstName { get; set; }
        public string SecondName { get; set; }
        public string ThirdName { get; set; }
        public string FamilyName { get; set; }
        public long? YakeenID { get; set; }
        public string EmailActivationCode { get; set; }
        public string MobileActivationCode { get; set; }
        public List<int> Types { get; set; }
        /// <summary>
        /// Looks up Types[0] in DummyData.UserTypes; later entries in Types are not used. Returns
        /// null when Types is null or empty, or when no entry has that Id.
        /// </summary>
        [JsonIgnore]
        public string TypeString => DummyData.UserTypes.FirstOrDefault(x => Types != null && Types.Count > 0 && x.Id == Types[0])?.Name;
        public string OtherType { get; set; }
        public string Updated { get; set; }
        public string IsCollaborator { get; set; }
        public bool? IsResidenceConFirm { get; set; }
        public int ID { get; set; }
        public string Created { get; set; }

        public string SchoolName { get; set; }

        public LookupValue ClassName { get; set; }
        public LookupValue SchoolType { get; set; }

        public int? QiyasDegree { get; set; }
        /// <summary>
        /// Prefers YakeenID formatted as plain digits ("D", e.g. 12345 gives "12345"), falling back
        /// to IqamaID, which may be null.
        /// </summary>
        [JsonIgnore]
        public string IdNumber
        {
            get
            {
                if (YakeenID != null)
                {
                    return YakeenID.Value.ToString("D");
                }

                return IqamaID;
            }
        }

        public string NationalID { get; set; }
        /// <summary>
        /// True only for VerificationType 2.
        /// </summary>
        [JsonIgnore]
        public bool IsCitizen => VerificationType == 2;
        /// <summary>
        /// The getter recomputes from VerificationType &gt; 1 on each read and overwrites
        /// _isIdentityConfirmed before returning it, e.g. 2 gives true and 0 or 1 give false.
        /// </summary>
        [JsonIgnore]
        public bool IsIdentityConfirmed
        {
            get
            {
                _isIdentityConfirmed = VerificationType > 1;
                return _isIdentityConfirmed;
            }
            set { _isIdentityConfirmed = value; }
        }
        bool _isIdentityConfirmed;

        /// <summary>
        /// Assigns the value through the setter delegate obtained for propName, then raises a
        /// change notification under the same name. This lets properties whose own setters do not
        /// notify update bindings.
        /// </summary>
        public void SetPropertye<T>(string propName, T propValue)
        {
            var val = GetterSetterHelper.GetPropSetter<User, T>(propName);
            val(this, propValue);
            OnPropertyChanged(propName);
        }
        /// <summary>
        /// Client-side list excluded from JSON and started empty.
        /// </summary>
        [JsonIgnore]
        public List<ServiceSimpleInfo> EvvalixServices { get; set; } = new List<ServiceSimpleInfo>();
    }
}
