/*
 * Holds a supervisor's name, phone, email, workplace and national id, each with its own validity
 * flag for binding. IsModelValid reads or sets several of those flags at once.
 */
namespace RenbeBex.Models.Ibda
{
    public class SupervisorData : NotifyPropertyChange
    {
        #region Private Fields
        /// <summary>
        /// Each value field pairs with a bool flag; nothing here sets a flag from its value, so
        /// flags change only when assigned.
        /// </summary>
        private string _email;
        private bool _isEmailValid;
        private bool _isNameValid;
        private bool _isPhoneValid;
        private string _name;
        private string _nationalId;
        private string _phone;
        private bool _isNationalIdValid;
        private string _SupervisorWorkplace;
        private bool _IsWorkPlaceValid;
        #endregion Private Fields

        #region Public Properties

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public string Phone
        {
            get => _phone;
            set => SetProperty(ref _phone, value);
        }

        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value);
        }

        public string SupervisorWorkplace
        {
            get => _SupervisorWorkplace;
            set => SetProperty(ref _SupervisorWorkplace, value);
        }

        public string NationalId
        {
            get => _nationalId;
            set => SetProperty(ref _nationalId, value);
        }

        public bool IsEmailValid
        {
            get => _isEmailValid;
            set => SetProperty(ref _isEmailValid, value);
        }

        public bool IsPhoneValid
        {
            get => _isPhoneValid;
            set => SetProperty(ref _isPhoneValid, value);
        }

        public bool IsNameValid
        {
            get => _isNameValid;
            set => SetProperty(ref _isNameValid, value);
        }
        public bool IsWorkPlaceValid
        {
            get => _IsWorkPlaceValid;
            set => SetProperty(ref _IsWorkPlaceValid, value);
        }


        public bool IsNationalIdValid
        {
            get => _isNationalIdValid;
            set => SetProperty(ref _isNationalIdValid, value);
        }

        /// <summary>
        /// Reads true only when name, phone, email and workplace are all valid; the national id
        /// flag is not part of it. Setting it writes those same four flags right to left, so
        /// IsNameValid changes first and IsEmailValid last, and IsNationalIdValid keeps its value.
        /// </summary>
        public bool IsModelValid
        {
            get => IsNameValid && IsPhoneValid && IsEmailValid && IsWorkPlaceValid;
            set => IsEmailValid = IsWorkPlaceValid = IsPhoneValid = IsNameValid = value;
        }

        #endregion Public Properties
    }
}
