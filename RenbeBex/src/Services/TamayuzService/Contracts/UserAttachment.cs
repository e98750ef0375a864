using Xamarin.Forms;

namespace RenbeBex.Services.TamayuzService.Contracts
{
    /// <summary>
    /// One file attached to a registration. StatusCode holds an AttachmentsStatusTypes code; a
    /// rejected file shows the employee's reason and can be uploaded again.
    /// </summary>
    public class UserAttachment : RenbeBex.Models.NotifyPropertyChange
    {
        string _statusCode, _statusName, _attachmentURL;
        public int ID { get; set; }
        public string Name { get; set; }
        public string AttachmentTypeCode { get; set; }
        public string AttachmentURL { get => _attachmentURL; set => SetProperty(ref _attachmentURL, value); }
        public string StatusCode { get => _statusCode; set => SetProperty(ref _statusCode, value); }
        public string StatusName { get => _statusName; set => SetProperty(ref _statusName, value); }
        public string AttachmentRejectReason { get; set; }
        public bool IsRejected { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Color Color => IsRejected ? Color.MistyRose : Color.Transparent;
    }

    /// <summary>A message sent to the student; StatusCode holds an AlertStatusCodes code.</summary>
    public class UserAlert
    {
        public int ID { get; set; }
        public string MessageText { get; set; }
        public string StatusCode { get; set; }
        public System.DateTime? Created { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Color Color => StatusCode == AlertStatusCodes.UnRead ? Color.OrangeRed : StatusCode == AlertStatusCodes.WaitingAction ? Color.Orange : Color.Green;
    }
}
