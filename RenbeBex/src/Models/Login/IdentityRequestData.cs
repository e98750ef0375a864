/*
 * Bindable models for the identity form and for account recovery. IdentityRequestData collects a
 * user's names, contacts, birth date and identity documents. Setting its Category switches the
 * IsGulf, IsBedon and IsVisitor flags, and IsValid gathers every failed check into one alert.
 * RecoveryMethod drives the recovery choice: choosing an identity type clears the typed value and
 * the chosen method and turns CanGoNext off, and choosing a method turns CanGoNext on again.
 * SendCodeRecovery builds the title and the message with the masked address for the screen shown
 * after a code is sent.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RenbeBex.Behaviors;
using RenbeBex.Services.CommonContracts;
using RenbeBex.MarkupExtension;

namespace RenbeBex.Models.Login
{
    /// <summary>
    /// Every setter here goes through the base SetProperty. Values are checked only when IsValid
    /// runs.
    /// </summary>
    public class IdentityRequestData : NotifyPropertyChange
    {
        /// <summary>
        /// IsMuqeem and IsSaudi are independent flags. If both are true, IsValid applies only the
        /// Saudi rules, because it tests IsSaudi first.
        /// </summary>
        private bool _isMuqeem;
        public bool IsMuqeem
        {
            get => _isMuqeem;
            set => SetProperty(ref _isMuqeem, value);
        }

        private bool _isSaudi;
        public bool IsSaudi
        {
            get => _isSaudi;
            set => SetProperty(ref _isSaudi, value);
        }

        private string _firstNameArabic;
        public string FirstNameArabic
        {
            get => _firstNameArabic;
            set => SetProperty(ref _firstNameArabic, value);
        }

        private string _secondNameArabic;
        public string SecondNameArabic
        {
            get => _secondNameArabic;
            set => SetProperty(ref _secondNameArabic, value);
        }

        private string _thirdNameArabic;
        public string ThirdNameArabic
        {
            get => _thirdNameArabic;
            set => SetProperty(ref _thirdNameArabic, value);
        }

        private string _fourthNameArabic;
        public string FourthNameArabic
        {
            get => _fourthNameArabic;
            set => SetProperty(ref _fourthNameArabic, value);
        }   

        /// <summary>
        /// IsValid checks this value with Validator.ValidPastDate.
        /// </summary>
        private DateTime _birthDate;
        public DateTime BirthDate
        {
            get => _birthDate;
            set => SetProperty(ref _birthDate, value);
        }

        /// <summary>
        /// Kept as a string. IsValid requires it, and requires it to be numeric, only in the Saudi,
        /// Muqeem and Gulf branches.
        /// </summary>
        private string _idNumber;
        public string IdNumber
        {
            get => _idNumber;
            set => SetProperty(ref _idNumber, value);
        }

        /// <summary>
        /// Options offered for nationality. Nationality holds the chosen one, and IsValid reports a
        /// null Nationality as not chosen in the Muqeem, Gulf and Visitor branches.
        /// </summary>
        private List<LookupValue> _nationalities;
        public List<LookupValue> Nationalities
        {
            get => _nationalities;
            set => SetProperty(ref _nationalities, value);
        }

        private LookupValue _nationality;
        public LookupValue Nationality
        {
            get => _nationality;
            set => SetProperty(ref _nationality, value);
        }

        private string _idImageUrl;
        public string IdImageUrl
        {
            get => _idImageUrl;
            set => SetProperty(ref _idImageUrl, value);
        }

        /// <summary>
        /// The DateTime default counts as not chosen. Only the Gulf branch of IsValid checks this
        /// value.
        /// </summary>
        private DateTime _idExpiryDate;
        public DateTime IdExpiryDate
        {
            get => _idExpiryDate;
            set => SetProperty(ref _idExpiryDate, value);
        }

        private List<LookupValue> _cities;
        public List<LookupValue> Cities
        {
            get => _cities;
            set => SetProperty(ref _cities, value);
        }

        private LookupValue _city;
        public LookupValue City
        {
            get => _city;
            set => SetProperty(ref _city, value);
        }

        private string _idCardImageUrl;
        public string IdCardImageUrl
        {
            get => _idCardImageUrl;
            set => SetProperty(ref _idCardImageUrl, value);
        }

        private string _qiyasId;
        public string QiyasId
        {
            get => _qiyasId;
            set => SetProperty(ref _qiyasId, value);
        }

        /// <summary>
        /// Once the new value is stored, the callback maps the category id to the three flags. Id 5
        /// makes only IsGulf true, id 4 only IsBedon and id 7 only IsVisitor. A null category or
        /// any other id leaves all three flags as they were. For example, going from id 5 to id 4
        /// clears IsGulf and sets IsBedon, and then moving to id 1 keeps IsBedon true.
        /// </summary>
        private LookupValue _category;
        public LookupValue Category
        {
            get => _category;
            set => SetProperty(ref _category, value, nameof(Category), () =>
            {
                // Guards the read of Id when the category is cleared.
                if (_category == null)
                    return;

                switch (_category.Id)
                {
                    case 5:
                        IsGulf = true;
                        IsBedon = false;
                        IsVisitor = false;
                        break;
                    case 4:
                        IsGulf = false;
                        IsBedon = true;
                        IsVisitor = false;
                        break;
                    case 7:
                        IsGulf = false;
                        IsBedon = false;
                        IsVisitor = true;
                        break;
                }
            });
        }

        /// <summary>
        /// These three flags can also be set directly, not only through Category. IsValid checks
        /// them after IsSaudi and IsMuqeem, in the order Gulf, Bedon, Visitor.
        /// </summary>
        private bool _isGulf;
        public bool IsGulf
        {
            get => _isGulf;
            set => SetProperty(ref _isGulf, value);
        }

        private bool _isBedon;
        public bool IsBedon
        {
            get => _isBedon;
            set => SetProperty(ref _isBedon, value);
        }

        private bool _isVisitor;
        public bool IsVisitor
        {
            get => _isVisitor;
            set => SetProperty(ref _isVisitor, value);
        }

        private string _email;
        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value);
        }

        private string _mobile;
        public string Mobile
        {
            get => _mobile;
            set => SetProperty(ref _mobile, value);
        }

        /// <summary>
        /// Runs every check and appends one translated bullet line for each failure, so the user
        /// sees all problems at once rather than only the first. Only one citizenship branch runs:
        /// the first of IsSaudi, IsMuqeem, IsGulf, IsBedon and IsVisitor that is true. If none is
        /// true, only the name, contact and birth-date checks apply. Returns true with no UI when
        /// nothing was appended. Otherwise it shows one alert listing the lines and returns false.
        /// </summary>
        public async Task<bool> IsValid()
        {
            var messageBuilder = new StringBuilder();

            // ─── AR NAME ──────────────────────────────────────────────────────
            if (string.IsNullOrWhiteSpace(FirstNameArabic))
                messageBuilder.AppendLine("• " + TranslateExtension.Translate("The first name must be entered"));

            // Whitespace-only names count as missing, the same as the first name above.
            if (string.IsNullOrWhiteSpace(SecondNameArabic))
                messageBuilder.AppendLine("• " + TranslateExtension.Translate("Please enter your second name.")); 

            if (string.IsNullOrWhiteSpace(ThirdNameArabic))
                messageBuilder.AppendLine("• " + TranslateExtension.Translate("Please enter the third name.")); 

            if (string.IsNullOrWhiteSpace(FourthNameArabic))
                messageBuilder.AppendLine("• " + TranslateExtension.Translate("Please enter the fourth name.")); 

            // — MOBILE & EMAIL —
            if (!Validator.NotNullValidSaudiMobileNumber(Mobile))
                messageBuilder.AppendLine("• " + TranslateExtension.Translate("\u00A0Please enter a valid mobile number.")); 
            // The two email checks don't exclude each other, so each failure adds its own line.
            if (string.IsNullOrWhiteSpace(Email))
                messageBuilder.AppendLine("• " + TranslateExtension.Translate("Email must be entered.\u00A0")); 
            if (!Validator.ValidEmailAddress(Email))
                messageBuilder.AppendLine("• " + TranslateExtension.Translate("Email must be entered correctly.")); 

            // ─── BIRTH DATE ──────────────────────────────────────────────────
            if (!Validator.ValidPastDate(BirthDate))
                messageBuilder.AppendLine("• " + TranslateExtension.Translate("The date of birth must be entered correctly\u00A0.\u00A0")); 

            // ─── BY CITIZENSHIP ───────────────────────────────────────────────
            if (IsSaudi)
            {
                // The empty check and the numeric check are separate, so each one that fails adds
                // its own line.
                if (string.IsNullOrWhiteSpace(IdNumber))
                    messageBuilder.AppendLine("• " + TranslateExtension.Translate("Please enter the Id No.")); 
                if (!Validator.IsNumber(IdNumber))
                    messageBuilder.AppendLine("• " + TranslateExtension.Translate("Please enter numbers only on the ID card box.")); 
                if (string.IsNullOrWhiteSpace(IdImageUrl))
                    messageBuilder.AppendLine("• " + TranslateExtension.Translate("Please select select ID card copy.")); 
            }
            else if (IsMuqeem)
            {
                // Same as the Saudi rules, but nationality is also required and the numeric
                // message is worded differently.
                if (Nationality == null)
                    messageBuilder.AppendLine("• " + TranslateExtension.Translate("Nationality must be chosen.")); 
                if (string.IsNullOrWhiteSpace(IdNumber))
                    messageBuilder.AppendLine("• " + TranslateExtension.Translate("Please enter the Id No.")); 
                if (!Validator.IsNumber(IdNumber))
                    messageBuilder.AppendLine("• " + TranslateExtension.Translate("A number must be entered in the ID number field\u00A0.\u00A0")); 
                if (string.IsNullOrWhiteSpace(IdImageUrl))
                    messageBuilder.AppendLine("• " + TranslateExtension.Translate("Please select select ID card copy.")); 
            }
            else if (IsGulf)
            {
                if (Nationality == null)
                    messageBuilder.AppendLine("• " + TranslateExtension.Translate("Nationality must be chosen.")); 
                if (string.IsNullOrWhiteSpace(IdNumber))
                    messageBuilder.AppendLine("• " + TranslateExtension.Translate("Please enter the Id No.")); 
                if (!Validator.IsNumber(IdNumber))
                    messageBuilder.AppendLine("• " + TranslateExtension.Translate("A number must be entered in the ID number field\u00A0.\u00A0")); 
                // Only Gulf users must pick an expiry date. An unset date still holds the DateTime
                // default.
                if (IdExpiryDate == default(DateTime))
                    messageBuilder.AppendLine("• " + TranslateExtension.Translate("The expiry date of the ID must be chosen.")); 
                if (string.IsNullOrWhiteSpace(IdImageUrl))
                    messageBuilder.AppendLine("• " + TranslateExtension.Translate("Please select select ID card copy.")); 
            }
            else if (IsBedon)
            {
                // Bedon users need only the document image. No id number or nationality is
                // checked.
                if (string.IsNullOrWhiteSpace(IdImageUrl))
                    messageBuilder.AppendLine("• " + TranslateExtension.Translate("A copy of the mobility card must be entered\u00A0.\u00A0")); 
            }
            else if (IsVisitor)
            {
                // Visitors need a nationality and an image, but no id number.
                if (Nationality == null)
                    messageBuilder.AppendLine("• " + TranslateExtension.Translate("Nationality must be chosen.")); 
                if (string.IsNullOrWhiteSpace(IdImageUrl))
                    messageBuilder.AppendLine("• " + TranslateExtension.Translate("An image must be chosen from the border card.")); 
            }
           
            // ─── EVAL ─────────────────────────────────────────────────────────
            var validator = messageBuilder.ToString();
            // Every appended line starts with a bullet, so any failure makes this text non-blank.
            if (string.IsNullOrWhiteSpace(validator))
                return true;

            // The method returns false only after the awaited alert task completes.
            await UserDialogs.Instance.NewAlertAsync(validator, TranslateExtension.Translate("Error"), TranslateExtension.Translate("OK"));

            return false;
        }
    }

    /// <summary>
    /// Holds the account-recovery choice: the identity type, the value the user types for it and
    /// the chosen recovery method, plus flags the view binds to.
    /// </summary>
    public class RecoveryMethod : NotifyPropertyChange
    {
        #region Data Members      
        private LookupValue _identityType;
        public LookupValue IdentityType
        {
            get => _identityType;
            set => SetProperty(ref _identityType, value, nameof(IdentityType), () => IdentityTypeChanged());
        }

        /// <summary>
        /// Clears everything tied to the previous type. It marks a type as chosen, clears the typed
        /// value and its valid flag, clears the chosen method and turns CanGoNext off. Then it
        /// picks the field label. Citizen and Muqeem ask for an id or residency number and set
        /// HasNoIdentity false. Bedon, GulfCitizen and Visitor ask for an e-mail and set
        /// HasNoIdentity true.
        /// </summary>
        private void IdentityTypeChanged()
        {
            if (IdentityType == null)
                return;

            // Casts the lookup Id to the IdentityType enum without a range check. An id that no
            // case matches keeps the previous label and HasNoIdentity.
            var identityType = (IdentityType) IdentityType.Id;

            IsIdentityTypeSelected = true;
            IsIdentityValid = false;
            IdentityValue = null;

            // The SelectedRecoveryMethod callback only ever sets CanGoNext true, so clearing the
            // method alone would not turn it off. That is why CanGoNext is reset right after.
            SelectedRecoveryMethod = null;
            CanGoNext = false;

            // Checking
            switch (identityType)
            {
                case RenbeBex.Services.CommonContracts.IdentityType.Citizen:
                    IdentityMessage = TranslateExtension.Translate("ID Number");
                    HasNoIdentity = false;
                   
                    break;

                case RenbeBex.Services.CommonContracts.IdentityType.Muqeem:
                    IdentityMessage = TranslateExtension.Translate("Residency No.");
                    HasNoIdentity = false;
                  
                    break;

                case RenbeBex.Services.CommonContracts.IdentityType.Bedon:
                case RenbeBex.Services.CommonContracts.IdentityType.GulfCitizen:
                case RenbeBex.Services.CommonContracts.IdentityType.Visitor:
                    IdentityMessage = TranslateExtension.Translate("E-mail");
                    HasNoIdentity = true;
                   
                    break;
            }
        }

        private bool _hasIdentity;
        public bool HasIdentity
        {
            get => _hasIdentity;
            set => SetProperty(ref _hasIdentity, value);
        }

        private bool _hasNoIdentity;
        public bool HasNoIdentity
        {
            get => _hasNoIdentity;
            set => SetProperty(ref _hasNoIdentity, value);
        }

        private string _identityMessage;
        public string IdentityMessage
        {
            get => _identityMessage;
            set => SetProperty(ref _identityMessage, value);
        }

        /// <summary>
        /// Any edit resets IsIdentityValid, so a value checked earlier must be checked again once
        /// it changes. The reset in IdentityTypeChanged triggers this too.
        /// </summary>
        private string _identityValue;
        public string IdentityValue
        {
            get => _identityValue;
            set => SetProperty(ref _identityValue, value, nameof(IdentityValue), () => IsIdentityValid = false);
        }

        // Identity Verifiaction '3'
        public const int EmailRecovery = 1;
        /// <summary>
        /// These values match the Id of the RecoveryMethods entries below.
        /// </summary>
        public const int MobileRecovery = 2;
        public const int IdentityRecovery = 3;

        /// <summary>
        /// The labels are translated once, when each instance is created. To show other labels,
        /// assign a new list through RecoveryMethods.
        /// </summary>
        private List<LookupValue> _recoveryMethods = new List<LookupValue>
        {
            new LookupValue() { Name = TranslateExtension.Translate("E-mail"), Id = 1 },
            new LookupValue() { Name = TranslateExtension.Translate("cell phone"), Id = 2 },
            new LookupValue() { Name = TranslateExtension.Translate("Identity verification (I do not remember email or mobile)"), Id = 3 },
        };
        public List<LookupValue> RecoveryMethods
        {
            get => _recoveryMethods;
            set => SetProperty(ref _recoveryMethods, value);
        }

        private LookupValue _selectedRecoveryMethod;
        /// <summary>
        /// Choosing a non-null method turns CanGoNext on. Setting null leaves it unchanged, and
        /// only IdentityTypeChanged turns it off.
        /// </summary>
        public LookupValue SelectedRecoveryMethod
        {
            get => _selectedRecoveryMethod;
            set => SetProperty(ref _selectedRecoveryMethod, value, nameof(SelectedRecoveryMethod), () =>
            {
                if (_selectedRecoveryMethod != null)
                    CanGoNext = true;
            });
        }

        private bool _isIdentityValid;
        public bool IsIdentityValid
        {
            get => _isIdentityValid;
            set => SetProperty(ref _isIdentityValid, value);
        }

        /// <summary>
        /// Set true on the first non-null identity type. Nothing in this class sets it back to
        /// false.
        /// </summary>
        private bool _isIdentityTypeSelected;
        public bool IsIdentityTypeSelected
        {
            get => _isIdentityTypeSelected;
            set => SetProperty(ref _isIdentityTypeSelected, value);
        }

        private bool _canGoNext;
        public bool CanGoNext
        {
            get => _canGoNext;
            set => SetProperty(ref _canGoNext, value);
        }

        #endregion
    }
  
    /// <summary>
    /// Texts for the screen shown after a recovery code is sent. Title and Message are worked out
    /// on every read from Type and the stored email or mobile. Type is a plain auto-property, so
    /// changing it raises no notification for Title or Message.
    /// </summary>
    public class SendCodeRecovery : NotifyPropertyChange
    {
        #region Data Members

        public RecoveryMethodType Type { get; set; }

        public string Title
        {
            get
            {
                // Email, Mobile and Birthdate each have their own heading. Any other Type gets a
                // generic translated "Title".
                switch (Type)
                {
                    case RecoveryMethodType.Email:
                        return TranslateExtension.Translate("Email verification");

                    case RecoveryMethodType.Mobile:
                        return TranslateExtension.Translate("Verify your mobile number");

                    case RecoveryMethodType.Birthdate:
                        return TranslateExtension.Translate("activate the account");

                    default:
                        return TranslateExtension.Translate("Title");
                }
            }
        }

        private string PrefixHide(string input)
        {
            var charArray = input.ToCharArray();

            var indexOfAt = input.IndexOf('@');

            if (indexOfAt == -1)
                indexOfAt = input.Length;

            for (int i = 2; i < indexOfAt - 2; i++)
            {
                charArray[i] = '*';
            }

            return new string(charArray);
        }
        /// <summary>
        /// Fills the translated template with the masked email or mobile, so UserEmail or
        /// UserMobile must be set before Message is read for those types. Every other Type,
        /// including Birthdate, returns a fixed translated key.
        /// </summary>
        public string Message
        {
            get
            {
                switch (Type)
                {
                    case RecoveryMethodType.Email:
                        return string.Format(TranslateExtension.Translate("To recover your account, a message has been sent to your email {0} with the recovery code. It may take about two minutes for your email to arrive.\u00A0We hope to check your inbox and bulk mail"), PrefixHide(UserEmail));

                    case RecoveryMethodType.Mobile:
                        return string.Format(TranslateExtension.Translate("To recover your account, an SMS message with the recovery code has been sent to the mobile {0}. It may take about two minutes for the message to reach your mobile phone."), PrefixHide(UserMobile));

                    default:
                        return TranslateExtension.Translate("SendCodeRecovery_Message_Nothing");
                }
            }
        }

        public string UserEmail { get; set; }
        public string UserMobile { get; set; }

        public long UserId { get; set; }

        #endregion
    }
}
