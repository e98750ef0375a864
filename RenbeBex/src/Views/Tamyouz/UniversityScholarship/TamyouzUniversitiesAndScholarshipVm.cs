/*
 * Drives a four-step wizard that collects a registration's university and scholarship details:
 * universities applied to, universities that accepted the user, the universities and majors the
 * user wants, and scholarship orders. WizardItems pairs each step's view type with a loader. The
 * loader fills this view model from UniversityScholarshipClient and LookupsClient calls. Each
 * step's command then sends the user's changes back and calls MoveToNext when the server accepts
 * them. The steps share _registration, _periodId and HasSentBefore, all set by LoadUniversities.
 * Sends that read _periodId therefore rely on that loader having succeeded first. IsSelected
 * against IsOldSelected marks what the server already holds, so only differences are sent.
 */
using RenbeBex.Behaviors;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.CommonContracts;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.Services.TamayuzService.Client;
using RenbeBex.Services.TamayuzService.Client.Client;
using RenbeBex.Services.TamayuzService.Contracts;
using RenbeBex.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using RenbeBex.ViewModels;
using Acr.UserDialogs;
using BelneTro.Generic;
using Timer = System.Timers.Timer;
using Newtonsoft.Json.Linq;
using static RenbeBex.Services.SharedStatuses.Ibda;

namespace RenbeBex.Views.Tamyouz.UniversityScholarship
{
    public class TamyouzUniversitiesAndScholarshipVm : NavigableVm
    {
        /// <summary>
        /// The ID of this registration keys every read and write made by the view model.
        /// </summary>
        private readonly Services.TamayuzService.Contracts.Registeration _registration;

        /// <summary>
        /// Holds the default (false, 0) until LoadUniversities assigns it, which happens only when
        /// that loader's three checked responses all pass; the sends in the first, second and
        /// scholarship steps read systemPeriodId from it.
        /// </summary>
        private (bool success, int systemPeriodId) _periodId;

        public TamyouzUniversitiesAndScholarshipVm(Services.TamayuzService.Contracts.Registeration registration)
        {
            _registration = registration;
        }


        public override string Title => "Complete university details and scholarships".Translate();

        /// <summary>
        /// Step titles are listed in the same order as WizardItems, so index i labels the view at
        /// index i.
        /// </summary>
        public override string[] StepIndicatorTitles => new[]
       {
            "Advanced universities".Translate(),
            "Universities accepted".Translate(),
            "The university you decided to study at".Translate(),
            "Order of missions".Translate()
        };

        /// <summary>
        /// Each entry pairs a step view with the method that fills its data. An expression-bodied
        /// getter builds a fresh array on every read.
        /// </summary>
        public override WizardViewNavigationStatus[] WizardItems => new[]
        {
            new WizardViewNavigationStatus(typeof(_UniversitiesSubmittedIn),
                                           true,
                                           LoadUniversities),
            new WizardViewNavigationStatus(typeof(_UniversitiesAcceptedIn),
                                           true,
                                           LoadAcceptedUniversities),
            new WizardViewNavigationStatus(typeof(_UniversitiesWishTo),
                                           true,
                                           LoadDesiredUniversities),
            new WizardViewNavigationStatus(typeof(_ScholarshipOrdering),
                                           true,
                                           LoadScholarships)
        };

        private List<Universities> _allAcceptedUniversities;
        public List<Universities> AllAcceptedUniversities
        {
            get => _allAcceptedUniversities;
            set => SetProperty(ref _allAcceptedUniversities, value);
        }

        private List<Universities> _universities;
        public List<Universities> Universities
        {
            get => _universities;
            set => SetProperty(ref _universities, value);
        }

        /// <summary>
        /// Syncs the first step as a difference. It adds universities newly ticked, deletes ones
        /// previously saved but now unticked, and moves on only if both loops succeed.
        /// </summary>
        public AsyncCommand UniversitiesSubmittedInGoNext => new AsyncCommand(async () =>
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                // An empty selection stops the step here with an alert; nothing is sent.
                if (!await IsUniversitiesSubmittedInSelected())
                    return 0;
                // Deferred query over the flags. Example: A saved and still ticked, B newly
                // ticked, C saved but unticked. Only B is added here, and only C is deleted below.
                var universities = Universities.Where(x => x.IsSelected && !x.IsOldSelected);
                var errorOccured = false;

                foreach (var university in universities)
                {
                    var data = new UserPresentedUniversity
                    {
                        RegisterationID = _registration.ID,
                        CreatedBy = IbdaUser.ID,
                        University = university,
                        SystemPeriodID = _periodId.systemPeriodId
                    };

                    // Each university is posted in its own call, with the user ID and that
                    // university's ID passed alongside the payload.
                    var response = await _client.AddMultiyUserPresentedUniversitiesAsync(data, IbdaUser.ID, university.UniversityId.ToString());
                    if (!(await SharedCommands.CheckApiResponse(response, ignoredValidationStatuses: "OPP00|RES00|RES-1|RES02")))
                    {
                        errorOccured = true;
                        // A failed add does not stop the loop; later universities are still tried,
                        // and the failed one keeps IsOldSelected false so it is sent again next
                        // time.
                        continue;
                    }

                    // Marking it saved keeps a retry of this command from adding it a second time.
                    university.IsOldSelected = true;
                }

                // Built after the add loop, but that loop only touches items that are selected, so
                // it cannot change this set.
                var oldUniversitiesNotIncluded = Universities
                                                .Where(x => !x.IsSelected && x.IsOldSelected).ToList();

                var errorOccured2 = false;
                foreach (var university in oldUniversitiesNotIncluded)
                {
                    var data = new UserPresentedUniversity
                    {
                        RegisterationID = _registration.ID,
                        CreatedBy = IbdaUser.ID,
                        University = university,
                        SystemPeriodID = _periodId.systemPeriodId
                    };

                    var response = await _client.DeleteMultiyUserPresentedUniversitiesAsync(data, IbdaUser.ID, university.UniversityId.ToString());
                    if (!(await SharedCommands.CheckApiResponse(response, ignoredValidationStatuses: "OPP00|RES00|RES-1|RES02")))
                    {
                        errorOccured2 = true;
                        // Unlike the add loop, the first failed delete stops the remaining
                        // deletes; those stay flagged as saved.
                        break;
                    }

                    university.IsOldSelected = false;
                }
                // The step moves on only when neither the add loop nor the delete loop reported a
                // failure.
                if (!errorOccured && !errorOccured2)
                {
                    MoveToNext.Execute(null);
                }
                return 0;
            });
        });

        /// <summary>
        /// Counts ticked universities over the whole list, including ones already saved, not just
        /// new picks.
        /// </summary>
        async Task<bool> IsUniversitiesSubmittedInSelected()
        {
            if (Universities.Count(x => x.IsSelected) == 0)
            {
                await UserDialogs.Instance.NewAlertAsync("At least one university must be chosen.".Translate());
                return false;
            }
            else
            {
                return true;
            }
        }
        #region Universities accepted In

        private bool _notAcceptedInAnyUniversities;
        public bool NotAcceptedInAnyUniversities
        {
            get => _notAcceptedInAnyUniversities;
            set => SetProperty(ref _notAcceptedInAnyUniversities, value);
        }

        private string _notAcceptedInAnyUniversitiesText;
        public string NotAcceptedInAnyUniversitiesText
        {
            get { return _notAcceptedInAnyUniversitiesText; }
            set { SetProperty(ref _notAcceptedInAnyUniversitiesText, value); }
        }

        /// <summary>
        /// Handles the accepted-universities step. It either records that the user was accepted
        /// nowhere and leaves the wizard, or saves the ticked acceptances and moves on.
        /// </summary>
        public IAsyncCommand UniversitiesAcceptedInCommand => new AsyncCommand(async () =>
        {
            // Once a not-accepted answer has been recorded, indicated by HasSentBefore from
            // LoadUniversities, the step can no longer be completed with it; the alert is shown
            // before any service call.
            if (HasSentBefore && NotAcceptedInAnyUniversities)
            {
                await UserDialogs.Instance.NewAlertAsync("You cannot complete because you have not accepted any university.".Translate(), okText: "OK".Translate());
                return;
            }

            await ServiceCaller.CallServiceFunction(async () =>
            {
                if (NotAcceptedInAnyUniversities)
                {
                    // Check for not accepting reason text.
                    if (!Validator.IsFilled(NotAcceptedInAnyUniversitiesText))
                    {
                        await UserDialogs.Instance.NewAlertAsync("The reason for not accepting must be written.".Translate());
                        return 0;
                    }

                    // A successful save of the not-accepted answer ends the flow by popping the
                    // page instead of advancing the wizard.
                    if (await NotAcceptedInAnyUniversitySelected())
                    {
                        await UserDialogs.Instance.NewAlertAsync("Sent, you will not be able to continue because you have not been accepted into any university".Translate(), "OK".Translate());
                        await NavigationService.PopAsync();
                    }
                }
                else if (await SendUserSelectedAcceptedUniversities())
                {
                    // Reached only when the accepted universities were all added; the confirm call
                    // inside SendUserSelectedAcceptedUniversities does not affect this.
                    MoveToNext.Execute(null);
                }

                return 0;
            });
        });

        #endregion

        #region Desired Universities

        private List<UserAcceptedUniversity> _desiredUniversities;
        public List<UserAcceptedUniversity> DesiredUniversities
        {
            get => _desiredUniversities;
            set => SetProperty(ref _desiredUniversities, value);
        }

        public IAsyncCommand _UniversitiesWishToCommand => new AsyncCommand(UniversitiesWishToAsync);
        async Task UniversitiesWishToAsync()
        {
        }

        /// <summary>
        /// Saves the desired universities with their majors. Unlike the other steps, it reads the
        /// current period ID fresh rather than using _periodId.
        /// </summary>
        public IAsyncCommand UniversitiesWishToCommand => new AsyncCommand(async () =>
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                // If no current period can be found, the command returns quietly without sending
                // anything.
                var systemPeriodId = await TamyouzHelper.GetCurrentPeriodId();

                if (!systemPeriodId.success)
                    return 0;

                var universities = DesiredUniversities
                                    .Where(x => x.IsSelected);

                // Checks every ticked entry before any call, so a missing major sends nothing at
                // all. Each later IsValid call in the loop makes the same check again.
                if (universities.Any(it => it.Specialization == null))
                {
                    await UserDialogs.Instance.NewAlertAsync("You must select all specializations".Translate());
                    return 0;
                }

                // The loop stops at the first failed add. Universities added before the failure
                // are then not confirmed below, and the step stays.
                var errorOccured = false;
                var allDesired = new List<UserDesiredUniversity>();
                foreach (var university in universities)
                {
                    // Any selected entry is posted here, including ones already saved, because the
                    // filter does not exclude IsOldSelected.
                    if (!await IsValid(university))
                    {
                        return 0;
                    }

                    var data = new UserDesiredUniversity
                    {
                        SpecializationID = university.Specialization.Id,
                        CreatedBy = IbdaUser.ID,
                        RegistrationID = _registration.ID,
                        SystemPeriodID = systemPeriodId.periodId,
                        University = university.University
                    };

                    var response = await _client.AddUserDesiredUniversitiesAsync(data);
                    if (!(await SharedCommands.CheckApiResponse(response, ignoredValidationStatuses: "OPP00|RES00|RES-1|RES02")))
                    {
                        errorOccured = true;
                        break;
                    }
                    else
                    {
                        // Only entries posted successfully in this run are collected. They form
                        // the list passed to the confirmation call.
                        allDesired.Add(data);
                        university.IsOldSelected = true;
                    }
                }

                // Moving on after adds depends on the confirmation call, made only when every add
                // succeeded. Otherwise the step moves on only if there was no error. With an empty
                // selection it moves on without calling the server.
                if (allDesired.HasAny() && !errorOccured)
                {
                    // Confirm sending universities
                    var confirmationResponse = await _client.ConfirmUserDesiredesUniversitiesAsync(allDesired.ToArray(), _registration.ID);
                    if (await SharedCommands.CheckApiResponse(confirmationResponse, ignoredValidationStatuses: "OPP00|RES00|RES-1|RES02"))
                    {
                        MoveToNext.Execute(null);
                    }
                }
                else
                {
                    if (!errorOccured)
                    {
                        MoveToNext.Execute(null);
                    }
                }

                return 0;
            });
        });

        async Task<bool> IsUniversitiesWishToSelected()
        {
            if (DesiredUniversities.Count(x => x.IsSelected) == 0)
            {
                await UserDialogs.Instance.NewAlertAsync("At least one university must be chosen.".Translate());
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Checks if the user has choosen a specialization for the university,
        /// otherwise...this is not valid.
        /// </summary>
        async Task<bool> IsValid(UserAcceptedUniversity university)
        {
            if (university.Specialization == null)
            {
                await UserDialogs.Instance.NewAlertAsync("Must choose a major for all universities that you want to run for.".Translate(), okText: "OK".Translate());
                return false;
            }

            return true;
        }

        #endregion

        #region Scholarships

        private ObservableCollection<UserScholarshipOrders> _userScholarships;
        public ObservableCollection<UserScholarshipOrders> UserScholarships
        {
            get { return _userScholarships; }
            set { SetProperty(ref _userScholarships, value); }
        }

        private List<FollowUpLookUp> _scholarshipTypes;
        public List<FollowUpLookUp> ScholarshipTypes
        {
            get => _scholarshipTypes;
            set => SetProperty(ref _scholarshipTypes, value);
        }

        private FollowUpLookUp _selectedScholarshipType;
        public FollowUpLookUp SelectedScholarshipType
        {
            get => _selectedScholarshipType;
            // AddScholarship is handed to SetProperty as the change callback, so picking a type
            // posts a scholarship order right away.
            set => SetProperty(ref _selectedScholarshipType, value, nameof(SelectedScholarshipType), AddScholarship);
        }

        private List<LookupValue> _specializations;
        public List<LookupValue> Specializations
        {
            get { return _specializations; }
            set { SetProperty(ref _specializations, value); }
        }
        #endregion

        #region Universities

        /// <summary>
        /// One client instance, shared by the university steps; the scholarship methods create
        /// their own clients instead.
        /// </summary>
        private readonly UniversityScholarshipClient _client = new UniversityScholarshipClient();
        /// <summary>
        /// Adds each newly ticked accepted university with its acceptance letter URL, then confirms
        /// the full ticked set. It returns false on the first failed add, and true once all adds
        /// pass.
        /// </summary>
        private async Task<bool> SendUserSelectedAcceptedUniversities()
        {
            // ToList takes a snapshot, so setting IsOldSelected inside the loop does not change
            // what is being iterated.
            var acceptedUniversities = AllAcceptedUniversities.Where(x => x.IsSelected && !x.IsOldSelected).ToList();

            foreach (var university in acceptedUniversities)
            {
                if (!(await IsValidAcceptedUniversity(university)))
                {
                    // Returning here skips the confirmation, so universities already added earlier
                    // in this loop stay unconfirmed until the next send.
                    return false;
                }

                var data = new UserAcceptedUniversity
                {
                    AcceptanceLetterURL = university.AcceptanceLetterUrl,
                    CreatedBy = IbdaUser.ID,
                    RegistrationID = _registration.ID,
                    SystemPeriodID = _periodId.systemPeriodId,
                    University = university,
                };

                var response = await _client.AddUserAcceptedUniversitiesAsync(data);
                if (!(await SharedCommands.CheckApiResponse(response, ignoredValidationStatuses: "OPP00|RES00|RES-1|RES02")))
                {
                    return false;
                }

                university.IsOldSelected = true;
            }

            // Confirms by the Id of every ticked university, old or new. Id.Value throws if a
            // ticked university has no Id. The result of this call is not checked, and true is
            // returned regardless.
            await _client.CofirmUserAcceptedUniversitiesAsync(
                AllAcceptedUniversities.Where(it => it.IsSelected).Select(it => it.Id.Value).ToArray(),
                _registration.ID);

            return true;
        }

        async Task<bool> IsValidAcceptedUniversity(Universities university)
        {
            return true;
        }

        /// <summary>
        /// Records the scholarship info with IsUniversityAccepted set to true, along with whatever
        /// reason text is present, then shows "Sent." and pops the page if the server accepts it.
        /// </summary>
        public AsyncCommand SendCommand => new AsyncCommand(async () =>
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var data = new UserUniversityScholarshipInfo
                {
                    CreatedBy = IbdaUser.ID,
                    IsUniversityAccepted = true,
                    NonAcceptingReason = NotAcceptedInAnyUniversitiesText,
                    RegistrationID = _registration.ID,
                    SystemPeriodID = _periodId.systemPeriodId
                };

                var response = await _client.AddUserUniversityScholarshipInfoAsync(data);
                if (await SharedCommands.CheckApiResponse(response, ignoredValidationStatuses: "OPP00|RES00|RES-1|RES02"))
                {
                    await UserDialogs.Instance.NewAlertAsync("Sent.".Translate(), okText: "OK".Translate());
                    await NavigationService.PopAsync();
                }
                return 0;
            });
        });

        /// <summary>
        /// Posts the not-accepted answer and reports whether the server took it.
        /// </summary>
        private async Task<bool> NotAcceptedInAnyUniversitySelected()
        {
            // When the flag is off, nothing is sent and true is returned; the shown caller only
            // calls it with the flag on.
            if (!NotAcceptedInAnyUniversities)
                return true;

            var data = new UserUniversityScholarshipInfo
            {
                CreatedBy = IbdaUser.ID,
                IsUniversityAccepted = false,
                NonAcceptingReason = NotAcceptedInAnyUniversitiesText,
                RegistrationID = _registration.ID,
                SystemPeriodID = _periodId.systemPeriodId
            };

            var response = await _client.AddUserUniversityScholarshipInfoAsync(data);
            if (await SharedCommands.CheckApiResponse(response, ignoredValidationStatuses: "OPP00|RES00|RES-1|RES02"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Loads the scholarship types on offer and the user's existing orders in parallel. Types
        /// that are already ordered are then dropped from ScholarshipTypes.
        /// </summary>
        async Task LoadScholarships()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var lookup = new LookupsClient();
                var client = new UniversityScholarshipClient();

                var scholarshipsResponse = lookup.GetScholarshipTypesAsync(_registration.ID);

                var userScholarshipResponse = client.GetUserScholarshipOrdersAsync(registerationID: _registration.ID);

                // Both calls run at once; each response is checked in turn, and a failed check on
                // the first stops the second from being checked or used.
                await Task.WhenAll(scholarshipsResponse, userScholarshipResponse);

                var response = await SharedCommands.CheckApiResponse(scholarshipsResponse.Result, ignoredValidationStatuses: "OPP00|RES00|RES-1|RES02");
                if (response)
                {
                    response = await SharedCommands.CheckApiResponse(userScholarshipResponse.Result, ignoredValidationStatuses: "OPP00|RES00|RES-1|RES02");
                }

                if (response)
                {
                    ScholarshipTypes = scholarshipsResponse.Result.ResultObject;
                    var scholarships = userScholarshipResponse.Result.ResultObject;
                    if (scholarships != null)
                    {
                        UserScholarships = new ObservableCollection<UserScholarshipOrders>(scholarships);
                        // Example: types {1,2,3} with existing orders for 2 and 3 leaves
                        // ScholarshipTypes as {1}. The removal edits the list in place after it
                        // was assigned, rather than assigning a new list.
                        foreach (var scholarshipOrder in scholarships)
                        {
                            var scholarshipType = ScholarshipTypes.FirstOrDefault(scholarship => scholarship.ID == scholarshipOrder.Scholarship.ID);
                            if (scholarshipType != null)
                            {
                                ScholarshipTypes.Remove(scholarshipType);
                            }
                        }
                    }
                }
                return 0;
            });
        }

        /// <summary>
        /// async void because it runs as the SelectedScholarshipType change callback. After a
        /// successful add it reloads the user's orders from the server rather than appending
        /// locally.
        /// </summary>
        async void AddScholarship()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                if (SelectedScholarshipType == null)
                    return 0;

                var client = new UniversityScholarshipClient();

                var data = new UserScholarshipOrders
                {
                    RegistrationID = _registration.ID,
                    Scholarship = SelectedScholarshipType,
                    CreatedBy = IbdaUser.ID,
                    SystemPeriodID = _periodId.systemPeriodId
                };

                var response = await client.AddUserScholarshipOrdersAsync(data);
                if (await SharedCommands.CheckApiResponse(response, ignoredValidationStatuses: "OPP00|RES00|RES-1|RES02"))
                {
                    var client1 = new UniversityScholarshipClient();
                    var userScholarshipResponse = await client1.GetUserScholarshipOrdersAsync(registerationID: _registration.ID);
                    // Clearing the selection runs this method again through the setter, and that
                    // second run returns at the null check without sending anything.
                    SelectedScholarshipType = null;
                    if (await SharedCommands.CheckApiResponse(userScholarshipResponse, ignoredValidationStatuses: "OPP00|RES00|RES-1|RES02"))
                    {
                        UserScholarships = new ObservableCollection<UserScholarshipOrders>(userScholarshipResponse.ResultObject);
                    }
                }

                return 0;
            });
        }
        /// <summary>
        /// Fills the desired-universities step. The candidates come from the user's accepted
        /// universities, merged with the desired ones already saved and with the majors lookup.
        /// </summary>
        private async Task LoadDesiredUniversities()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var lookup = new LookupsClient();

                // Candidates are the accepted universities, so this step offers only places the
                // user was accepted at.
                var universitiesTask = _client.GetUserAcceptedUniversitiesAsync(registerationID: _registration.ID);
                var userUniversitiesTask = _client.GetUserDesiredUniversityAsync(registerationID: _registration.ID);
                var specializationsTask = lookup.GetSpecializationsAsync();

                await Task.WhenAll(universitiesTask, userUniversitiesTask, specializationsTask);

                var response = await SharedCommands.CheckApiResponse(universitiesTask.Result, ignoredValidationStatuses: "OPP00|RES00|RES-1|RES02");
                if (response)
                {
                    response = await SharedCommands.CheckApiResponse(userUniversitiesTask.Result, ignoredValidationStatuses: "OPP00|RES00|RES-1|RES02");
                }
                if (response)
                {
                    response = await SharedCommands.CheckApiResponse(specializationsTask.Result, ignoredValidationStatuses: "OPP00|RES00|RES-1|RES02");
                }

                if (response)
                {
                    var userUniversities = userUniversitiesTask.Result.ResultObject;

                    DesiredUniversities = universitiesTask.Result.ResultObject;
                    Specializations = specializationsTask.Result.ResultObject;
                    // A "Not specified" entry is placed first in the majors list, ahead of the
                    // server's entries.
                    Specializations.Insert(0, new LookupValue
                    {
                        Id = 57,
                        Name = "Not specified".Translate()
                    });

                    foreach (var university in DesiredUniversities)
                    {
                        // Defaults every entry to the saved state when a send was recorded before.
                        // Entries found in the user's saved desired list below are forced to saved
                        // and selected either way.
                        university.IsOldSelected = HasSentBefore;

                        var userUniv = userUniversities.FirstOrDefault(y => y.University.Id == university.University.Id);
                        if (userUniv != null)
                        {
                            university.IsSelected = true;
                            university.IsOldSelected = true;
                            // Rebuilds the chosen major from the saved record; a missing
                            // SpecializationID becomes -1.
                            university.Specialization = new LookupValue
                            {
                                Id = userUniv.SpecializationID ?? -1,
                                Name = userUniv.Specialization
                            };
                        }
                    }
                }
                return 0;
            });
        }

        /// <summary>
        /// Fills the accepted step. It lists the universities the user applied to and pre-ticks
        /// those already saved as accepted, copying their acceptance letter URL.
        /// </summary>
        private async Task LoadAcceptedUniversities()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var universitiesTask = _client.GetUserPresentedUniversitiesAsync(registerationID: _registration.ID);
                var userUniversitiesTask = _client.GetUserAcceptedUniversitiesAsync(registerationID: _registration.ID);

                await Task.WhenAll(universitiesTask, userUniversitiesTask);

                var response = await SharedCommands.CheckApiResponse(universitiesTask.Result, ignoredValidationStatuses: "OPP00|RES00|RES-1|RES02");
                if (response)
                {
                    response = await SharedCommands.CheckApiResponse(userUniversitiesTask.Result, ignoredValidationStatuses: "OPP00|RES00|RES-1|RES02");
                }

                if (response)
                {
                    var userUniversities = userUniversitiesTask.Result.ResultObject;

                    // Each presented-university record is reduced to its University object, so
                    // ticking updates those objects directly.
                    AllAcceptedUniversities = universitiesTask.Result.ResultObject.Select(x => x.University).ToList();

                    foreach (var university in AllAcceptedUniversities)
                    {
                        var userUniv = userUniversities.FirstOrDefault(x => x.University.Id == university.Id);
                        if (userUniv != null)
                        {
                            university.IsSelected = true;
                            university.AcceptanceLetterUrl = userUniv.AcceptanceLetterURL;
                        }
                    }
                }
                return 0;
            });
        }

        /// <summary>
        /// Loads the first step and the shared state later steps rely on. This covers the
        /// university list, the user's saved picks, the earlier scholarship answer and the period
        /// ID.
        /// </summary>
        private async Task LoadUniversities()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var universitiesTask = _client.GetUniversitiesAsync(_registration.ID);
                var userUniversitiesTask = _client.GetUserPresentedUniversitiesAsync(registerationID: _registration.ID);

                var scholarshipInformationTask = _client.GetUserScholarshipInformationAsync(registerationID: _registration.ID);

                // Get the period id if not exsits...set it from the current active season.
                var periodIdResponse = TamyouzHelper.GetCurrentPeriodId(_registration.SystemPeriodIdAsInt);

                // The period task is awaited with the rest but not passed through
                // CheckApiResponse; its tuple is stored as returned.
                await Task.WhenAll(universitiesTask, userUniversitiesTask, periodIdResponse, scholarshipInformationTask);

                var response = await SharedCommands.CheckApiResponse(universitiesTask.Result, ignoredValidationStatuses: "OPP00|RES00|RES-1|RES02");
                if (response)
                {
                    response = await SharedCommands.CheckApiResponse(userUniversitiesTask.Result, ignoredValidationStatuses: "OPP00|RES00|RES-1|RES02");
                }
                if (response)
                {
                    response = await SharedCommands.CheckApiResponse(scholarshipInformationTask.Result, ignoredValidationStatuses: "OPP00|RES00|RES-1|RES02");
                }

                if (response)
                {
                    var scholarshipInformationResult = scholarshipInformationTask.Result.ResultObject;
                    // Only the first record is read. If it says not accepted, the stored flag and
                    // reason are restored; the mere presence of any record sets HasSentBefore.
                    if (scholarshipInformationResult.Length != 0)
                    {
                        if (scholarshipInformationResult[0].IsUniversityAccepted == false)
                        {
                            NotAcceptedInAnyUniversities = true;
                            NotAcceptedInAnyUniversitiesText = scholarshipInformationResult[0].NonAcceptingReason;
                        }

                        HasSentBefore = true;
                    }

                    // Assigned only inside this branch, so a failed check on any of the three
                    // responses leaves _periodId at its default.
                    _periodId = periodIdResponse.Result;

                    var userUniversities = userUniversitiesTask.Result.ResultObject;
                    Universities = universitiesTask.Result.ResultObject;
                    foreach (var university in Universities)
                    {
                        // Saved and selected start equal, so the first command sends nothing until
                        // the user changes a tick.
                        var isSelected = userUniversities.Any(y => y.University.Id == university.UniversityId);
                        university.IsSelected = isSelected;
                        university.IsOldSelected = isSelected;
                    }
                }
                return 0;
            });
        }
        /// <summary>
        /// True when the server already holds a scholarship-info record. LoadUniversities sets it,
        /// the accepted step blocks a repeat not-accepted answer with it, and the desired step uses
        /// it as the default saved state.
        /// </summary>
        private bool _hasSentBefore;
        public bool HasSentBefore
        {
            get => _hasSentBefore;
            set => SetProperty(ref _hasSentBefore, value);
        }

        /// <summary>
        /// Runs after the last step, here scholarship ordering, and only shows the shared
        /// end-of-wizard message; it sends nothing itself.
        /// </summary>
        protected override async Task EndOfWizard()
        {
            await SharedCommands.DisplayEndOfWizardMsg();
        }
        #endregion
    }
}
