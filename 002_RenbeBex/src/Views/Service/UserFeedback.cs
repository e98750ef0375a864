using System;

namespace RenbeBex.Services.Client.ContentsService
{
    /// <summary>A rating (1-5) of a service, and the written feedback that may follow it.</summary>
    public class UserFeedback
    {
        public long ID { get; set; }
        public int UserId { get; set; }
        public int ServiceId { get; set; }
        public int ContentServiceId { get; set; }
        public int RatingValue { get; set; }
        public string Feedback { get; set; }
        public DateTime CreatedOn { get; set; }
        public string OSType { get; set; }
        public string AppVersion { get; set; }
        public string DeviceName { get; set; }
        public string DeviceModel { get; set; }
    }
}
