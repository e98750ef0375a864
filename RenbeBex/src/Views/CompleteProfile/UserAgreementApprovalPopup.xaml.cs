/*
 * Shows a modal popup that sends the current user's agreement approval to the service and closes
 * itself once the response check passes. The popup cannot be dismissed by tapping outside it.
 */
using System;
using RenbeBex.Helpers;
using RenbeBex.Services;
using RenbeBex.Services.CompleteProfileService;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static RenbeBex.Services.SharedStatuses;

namespace RenbeBex.Views.CompleteProfile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserAgreementApprovalPopup : PopupPage
    {
        public UserAgreementApprovalPopup()
        {
            InitializeComponent();
            CloseWhenBackgroundIsClicked = false;
        }

        public IAsyncCommand UpdateUserAgreementApprovalCommand
        {
            // A new AsyncCommand is built each time this property is read, so every binding that
            // reads it gets its own instance.
            get => new AsyncCommand(async () =>
            {
                await ServiceCaller.CallServiceFunction(async () =>
                {
                    var client = new CommonClient();
                    var result = await client.UpdateUserAgreementApprovalAsync(SharedStatuses.Taarrof.TaarrofUser.ID, true);
                    // The popup is popped only when CheckApiResponse returns true for this result;
                    // otherwise it stays open.
                    if (await SharedCommands.CheckApiResponse(result, "OPP00|RES00|RES-1|RES02", null, null, true, true, "Approve Agreement", null))
                    {
                        await NavigationService.PopPopupAsync();
                    }
                    return 0;
                }, true, null, null, true);
            });
        }
    }
}
