/*
 * The page books an advisory meeting by narrowing the choice step by step: period, then day, then
 * interviewer, then time slot. The LoadPeriods, LoadDays and LoadInterviewers delegates fill the
 * pickers, and each one needs the selections above it. Each selection setter clears what depends
 * on it, so stale choices are dropped when an earlier choice changes. Picking an interviewer
 * starts a slot fetch whose result is kept only if no newer fetch has started since.
 * BookSessionCommand checks that a slot is chosen; if the page was opened with an existing
 * session, it deletes that session after the user confirms, then saves the new booking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.TamayuzService;
using RenbeBex.Services.TamayuzService.Client;
using RenbeBex.Services.TamayuzService.Client.Client;
using RenbeBex.Services.TamayuzService.Contracts;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Tamyouz.AdvisorySessions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BookAdvisorySession
    {
        /// <summary>
        /// The three clients are created once per page and reused by every load and booking call
        /// below.
        /// </summary>
        readonly AdvisoryMeetingsSchedualesClient _advisoryMeetingsSchedualesClient = new AdvisoryMeetingsSchedualesClient();
        readonly ManageInterviewsClient _manageInterviewsClient = new ManageInterviewsClient();
        readonly UserAdvisoryMeetingsSchedualeClient _advisoryMeetingsSchedualeClient = new UserAdvisoryMeetingsSchedualeClient();
        private readonly List<AdvisoryMeetingsSchedualeDetailsViewModel> _advisorySessions;
        private readonly Registeration _registration;
        private LookupValue _selectedDay;
        private LookupValue _selectedInterviewer;
        private LookupValue _selectedPeriod;
        private AdvisoryMeetingsSchedualeDetails _selectedTimeSlot;
        private List<AdvisoryMeetingsSchedualeDetails> _timeSlots;
        /// <summary>
        /// Incremented by each LoadTimeSlotsAsync call. A fetch publishes its slots only if the
        /// counter still holds its own number. If interviewer A starts fetch 1 and interviewer B
        /// then starts fetch 2, fetch 1 sees 2 when it finishes late and its result is dropped.
        /// </summary>
        private int _timeSlotsRequest;
        /// <summary>
        /// When not null, the page is rescheduling this booking, and BookSessionCommand deletes it
        /// before saving the new one.
        /// </summary>
        private readonly AdvisoryMeetingsSchedualeDetailsViewModel _selectedAdvisorySession;

        public BookAdvisorySession(Registeration registration, List<AdvisoryMeetingsSchedualeDetailsViewModel> advisorySessions, AdvisoryMeetingsSchedualeDetailsViewModel selectedAdvisorySession = null)
        {
            _registration = registration;
            _advisorySessions = advisorySessions;
            _selectedAdvisorySession = selectedAdvisorySession;
            // The fields are assigned before InitializeComponent, so any binding read while the
            // XAML loads already sees them.
            InitializeComponent();
        }

        /// <summary>
        /// Completed session phases are listed only when GetCurrentPeriodId reports success in
        /// Item1. Otherwise the result has a null ResultObject, and so does a good response with no
        /// data.
        /// </summary>
        public Func<Task<LookupListResultG>> LoadPeriods => async () =>
        {
            var periodExisted = await TamyouzHelper.GetCurrentPeriodId(_registration.SystemPeriodIdAsInt);
            if (periodExisted.Item1)
            {
                AdvisorySessionPhasesClient client = new AdvisorySessionPhasesClient();
                var response = await client.GetCompletedAdvisorySessionPhasesAsync(_registration.ID);
                if (await response.CheckApiResponse())
                {
                    return new LookupListResultG()
                    {
                        ResultObject = response.ResultObject?.Select(x => new LookupValue() { Id = x.ID, Name = x.SessionName }).ToList()
                    };
                }
            }

            return new LookupListResultG();
        };

        /// <summary>
        /// Tapping the slot that is already selected clears the selection and leaves the other
        /// slots alone. Any other tap clears IsSelected on every other slot before the new one is
        /// stored.
        /// </summary>
        public Command<AdvisoryMeetingsSchedualeDetails> SelectTimeSlotCommand =>
            new Command<AdvisoryMeetingsSchedualeDetails>(sdvisoryMeetingsSchedualeDetails =>
            {
                if (sdvisoryMeetingsSchedualeDetails == SelectedTimeSlot)
                {
                    SelectedTimeSlot = null;
                    return;
                }
                TimeSlots.Except(new[] { sdvisoryMeetingsSchedualeDetails })
                    .ForEach(x => x.IsSelected = false);
                SelectedTimeSlot = sdvisoryMeetingsSchedualeDetails;
            });

        public LookupValue SelectedPeriod
        {
            get => _selectedPeriod;
            set
            {
                if (value == _selectedPeriod) return;
                _selectedPeriod = value;
                OnPropertyChanged();
                // Order matters: clearing TimeSlots also clears SelectedTimeSlot. Setting the
                // interviewer to null starts LoadTimeSlotsAsync(null), which bumps the request
                // counter so that a fetch still running for the old period is ignored.
                TimeSlots = null;
                SelectedDay = null;
                SelectedInterviewer = null;
            }
        }

        public Func<Task<LookupListResultG>> LoadDays => async () =>
        {
            if (SelectedPeriod == null)
            {
                await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("Please select the interview time."), null, TranslateExtension.Translate("OK"));
                return new LookupListResultG();
            }
            // Each returned entry's key becomes the Id and its value the Name.
            // FormattedInterviewDay later splits that Name on '/'.
            var response = await _advisoryMeetingsSchedualesClient.GetAvaiableAdvisoryMeetingsAsync(SelectedPeriod.Id);
            if (await response.CheckApiResponse())
            {
                return new LookupListResultG()
                {
                    ResultObject = response.ResultObject?.Select(x => new LookupValue() { Id = x.Key, Name = x.Value }).ToList()
                };
            }
            return new LookupListResultG();
        };

        public LookupValue SelectedDay
        {
            get => _selectedDay;
            set
            {
                if (value == _selectedDay) return;
                _selectedDay = value;
                OnPropertyChanged();
                // Interviewers and slots are loaded per day, so a new day empties them.
                TimeSlots = null;
                // Through LoadTimeSlotsAsync(null), this also invalidates any slot fetch still
                // running for the previous day.
                SelectedInterviewer = null;
            }
        }


        public AdvisoryMeetingsSchedualeDetails SelectedTimeSlot
        {
            get => _selectedTimeSlot;
            set
            {
                if (value == _selectedTimeSlot) return;
                _selectedTimeSlot = value;
                OnPropertyChanged();
            }
        }

        public IAsyncCommand BookSessionCommand => new AsyncCommand(async () =>
        {
            // Nothing is deleted or saved until a slot is chosen.
            if (!await ValidateSelectedTimeSlot()) return;
            await ServiceCaller.CallServiceFunction(async () =>
            {
                if (_selectedAdvisorySession != null)
                {
                    // A declined confirmation ends the command with the old appointment untouched.
                    bool acceptDeleteConfirmation = await UserDialogs.Instance.ConfirmAsync(TranslateExtension.Translate("This appointment will be deleted so that you can book another appointment."),
                        okText: TranslateExtension.Translate("Yeah"), cancelText: TranslateExtension.Translate("No"));
                    if (!acceptDeleteConfirmation) return 0;
                    await ServiceCaller.CallServiceFunction(async () =>
                {
                    // SelectedPeriod cannot be null here: clearing the period clears TimeSlots and
                    // with it SelectedTimeSlot, and validation has just required a slot.
                    var checkDeleteResponse = await _manageInterviewsClient.CheckBeforeDeleteAdvisorySessionSchedualeDetailsAsync((long)_registration.ID, _selectedAdvisorySession.ID, SelectedPeriod.Id);
                    if (!await checkDeleteResponse.CheckApiResponse())
                    {
                        await UserDialogs.Instance.NewAlertAsync(checkDeleteResponse.ResultMessage, null, TranslateExtension.Translate("OK"));
                        return 0;
                    }

                    var response = await _advisoryMeetingsSchedualeClient.DelteUserAdvisoryMeetingsSchedualeDetailsAsync(_selectedAdvisorySession.ID, SharedStatuses.Ibda.IbdaUser.ID);
                    // The new booking is saved only after a successful delete. If the delete
                    // fails, the old appointment stays and no second one is created.
                    if (await response.CheckApiResponse())
                    {
                        await BookSessionAsync();
                    }
                    return 0;
                });
                }
                else
                {
                    await BookSessionAsync();
                }
                return 0;
            });
        });

        /// <summary>
        /// Saves the registration, the chosen slot and the current user. On a good response it
        /// shows a confirmation and leaves the page; otherwise the page stays open.
        /// </summary>
        private async Task BookSessionAsync()
        {
            UserAdvisoryMeetingsSchedualeClient userAdvisoryClient = new UserAdvisoryMeetingsSchedualeClient();
            var response = await userAdvisoryClient.SaveUserAdvisoryMeetingsSchedualesAsync(_registration.ID, SelectedTimeSlot.ID, SharedStatuses.Ibda.IbdaUser.ID);
            if (await response.CheckApiResponse())
            {
                await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("Session appointment had been booked."), null, TranslateExtension.Translate("OK"));
                await NavigationService.PopAsync();
            }
        }

        public LookupValue SelectedInterviewer
        {
            get => _selectedInterviewer;
            set
            {
                if (value == _selectedInterviewer) return;
                _selectedInterviewer = value;
                OnPropertyChanged();
                // Slots are fetched asynchronously so the setter returns at once. The list
                // arrives through TimeSlots, which also clears SelectedTimeSlot. The period id is
                // the first argument, and the day reaches the service through
                // FormattedInterviewDay.
                _ = LoadTimeSlotsAsync(value);
            }
        }

        private async Task LoadTimeSlotsAsync(LookupValue interviewer)
        {
            // The request gets its number before the null check, so even a clearing call makes
            // older fetches stale.
            var request = ++_timeSlotsRequest;
            // No interviewer chosen (a new day cleared it) means no slots yet.
            if (interviewer == null)
            {
                TimeSlots = null;
                return;
            }
            var slots = await GetTimeSlotsList(SelectedPeriod.Id, interviewer.Id);
            // A fetch that was overtaken by a newer interviewer, day or period change drops its
            // slots here.
            if (request == _timeSlotsRequest)
                TimeSlots = slots;
        }
        public List<AdvisoryMeetingsSchedualeDetails> TimeSlots
        {
            get => _timeSlots;
            set
            {
                // Each fetch returns a new list, so assigning fetched slots always gets past this
                // reference check.
                if (value == _timeSlots) return;
                _timeSlots = value;
                OnPropertyChanged();
                // The old selection belongs to the replaced list, so it is cleared whenever the
                // list changes.
                SelectedTimeSlot = null;
            }
        }

        public Func<Task<LookupListResultG>> LoadInterviewers => async () =>
        {
            if (SelectedPeriod == null)
            {
                await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("Please select the interview time."), null, TranslateExtension.Translate("OK"));
                return new LookupListResultG();
            }
            if (SelectedDay == null)
            {
                await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("Please select the interview day."), null, TranslateExtension.Translate("OK"));
                return new LookupListResultG();
            }
            // The day goes to the service as FormattedInterviewDay, and -1 is passed as the third
            // argument.
            var response = await _advisoryMeetingsSchedualesClient.GetInterviewersAsync(SelectedPeriod.Id, FormattedInterviewDay, -1);
            // With no response or no interviewers, the picker still offers the single "All" entry,
            // Id -1.
            if (response == null || response.ResultObject == null || response.ResultObject.Count == 0)
            {
                return new LookupListResultG()
                {
                    ResultObject = new List<LookupValue>
                    {
                        new LookupValue()
                        {
                            Id = -1,
                            Name = TranslateExtension.Translate("All")
                        }
                    }
                };
            }

            // Duplicate interviewer IDs are collapsed to the first row, and "All" (Id -1) is put
            // in front. For rows (5,A), (5,A), (7,B) the list becomes All(-1), A(5), B(7).
            // Choosing "All" sends -1 as the interviewer id of the slot fetch.
            var data = response.ResultObject
                .GroupBy(it => it.ID).Select(it => it.First())
                .Select(it => new LookupValue()
                {
                    Id = it.ID,
                    Name = it.FullName,
                })
                .ToList();
            data.Insert(0, new LookupValue()
            {
                Id = -1,
                Name = TranslateExtension.Translate("All")
            });

            return new LookupListResultG()
            {
                ResultObject = data
            };
        };

        /// <summary>
        /// Reverses the day Name's '/'-separated parts and joins them with '-', so "d/m/y" becomes
        /// "y-m-d". Requires SelectedDay to be set and its Name to have at least three parts. The
        /// char '-' is concatenated as text because the left operand is a string.
        /// </summary>
        public string FormattedInterviewDay
        {
            get
            {
                var date = SelectedDay.Name.Split('/');
                return date[2] + '-' + date[1] + '-' + date[0];
            }
        }

        private async Task<bool> ValidateSelectedTimeSlot()
        {
            if (SelectedTimeSlot == null)
            {
                await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("Please select an appointment."), null, TranslateExtension.Translate("OK"));
                return false;
            }
            return true;
        }

        private async Task<List<AdvisoryMeetingsSchedualeDetails>> GetTimeSlotsList(int? selectedDayId,
            int? interviewerId)
        {
            // A null first id shows an alert and returns null, which leaves TimeSlots empty.
            if (selectedDayId == null)
            {
                await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("Please select the interview day."), null, TranslateExtension.Translate("OK"));
                return null;
            }

            return await ServiceCaller.CallServiceFunction(async () =>
            {
                var response = await _advisoryMeetingsSchedualesClient.GetdvisoryMeetingsSchedualeDetailsByDayAsync(selectedDayId.Value, FormattedInterviewDay, interviewerId);
                // A failed response also yields null, so the slot list is cleared rather than kept
                // from an earlier fetch.
                return await response.CheckApiResponse() ? response.ResultObject : null;
            });
        }
    }
}
