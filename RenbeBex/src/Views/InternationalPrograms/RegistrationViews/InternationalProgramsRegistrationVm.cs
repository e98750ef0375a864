/*
 * Drives the five-step international-programs registration wizard: personal, housing, educational
 * and guardian data, then terms acceptance. Each step's next command validates only that step's
 * rule set on the shared Registration object and calls MoveToNext when it passes.
 * LoadOldRegistration must run first, because it restores or creates Registration and sets the
 * UserId that the validator and later steps rely on. The personal step also loads educational
 * levels, the student's class and school data, which the educational check and the final save
 * reuse. The terms step fills school and audit fields, saves through the registration client and,
 * on an accepted response, opens the wishes page.
 */
using RenbeBex.Behaviors;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.InternationalProgramsService.Client;
using RenbeBex.Services.InternationalProgramsService.Contracts;
using RenbeBex.Views.InternationalPrograms.WishesViews;
using RenbeBex.Views.Service;

using Newtonsoft.Json.Linq;

using System;
using System.Threading.Tasks;
using System.Windows.Input;

using Xamarin.Forms;

namespace RenbeBex.Views.InternationalPrograms.RegistrationViews
{
    public class InternationalProgramsRegistrationVm : ViewModels.NavigableVmWithTalvavia
    {
        private readonly RegisterationClient _registrationClient = new RegisterationClient();

        /// <summary>
        /// One validator instance serves every step; the rule-set name passed to IsDataStepValid
        /// selects which step's rules run.
        /// </summary>
        private readonly InternationalProgramsRegistrationValidator _validator = new InternationalProgramsRegistrationValidator();

        public User CurrentUser => SharedStatuses.Ibda.IbdaUser;


        public override string Title => "Register for international programmes".Translate();

        /// <summary>
        /// Only four titles are listed while WizardItems holds five views, so the terms step has no
        /// indicator title.
        /// </summary>
        public override string[] StepIndicatorTitles => new string[]
        {
            "Personal Information".Translate(),
            "Housing data".Translate(),
            "Educational data".Translate(),
            "Guardian Information".Translate(),
        };

        InternationalProgramsRegistration _registration;
        public InternationalProgramsRegistration Registration
        {
            get => _registration;
            set => SetProperty(ref _registration, value);
        }

        public override ViewModels.WizardViewNavigationStatus[] WizardItems => new[]
        {
            new ViewModels.WizardViewNavigationStatus(typeof(_PersonalData)),
            new ViewModels.WizardViewNavigationStatus(typeof(_LivingData)),
            new ViewModels.WizardViewNavigationStatus(typeof(_EducationalData)),
            new ViewModels.WizardViewNavigationStatus(typeof(_GuardianData)),
            new ViewModels.WizardViewNavigationStatus(typeof(_AcceptTermsAndConditions)),
        };

        /// <summary>
        /// Each read of a command property builds a new Command instance.
        /// </summary>
        public ICommand LivingDataGoNextCommand => new Command(() =>
        {
            if (_validator.IsDataStepValid(Registration, InternationalProgramsRegistrationValidator.LivingData))
            {
                MoveToNext.Execute(null);
            }
        });

        /// <summary>
        /// The class lookup, educational levels and school fetch must finish before validation,
        /// because IsSchoolDataValid and the final save read EducationalLevel, Class and the school
        /// data that this step fills.
        /// </summary>
        public ICommand PersonalDataGoNextCommand => new Command(() =>
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                CurrentService = ServicesEnum.Sofraa;
                EducationalLevels = await LoadEducationalLevels();
                #region Grade
                var res = await _registrationClient.GetUserStatusAndCategoryAsync(CurrentUser.ID);
                // A null response, a null result or a ClassId of 0 all produce a class with Id 0
                // instead of null, so Class is always set after this step.
                if (res == null || res.ResultObject == null || res.ResultObject.ClassId == 0)
                {
                    Class = new LookupValue { Id = 0 };
                }
                else
                {
                    Class = new LookupValue { Id = res.ResultObject.ClassId };
                }
                #endregion
                bool isFetchedData = await UpdateSchoolFromYasirAsync(false);

                // If the school data can't be fetched, the wizard stays on this step and only an
                // event is logged; the personal rules are not checked at all.
                if (isFetchedData)
                {
                    if (_validator.IsDataStepValid(Registration, InternationalProgramsRegistrationValidator.PersonalData))
                    {
                        MoveToNext.Execute(null);
                    }
                }
                else
                {
                    App.LogEvent(LoginEventsNames.YassirIssue, "InternationalPrograms");
                }
            });
        });

        public ICommand EducationalDataGoNextCommand => new Command(() =>
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Field rules run first; the school checks and their dialog are reached only when
                // those rules pass.
                if (!_validator.IsDataStepValid(Registration, InternationalProgramsRegistrationValidator.EducationalData))
                {
                    return;
                }
                if (await IsSchoolDataValid())
                {
                    MoveToNext.Execute(null);
                }
            });
        });

        /// <summary>
        /// Collects every missing school selection into one message so the user sees a single
        /// alert. For example, a level with Id 0 and no selected school yield two lines and a
        /// return of false.
        /// </summary>
        private async Task<bool> IsSchoolDataValid()
        {
            var message = new System.Text.StringBuilder();
            if (this.EducationalLevel == null || this.EducationalLevel.Id == 0)
            {
                message.AppendLine("* You have to choose the school stage".Translate());
            }

            if (this.GetSelectedSchool() == null)
            {
                message.AppendLine("* School must be chosen".Translate());
            }

            string m = message.ToString();
            if (!string.IsNullOrWhiteSpace(m))
            {
                await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(m, "Error".Translate(), okText: "OK".Translate());
                return false;
            }
            return true;
        }

        public ICommand GuardianDataGoNextCommand => new Command(() =>
        {
            if (_validator.IsDataStepValid(Registration, InternationalProgramsRegistrationValidator.GuardianData))
            {
                MoveToNext.Execute(null);
            }
        });

        /// <summary>
        /// The terms step's own rule set is not evaluated here; this command goes straight to
        /// saving.
        /// </summary>
        public AsyncCommand AcceptTermsAndConditionsGoNextCommand => new AsyncCommand(async () =>
          {
              await ServiceCaller.CallServiceFunction(async () =>
              {
                  Registration.CreatedBy = CurrentUser.ID;
                  Registration.ModifiedBy = CurrentUser.ID;
                  #region Assign SchoolInfo to Registeration Model
                  int SystemPeriodID = (await new RegisterationClient().GetCurrentSystemPeriodAsync()).ResultObject.Id;
                  Registration.SystemPeriodID = SystemPeriodID;
                  Registration.SchoolArea = new LookupValue { Id = YasirEducationInformation.SchoolInfo.AreaId };
                  Registration.SchoolEducationalRegion = new LookupValue { Id = YasirEducationInformation.SchoolInfo.EducationAdministrationId };
                  // A null Class gives a null SchoolClass, while EducationalLevel is read without
                  // a null check because IsSchoolDataValid already required a level with a
                  // non-zero Id before the wizard could reach this step.
                  Registration.SchoolClass = this.Class == null ? null : new LookupValue { Id = this.Class.Id };
                  Registration.SchoolLevel = new LookupValue { Id = this.EducationalLevel.Id };
                  Registration.SchoolName = new LookupValue { Id = YasirEducationInformation.evvalixSchoolID };
                  Registration.ModifiedBy = CurrentUser.ID;
                  #endregion
                  var response = await _registrationClient.UpdateRegisterationAsync(Registration);
                  // Uses the same accepted-code list as LoadOldRegistration.
                  if (await response.CheckApiResponse("OPP00|RES00|RES-1|RES02"))
                  {
                      await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync("تم الحفظ بنجاح", okText: "OK".Translate());
                      await SharedStatuses.NavigationService.PopAsync();
                      await OpenWishesPage.ExecuteAsync();
                  }
                  // MoveToNext runs whether or not the response check passed.
                  MoveToNext.Execute(null);
                  return 0;
              }, true);
          });
        public AsyncCommand OpenWishesPage => new AsyncCommand(async () =>
        {
            var vm = new WishesViewModel(this._registration);
            var page = new ServicePage(new WishesView(vm));
            // Appearing fires each time the page is shown, so initials load only while Scores is
            // still null, which avoids reloading when the user navigates back to the page.
            page.Appearing += async (object sender, EventArgs args) =>
            {
                if (vm.Scores == null) await vm.LoadInitials();
            };
            await SharedStatuses.NavigationService.PushAsync(page);
        });

        /// <summary>
        /// Intentionally empty here, because the saving is done by
        /// AcceptTermsAndConditionsGoNextCommand.
        /// </summary>
        protected override async Task EndOfWizard()
        {
        }

        public async Task LoadOldRegistration()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                CurrentService = ServicesEnum.Sofraa;
                EducationalLevels = await LoadEducationalLevels();
                var response = await _registrationClient.GetRegisterationAsync(CurrentUser.ID);
                if (await response.CheckApiResponse("OPP00|RES00|RES-1|RES02"))
                {
                    if (response.ResultObject != null)
                    {
                        this.Registration = response.ResultObject;
                        // UserId is replaced with the current user's id and mobile, so the mobile
                        // rules compare against the logged-in user and not against the stored
                        // value.
                        Registration.UserId = new UserBase { UserId = CurrentUser.ID, Mobile = CurrentUser.Mobile };
                        // Restoring the saved level and class lets a returning user pass the
                        // educational check without choosing them again.
                        EducationalLevel = Registration.SchoolLevel;
                        Class = Registration.SchoolClass;

                        await this.Registration.AfterApiGet();
                    }
                    else
                    {
                        // With no saved registration, a new one is created with only UserId
                        // filled, so validation of later steps has a non-null UserId to read.
                        Registration = new InternationalProgramsRegistration() { UserId = new UserBase { UserId = CurrentUser.ID, Mobile = CurrentUser.Mobile } };
                    }
                }
                return 0;
            }, true);
        }
    }
}
