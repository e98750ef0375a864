/*
 * Shows one consultation with its replies and the organizer's latest action, and lets the user
 * reply to it or evaluate it. The constructor stores the consultation, builds the XAML and starts
 * LoadRepliesAndActions. That method runs four service calls at once, then fills Replies, Action
 * and CanEvaluate, whose setters notify bindings only when the value changes. ReviewCommand and
 * ReplyCommand open an evaluation page or a reply popup, and reload the same data when that page
 * raises Sent or Replied.
 */
using RenbeBex.Helpers;
using RenbeBex.Services;
using RenbeBex.Services.ShawerService;
using RenbeBex.Services.ShawerService.Contracts;

using Rg.Plugins.Popup.Extensions;

using System;
using System.Linq;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace RenbeBex.Views.Shawer.ConsultationReadView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConsultationReadView : ContentPage
    {
        private ActionHistoryItem _action;
        private bool _canEvaluate;
        private ConsultationReply[] _replies;

        public ConsultationReadView(Consultation consultation)
        {
            Consultation = consultation;

            InitializeComponent();
            // The returned task is not awaited, so the constructor returns and the page appears
            // before the data arrives; bindings pick up the results later through the property
            // setters.
            LoadRepliesAndActions();
        }

        public Consultation Consultation { get; set; }

        public bool CanEvaluate
        {
            get => _canEvaluate;
            set
            {
                // Skips PropertyChanged when the value is unchanged, so bindings are not refreshed
                // for nothing.
                if (value == _canEvaluate)
                    return;
                _canEvaluate = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The expression body builds a new AsyncCommand on every read of the property.
        /// </summary>
        public IAsyncCommand ReviewCommand => new AsyncCommand(async () =>
        {
            var page = new EvaluateConsultation(this.Consultation);
            await RenbeBex.Services.SharedStatuses.NavigationService.PushAsync(page);
            // After the evaluation is sent, the page is popped and the data reloaded, so
            // CanEvaluate is recomputed from the server's answer.
            page.Sent += async () =>
            {
                await Services.SharedStatuses.NavigationService.PopAsync();
                await LoadRepliesAndActions();
            };
        });

        public IAsyncCommand ReplyCommand => new AsyncCommand(async () =>
        {
            var page = new ReplyPopup(this.Consultation);
            await RenbeBex.Services.SharedStatuses.NavigationService.PushPopupAsync(page);
            page.Replied += async () =>
            {
                // The popup is removed by reference, so the right page closes even when it is not
                // topmost.
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.RemovePageAsync(page);   // the loading popup is on top
                await LoadRepliesAndActions();
            };
        });

        public ActionHistoryItem Action
        {
            get => _action;
            set
            {
                if (value == _action)
                    return;
                _action = value;
                OnPropertyChanged();
            }
        }

        public ConsultationReply[] Replies
        {
            get => _replies;
            set
            {
                // Arrays compare by reference, so each freshly fetched array raises a notification
                // even if its contents match.
                if (value == _replies)
                    return;
                _replies = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// CallServiceFunction needs a result type, so the body returns a dummy 0 that nothing
        /// reads.
        /// </summary>
        private async Task LoadRepliesAndActions() => await RenbeBex.Services.ServiceCaller.CallServiceFunction<int>(async () =>
        {
            var consultationService = new ConsultationsClient();
            var repliesResponse = consultationService.GetConsultationReplysAsync(Consultation.Id);

            var actionHistoryResponse = consultationService.GetActionHistoryAsync(Consultation.Id);

            var isEvaluatedResponse = consultationService.IsUserEvaluatedAsync(Consultation.Id, RenbeBex.Services.SharedStatuses.Ibda.IbdaUser.ID);

            // Marks the last Response action as read; its result is awaited but never checked.
            var actionResponse = consultationService.MakeLastActionReadedAsync(Consultation.Id, (int)ActionHistoryTypes.Response);

            // All four requests run concurrently; once WhenAll completes, the later .Result reads
            // return at once without blocking.
            await Task.WhenAll(repliesResponse, actionHistoryResponse, isEvaluatedResponse, actionResponse);

            // The && chain stops at the first response that fails its check against its list of
            // accepted codes, and then nothing on the page is updated.
            if (await RenbeBex.Helpers.SharedCommands.CheckApiResponse(isEvaluatedResponse.Result, "OPP00|RES00|RES-1|RES02") &&
                await RenbeBex.Helpers.SharedCommands.CheckApiResponse(repliesResponse.Result, "RES00|RES-1") &&
                await RenbeBex.Helpers.SharedCommands.CheckApiResponse(actionHistoryResponse.Result, "RES00|RES-1"))
            {
                if (actionHistoryResponse.Result.ResultObject != null)
                {
                    ShowActionHistory(actionHistoryResponse);
                }

                if (repliesResponse.Result != null)
                {
                    Replies = repliesResponse.Result.ResultObject;

                    if (isEvaluatedResponse.Result != null)
                    {
                        var hasReplies = Replies != null && Replies.Any();
                        // For example, two replies and a ResultObject of false give true; no
                        // replies, or a user who has already evaluated, give false.
                        CanEvaluate = hasReplies && !isEvaluatedResponse.Result.ResultObject;
                    }
                }
            }

            return 0;
        });

        private void ShowActionHistory(Task<RenbeBex.Services.CommonContracts.ApiResultG<ActionHistoryItem[]>> actionHistoryResponse)
        {
            var result = actionHistoryResponse.Result.ResultObject;
            // Only these two statuses set Action; any other status leaves Action as it was.
            switch (Consultation.Status)
            {
                case ConsultationStatus.RejectedByOrganizer:
                    // If no matching rejection is found, rejectAction is null and string.Format
                    // puts empty text in place of {0}.
                    var rejectAction = result.FirstOrDefault(a => a.ActionId == (int)ActionHistoryTypes.Rejection && a.CreatedBy.UserId == Consultation.Organizer.UserId);
                    Action = new ActionHistoryItem()
                    {
                        Details = string.Format(MarkupExtension.TranslateExtension.Translate("Shawer team  are sorry to tell you that your request has been rejected for the following reasons: {0}"), rejectAction?.Details),
                        Title = MarkupExtension.TranslateExtension.Translate("Request has been rejected.")
                    };
                    break;

                case ConsultationStatus.OrganizerRequestForClarifying:
                    // Picks the first ask-for-more-info action the organizer created; the same
                    // null handling applies to info.
                    var info = result.FirstOrDefault(a => a.ActionId == (int)ActionHistoryTypes.AskForMoreInfo && a.CreatedBy.UserId == Consultation.Organizer.UserId);
                    Action = new ActionHistoryItem()
                    {
                        Details = string.Format(MarkupExtension.TranslateExtension.Translate("Shawer team would like to inform you that your request has been reviewed and they would like to share the following points with you: {0}"), info?.Details),
                        Title = MarkupExtension.TranslateExtension.Translate("Request has been reviewed.")
                    };
                    break;
            }
        }
    }
}
