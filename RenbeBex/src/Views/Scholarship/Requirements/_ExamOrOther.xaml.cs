/*
 * Shows and saves the signed-in user's checklist entry for one scholarship prerequisite. The
 * constructor stores the prerequisite and starts loading the user's existing entry into Item. The
 * bound properties raise change notifications only when their value actually changes. The save
 * command first validates Item, then fills in the date, the user and the prerequisite fields. It
 * sends the entry through the client and pops the page when the response code is accepted.
 * Date-typed prerequisites keep the picked date in TestDateValue and store it as text in Value.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RenbeBex.Behaviors;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.Scholarship.Client;
using RenbeBex.Services.Scholarship.Contracts;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Scholarship.Requirements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ExamOrOther : StackLayout
    {
        private bool _isExam;

        private PrerequisitsChecklist _item;

        private Prerequisite _prerequisite;

        /// <summary>
        /// LoadItem is started without being awaited, so Item stays null until the response
        /// arrives. Until then, IsDataValid returns false.
        /// </summary>
        public _ExamOrOther(Prerequisite prerequisite, bool isEditEnabled)
        {
            IsEditEnabled = isEditEnabled;
            Prerequisite = prerequisite;
            InitializeComponent();
            IsExam = prerequisite.Type.Id == (int)PrerequisitType.Exam;
            LoadItem(prerequisite.Id);
        }

        public bool IsEditEnabled { get; set; }

        public Prerequisite Prerequisite
        {
            get => _prerequisite;
            set
            {
                // Comparing against the current value means that assigning the same instance
                // raises no notification.
                if (value == _prerequisite) return;
                _prerequisite = value;
                OnPropertyChanged();
            }
        }

        public bool IsExam
        {
            get => _isExam;
            set
            {
                if (value == _isExam) return;
                _isExam = value;
                OnPropertyChanged();
            }
        }

        public PrerequisitsChecklist Item
        {
            get => _item;
            set
            {
                if (value == _item) return;
                _item = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Each read of this property builds a new AsyncCommand. Nothing is sent unless validation
        /// passes.
        /// </summary>
        public IAsyncCommand SaveCommand
            =>
                new AsyncCommand(async () =>
                {
                    if (await IsDataValid())
                        await ServiceCaller.CallServiceFunction(async () =>
                        {
                            var client = new PrerequistsClient();
                            // For a date prerequisite, Value is overwritten with the short-date
                            // text of TestDateValue. It becomes null when no date was picked.
                            if (IsDateValue) Item.Value = Item.TestDateValue?.ToShortDateString();

                            Item.CreatedBy = new SystemUsers {UserId = SharedStatuses.Ibda.IbdaUser.ID};
                            Item.PrerequisitId = Prerequisite.Id;
                            Item.UserId = new SystemUsers {UserId = SharedStatuses.Ibda.IbdaUser.ID};
                            Item.TestDate = Item.TestDateValue?.ToShortDateString();
                            // The page is popped only when the response code matches one of the
                            // listed codes. Otherwise the user stays on the page.
                            if (await SharedCommands.CheckApiResponse(await client.SavePrerequisitsChecklistAsync(Item),
                                "OPP00|RES00|RES-1|RES02"))
                                await SharedStatuses.NavigationService.PopAsync();
                            return 0;
                        });
                });

        public bool IsDateValue => Prerequisite?.ValueType?.Id == 3;

        /// <summary>
        /// A value type id of 1 gives a numeric keyboard. Any other id, or a missing prerequisite
        /// or value type, falls back to text.
        /// </summary>
        public Keyboard OtherKeyboardType
        {
            get
            {
                switch (Prerequisite?.ValueType?.Id)
                {
                    case 1:
                        return Keyboard.Numeric;
                    default:
                        return Keyboard.Text;
                }
            }
        }

        private async Task LoadItem(int prerequisiteId)
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var client = new PrerequistsClient();
                var itemResponse =
                    await client.GetPrerequisitsChecklistAsync(prerequisiteId, SharedStatuses.Ibda.IbdaUser.ID);
                if (await SharedCommands.CheckApiResponse(itemResponse, "RES00|RES-1"))
                {
                    // A RES-1 result yields a fresh empty checklist instead of the result object,
                    // so Item is never left at its previous value after an accepted response.
                    Item = itemResponse.ResultCode == "RES-1"
                        ? new PrerequisitsChecklist()
                        : itemResponse.ResultObject;
                    // If the stored Value does not parse as a date, TestDateValue stays unset. A
                    // required date would then fail validation until one is picked.
                    if (IsDateValue && DateTime.TryParse(Item.Value, out var dateValue))
                        Item.TestDateValue = dateValue;
                }

                return 0;
            });
        }

        /// <summary>
        /// All failed checks are gathered into a single alert rather than stopping at the first
        /// one.
        /// </summary>
        private async Task<bool> IsDataValid()
        {
            if (Item == null) return false;
            var message = new StringBuilder();
            if (Prerequisite.IsFileRequired && !Validator.IsFilled(Item.FilePath))
                message.AppendLine(
                    string.Format(TranslateExtension.Translate("* A file must be attached to ({0})."),
                        Prerequisite.Title));
            // Date prerequisites are checked on TestDateValue instead of Value, so a required
            // value never produces two messages.
            if (!IsDateValue && Prerequisite.IsValueRequired && !Validator.IsFilled(Item.Value))
                message.AppendLine(
                    string.Format(TranslateExtension.Translate("* A value must be introduced for {0}."),
                        Prerequisite.Title));

            if (IsDateValue && Prerequisite.IsValueRequired)
            {
                if (!Item.TestDateValue.HasValue)
                    message.AppendLine(
                        string.Format(TranslateExtension.Translate("* A value must be introduced for {0}."),
                            Prerequisite.Title));
            }

            var errors = message.ToString();
            if (!string.IsNullOrWhiteSpace(errors))
            {
                await UserDialogs.Instance.NewAlertAsync(errors, TranslateExtension.Translate("Error"),
                    TranslateExtension.Translate("OK"));
                return false;
            }

            return true;
        }
    }
}
