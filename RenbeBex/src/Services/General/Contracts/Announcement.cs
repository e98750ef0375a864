/*
 * Banner item deserialized from JSON, with its display fields mapped from the Banner* names.
 * OpenAction turns the Action string into navigation. Two values push pages through
 * SharedStatuses.NavigationService, and five run a SharedCommands service command for a
 * ServiceType. open_url launches ActionUrl, and any other value does nothing.
 */
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.Models;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Views.CompleteProfile;
using RenbeBex.Views.Ibda;
using RenbeBex.Views.Qiyas;
using RenbeBex.Views.Taarrof;
using Newtonsoft.Json;
using System;
using Xamarin.Forms;

namespace RenbeBex.Services.General.Contracts
{
    public class Announcement
    {
        [JsonProperty("BannerHoverTitle")]
        public string Title { get; set; }
        [JsonProperty("BannerHoverText")]
        public string Description { get; set; }
        [JsonProperty("BannerUrl")]
        public string Image { get; set; }
        [JsonProperty("BannerClickPath")]
        public string Action { get; set; }
        [JsonProperty("ActionUrl")]
        public string ActionUrl { get; set; }
        /// <summary>
        /// A new AsyncCommand is built on each read. The lambda reads Action and ActionUrl when the
        /// command executes, not when the property is read.
        /// </summary>
        public AsyncCommand OpenAction =>
            new AsyncCommand((async () =>
            {
                // The string switch is exact and case-sensitive, so "IBDA" or a value with a
                // trailing space falls through to default.
                switch (Action)
                {
                case "eport_grades":
                   // This page is shown modally; taarrof_degree below uses a regular push instead.
                   await SharedStatuses.NavigationService.PushModalAsync(new CheckDegreePage());
                        break;
                    case "ibda":
                        // Service commands are run with a null parameter and are not awaited,
                        // unlike the page pushes.
                        SharedCommands.OpenServiceCommand(ServiceType.IbdaServiceId).Execute(null);
                        break;
                    case "ibda_registration":
                        SharedCommands.OpenServiceCommand(ServiceType.IbdaRegistration).Execute(null);
                        break;
                    case "ibda_winners":
                        SharedCommands.OpenServiceCommand(ServiceType.IbdaWinners).Execute(null);
                        break;
                    case "taarrof":
                        SharedCommands.OpenServiceCommand(ServiceType.TaarrofServiceId).Execute(null);
                        break;
                    case "taarrof_registration":
                     SharedCommands.OpenServiceCommand(ServiceType.TaarrofService).Execute(null);
                        break;
                    case "taarrof_degree":
                        await SharedStatuses.NavigationService.PushAsync(new QiyasRequstPage());
                        break;
                    case "open_url":
                        // Null or blank URLs are ignored. A non-empty value that is not an
                        // absolute URI makes the Uri constructor throw.
                        if (!string.IsNullOrWhiteSpace(ActionUrl))
                        {
                            Device.OpenUri(new Uri(ActionUrl));
                        }
                        break;
                    default:
                        break;
                }
            }));
    }
}
