/*
 * Collects a free-text reason in a popup and sends it to the complete-projects service for one
 * project file. SendCommand first checks that a reason is filled in and warns the user if not.
 * Otherwise, inside ServiceCaller, it calls IsDeletedAsync with the file ID and modifier ID given
 * to the constructor, plus the reason. A success result code shows a confirmation and removes this
 * popup; any other code shows the service's MoreDetails text as an error.
 */
using System;
using Acr.UserDialogs;
using RenbeBex.Behaviors;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.IbdaService;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace RenbeBex.Views.Ibda.CompleteProject
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RejectReasonPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        private readonly int _userProjectFileID;
        private readonly string _attachmentRejectReason;
        private readonly long _modifiedBy;
        private string _reasonText;

        public RejectReasonPopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both values are kept for the later IsDeletedAsync call; the parameterless constructor
        /// leaves them at zero.
        /// </summary>
        public RejectReasonPopup(int userProjectFileID, long modifiedBy)
        {
            InitializeComponent();
            _userProjectFileID = userProjectFileID;
            _modifiedBy = modifiedBy;
        }

        #region Bindings
        public string ReasonText
        {
            get => _reasonText;
            set
            {
                // Returning early on an unchanged value avoids raising a change notification for
                // every identical binding write.
                if (value == _reasonText)
                    return;
                _reasonText = value;
                // A null property name tells bindings that every property may have changed, not
                // only ReasonText.
                OnPropertyChanged(null);
            }
        }
        public IAsyncCommand SendCommand => new AsyncCommand(async () =>
        {
            // An unfilled reason ends the command here with an alert, so no client is created and
            // no request is sent.
            if (!Validator.IsFilled(ReasonText))
            {
                await UserDialogs.Instance.NewAlertAsync("Please enter a reason for not completing your scholarship.".Translate(),
                    null, "OK".Translate());

            }
            else
            {
                await ServiceCaller.CallServiceFunction(async () =>
                {

                    CompleteProjectsClient client = new CompleteProjectsClient();

                    var result = await client
                        .IsDeletedAsync(_userProjectFileID, ReasonText, _modifiedBy);

                    // Success is judged only by comparing result codes with the Succeeded entry.
                    if (result.ResultCode ==
                        GenericAPIResultEnum.Succeeded.ResultCode)
                    {
                        await UserDialogs.Instance.NewAlertAsync(
                            "تم إرجاع الملف", "تمت العملية بنجاح", "حسناً");

                        // The popup closes only on success; after a failure it stays open with the
                        // typed reason kept. This popup itself is removed: the loading popup may be on top.
                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.RemovePageAsync(this);
                    }
                    else
                    {
                        await UserDialogs.Instance.NewAlertAsync(
                            result.MoreDetails, "خطأ", "حسناً");
                    }

                    // This method does not read the returned 0.
                    return 0;
                }, true);
            }
        });
        #endregion
    }
}
