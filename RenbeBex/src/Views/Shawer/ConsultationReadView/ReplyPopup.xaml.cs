/*
 * Popup page where the user writes a reply to a consultation and sends it as a clarification
 * request. The bound Reply text is checked for content, then wrapped in a ConsultationReply with
 * the current user's ID and the consultation's Id. It is saved through ConsultationsClient inside
 * ServiceCaller.CallServiceFunction, and when CheckApiResponse accepts the result, the Replied
 * event is awaited so a subscriber can react.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RenbeBex.Behaviors;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.ShawerService;
using static RenbeBex.Services.SharedStatuses;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Shawer.ConsultationReadView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReplyPopup : PopupPage
    {
        private string _reply;
        private readonly Consultation _consultation;

        public ReplyPopup(Consultation consultation)
        {
            _consultation = consultation;
            InitializeComponent();
        }

        public string Reply
        {
            get => _reply;
            set
            {
                if (value == _reply)
                    return;
                _reply = value;
                // Passing null signals that all properties changed, not just Reply.
                OnPropertyChanged(null);
            }
        }

        /// <summary>
        /// A new command is built on each read of this property; unfilled text shows an alert and
        /// stops before any service call.
        /// </summary>
        public IAsyncCommand SendReplyCommand => new AsyncCommand(async () =>
        {
            if (!Validator.IsFilled(Reply))
            {
                await UserDialogs.Instance.NewAlertAsync("A response must be written to send.".Translate(), null, "OK".Translate());
                return;
            }

            await ServiceCaller.CallServiceFunction(async () =>
            {
                var counselClient = new ConsultationsClient();
                var reply = new ConsultationReply
                {
                    Reply = Reply,
                    ReplyBy = new CounselUser {UserId = SharedStatuses.Ibda.IbdaUser.ID},
                    ReplyType = ConsultationReplyReplyType.RequestForClarify,
                    CreatedOn = DateTime.Now,
                    Consultation = new Consultation {Id = _consultation.Id}
                };
                var resultObj = await counselClient.SaveConsultationReplyAsync(reply);

                if (await SharedCommands.CheckApiResponse<JToken>(resultObj))
                {
                    await OnReplied();
                }

                return 0;
            });


        });
        public event Func<Task> Replied;
        protected virtual async Task OnReplied()
        {
            if (Replied != null)
            {
                // With several subscribers, Invoke returns only the last handler's task, so only
                // that one is awaited.
                await Replied.Invoke();
            }
        }
    }
}
