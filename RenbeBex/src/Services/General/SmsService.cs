/*
 * Sends SMS and email through the notification endpoints of the same HTTPS host; each call is a
 * Flurl POST that reads back an ApiResultG<string>. The class holds no state. Neither method
 * catches exceptions, so HTTP-status, network and parsing failures reach the caller as a faulted
 * task.
 */
using System;
using System.Threading.Tasks;
using Flurl;
using Flurl.Http;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.TaarrofService.Contracts;

namespace RenbeBex.Services.General
{
    public class SmsService
    {
        /// <summary>
        /// All data travels in the query string, with a fixed senderID of 2 and scheduledIfFailed
        /// set to true; the JSON body is null.
        /// </summary>
        public async Task<ApiResultG<string>> SendSms(string mobile, string message)
        {
           return await "https://sapi.portal.example".AppendPathSegment("/Notifications/api/SMS/SendSMS")
                .SetQueryParam("mobile",mobile)    
                .SetQueryParam("message",message)
                .SetQueryParam("senderID",2)
                .SetQueryParam("scheduledIfFailed", true)
                .WithHeader("Accept", "application/json")
                .PostJsonAsync(null).ReceiveJson<ApiResultG<string>>();
        }
        /// <summary>
        /// title is sent twice, as subject and as messageTitle. The message text is the JSON body
        /// rather than a query value, and senderID is fixed at 30.
        /// </summary>
        public async Task<ApiResultG<string>> SendEmail(string email, string title, string message)
        {
           return await "https://sapi.portal.example".AppendPathSegment("/Notifications/api/Email/SendEmail")
                .SetQueryParam("email", email)
                .SetQueryParam("subject", title)
                .SetQueryParam("messageTitle", title)
                .SetQueryParam("senderID", 30)
                .SetQueryParam("scheduledIfFailed", true)
                .WithHeader("Accept", "application/json")
                .PostJsonAsync(message).ReceiveJson<ApiResultG<string>>();
        }
    }
}
