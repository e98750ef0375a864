/*
 * A Xamarin.Forms page that books an interview slot for a registration, or replaces an existing
 * booking. LoadDaysFunction supplies a loader for the available days. Setting SelectedDay fetches
 * that day's slots into Periods, which clears SelectedPeriod. PeriodSelectedCommand toggles a
 * single chosen slot. BookAnInterviewCommand first deletes the booking passed to the constructor,
 * if there is one, then saves the new slot and pops the page on success.
 */
using System;
using System.Linq;
using Acr.UserDialogs;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.TamayuzService.Client;
using RenbeBex.Services.TamayuzService.Contracts;
using RenbeBex.UserControls;
using Rg.Plugins.Popup.Services;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Tamyouz.Interviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BookInterview : ContentPage
    {
        private readonly Registeration _registration;
        private readonly ManageInterviewsClient _manageInterviewsClient = new ManageInterviewsClient();
        private List<SchedualeDetail> _periods;
        private LookupValue _selectedDay;
        /// <summary>
        /// When non-null, booking replaces this entry: its Id and CreatedBy are sent to the delete
        /// call before the new slot is saved.
        /// </summary>
        private SchedualeDetail _schedualeToChange;
        public BookInterview(Registeration registration, SchedualeDetail schedualeToChange = null)
        {
            _registration = registration;
            InitializeComponent();
            _schedualeToChange = schedualeToChange;
        }
        public int PeriodId { get; set; }
        /// <summary>
        /// Each get builds a new delegate. On an accepted response code, each Key/Value pair from
        /// the service becomes a LookupValue; a null ResultObject gives a result with a null list.
        /// Any other code gives an empty result.
        /// </summary>
        public Func<Task<LookupListResultG>> LoadDaysFunction
        {
            get
            {
                return async () =>
                {
                    var response = await _manageInterviewsClient.LoadAvaiableInterviewsSchedualesAsync();
                    if (await SharedCommands.CheckApiResponse(response, "OPP00|RES00|RES-1|RES02"))
                        return new LookupListResultG { ResultObject = response.ResultObject?.Select(x => new LookupValue { Id = x.Key, Name = x.Value }).ToList() };
                    return new LookupListResultG();
                };
            }
        }

        public LookupValue SelectedDay
        {
            get { return _selectedDay; }
            set
            {
                // Assigning the same reference again is ignored, so the same day's slots are not
                // fetched twice.
                if (value == _selectedDay) return;
                _selectedDay = value;
                OnPropertyChanged();
                // The load is not awaited, so the setter returns first and Periods is replaced
                // only when the service call finishes.
                LoadPeriodsInSelectedDay();
            }
        }

        public List<SchedualeDetail> Periods
        {
            get { return _periods; }
            set
            {
                if (value == _periods) return;
                _periods = value;
                // A slot chosen for the previous day can no longer be booked once that day's list
                // is replaced. SelectedPeriod raises no change notification of its own.
                SelectedPeriod = null;
                OnPropertyChanged();
            }
        }
        public Command<SchedualeDetail> PeriodSelectedCommand
        {
            get
            {
                return new Command<SchedualeDetail>(advisoryMeetingsSchedualeDetails =>
                {
                    // Tapping the slot that is already chosen clears the choice.
                    if (advisoryMeetingsSchedualeDetails == SelectedPeriod)
                        SelectedPeriod = null;
                    else
                    {
                        // Clears IsSelected on every other slot so only one stays marked; the
                        // tapped item's own IsSelected is not set here.
                        Periods.Except(new[] { advisoryMeetingsSchedualeDetails }).ForEach(x => x.IsSelected = false);
                        SelectedPeriod = advisoryMeetingsSchedualeDetails;
                    }
                });
            }
        }
        public SchedualeDetail SelectedPeriod { get; set; }
        public IAsyncCommand BookAnInterviewCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    // Without this guard, BookInterviewAsync would read Id from a null
                    // SelectedPeriod.
                    if (SelectedPeriod == null)
                    {
                        await UserDialogs.Instance.NewAlertAsync("Please select an appointment.".Translate(), null, "OK".Translate());
                        return;
                    }
                    await ServiceCaller.CallServiceFunction(async () =>
                    {
                        if (_schedualeToChange != null)
                        {
                            var confirm = await UserDialogs.Instance.ConfirmAsync("To change an appointment, the previous appointment will be deleted and a new appointment will be selected instead.".Translate(), okText: "OK".Translate(), cancelText: "No".Translate());
                            // Declining returns before the delete call, so the existing booking is
                            // kept.
                            if (!confirm) return 0;
                            var res = await _manageInterviewsClient.DeleteUserInterviewsSchedualeAsync(_schedualeToChange.Id, _schedualeToChange.CreatedBy);
                            // The new slot is saved only if the delete response passes the check,
                            // so a failed delete books nothing.
                            if (await SharedCommands.CheckApiResponse(res, "OPP00|RES00|RES-1|RES02"))
                                await BookInterviewAsync();
                        }
                        else
                            await BookInterviewAsync();
                        return 0;
                    });
                });
            }
        }

        private async Task BookInterviewAsync()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var res = await _manageInterviewsClient.SaveUserInterviewsSchedualeAsync(new UserInterviewsSchedualeObj
                {
                    RegisterationID = _registration.ID,
                    InterviewsSchedualeDetailID = SelectedPeriod.Id,
                    createdBy = SharedStatuses.Ibda.IbdaUser.ID
                });
                // A null ResultCode is treated as success, as is any response that passes
                // CheckApiResponse.
                if (res.ResultCode == null || await SharedCommands.CheckApiResponse(res, "OPP00|RES00|RES-1|RES02"))
                {
                    // This fixed success text is not passed through Translate, unlike the other
                    // messages on this page.
                    var htmlSuccessMessage = "تم حفظ البيانات بنجاح" + Environment.NewLine + "سيصلك رسالة بريد إلكتروني لتأكيد يوم وموعد المقابلة";
                    await UserDialogs.Instance.NewAlertAsync(htmlSuccessMessage, null, "OK".Translate());
                    // The page is popped only after the alert is dismissed.
                    await SharedStatuses.NavigationService.PopAsync();
                }

                return 0;
            });
        }

        private async Task LoadPeriodsInSelectedDay()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                // Uses the day just assigned through the SelectedDay setter, which starts this
                // load.
                var periodsResponse = await _manageInterviewsClient.GetInterviewsSchedualeDetailsAsync(SelectedDay.Id);
                if (await SharedCommands.CheckApiResponse(periodsResponse, "OPP00|RES00|RES-1|RES02"))
                    Periods = periodsResponse.ResultObject?.SchedualeDetails;
                return 0;
            });
        }

        /// <summary>
        /// Sets PeriodId to the highest ID among the follow-up periods returned, and only when the
        /// code check passes and the list is non-empty. For example, IDs 3, 7 and 5 give PeriodId
        /// 7. Otherwise PeriodId keeps its previous value.
        /// </summary>
        private async Task GetFollowUpPeriod()
        {
            var lookupsClient = new LookupsClient();
            // Get the current followUp Period 
            var response = await lookupsClient.GetFollowUpPeriodsAsync();
            if (await SharedCommands.CheckApiResponse(response, "RES00|RES-1") && response.ResultObject != null && response.ResultObject.Count > 0)
            {
                // Get current period and set it to the period Id
                PeriodId = response.ResultObject.Max(c => c.ID);
            }
        }
    }
}
