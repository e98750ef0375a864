using System;
using RenbeBex.Services.CommonContracts;

namespace RenbeBex.Services.UserProfileService.Client
{
    /// <summary>
    /// Contact details with change tracking. Setting Email or Mobile compares the new value with
    /// the confirmed copy and raises notifications.
    /// </summary>
    [Serializable]
    public class UserContactDTO:Models.NotifyPropertyChange
    {
        private LookupValue _residenceCity;
        private bool _isemailchanged;
        private bool _isMobileChanged;
        private string _email;
        private string _mobile;

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public Int32 ID { get; set; }

        /// <summary>
        /// Gets or sets the user identifier.
        /// </summary>
        /// <value>The user identifier.</value>
        public Int64 UserID { get; set; }

        /// <summary>
        /// Gets or sets the home phone.
        /// </summary>
        /// <value>The home phone.</value>
        public String HomePhone { get; set; }

        /// <summary>
        /// Gets or sets the confirmed email.
        /// </summary>
        /// <value>The confirmed email.</value>
        public String ConfirmedEmail { get; set; }


        /// <summary>
        /// Gets or sets the confirmed mobile.
        /// </summary>
        /// <value>The confirmed mobile.</value>
        public String ConfirmedMobile { get; set; }

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        /// <value>The email.</value>
        public String Email
        {
            get { return this._email; }
            set {
                SetProperty(ref _email, value);
                // Computed only when Email is set, so ConfirmedEmail must be assigned first.
                // Changing ConfirmedEmail later does not update the flag. The comparison is
                // ordinal and case-sensitive.
                IsEmailChanged = ConfirmedEmail != value;
            }
        }

        public string FullMobile
        {
            get
            {
                try
                {
                    // Adds the country code unless it is already there: code "966" with
                    // "501234567" gives "966501234567". With no code, Mobile is returned as is.
                    if (UserCountryCode == null)
                        return this.Mobile;
                    else if (this.Mobile.StartsWith(UserCountryCode))
                        return this.Mobile;

                    return UserCountryCode + Mobile;
                }
                catch (Exception)
                {
                    // Reached when Mobile is null while a code is set, because StartsWith then
                    // throws. The null mobile is returned.
                    return this.Mobile;
                }

            }
        }

        /// <summary>
        /// Gets or sets the mobile.
        /// </summary>
        /// <value>The mobile.</value>
        public String Mobile
        {
            get { return this._mobile; }
            set
            {
                SetProperty(ref _mobile, value);
                // Compared as country code plus number, without checking whether the value already
                // starts with the code. As with Email, ConfirmedMobile and UserCountryCode must be
                // set before Mobile.
                if (string.IsNullOrEmpty(UserCountryCode))
                    IsMobileChanged = ConfirmedMobile != value;
                else
                    IsMobileChanged = ConfirmedMobile != UserCountryCode + value;
            }
        }

        /// <summary>
        /// Gets or sets the residence city.
        /// </summary>
        /// <value>The residence city.</value>
        public LookupValue ResidenceCity
        {
            get { return _residenceCity; }
            set { SetProperty(ref _residenceCity, value); }
        }

        /// <summary>
        /// Gets or sets the name of the residence other city.
        /// </summary>
        /// <value>The name of the residence other city.</value>
        public String ResidenceOtherCity { get; set; }

        /// <summary>
        /// Gets or sets the user country code.
        /// </summary>
        /// <value>The user country code.</value>
        public string UserCountryCode { get; set; }

        /// <summary>
        /// Gets or sets the postal code.
        /// </summary>
        /// <value>The postal code.</value>
        public Int32? PostalCode { get; set; }

        /// <summary>
        /// Gets or sets the mail box number.
        /// </summary>
        /// <value>The mail box number.</value>
        public Int32? MailBoxNumber { get; set; }


        public bool IsEmailChanged
        {
            get
            {
                return _isemailchanged;
            }
            set
            {
                SetProperty(ref _isemailchanged, value);
            }
        }

        public bool IsMobileChanged
        {
            get
            {
                return _isMobileChanged;
            }
            set
            {
                SetProperty(ref _isMobileChanged, value);
            }
        }
    }
}
