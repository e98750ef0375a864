/*
 * Xamarin.Forms page that lists the alerts of the user in SharedStatuses.Ibda.IbdaUser, newest
 * first, and opens a popup of registration details. Each time the page appears it fetches the
 * alerts through ServiceCaller, sorts them into Alerts, then awaits loadSettings. The popup
 * command reuses the details held in _alertsOtherDetails and calls GetOtherDetails only when that
 * field is null. Alerts and MoreDetails raise property-change notifications so bound views
 * refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenbeBex.Helpers;
using RenbeBex.Services;
using RenbeBex.Services.TamayuzService.Contracts;
using RenbeBex.Services.TamayuzService.Client;
using RenbeBex.Services.TamayuzService.Client.Client;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Tamyouz.Alerts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlertsPage : ContentPage
    {
        private List<UserAlert> _alerts;
        private readonly Registeration _registration;
        private AlertsOtherDetails _alertsOtherDetails;

        public AlertsPage(Registeration registration, AlertsOtherDetails otherDetails)
        {
            _registration = registration;
            // A null here leaves the popup command to load the details the first time it runs.
            MoreDetails = otherDetails;
            InitializeComponent();
        }

        public AlertsOtherDetails MoreDetails
        {
            get => _alertsOtherDetails;
            set
            {
                // This is a reference check, so assigning the same instance again raises no change
                // notification.
                if (value == _alertsOtherDetails) return;
                _alertsOtherDetails = value;
                OnPropertyChanged();
            }
        }

        public List<UserAlert> Alerts
        {
            get => _alerts;
            set
            {
                if (value == _alerts) return;
                _alerts = value;
                OnPropertyChanged();
            }
        }

        #region Commands

        public IAsyncCommand OpenOtherInfoPopup
        {
            get
            {
                // A new AsyncCommand is built each time the getter is read.
                return new AsyncCommand(async () =>
                {
                    // The service call is made only when no details are cached, because ??
                    // evaluates its right side only when the left side is null.
                    await SharedStatuses.NavigationService.PushPopupAsync
                    (new AlertsOtherDetailsPopup(_alertsOtherDetails ?? await GetOtherDetails(_registration)));
                });

            }
        }


        #endregion


        private async System.Threading.Tasks.Task<AlertsOtherDetails> GetOtherDetails(Registeration registration)
        {
            return await ServiceCaller.CallServiceFunction<AlertsOtherDetails>(async () =>
            {
                LookupsClient lookupsClient = new LookupsClient();
                var yearsResponse = await lookupsClient.GetPeriodsAsync();
                if (await SharedCommands.CheckApiResponse(yearsResponse)) // if API CALL works fine
                {
                    int registrationPeriodId;
                    List<FollowUpPeriod> years = yearsResponse.ResultObject;
                    // If parsing fails, registrationPeriodId stays 0, so StudentRegistrationYear
                    // is null unless a period has ID 0.
                    int.TryParse(_registration.SystemPeriodID, out registrationPeriodId);
                    // GetOtherDetails writes the field directly rather than through MoreDetails,
                    // so no change notification is raised. When the call fails or returns no
                    // periods, the field keeps its earlier value.
                    if (years != null)
                        _alertsOtherDetails = new AlertsOtherDetails
                        {
                            RegistrationStatus = registration.RegisterationStatus?.EnglishName,
                            CurrentYear = years.FirstOrDefault(x => x.IsCurrent)?.Name,
                            StudentRegistrationYear = years.FirstOrDefault(x => x.ID == registrationPeriodId)?.Name
                        };
                }

                // With nothing cached, both year fields fall back to today's calendar year as
                // text.
                return _alertsOtherDetails ?? new AlertsOtherDetails
                {
                    RegistrationStatus = registration.RegisterationStatus?.EnglishName,
                    CurrentYear = DateTime.Today.Year.ToString(),
                    StudentRegistrationYear = DateTime.Today.Year.ToString(),
                };
            });

        }

        /// <summary>
        /// Runs on every appearance, so the alerts are fetched again each time the page is shown.
        /// </summary>
        protected override async void OnAppearing()
        {
            await ServiceCaller.CallServiceFunction<int>(async () =>
            {
                UserAlertsClient userAlertsClient = new UserAlertsClient();
                var getUserAlertResponse = await userAlertsClient.GetUserAlertsAsync(SharedStatuses.Ibda.IbdaUser.ID);
                List<UserAlert> alerts = getUserAlertResponse.ResultObject;
                List<UserAlert> alertsWithoutDuplicates = new List<UserAlert>();

                // A null result leaves an empty list rather than a null Alerts.
                if (alerts != null)
                    alertsWithoutDuplicates.AddRange(alerts);

                // The list is copied without filtering, and sorting by Created in descending order
                // puts the newest alert first.
                Alerts = alertsWithoutDuplicates.OrderByDescending(x => x.Created).ToList();
                await loadSettings();
                return 0;
            });
        }

        private async System.Threading.Tasks.Task loadSettings()
        {
            // Any exception from the settings request is caught and dropped, so it never reaches
            // OnAppearing.
            try
            {

                SettingsAndTermsAndConditionsClient client = new SettingsAndTermsAndConditionsClient();
                var getCurrentSettingResponse = await client.GetCurrentSettingsAsync(Services.TamayuzService.Client.Client.Settings.ExemptionRequestastDate);

                bool isSuccess = getCurrentSettingResponse.ResultCode == Models.GenericAPIResultEnum.Founded.ResultCode;
            }
            catch (Exception)
            {

            }
        }
    }
}
