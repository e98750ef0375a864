/*
 * Holds one contact message: who sent it and from where, phone, fax and email, the integer codes
 * for system, message type and support type, the body and an attachment link.
 */
namespace RenbeBex.Models.General
{
    public class ContactUsData
    {
        #region Public Properties

        public long UserId { get; set; }

        public int ContactUsSystems { get; set; }

        public int MessageType { get; set; }

        public int SupportTypeId { get; set; }

        public string AttachmentUrl { get; set; }

        public string Name { get; set; }

        public string Specialist { get; set; }

        public string Country { get; set; }

        public string City { get; set; }

        public string Department { get; set; }

        public string PhoneNumber { get; set; }

        public string FaxNumber { get; set; }

        public string Email { get; set; }

        public string MessageBody { get; set; }

        #endregion Public Properties
    }
}
