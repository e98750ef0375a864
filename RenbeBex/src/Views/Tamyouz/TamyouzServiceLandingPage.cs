/*
 * Builds the menu of the excellence-program service and runs the action behind each menu entry.
 * LoadCommands first resolves the current period and the student's registration and stores them in
 * currentPeriod and Registration. It then asks the server which menu items to show and maps each
 * item ID to a command through GetCommand. The commands read that shared state later: the
 * registration flow runs its closed, user and age checks in order before opening the form, and the
 * attachments command checks the completion deadline for the stored period. The private Check
 * methods turn server responses or exceptions into an allowed-or-blocked flag plus a message that
 * the commands show in an alert.
 */
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.Services.TamayuzService.Client;
using RenbeBex.Services.TamayuzService.Contracts;
using RenbeBex.UserControls;
using RenbeBex.ViewModels.Tamyouz;
using RenbeBex.Views.LandingView;
using RenbeBex.Views.Service;
using RenbeBex.Views.Tamyouz.AdvisorySessions;
using RenbeBex.Views.Tamyouz.Alerts;
using RenbeBex.Views.Tamyouz.CourseRequirements;
using RenbeBex.Views.Tamyouz.Interviews;
using RenbeBex.Views.Tamyouz.Payments;
using RenbeBex.Views.Tamyouz.ProgramHandouts;
using RenbeBex.Views.Tamyouz.Registration;
using RenbeBex.Views.Tamyouz.SaudiMother;
using RenbeBex.Views.Tamyouz.UniversityScholarship;
using RenbeBex.Views.Tamyouz.UploadDeletedFiles;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using IV = RenbeBex.Views.Tamyouz.Registration;
using RenbeBex.Services.TamayuzService.Client.Client;
using RenbeBex.Models;
using Acr.UserDialogs;


namespace RenbeBex.Views.Tamyouz
{
    public class TamyouzServiceLandingPage : ServiceLandingPageBase
        {
        /// <summary>
        /// One attachments client is created with the page and reused on every run of the
        /// missed-attachments command.
        /// </summary>
        readonly UserAttachmentsClient _userAttachmentsClient = new UserAttachmentsClient();
        /// <summary>
        /// Stays -1 until LoadCommands has run. CheckIfRegisterClosed and
        /// CheckIfCompleteDataExpired send whatever value is here at the time they are called.
        /// </summary>
        int currentPeriod = -1;
        /// <summary>
        /// Menu item IDs listed here are dropped in LoadCommands even when the server marks them
        /// displayed. The array is empty, so no item is dropped.
        /// </summary>
        int[] exceptionedCommands = new int[] { };

        /// <summary>
        /// Set by LoadCommands from the server response and then passed to almost every page this
        /// class opens. It is null when the student has no registration.
        /// </summary>
        public Registeration Registration { get; set; }

        /// <summary>
        /// Each read of these expression-bodied properties builds a new command object; GetCommand
        /// reads them once per menu item.
        /// </summary>
        public ICommand OpenVerifyMotherInfoPage => new AsyncCommand(async () =>
        {
            bool IsAllowed;
            string Message;
            (IsAllowed, Message) = await CheckIfCanMakeMotherRequest();
            // The message is shown only when the request is blocked; on success
            // CheckIfCanMakeMotherRequest returns the result code instead, which is not used.
            if (IsAllowed)
            {
                var model = new VerifySaudiMotherViewModel();
                // The view model loads its data before the page is built, so the view opens
                // already filled.
                await model.InitializeDataAsync();
                await NavigationService.PushAsync(new ServicePage(new SaudiMotherMainView(model)));
            }
            else
            {
                await UserDialogs.Instance.NewAlertAsync(Message, null, TranslateExtension.Translate("OK"));
            }
        });

        public ICommand OpenExemptFeeRequestPage => new AsyncCommand(async () =>
        {
            var vm = new IV.MyRequestsVm();
            // Opens the same requests list as OpenMyRequests, initialised from the current
            // Registration.
            await vm.InitializeData(Registration);
            await NavigationService.PushAsync(new MyRequests(vm));
        });

        public AsyncCommand OpenRegistrationCommand =>
          new AsyncCommand(async () =>
          {
              // Each step below ends the flow with return 0 after an alert. As a result, the
              // closed check, the user check and the age check run strictly in that order, and
              // each later check is reached only when the earlier one passes.
              await ServiceCaller.CallServiceFunction(async () =>
              {
                  bool IsRegisterClosed;
                  string Message;

                  (IsRegisterClosed, Message) = await CheckIfRegisterClosed();

                  // CheckIfRegisterClosed reports not-closed when the status cannot be read, so a
                  // failed lookup lets the flow continue to the user check.
                  if (IsRegisterClosed)
                  {
                      await UserDialogs.Instance.NewAlertAsync(Message, null, TranslateExtension.Translate("OK"));
                      return 0;
                  }

                  bool IsUserValid;
                  (IsUserValid, Message) = await CheckIfUserValid();
                  if (IsUserValid == false)
                  {
                      await UserDialogs.Instance.NewAlertAsync(Message, null, TranslateExtension.Translate("OK"));
                      return 0;
                  }

                  RegisterationClient registerationClient = new RegisterationClient();
                  // int.Parse needs the stored age to be a plain integer string; any other text
                  // throws a FormatException here, before the request is sent.
                  ApiResultG<bool> validAgeResponse = await registerationClient.IsValidAgeAsync(int.Parse(SharedStatuses.Ibda.IbdaUser.Age));

                  // CheckApiResponse receives "CHK01" as the result code to accept; any other code
                  // stops the flow, and no page is opened.
                  if (await SharedCommands.CheckApiResponse(validAgeResponse, "CHK01"))
                  {
                      // The branch runs on the UI thread because both of its paths push pages.
                      Device.BeginInvokeOnMainThread(async () =>
                      {
                          // A student who already has a registration skips the data-confirmation
                          // step and goes straight to the form.
                          if (Registration != null)
                          {
                              DataConfirmationPage_OnDataConfimred();
                          }
                          else
                          {
                              var vm = new IV.StudentDataConfirmationVM();
                              await vm.InitializeDataAsync();
                              var page = new StudentDataConfirmation("برنامج التميز", vm);
                              // Both handlers are attached before the modal is pushed, so a
                              // confirm or edit tap on the page reaches this class.
                              page.OnDataConfimred += DataConfirmationPage_OnDataConfimred;
                              page.OnDataEditRequeted += DataConfirmationPage_OnDataEditRequeted;
                              await NavigationService.PushModalAsync(page);
                          }
                      });
                  }
                  return 0;
              });
          });

        /// <summary>
        /// Handler for the confirmation page's edit request: it pushes the edit page over the
        /// modal, with a loading popup shown while the push runs.
        /// </summary>
        private void DataConfirmationPage_OnDataEditRequeted()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await LoadingPopup.Show(string.Empty);
                await NavigationService.PushAsync(new StudentDataEdit());
                await LoadingPopup.Hide();
            });
        }

        /// <summary>
        /// Opens the registration form for the current Registration, which is null when the form is
        /// reached through the confirmation page. It is called from two places: by
        /// OpenRegistrationCommand for an existing registration, and by the confirmation page's
        /// event.
        /// </summary>
        private void DataConfirmationPage_OnDataConfimred()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await LoadingPopup.Show(string.Empty);

                var page = new IV.TamyouzRegistrationVm();
                await page.InitializeDataAsync(Registration);

                await SharedCommands.OpenViewInServicePage(new IV.TamyouzRegistrationView(page), Services.General.Contracts.ServiceType.NoService);

                App.LogEvent(LoginEventsNames.TamayozOpened);

                // The popup is hidden before the modal is closed, so the form opened just above
                // stays underneath.
                await LoadingPopup.Hide();
                // If any modal page is open, the top one is closed; when the flow came through
                // StudentDataConfirmation, that page is the one closed.
                if (Xamarin.Forms.Application.Current.MainPage.Navigation.ModalStack.Any())
                {
                    await Xamarin.Forms.Application.Current.MainPage.Navigation.PopModalAsync();
                }
            });
        }

        public AsyncCommand ViewRegistrationCommand => new AsyncCommand(async () =>
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                // This sets the flag on the shared Registration object itself, so it stays
                // read-only for every later page that receives it. GetCommand returns this command
                // only when Registration is not null.
                Registration.IsReadOnly = true;
                var page = new IV.TamyouzRegistrationVm();
                await page.InitializeDataAsync(Registration);

                await SharedCommands.OpenViewInServicePage(new IV.TamyouzRegistrationView(page), Services.General.Contracts.ServiceType.NoService);
                return 0;
            });
        });


        public AsyncCommand OpenMissedAttachmentsPage => new AsyncCommand(async () =>
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                (bool IsCloseRegistration, string Message) = await CheckIfCompleteDataExpired();

                // CheckIfCompleteDataExpired also returns true when the deadline cannot be read,
                // so the attachments list opens only after a clear not-expired answer.
                if (IsCloseRegistration)
                {
                    await UserDialogs.Instance.NewAlertAsync(Message, null, TranslateExtension.Translate("OK"));
                    return 0;
                }
                // Registration must be set, since its ID is read here; this command is reached
                // from the menu built by LoadCommands, which sets Registration.
                ApiResultG<JToken> result = await _userAttachmentsClient.GetUserAttachmentsAsync(Registration.ID);
                if (result.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
                {
                    var list = JsonConvert.DeserializeObject<List<UserAttachment>>(result.ResultObject.ToString());
                    // Attachments are sorted by StatusCode from high to low, for example codes 1,
                    // 3, 2 become 3, 2, 1. A null list from deserialization stays null because of
                    // the ?. operator.
                    Registration.UserAttachmentList = list?.OrderByDescending(x => x.StatusCode).ToList();
                    Registration.ResetAttachedComments();
                    await NavigationService.PushAsync(new MissedAttachmentsPage(Registration));
                }
                else
                {
                    // Reached for any result code other than Founded; this alert call is not
                    // awaited, so the command returns without waiting for it to close.
                    UserDialogs.Instance.NewAlertAsync("لم يتم إرجاع ملفات من قبل مدير النظام", null, TranslateExtension.Translate("OK"));
                }
                return 0;
            });
        });

        public AsyncCommand OpenCourseRequirementsPage => new AsyncCommand(async () =>
        {
            await SharedCommands.OpenViewInServicePage(new TamyouzCourseRequirements(Registration), Services.General.Contracts.ServiceType.NoService);
        });

        public AsyncCommand OpenUniversitiesAndScholarshipPage => new AsyncCommand(async () =>
        {
            await SharedCommands.OpenViewInServicePage(new TamyouzUniversitiesAndScholarship(Registration), Services.General.Contracts.ServiceType.NoService);
        });

        public ICommand OpenPaymentDetails => new AsyncCommand(async () =>
        {

            await ServiceCaller.CallServiceFunction(async () =>
            {
                PaymentsClient _paymentsClient = new PaymentsClient();

                // -1 is passed as the first argument, together with the user's ID, when asking for
                // payment info.
                ApiResultG<PaymentDetails> paymentResponse = await _paymentsClient.GetStudentPaymentsInFoAsync(-1, SharedStatuses.Ibda.IbdaUser.ID);
                // Any of the four listed result codes counts as success; only then is the payment
                // page opened with the returned object.
                if (await SharedCommands.CheckApiResponse(paymentResponse, "OPP00|RES00|RES-1|RES02"))
                {
                    await NavigationService.PushAsync(new ViewPaymentDetails(paymentResponse.ResultObject, Registration));
                }
                return 0;
            });
        });

        public Command OpenNotificationPage => new Command(async () =>
        {
            // This runs the period lookup before the alerts page opens, so the page receives the
            // registration status and the year names.
            var otherDetails = await GetOtherDetails(Registration);
            await NavigationService.PushAsync(new AlertsPage(Registration, otherDetails));
        });

        public Command OpenProgramHandouts => new Command(() =>
        {
            NavigationService.PushAsync(new TamyouzProgramHandoutsPage(Registration));
        });

        public Command OpenAdvisorySessionsPage => new Command(() =>
        {
            NavigationService.PushAsync(new AdvisorySessionsView(Registration));
        });

        public Command OpenInterviewPage => new Command(() =>
        {
            NavigationService.PushAsync(new InterviewsView(Registration));
        });


        public AsyncCommand OpenMyRequests => new AsyncCommand(async () =>
        {
            var vm = new IV.MyRequestsVm();
            await vm.InitializeData(Registration);
            await NavigationService.PushAsync(new MyRequests(vm));
        });


        /// <summary>
        /// Menu metadata for the base page; LoadCommandsFunction hands LoadCommands to the base
        /// class as the menu loader.
        /// </summary>
        public override string ServiceName => TranslateExtension.Translate("Excellence program");
        public override ImageSource InfoGraphicImage => null;
        public override string HtmlIntroduction => null;
        public override bool IsFirstLoad => true;
        public override Func<Task<List<CommandData>>> LoadCommandsFunction => LoadCommands;
        public override string AlertMessage { get; set; }

        /// <summary>
        /// Returns the list even when the inner function stops early. In that case the list is
        /// empty, or holds whatever entries were added before the stop.
        /// </summary>
        private async Task<List<CommandData>> LoadCommands()
        {

            var commands = new List<CommandData>();

            await ServiceCaller.CallServiceFunction(async () =>
            {
                (bool IsCloseRegistration, int PeriodId) currentPeriodTuple = await TamyouzHelper.GetCurrentPeriodId();
                // Stored in the field so the later checks in CheckIfRegisterClosed and
                // CheckIfCompleteDataExpired use the same period.
                currentPeriod = currentPeriodTuple.PeriodId;


                RegisterationClient registerationClient = new RegisterationClient();

                ApiResultG<bool> IsUserRegisteredResponse = await registerationClient.IsUserRegisteredWithCloseRegistrationAsync(SharedStatuses.Ibda.IbdaUser.ID, currentPeriod);
                // A true result blocks the whole menu: the server's message is shown and no
                // commands are added.
                if (IsUserRegisteredResponse.ResultObject)
                {
                    await UserDialogs.Instance.NewAlertAsync(IsUserRegisteredResponse.ResultMessage, null, null);
                    return 0;
                }



                // The registration is requested with 0 as the second argument, not with
                // currentPeriod.
                ApiResultG<Registeration> response = await registerationClient.GetStudentRegisterationAsync(SharedStatuses.Ibda.IbdaUser.ID, 0);

                if (await SharedCommands.CheckApiResponse(response, "OPP00|RES00|RES-1|RES02") == false)
                    return 0;

                // Registration is assigned before the menu is built, because GetCommand case 1
                // reads it to choose its command.
                Registration = response.ResultObject;

                SettingsAndTermsAndConditionsClient _settingsAndTermsAndConditionsClient = new SettingsAndTermsAndConditionsClient();
                // The menu is fetched only when IsCloseRegistration is true; otherwise the list
                // comes back empty.
                if (currentPeriodTuple.IsCloseRegistration)
                {
                    ListResponse<TamayouzMenuItem> menuItems = await _settingsAndTermsAndConditionsClient.GetAPIMobileSettingAsync(SharedStatuses.Ibda.IbdaUser.ID, currentPeriodTuple.PeriodId);
                    if (await SharedCommands.CheckApiResponse(menuItems, "OPP00|RES00|RES-1|RES02"))
                        menuItems.ResultObject?.Where(x => x.IsDisplayed == true && !exceptionedCommands.Contains(x.ID)).ToList().ForEach(x =>
                        {
                        var command = GetCommand(x.ID);
                            // Only item 1 keeps the title from GetCommand; every other item shows
                            // the server's Name. Example: items 1, 4 and 12 with a status Id of 3
                            // give the read-only view with its fixed title, OpenPaymentDetails
                            // under the server name, and NoActionCommand under the server name for
                            // 12.
                            commands.Add(new CommandData(command.command, x.ID == 1 ? command.title : x.Name));
                        });
                }
                return 0;

            });

            return commands;
        }


        /// <summary>
        /// Maps a server menu item ID to a command and a default title; IDs outside 1 to 11 get a
        /// command that does nothing and an empty title.
        /// </summary>
        private (ICommand command, string title) GetCommand(int menuItemId)
        {
            switch (menuItemId)
            {
                case 1:
                    // A missing registration and a status Id of 1 both lead to the registration
                    // flow. Any other state, including a registration whose status is null, opens
                    // the read-only view.
                    if (Registration == null)
                        return (OpenRegistrationCommand, TranslateExtension.Translate("Register"));

                    if (Registration.RegisterationStatus != null && Registration.RegisterationStatus.Id == 1/*NotExisted*/)
                        return (OpenRegistrationCommand, TranslateExtension.Translate("Register"));

                    return (ViewRegistrationCommand, "إستعراض التسجيل");
                case 2:
                    return (OpenMissedAttachmentsPage, TranslateExtension.Translate("Missed Attachments"));
                case 3:
                    return (OpenInterviewPage, TranslateExtension.Translate("Interview"));
                case 4:
                    return (OpenPaymentDetails, TranslateExtension.Translate("Payment Details"));
                case 5:
                    return (OpenAdvisorySessionsPage, TranslateExtension.Translate("Advisory Sessions"));
                case 6:
                    return (OpenCourseRequirementsPage, TranslateExtension.Translate("Course Requirements"));
                case 7:
                    return (OpenNotificationPage, TranslateExtension.Translate("Notification Page"));
                case 8:
                    return (OpenProgramHandouts, TranslateExtension.Translate("Program Handouts"));
                case 9:
                    return (OpenUniversitiesAndScholarshipPage, TranslateExtension.Translate("Universities and Scholarship"));
                case 10:
                    return (OpenVerifyMotherInfoPage, "إكمال بيانات الأم السعودية");
                case 11:
                    return (OpenExemptFeeRequestPage, "طلب الإعفاء");
            }

            return (SharedCommands.NoActionCommand, "");
        }


        /// <summary>
        /// registration must be non-null; a registration with no status gives a null status name.
        /// </summary>
        private async Task<AlertsOtherDetails> GetOtherDetails(Registeration registration)
        {
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                AlertsOtherDetails otherDetails = null;
                LookupsClient lookupsClient = new LookupsClient();

                // The period list is used twice: to name the current year, and to name the year in
                // which the student registered.
                ApiResultG<List<FollowUpPeriod>> yearsResponse = await lookupsClient.GetPeriodsAsync();
                if (await SharedCommands.CheckApiResponse(yearsResponse, "OPP00|RES00|RES-1|RES02"))
                {
                    var periods = yearsResponse.ResultObject;
                    // If SystemPeriodID is not a number, TryParse leaves 0.
                    // StudentRegistrationYear then comes from a period with ID 0, or is null when
                    // there is none.
                    int.TryParse(registration.SystemPeriodID, out var registrationPeriodId);
                    if (periods != null)
                    {
                        // The fields are built only when the call succeeds and periods is not
                        // null; the status uses its English name here.
                        otherDetails = new AlertsOtherDetails
                        {
                            RegistrationStatus = registration.RegisterationStatus?.EnglishName,
                            CurrentYear = periods.FirstOrDefault(x => x.IsCurrent)?.Name,
                            StudentRegistrationYear = periods.FirstOrDefault(x => x.ID == registrationPeriodId)?.Name
                        };
                    }
                }
                // Fallback when the lookup fails or returns no list. It uses the status's Name
                // rather than EnglishName, and today's calendar year, for example "2024", for both
                // year fields.
                return otherDetails ?? new AlertsOtherDetails()
                {
                    RegistrationStatus = registration.RegisterationStatus?.Name,
                    CurrentYear = DateTime.Today.Year.ToString(),
                    StudentRegistrationYear = DateTime.Today.Year.ToString()
                };
            });
        }

        /// <summary>
        /// Returns true (blocked) with the server message when the deadline has passed. Any result
        /// code other than Founded, or any exception, also returns true, with a fixed message.
        /// </summary>
        private async Task<(bool, string)> CheckIfCompleteDataExpired()
        {
            try
            {
                SettingsAndTermsAndConditionsClient settingsAndTermsAndConditionsClient = new SettingsAndTermsAndConditionsClient();
                ApiResultG<bool> CompletedRequestDateExpired = await settingsAndTermsAndConditionsClient.IsCompletedRequestDateExpiredAsync(SharedStatuses.Ibda.IbdaUser.ID, currentPeriod);
                if (CompletedRequestDateExpired.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
                {
                    if (CompletedRequestDateExpired.ResultObject == false)
                    {
                        return (false, "");
                    }
                    else
                    {
                        return (true, CompletedRequestDateExpired.ResultMessage);
                    }
                }
                else
                {
                    return (true, "تعذر إسترجاع حالة التسجيل، برجاء المحاولة لاحقاً");
                }
            }
            catch (Exception ex)
            {
                return (true, "تعذر إسترجاع حالة التسجيل، برجاء المحاولة لاحقاً");
            }
        }
        /// <summary>
        /// Only a result code of "ERR100" carries a real closed flag and message. Any other code,
        /// or any exception, gives false, which OpenRegistrationCommand treats as open.
        /// </summary>
        private async Task<(bool, string)> CheckIfRegisterClosed()
        {
            try
            {
                RegisterationClient registerationClient = new RegisterationClient();
                ApiResultG<bool> RegistrationClosed = await registerationClient.IsCloseRegistrationAsync(SharedStatuses.Ibda.IbdaUser.ID, currentPeriod);
                if (RegistrationClosed.ResultCode == "ERR100")
                {
                    return (RegistrationClosed.ResultObject, RegistrationClosed.ResultMessage);
                }
                else
                {
                    return (false, "تعذر إسترجاع حالة التسجيل، برجاء المحاولة لاحقاً");
                }
            }
            catch (Exception ex)
            {
                return (false, "تعذر إسترجاع حالة التسجيل، برجاء المحاولة لاحقاً");
            }
        }

        /// <summary>
        /// Valid only when the check returns "OPP00"; any other code returns false with the
        /// server's message. An exception returns false with a fixed message.
        /// </summary>
        private async Task<(bool, string)> CheckIfUserValid()
        {

            try
            {
                RegisterationClient registerationService = new RegisterationClient();
                ApiResultG<JToken> userStatus = await registerationService.CheckUserAsync(SharedStatuses.Ibda.IbdaUser.ID);
                if (userStatus.ResultCode == "OPP00")
                {
                    return (true, "");
                }
                return (false, userStatus.ResultMessage);
            }
            catch (Exception ex)
            {
                return (false, "تعذر إسترجاع حالة التسجيل، برجاء المحاولة لاحقاً");
            }

        }

        /// <summary>
        /// When the server allows the request, the second value is the result code, not a message;
        /// when it refuses, the server's message is returned for the alert.
        /// </summary>
        private async Task<(bool, string)> CheckIfCanMakeMotherRequest()
        {
            try
            {
                SaudiMotherInfoClient motherInfoClient = new SaudiMotherInfoClient();
                ApiResultG<bool> response = await motherInfoClient.CanSaudiMotherRequestAsync(SharedStatuses.Ibda.IbdaUser.ID);
                if(response.ResultObject)
                    return (true, response.ResultCode);
                else
                {
                    return (response.ResultObject, response.ResultMessage);

                }
            }
            catch (Exception ex)
            {
                return (false, "تعذر إسترجاع حالة التسجيل، برجاء المحاولة لاحقاً");
            }
        }
        /// <summary>
        /// Follows the same pattern as CheckIfCanMakeMotherRequest: allowed returns the result
        /// code, refused returns the server message, and an exception returns false with a fixed
        /// message.
        /// </summary>
        private async Task<(bool, string)> CheckIfCanMakeExemptRequest()
        {
            try
            {
                ExemptFeeRequestsClient exemptFeeRequestClient = new ExemptFeeRequestsClient();
                ApiResultG<bool> response = await exemptFeeRequestClient.CanExemptFeeAsync(SharedStatuses.Ibda.IbdaUser.ID);
                if (response.ResultObject)
                    return (true, response.ResultCode);
                else
                {
                    return (false, response.ResultMessage);
                }
            }
            catch (Exception ex)
            {
                return (false, "تعذر إسترجاع حالة التسجيل، برجاء المحاولة لاحقاً");
            }

        }
    }
}
