/*
 * Shows the signed-in user's interview schedule for a registration and lets them book, reschedule,
 * open an interview link or read instructions. Each time the page appears it reloads the schedule
 * list and, when a current period resolves, fetches setting 35, whose first value becomes the
 * instructions note. Booking and rescheduling both push BookInterview with the same registration:
 * null means a new booking, and an entry means a change. A new booking is refused while any entry
 * is still active.
 */
using System.Collections.Generic;
using System.Linq;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.Services.TamayuzService.Client;
using RenbeBex.Services.TamayuzService.Client.Client;
using RenbeBex.Services.TamayuzService.Contracts;
using Acr.UserDialogs;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Tamyouz.Interviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InterviewsView : ContentPage
    {
        /// <summary>
        /// Its ID, status and period id drive the change checks and the settings lookup.
        /// </summary>
        private readonly Registeration _registration;
        private readonly ManageInterviewsClient _manageInterviewsClient = new ManageInterviewsClient();
        /// <summary>
        /// Stays null until the first successful load, and IsActiveInterviewExist treats null as
        /// having no active interview.
        /// </summary>
        private List<SchedualeDetail> _interviews;
        public InterviewsView(Registeration registration)
        {
            _registration = registration;
            InitializeComponent();
        }

        /// <summary>
        /// A new command is built each time this getter is read.
        /// </summary>
        public IAsyncCommand OpenBookInterviewPage =>
            new AsyncCommand(async () =>
            {
                if (IsActiveInterviewExist())
                {
                    await UserDialogs.Instance.NewAlertAsync("You can’t book more that one appointment.".Translate(), null, "OK".Translate());
                    return;
                }

                await NavigationService.PushAsync(new BookInterview(_registration, null));
            });
        
        public List<SchedualeDetail> Interviews
        {
            get => _interviews;

            set
            {
                // This compares references, so a new list with identical contents still raises
                // notification.
                if (value == _interviews)
                {
                    return;
                }

                _interviews = value;
                OnPropertyChanged();
            }
        }


        public IAsyncCommand<SchedualeDetail> ChangeTimeCommand =>
           new AsyncCommand<SchedualeDetail>(async (schedualeDetail) =>
           {
               if (!ValidateCanChange())  //السجل مؤكد خلاص السجل اصير فيه تغيير
                   return;

               // The server check runs only after the local status check passes. On failure its
               // message is shown and no navigation happens.
               var checkDeleteResponse = await _manageInterviewsClient.CheckBeforeDeleteUserInterviewsSchedualeDetailsAsync(_registration.ID);
               if (!(await SharedCommands.CheckApiResponse(checkDeleteResponse)))
               {
                   await UserDialogs.Instance.NewAlertAsync(checkDeleteResponse.ResultMessage, null, "OK".Translate());
                   return;
               }

               await NavigationService.PushAsync(new BookInterview(_registration, schedualeDetail));
           });
        public IAsyncCommand<SchedualeDetail> OpenInterviewUrl =>
          new AsyncCommand<SchedualeDetail>(async (item) =>
         {
             try
             {
                 // A missing URL is sent to the same catch that handles a malformed address, so
                 // the user sees one message for both.
                 if (string.IsNullOrEmpty(item.InterviewUrl))
                 {
                     throw new System.UriFormatException();
                 }

                 await Launcher.OpenAsync(item.InterviewUrl);
             }
             catch (System.UriFormatException e)
             {
                 await UserDialogs.Instance.NewAlertAsync("* The link format is invalid.".Translate(), null, null);
             }
         });


        private bool ValidateCanChange()
        {
            // Status ids above 7 block changes, so 8 is refused and 7 is allowed. The alert is not
            // awaited, so false returns while the dialog is still showing.
            if (_registration.RegisterationStatus.Id > 7)
            {
                UserDialogs.Instance.NewAlertAsync("Follow-up appointment can’t be changed.".Translate(), null, "OK".Translate());
                return false;
            }

            return true;
        }
        private bool IsActiveInterviewExist()
        {
            // Only status ids below 3 count as active, so an entry with status 2 blocks booking
            // and one with status 3 does not.
            if (Interviews != null)
                return Interviews.Any(x => x.AppointmentStatus.Id < 3);

            return false;
        }

        public IAsyncCommand<SchedualeDetail> OpenInstructionsCommand =>
            new AsyncCommand<SchedualeDetail>(async (schedualeDetail) =>
            {
                // The note is set in OnAppearing. Until then, or when no setting came back, this
                // does nothing.
                if (!string.IsNullOrWhiteSpace(note))
                {
                    UserDialogs.Instance.NewAlertAsync(note, "التعليمات", "OK".Translate());
                }
            });
        string note;
        protected override async void OnAppearing()
        {
            // The note grid is hidden at the start of every appearance.
            GridNote.IsVisible = false;
            await ServiceCaller.CallServiceFunction(async () =>
            {
                // This loads by the signed-in user's ID rather than the registration ID. On
                // failure, Interviews keeps its previous list.
                var listResponse = await _manageInterviewsClient.LoadUserInterviewsSchedualeAsync(SharedStatuses.Ibda.IbdaUser.ID);

                if (await SharedCommands.CheckApiResponse(listResponse))
                {
                    Interviews = listResponse.ResultObject;
                }

                SettingsAndTermsAndConditionsClient client = new SettingsAndTermsAndConditionsClient();
                // If no valid period id is found, the settings call is skipped and note keeps its
                // value from an earlier appearance.
                var(isPeriodIdValid, periodId) = await TamyouzHelper.GetCurrentPeriodId(_registration.SystemPeriodIdAsInt);
                if(isPeriodIdValid)
                {
                    var response = await client.GetCurrentSettingsAsync(35, periodId);
                    if (await SharedCommands.CheckApiResponse(response))
                    {
                        // An empty or null result leaves note null instead of throwing.
                        note = response.ResultObject?.FirstOrDefault()?.Value;
                    }
                }

                return 0;
            });
            // The base call runs only after the awaited loads complete.
            base.OnAppearing();
        }

    }
}
