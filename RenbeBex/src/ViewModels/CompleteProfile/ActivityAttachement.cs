/*
 * Holds one attachment of a user activity as a bindable object. Every public property stores into
 * its own private field through SetProperty from ViewModelBase, so bindings can observe changes.
 * No property reads or changes any other.
 */
namespace RenbeBex.ViewModels.CompleteProfile
{
    public class ActivityAttachement : ViewModelBase
    {
        private bool _canDeleteIt;
        private long _createdBy;
        /// <summary>
        /// _id and _iD are separate fields behind Id and ID. Setting one leaves the other
        /// unchanged, so code that fills this object must set whichever one its readers use.
        /// </summary>
        private int _id;
        private int _iD;
        private bool _isCertificate;
        private string _name;
        private string _statusCode;
        private string _statusName;
        private int _userActivityId;
        /// <summary>
        /// Starts as an empty string, unlike _name, _statusCode and _statusName, which start null.
        /// AttachmentURL therefore reads as empty, not null, until it is set.
        /// </summary>
        private string _attachmentUrl = string.Empty;
        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                SetProperty(ref _id, value);
            }
        }
        public int ID
        {
            get
            {
                return _iD;
            }
            set
            {
                SetProperty(ref _iD, value);
            }
        }
        public int UserActivityID
        {
            get
            {
                return _userActivityId;
            }
            set
            {
                SetProperty(ref _userActivityId, value);
            }
        }
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                SetProperty(ref _name, value);
            }
        }
        public string AttachmentURL
        {
            get
            {
                return _attachmentUrl;
            }
            set
            {
                SetProperty(ref _attachmentUrl, value);
            }
        }
        public bool IsCertificate
        {
            get
            {
                return _isCertificate;
            }
            set
            {
                SetProperty(ref _isCertificate, value);
            }
        }
        public string StatusCode
        {
            get
            {
                return _statusCode;
            }
            set
            {
                SetProperty(ref _statusCode, value);
            }
        }
        public string StatusName
        {
            get
            {
                return _statusName;
            }
            set
            {
                SetProperty(ref _statusName, value);
            }
        }
        /// <summary>
        /// CanDeleteIt is only stored here; nothing in this class sets or checks it.
        /// </summary>
        public bool CanDeleteIt
        {
            get
            {
                return _canDeleteIt;
            }
            set
            {
                SetProperty(ref _canDeleteIt, value);
            }
        }
        /// <summary>
        /// CreatedBy is stored as a long, while every identifier property above is an int.
        /// </summary>
        public long CreatedBy
        {
            get
            {
                return _createdBy;
            }
            set
            {
                SetProperty(ref _createdBy, value);
            }
        }
    }
}
