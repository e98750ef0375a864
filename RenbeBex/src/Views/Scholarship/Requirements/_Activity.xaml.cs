/*
 * Lists, adds and deletes the activities a user has recorded against one prerequisite, inside a
 * Xamarin.Forms layout. The constructor stores the prerequisite and edit flag, builds the XAML,
 * then starts loading saved activities into Items, which also raises IsEmptyList. AddCommand
 * validates the inputs, saves a new activity built from ActivityName, Hours and ActivityType,
 * clears those fields on success and reloads the list. DeleteCommand removes one activity by Id
 * and reloads. All three server calls go through ServiceCaller.CallServiceFunction, and
 * SharedCommands.CheckApiResponse decides whether each succeeded.
 */
using RenbeBex.Behaviors;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.Scholarship.Client;
using RenbeBex.Services.Scholarship.Contracts;
using static RenbeBex.Services.SharedStatuses.Ibda;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Scholarship.Requirements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _Activity : StackLayout
    {
        #region Properties

        string _hours;
        public string Hours
        {
            get
            {
                return _hours;
            }
            set
            {
                // Returning early on an equal value skips a redundant change notification to
                // bindings.
                if (value == _hours)
                    return;

                _hours = value;
                OnPropertyChanged(nameof(Hours));
            }
        }

        string _activityName;
        public string ActivityName
        {
            get
            {
                return _activityName;
            }
            set
            {
                if (value == _activityName)
                    return;

                _activityName = value;
                OnPropertyChanged(nameof(ActivityName));
            }
        }

        /// <summary>
        /// Raises no change notification, so bindings do not see changes made after they first read
        /// it.
        /// </summary>
        public bool IsEditEnabled { get; set; }

        public bool IsEmptyList
        {
            // False while Items is still null before the first load completes; true only once a
            // loaded array has zero elements.
            get { return Items != null && !Items.Any(); }
        }

        public IAsyncCommand AddCommand
        {
            get
            {
                // Each read of the property builds a new command instance.
                return new AsyncCommand(async () =>
                {
                    // A failed validation has already shown its alert, so the command just stops
                    // without calling the server.
                    var isValid = await IsInputsValid();
                    if (!isValid)
                        return;

                    await ServiceCaller.CallServiceFunction(async () =>
                    {
                        var client = new PrerequistsClient();
                        // ActivityType is optional here: with no type chosen, both ActivityType
                        // and ActivityTypeValue are sent as null.
                        var activity = new PrerequisitActivities()
                        {
                            ActivityName = ActivityName,
                            PrerequisitId = Prerequisite.Id,
                            UserId = IbdaUser.ID,
                            ActivityHours = Hours,
                            ActivityType = ActivityType?.Id,
                            ActivityTypeValue = ActivityType?.Name
                        };

                        var result = await SharedCommands.CheckApiResponse(await client.SavePrerequisitsActivityAsync(activity));
                        if (result)
                        {
                            // Clearing the inputs through their setters notifies the bound fields,
                            // so the form is empty for the next entry.
                            ActivityName = null;
                            Hours = null;
                            ActivityType = null;

                            // The list is fetched again rather than appending the saved item
                            // locally, so Items mirrors the server.
                            await LoadActivitiesAddedBefore(Prerequisite.Id);
                        }

                        return 0;
                    });
                });
            }
        }

        public List<LookupValue> ActivitiesType
        {
            get
            {
                // A new list is built on every read. Ids 1 and 2 are what AddCommand sends as
                // ActivityType, and the names are translated at read time.
                return new List<LookupValue>
                {
                    new LookupValue() { Id = 1, Name = "Voluntary".Translate() },
                    new LookupValue() { Id = 2, Name = "Extracurricular".Translate() },
                };
            }
        }

        LookupValue _activityType;
        public LookupValue ActivityType
        {
            get
            {
                return _activityType;
            }
            set
            {
                if (value == _activityType)
                    return;

                _activityType = value;
                OnPropertyChanged(nameof(ActivityType));
            }
        }

        private Prerequisite _prerequisite;

        public Prerequisite Prerequisite
        {
            get { return _prerequisite; }
            set
            {
                if (value == _prerequisite)
                    return;
                _prerequisite = value;
                OnPropertyChanged(nameof(Prerequisite));
            }
        }

        PrerequisitActivities[] _items;
        public PrerequisitActivities[] Items
        {
            get
            {
                return _items;
            }
            set
            {
                if (value == _items)
                    return;

                _items = value;
                OnPropertyChanged(nameof(Items));
                // IsEmptyList is computed from Items, so it must be re-announced whenever Items
                // changes.
                OnPropertyChanged(nameof(IsEmptyList));
            }
        }

        public IAsyncCommand<PrerequisitActivities> DeleteCommand
        {
            get
            {
                return new AsyncCommand<PrerequisitActivities>(async activity =>
                {
                    await ServiceCaller.CallServiceFunction(async () =>
                    {
                        var client = new PrerequistsClient();
                        // Deletes by the activity's Id, then reloads the whole list only if
                        // CheckApiResponse reports success.
                        var result = await SharedCommands.CheckApiResponse(await client.DeletePrerequisitsActivityAsync(activity.Id));
                        if (result)
                        {
                            await LoadActivitiesAddedBefore(Prerequisite.Id);
                        }

                        return 0;
                    });
                });
            }
        }

        #endregion

        #region Costrtuctor
        public _Activity(Prerequisite prerequisite, bool isEditEnabled)
        {
            IsEditEnabled = isEditEnabled;
            Prerequisite = prerequisite;
            InitializeComponent();

            // Constructors cannot await, so this load runs on in the background and Items stays
            // null until it finishes.
            LoadActivitiesAddedBefore(prerequisite.Id);
        }

        #endregion

        #region Functions

        async Task LoadActivitiesAddedBefore(int prerequisiteId)
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var prerequestActivityClient = new PrerequistsClient();
                var itemResponse = await prerequestActivityClient.GetPrerequisitActivitiesAsync(prerequisiteId, IbdaUser.ID);
                // RES00 and RES-1 are passed as ignored statuses, so these codes can still lead
                // into the assignment below.
                if (await SharedCommands.CheckApiResponse(itemResponse, ignoredValidationStatuses: "RES00|RES-1"))
                {
                    // A RES-1 response is turned into an empty array instead of using its result
                    // object, so IsEmptyList becomes true.
                    Items = itemResponse.ResultCode == "RES-1" ? new PrerequisitActivities[0] : itemResponse.ResultObject;
                }

                return 0;
            });
        }

        async Task<bool> IsInputsValid()
        {
            var message = new StringBuilder();
            var isValid = true;

            // The limit counts what is already loaded: with four items a fifth is refused. While
            // Items is null the limit is not checked.
            if (Items != null && Items.Length >= 4)
                message.AppendLine("* No more than four activities can be added.".Translate());

            // Only the name is required; Hours and ActivityType are not validated.
            if (!Validator.IsFilled(ActivityName))
                message.AppendLine("* The name of the activity must be written".Translate());

            // Messages accumulate so the user sees every problem in one alert; a full list plus an
            // empty name gives two lines.
            var formattedMessage = message.ToString();
            if (!string.IsNullOrWhiteSpace(formattedMessage))
            {
                // The alert is awaited so the caller resumes only after the user dismisses it.
                await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(formattedMessage, "Error".Translate(), "OK".Translate());
                isValid = false;
            }

            return isValid;
        }

        #endregion
    }
}
