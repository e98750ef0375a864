/*
 * Cancels an advisory session for the signed-in user by sending an excuse request for the session,
 * then confirming with a translated alert and refreshing the page, all run through ServiceCaller's
 * wrapper.
 */
using RenbeBex.MarkupExtension;
using static RenbeBex.Services.SharedStatuses.Ibda;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeBex.Resources;
using RenbeBex.Helpers;
using Microsoft.AppCenter.Crashes;
using Acr.UserDialogs;
using RenbeBex.Services;
using RenbeBex.Services.TamayuzService.Contracts;
using RenbeBex.Services.TamayuzService.Client.Client;
using Newtonsoft.Json.Linq;

namespace RenbeBex.Views.Tamyouz.AdvisorySessions
{
    public partial class AdvisorySessionsView : ContentPage
    {
        private async Task CancelSessionAsync(AdvisoryMeetingsSchedualeDetailsViewModel selectedSession)
        {
            await ServiceCaller.CallServiceFunction< int>(async () =>
            {
                // Sends the session ID with IbdaUser.ID; CheckApiResponse is given pipe-separated
                // response codes, and only a true result leads to the alert and refresh.
                if (await SharedCommands.CheckApiResponse<JToken>
                        (await _advisoryMeetingsSchedualeClient.UpdateUserAdvisoryMeetingsSchedualeDetailsExcuseAsync(
                            selectedSession.ID,
                            IbdaUser.ID
                        ), "OPP00|RES00|RES-1|RES02"))
                {
                    await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("The session has been cancelled."), null, TranslateExtension.Translate("OK"));


                    // Runs after the awaited alert is dismissed, re-invoking the page's appearing
                    // logic.
                    OnAppearing();
                }
                    

                // Returns 0 to satisfy the wrapper's int type.
                return 0;
            });
        }
    }
}
