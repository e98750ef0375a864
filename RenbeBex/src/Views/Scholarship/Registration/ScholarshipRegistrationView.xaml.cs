/*
 * Drives a three-step wizard for registering a user for a scholarship. The view hands its view
 * model to the wizard base. The view model either starts a new registration from the signed-in
 * user's profile or loads an existing one. It mirrors each lookup field into an
 * underscore-prefixed counterpart that the form edits. On save it validates those counterparts,
 * copies them back into the lookup fields, and then either updates the record or posts it as a new
 * entry. A second command fetches a terms file path from the server and opens it.
 */
using System.Threading.Tasks;
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.Scholarship.Client;
using RenbeBex.Services.Scholarship.Contracts;
using RenbeBex.ViewModels;
using RenbeBex.Views.Service;
using Xamarin.Essentials;
using static RenbeBex.Behaviors.Validator;
using static RenbeBex.Services.SharedStatuses.Ibda;

namespace RenbeBex.Views.Scholarship.Registration
{
    public class ScholarshipRegistrationView : WizardContainerView
    {
        public ScholarshipRegistrationView(ScholarshipRegistrationVm vm) : base(vm) { }
    }

    public class ScholarshipRegistrationVm : NavigableVm
    {
        #region Fields

        ScholarshipRegistration _registration;
        private bool _isEdit;



        /// <summary>
        /// One client per view model instance, shared by the save and terms commands.
        /// </summary>
        readonly ScholarshipRegistrationClient _registrationClient = new ScholarshipRegistrationClient();

        #endregion

        #region Constructor
        /// <summary>
        /// A null argument means a new registration; otherwise the given object is edited in place,
        /// so changes show on the caller's instance too.
        /// </summary>
        public ScholarshipRegistrationVm(ScholarshipRegistration oldRegistration)
        {
            if (oldRegistration is null)
            {
                // New entries are prefilled from the user's profile, and IsEdit is false.
                // Validation will then check the email and mobile.
                Registration = new ScholarshipRegistration()
                {
                    Country = (LookUp)IbdaUser.ResidenceCountry,
                    City = (LookUp)IbdaUser.ResidenceCountry,
                    EmailAddress = IbdaUser.Email,
                    Mobile = IbdaUser.Mobile
                };
                IsEdit = false;
                return;
            }

            Registration = oldRegistration;
            // Each LookUp field is cast into its underscore-prefixed LookupValue counterpart.
            // IsValidRegistrationData casts them back only after all checks pass.
            Registration._Country = (LookupValue)Registration.Country;
            Registration._City = (LookupValue)Registration.City;
            Registration._SchoolArea = (LookupValue)Registration.SchoolArea;
            Registration._SchoolEducationalRegion = (LookupValue)Registration.SchoolEducationalRegion;
            Registration._SchoolEducationalLevel = (LookupValue)Registration.SchoolEducationalLevel;
            Registration._SchoolType = (LookupValue)Registration.SchoolType;
            Registration._SchoolClass = (LookupValue)Registration.SchoolClass;
            Registration._SchoolName = (LookupValue)Registration.SchoolName;

            // Contact details come from the nested user object first. The lines below fall back to
            // the profile only for values that are still null.
            Registration.EmailAddress = Registration.UserId.Email;
            Registration.Mobile = Registration.UserId.Mobile;


            // Only an existing registration whose account status is Active can be edited in place;
            // any other status leads to a fresh save.
            IsEdit = Registration._AccountStatus.Id == (int)AccountStatus.Active;


            Registration.EmailAddress = Registration.EmailAddress ?? IbdaUser.Email;
            Registration.Mobile = Registration.Mobile ?? IbdaUser.Mobile;

        }
        #endregion


        public bool IsEdit
        {
            get => _isEdit;
            set
            {
                // Change notification is raised only when the value really changes.
                if (value == _isEdit)
                {
                    return;
                }

                _isEdit = value;
                OnPropertyChanged(nameof(IsEdit));
            }
        }

      

        //expose user
        public User User => IbdaUser;

        //expose registration
        public ScholarshipRegistration Registration
        {
            get => _registration;
            set => SetProperty(ref _registration, value);
        }


        #region Wizard requirements

        public override string Title => "Evvalix SchoolarShip".Translate();
        public override string[] StepIndicatorTitles => new[]
            {"About The Service".Translate(), "your information".Translate(), "Register".Translate()};

        /// <summary>
        /// The three entries line up in order with the three StepIndicatorTitles.
        /// </summary>
        public override WizardViewNavigationStatus[] WizardItems => new[]
        {
            new WizardViewNavigationStatus(typeof(_AboutScholarshipService), true),
            new WizardViewNavigationStatus(typeof(_ScholarshipRegistrationReadOnly), true),
            new WizardViewNavigationStatus(typeof(_ScholarshipRegistrationEdit), true),
        };

        #endregion

        #region Commands
        /// <summary>
        /// Reading this property builds a new command each time. A run stops before any server call
        /// if validation fails, and the validation has already shown its own alert.
        /// </summary>
        public IAsyncCommand UpdateOrSaveRegistrationCommand => new AsyncCommand(async () =>
        {
            if (!await IsValidRegistrationData())
                return;

            await ServiceCaller.CallServiceFunction(async () =>
            {
                // The user reference is replaced by an object carrying only the signed-in user's
                // ID, whatever was loaded with the record.
                Registration.UserId = new SystemUsers
                {
                    UserId = IbdaUser.ID
                };
                // When no city is set, a LookUp with Id -1 is sent in its place. For example, a
                // country other than Id 1 with no city passes validation and reaches this point
                // with a null City.
                Registration.City = Registration.City ?? new LookUp
                {
                    Id = -1
                };
                ApiResultG<Newtonsoft.Json.Linq.JToken> response;

                // Updating needs both edit mode and an Active account status at save time; in every
                // other case the entry is posted as a new registration.
                if (IsEdit && Registration._AccountStatus.Id == (int)AccountStatus.Active)
                {
                    response = await _registrationClient.UpdateRegistrationAsync(Registration);
                }
                else
                {
                    Registration.Id = 0;//mark as a new Entry to be created on the server
                    response = await _registrationClient.SaveRegisterationAsync(Registration);
                }

                // The alert and the page pop happen only when the response check passes; otherwise
                // the page stays open. The alert text depends on IsEdit alone.
                if (await response.CheckApiResponse("RES00|OPP00"))
                {
                    await UserDialogs.Instance.NewAlertAsync(IsEdit
                        ? "The registration data was modified successfully".Translate()
                        : "The recording was saved successfully".Translate(), "saved".Translate(), "OK".Translate());

                    await SharedStatuses.NavigationService.PopAsync();
                }
                // The wrapper expects a return value, and this one is not used.
                return 0;
            }, true, loadingMessage: null);
        });

        public IAsyncCommand OpenTermsAndConditionsCommand => new AsyncCommand(async ()
            => await ServiceCaller.CallServiceFunction(async () =>
            {
                // The server returns a path, which is appended to a fixed base address and handed
                // to the platform launcher.
                var fileUrlResponse = await _registrationClient.GetConditionsFileAsync();
                if (await fileUrlResponse.CheckApiResponse("RES00"))
                {
                    await Launcher.OpenAsync($"{"https://services.example"}{fileUrlResponse.ResultObject}");
                }

                return 0;
            }, true, loadingMessage: null));
        #endregion

        /// <summary>
        /// Collects every failed rule into one message, so the user sees all problems in a single
        /// alert. Email and mobile are checked only for new registrations. The guardian's mobile
        /// and all school lookups are always required. City is required only when the chosen
        /// country has Id 1.
        /// </summary>
        async Task<bool> IsValidRegistrationData()
        {
            var errors = new System.Text.StringBuilder();


            if (!IsEdit && !ValidEmailAddress(Registration.EmailAddress))
                errors.AppendLine("* You have to write a correct email".Translate());

            if (!IsEdit && !NotNullValidSaudiMobileNumber(Registration.Mobile))
                errors.AppendLine("* Mobile number must be written".Translate());
            if (!NotNullValidSaudiMobileNumber(Registration.GurdianMobile))
                errors.AppendLine("* The guardian's mobile number must be typed correctly".Translate());
            if (Registration._Country is null)
                errors.AppendLine("* The country must be chosen".Translate());
            // A country with Id 1 and no city adds an error. Any other country, or none, skips
            // this rule; a missing country is reported by the previous check.
            if (Registration._Country?.Id == 1 && Registration._City is null)
                errors.AppendLine("* You must choose a city of residence".Translate());
            if (Registration._SchoolArea is null)
                errors.AppendLine("* The administrative area of the school must be selected".Translate());
            if (Registration._SchoolEducationalRegion is null)
                errors.AppendLine("* The Department of Education must be selected".Translate());
            if (Registration._SchoolEducationalLevel is null)
                errors.AppendLine("* You have to choose the school stage".Translate());
            if (Registration._SchoolType is null)
                errors.AppendLine("* You have to choose the type of school".Translate());
            if (Registration._SchoolClass is null)
                errors.AppendLine("* Class selection".Translate());
            if (Registration._SchoolName is null)
                errors.AppendLine("* School must be chosen".Translate());



            var error = errors.ToString();
            // Only an empty error text writes the edited values back. If validation fails, the
            // LookUp fields keep their earlier values.
            if (string.IsNullOrWhiteSpace(error))
            {
                Registration.Country = (LookUp)Registration._Country;
                Registration.City = (LookUp)Registration._City;
                Registration.SchoolArea = (LookUp)Registration._SchoolArea;
                Registration.SchoolEducationalRegion =
                    (LookUp)Registration._SchoolEducationalRegion;
                Registration.SchoolEducationalLevel =
                    (LookUp)Registration._SchoolEducationalLevel;
                Registration.SchoolType = (LookUp)Registration._SchoolType;
                Registration.SchoolClass = (LookUp)Registration._SchoolClass;
                Registration.SchoolName = (LookUp)Registration._SchoolName;
                return true;
            }

            await UserDialogs.Instance.NewAlertAsync(error, "Error".Translate(), "OK".Translate());
            return false;
        }

        /// <summary>
        /// On finishing the wizard, the shared end-of-wizard message is shown.
        /// </summary>
        protected override async Task EndOfWizard()
            => await SharedCommands.DisplayEndOfWizardMsg();
    }
}
