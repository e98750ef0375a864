/*
 * Holds the bindable mother details of a registration form: name, phone, national id, student name
 * and two image URLs, with a validity flag for each field except the student name. IsDataValid
 * combines the five flags, and RegisterOrGoNextText picks the button text from shared Taarrof
 * state.
 */
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using static RenbeBex.Services.SharedStatuses;

namespace RenbeBex.Models.Taarrof
{
    public class MotherInfo : NotifyPropertyChange
    {
        private bool _isMotherIdImageUrlValid;
        private bool _isMotherNameValid;
        private bool _isNationalIdValid;
        private bool _isPhoneNumberValid;
        private bool _isStudentDobImageUrlValid;
        private string _motherIdImageUrl;
        private string _motherName;
        private string _nationalId;
        private string _phoneNumber;
        private string _studentDobImageUrl;
        private string _studentName;

        public string MotherName
        {
            get => _motherName;
            set => SetProperty(ref _motherName, value);
        }

        public string PhoneNumber
        {
            get => _phoneNumber;
            set => SetProperty(ref _phoneNumber, value);
        }

        public string NationalId
        {
            get => _nationalId;
            set => SetProperty(ref _nationalId, value);
        }

        /// <summary>
        /// Not covered by any validity flag or by IsDataValid.
        /// </summary>
        public string StudentName
        {
            get => _studentName;
            set => SetProperty(ref _studentName, value);
        }

        public string StudentDobImageUrl
        {
            get => _studentDobImageUrl;
            set => SetProperty(ref _studentDobImageUrl, value);
        }

        public string MotherIdImageUrl
        {
            get => _motherIdImageUrl;
            set => SetProperty(ref _motherIdImageUrl, value);
        }

        /// <summary>
        /// The getter is true only when all five flags are true. The setter ignores the assigned
        /// value and sets all five to true, so it acts as a reset to valid; assigning false marks
        /// nothing invalid.
        /// </summary>
        public bool IsDataValid
        {
            get => IsPhoneNumberValid && IsMotherNameValid && IsNationalIdValid
                   && IsMotherIdImageUrlValid && IsStudentDobImageUrlValid;
            set => IsPhoneNumberValid = IsMotherNameValid = IsNationalIdValid
                = IsMotherIdImageUrlValid = IsStudentDobImageUrlValid = true;
        }

        public bool IsPhoneNumberValid
        {
            get => _isPhoneNumberValid;
            set => SetProperty(ref _isPhoneNumberValid, value);
        }

        public bool IsMotherNameValid
        {
            get => _isMotherNameValid;
            set => SetProperty(ref _isMotherNameValid, value);
        }

        public bool IsNationalIdValid
        {
            get => _isNationalIdValid;

            set => SetProperty(ref _isNationalIdValid, value);
        }

        public bool IsMotherIdImageUrlValid
        {
            get => _isMotherIdImageUrlValid;
            set => SetProperty(ref _isMotherIdImageUrlValid, value);
        }

        public bool IsStudentDobImageUrlValid
        {
            get => _isStudentDobImageUrlValid;
            set => SetProperty(ref _isStudentDobImageUrlValid, value);
        }

        /// <summary>
        /// Recomputed on each read and raises no change notification itself: Next for teacher
        /// nominations, Registration otherwise.
        /// </summary>
        public string RegisterOrGoNextText =>
            (!SharedStatuses.Taarrof.IsTeacherNomination ? TranslateExtension.Translate("Registration") : TranslateExtension.Translate("Next"));
    }
}
