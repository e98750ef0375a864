/*
 * Holds the student's mobile number and its validity flag for binding, and shows the shared
 * Taarrof user's full name.
 */
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using static RenbeBex.Services.SharedStatuses;

namespace RenbeBex.Models.Taarrof
{
    public class PersonalData : NotifyPropertyChange
    {
        private bool _isValidPhoneNumber;
        private string _mobileNumber;


        public string MobileNumber
        {
            get => _mobileNumber;
            set => SetProperty(ref _mobileNumber, value);
        }

        /// <summary>
        /// Falls back to the translated placeholder when there is no Taarrof user or its full name
        /// is null.
        /// </summary>
        public string StudentName =>
            SharedStatuses.Taarrof.TaarrofUser?.FullName ??
            TranslateExtension.Translate("Student’s Full Name");

        public bool IsValidPhoneNumber
        {
            get => _isValidPhoneNumber;
            set
            {
                SetProperty(ref _isValidPhoneNumber, value);
            }
        }
    }
}
