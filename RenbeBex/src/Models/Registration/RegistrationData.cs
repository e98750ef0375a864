/*
 * Backs the account-creation form: email and password each with a confirmation copy, mobile
 * number, user type, sex, nationality, date of birth and two agreement checkboxes. Selecting a
 * UserType with Id 5 makes an extra free-text field visible through IsUserTypeTextVisible.
 * LoadLookups fills Nationalities from a LookupClient inside ServiceCaller. Validate builds one
 * combined error text from all failing rules, shows it in a single alert, and returns true only
 * when nothing failed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenbeBex.Behaviors;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.LookupService;
using static Acr.UserDialogs.UserDialogs;

namespace RenbeBex.Models.Registration
{
    public class RegistrationData : NotifyPropertyChange
    {
        private string _email;
        private string _emailRetype;
        private string _passwordRetype;
        private string _password;
        private string _mobileNumber;

        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value);
        }

        public string EmailRetype
        {
            get => _emailRetype;
            set => SetProperty(ref _emailRetype, value);
        }

        public string PasswordRetype
        {
            get => _passwordRetype;
            set => SetProperty(ref _passwordRetype, value);
        }

        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        public string MobileNumber
        {
            get => _mobileNumber;
            set => SetProperty(ref _mobileNumber, value);
        }

        public LookupValue UserType
        {
            get => _userType;
            // For a non-null value, IsUserTypeTextVisible becomes true when Id is 5 and false for
            // any other Id. Setting null leaves the visibility as it was.
            set => SetProperty(ref _userType, value, nameof(UserType), () =>
            {
                if (_userType != null)
                {
                    IsUserTypeTextVisible = _userType.Id == 5;
                }
            });
        }

        public LookupValue Sex
        {
            get => _sex;
            set => SetProperty(ref _sex, value);
        }

        /// <summary>
        /// Starts as a placeholder with Id 0 rather than null, so Validate's null check fails only
        /// once UserType is set to null.
        /// </summary>
        private LookupValue _userType = new LookupValue {Id = 0};
        private LookupValue _sex;

        public bool ShowNationality
        {
            get => _showNationality;
            set => SetProperty(ref _showNationality, value);
        }
        /// <summary>
        /// Defaults to true, so nationality is required in Validate unless this is switched off.
        /// </summary>
        private bool _showNationality = true;

        private List<LookupValue> _nationalities;
        private LookupValue _nationality;
        private bool _isCheckTwoSelected;
        private bool _isCheckOneSelected;

        public List<LookupValue> Nationalities
        {
            get => _nationalities;
            set => SetProperty(ref _nationalities, value);
        }

        public LookupValue Nationality
        {
            get => _nationality;
            set => SetProperty(ref _nationality, value);
        }

        public bool IsCheckTwoSelected
        {
            get => _isCheckTwoSelected;
            set => SetProperty(ref _isCheckTwoSelected, value);
        }

        public bool IsCheckOneSelected
        {
            get => _isCheckOneSelected;
            set => SetProperty(ref _isCheckOneSelected, value);
        }

        private readonly LookupClient _lookupClient = new LookupClient();

        /// <summary>
        /// Every rule runs and failures are concatenated. Most translation keys carry their own
        /// leading CRLF, which is how the messages end up on separate lines in the alert.
        /// </summary>
        public async Task<bool> Validate()
        {
            var errors = "";
            if (!Validator.ValidEmailAddress(Email))
            {
                errors +=
                    $"{TranslateExtension.Translate("Email must be entered correctly.")}";
            }

            if (!Equals(Email, EmailRetype))
            {
                errors +=
                    $"{TranslateExtension.Translate("\r\n It must be the same value for email and email confirmation")}";
            }

            if (!Validator.ValidPastDate(DateOfBirth))
            {
                errors +=
                    $"{TranslateExtension.Translate("\r\n The date of birth must be chosen so that it is older than today's date")}";
            }

            // An unfilled password adds only the "enter your password" message. The detailed rule
            // check runs only on a filled password, and its returned text, which is empty when
            // every rule passes, is appended with a trailing CRLF.
            if (Validator.IsFilled(Password) == false)
            {
                errors +=
                    $"{TranslateExtension.Translate("\r\n You must enter your password.")}";
            }
            else
            {
                string passErrors = Validator.CheckValidPassword(Password);
                if (!string.IsNullOrEmpty(passErrors))
                {
                    errors += $"{passErrors}\r\n";
                }
            }

            // Runs regardless of the checks above, so a mismatch is still reported when the
            // password itself was rejected.
            if (!Equals(Password, PasswordRetype))
            {
                errors +=
                    $"{TranslateExtension.Translate("\r\n The same password must be repeated in the password confirmation box")}";
            }

            if (!Validator.NotNullValidSaudiMobileNumber(MobileNumber))
            {
                errors +=
                    $"{TranslateExtension.Translate("* you must enter a valid mobile number.")}";
            }

            if (UserType is null)
            {
                errors +=
                    $"{TranslateExtension.Translate("\r\n you must choose the user type.")}";
            }

            if (ShowNationality && Nationality is null)
            {
                errors +=
                    $"{TranslateExtension.Translate("\r\n nationality must be chosen.\r\n")}";
            }

            // Both agreement boxes must be ticked; either one unticked adds the same single
            // message.
            if (IsCheckOneSelected == false || IsCheckTwoSelected == false)
            {
                errors +=
                    $"{TranslateExtension.Translate("\r\n the terms must be approved.")}";
            }

            if (errors == "")
            {
                return true;
            }
            else
            {
                await Instance.NewAlertAsync(errors, TranslateExtension.Translate("Error"),
                    TranslateExtension.Translate("OK"));
                return false;
            }
        }

        private DateTime _dateOfBirth;
        private bool _hasIdentity;
        private bool _isUserTypeTextVisible;
        private string _userTypeText;

        /// <summary>
        /// This is a non-nullable DateTime, so until it is set Validate passes default(DateTime) to
        /// ValidPastDate.
        /// </summary>
        public DateTime DateOfBirth
        {
            get => _dateOfBirth;
            set => SetProperty(ref _dateOfBirth, value);
        }

        public bool HasIdentity
        {
            get => _hasIdentity;
            set => SetProperty(ref _hasIdentity, value);
        }

        public bool IsUserTypeTextVisible
        {
            get => _isUserTypeTextVisible;
            set => SetProperty(ref _isUserTypeTextVisible, value);
        }

        public string UserTypeText
        {
            get => _userTypeText;
            set => SetProperty(ref _userTypeText, value);
        }

        /// <summary>
        /// Assigns the response's list to Nationalities when the response is non-null. Unlike the
        /// loaders in NoIdentityVerificationData, no entry is removed. The returned 0 only gives
        /// the lambda a result, and LoadLookups ignores it.
        /// </summary>
        public async Task LoadLookups()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
#pragma warning disable 4014
                var ress = await _lookupClient.GetNationalitiesAsync();
                if (ress != null)
                {
                    Nationalities = ress.ResultObject;
                }

                return 0;
#pragma warning restore 4014
            });
        }
    }
}
