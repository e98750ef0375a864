using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using RenbeBex.Models;
using RenbeBex.Services.CommonContracts;

namespace RenbeBex.Services.Client.ContentsService
{
    /// <summary>The portal's contents service: app versions, feedback, services and their texts.</summary>
    public abstract class ContentsClientBase : ClientBase
    {
        protected override string BaseUrl => "https://api.portal.example/Contents";
    }

    public class AppVersionClient : ContentsClientBase
    {
        /// <summary>ResultObject: whether this version of the app is still supported.</summary>
        public Task<ApiResultG<bool>> GetVersionInfoByOSAsync(string os, string appNumber)
            => GetAsync<bool>("/api/AppVersion/GetVersionInfoByOS", CancellationToken.None, new Dictionary<string, object> { { "os", os }, { "appNumber", appNumber } });

        /// <summary>Saves the rating; gives it back with its ID.</summary>
        public Task<UserFeedback> PostUserFeedbackAsync(UserFeedback feedback)
            => SendAsync<UserFeedback>(HttpMethod.Post, "/api/AppVersion/PostUserFeedback", feedback, CancellationToken.None);

        public Task<UserFeedback> UpdateUserFeedbackAsync(UserFeedback feedback)
            => SendAsync<UserFeedback>(HttpMethod.Post, "/api/AppVersion/UpdateUserFeedback", feedback, CancellationToken.None);
    }

    public class ServicesClient : ContentsClientBase
    {
        public Task<ApiResultG<List<EvvalixServiceData>>> GetServicesAsync()
            => GetAsync<List<EvvalixServiceData>>("/api/Services/GetServices", CancellationToken.None);

        /// <summary>The service's contents of one type (ContentTypeId), each with the service and its other contents.</summary>
        public Task<ApiResultG<List<ServiceContent>>> GetServiceContentsByContentTypeAsync(int serviceId, int contentTypeId)
            => GetAsync<List<ServiceContent>>("/api/Services/GetServiceContentsByContentType", CancellationToken.None,
                new Dictionary<string, object> { { "serviceId", serviceId }, { "contentTypeId", contentTypeId } });
    }

    public class AppVariablesClient : ContentsClientBase
    {
        public Task<ApiResultG<List<AppVariables>>> GetAppVariablesAsync()
            => GetAsync<List<AppVariables>>("/api/AppVariables/GetAppVariables", CancellationToken.None);
    }

    /// <summary>A service of the portal as the services list shows it.</summary>
    public class EvvalixServiceData
    {
        public int Id { get; set; }
        public string ServiceName { get; set; }
        public string ServiceDescription { get; set; }
        public string ServiceHomeImageUrl { get; set; }
        public bool? IsPublished { get; set; }
        public int? ServiceOrder { get; set; }
        public List<ServiceContent> ServicesContents { get; set; }
    }

    /// <summary>A text of a service (its kind is ContentTypeId); Services is the service it belongs to.</summary>
    public class ServiceContent
    {
        public int Id { get; set; }
        public int ServiceId { get; set; }
        public int ContentTypeId { get; set; }
        public string Contents { get; set; }
        public EvvalixServiceData Services { get; set; }
    }

    /// <summary>A user's rating of the app after a service.</summary>
    public class UserFeedback
    {
        public int Id { get; set; }
        public long UserId { get; set; }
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
