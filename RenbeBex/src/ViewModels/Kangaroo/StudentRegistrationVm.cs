/*
 * Drives a one-step student registration wizard for the Kangaroo exam. It loads the student,
 * educational levels, exam locations and capacity, and restores an earlier registration when one
 * is passed in. It validates the school and exam-location input, then sends a create or update
 * through a single RegistrationsClient. A new registration made by a student goes on to payment:
 * an invoice session is generated and shown in a web popup, and closing that popup either reloads
 * the data or opens the survey and then the success callback. A short "how did you know" survey is
 * loaded only for users who haven't answered it.
 */
using Acr.UserDialogs;
using RenbeBex.Common;
using RenbeBex.Controls;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.General.Surveys;
using RenbeBex.Services.Kangaroo.Client;
using RenbeBex.Services.Kangaroo.Contracts;
using RenbeBex.UserControls;
using RenbeBex.ViewModels;
using RenbeBex.Views.Kangaroo.StudentRegistration.NewDesign;
using RenbeBex.Views.Service;
using RenbeBex.Views.WebViews;
using RenbeBex.Views.WebViews.Payment;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RenbeBex.ViewModels.Kangaroo
{
    public class StudentRegistrationVm : KangarooRegistrationBaseVm
    {
        #region Constructor

        /// <summary>
        /// The signed-in user becomes the student and the location type gets a default. The lookups
        /// are queued on the main thread, so the constructor returns before EducationalLevels is
        /// filled.
        /// </summary>
        public StudentRegistrationVm()
        {
            Student = SharedStatuses.Ibda.IbdaUser;
            LocationType = new LookupValue { Name = "Side".Translate(), Id = 2 };

            // A constructor can't await, so the loading is posted instead. InitializeDataAsync
            // later repeats both calls.
            Device.BeginInvokeOnMainThread(async () =>
            {
                EducationalLevels = await LoadEducationalLevels();
                await UpdateSchoolFromYasirAsync(false);
            });
        }

        #endregion Constructor

        private bool _hasQuestions;
        private ObservableCollection<LookupValue> _howKnowTypes;
        private bool _otherAnswerShown;
        private string _otherHowDidYouKnow;
        /// <summary>
        /// This one client instance serves the create, update, lookup and payment calls for the
        /// whole life of the view model.
        /// </summary>
        private RegistrationsClient registrationsClient = new RegistrationsClient();

        /// <summary>
        /// A null argument prepares a new registration, and any other value prepares an edit of
        /// that registration. The order matters: the student is set first, exam locations load
        /// before the old registration's values are copied, and the saved exam location is restored
        /// before capacity is read.
        /// </summary>
        public async Task InitializeDataAsync(RegistrationsToExamViewModel registrationsToExamViewModel)
        {
            // When IsEdit is true, SaveCommand sends an update for OldRegistration instead of
            // creating a new registration.
            IsEdit = registrationsToExamViewModel != null;
            UserType = KangarooUserType.Student;
            SetStudent(registrationsToExamViewModel);
            await LoadExamLocations();
            FillDataFromOldRegistration(registrationsToExamViewModel);
            if (registrationsToExamViewModel != null)
            {
                // If the old registration has no exam school ID, ExamLocation keeps whatever value
                // it already had.
                if (registrationsToExamViewModel.ExamsSchoolID.HasValue)
                    ExamLocation = new LookupValue()
                    {
                        Id = registrationsToExamViewModel.ExamsSchoolID.Value,
                        Name = registrationsToExamViewModel.ExamsSchoolName
                    };

            }
            // Capacity is read for School2 when IsSchoolLocation is set, otherwise for
            // ExamLocation, after the exam location is restored from the old registration.
            await GetCapacityDetails(IsSchoolLocation ? School2 : ExamLocation);
            EducationalLevels = await LoadEducationalLevels();
            await UpdateSchoolFromYasirAsync(false);
            
            // The survey check runs last, so HasQuestions and HowKnowAnswers are set only after
            // the registration data has loaded.
            await ValidateKangarooSurveyAsync();
            
        }

        public override string Title => "Kangaroo - Student Registration".Translate();

        public override string[] StepIndicatorTitles => new[] { "Test headquarters".Translate() };

        public override WizardViewNavigationStatus[] WizardItems => new[]
        {
             new WizardViewNavigationStatus(typeof(_NewExamLocation), true)
        };

        /// <summary>
        /// The signed-in user is used when there is no old registration or when the registration
        /// belongs to that user. Otherwise a User is built from the registration's own fields, for
        /// example when its UserID differs from the signed-in user's ID.
        /// </summary>
        private void SetStudent(RegistrationsToExamViewModel registrationsToExamViewModel)
        {
            if (registrationsToExamViewModel == null || registrationsToExamViewModel.UserID == SharedStatuses.Ibda.IbdaUser.ID)
            {
                Student = SharedStatuses.Ibda.IbdaUser;
            }
            else
            {
                VmToUser(registrationsToExamViewModel);
            }
        }

        /// <summary>
        /// The registration is stored for SaveCommand and the payment commands, and its area,
        /// administration, level, school type, school and class are copied into lookups. Missing
        /// nullable IDs become 0 through GetValueOrDefault, and IsSchoolDataValid treats 0 as "not
        /// chosen" for the level and the class.
        /// </summary>
        private void FillDataFromOldRegistration(RegistrationsToExamViewModel registrationsToExamViewModel)
        {
            OldRegistration = registrationsToExamViewModel;
            if (OldRegistration == null)
                return;
            AdministrativeArea = new LookupValue
            {
                Id = OldRegistration.AreaID.GetValueOrDefault(),
                Name = OldRegistration.AreaName
            };
            EducationalAdministration = new LookupValue
            {
                Id = OldRegistration.EduDepID.GetValueOrDefault(),
                Name = OldRegistration.EduDepName
            };
            EducationalLevel = new LookupValue
            {
                Id = OldRegistration.EducationalLevelsID.GetValueOrDefault(),
                Name = OldRegistration.EducationalLevelsName
            };

            SchoolType = new LookupValue
            {
                Id = OldRegistration.SchoolTypeID.GetValueOrDefault(),
                Name = OldRegistration.SchoolTypesName
            };

            School = new LookupValue
            {
                Id = OldRegistration.SchoolID.GetValueOrDefault(),
                Name = OldRegistration.SchoolName
            };

            Class = new LookupValue
            {
                Id = OldRegistration.EducationalClassesID.GetValueOrDefault(),
                Name = OldRegistration.EducationalClassesName
            };

            // The location type is reset to the same default the constructor sets, whatever the
            // old registration held.
            LocationType = new LookupValue() { Name = "Side".Translate(), Id = 2 };
        }

        /// <summary>
        /// Only the contact, gender and name fields are copied. A null UserID becomes 0 before the
        /// cast to int.
        /// </summary>
        private void VmToUser(RegistrationsToExamViewModel registrationsToExamViewModel)
        {
            Student = new User
            {
                ID = (int)registrationsToExamViewModel.UserID.GetValueOrDefault(),
                Mobile = registrationsToExamViewModel.UserCellularPhoneNumber,
                Email = registrationsToExamViewModel.UserEmailAddress,
                GenderText = registrationsToExamViewModel.UserGender,
                FullName = registrationsToExamViewModel.UserArabicFullName,
            };
        }

        /// <summary>
        /// The current school selection is captured first, then validated. Exam locations are
        /// reloaded and the wizard advances only when validation passes and HasYassirInfo is true.
        /// In every other case the user stays on this step, and any validation errors have already
        /// been shown.
        /// </summary>
        public ICommand ValidateStudentSchoolAndMoveNextCommand => new AsyncCommand(async () =>
        {
            School = GetSelectedSchool();
            SchoolEnglishName = GetEnglishSchoolName();
            if (await IsSchoolDataValid())
            {
                if (HasYassirInfo)
                {
                    await LoadExamLocations();
                    // ExistingLocationType keeps the location type as it stood at the moment the
                    // user moved forward.
                    ExistingLocationType = LocationType;
                    MoveToNext.Execute(null);
                }
            }
        });

        /// <summary>
        /// Every missing field is added to one message, so the user sees all problems in a single
        /// alert. An Id of 0 counts as missing, so a level restored from a registration with no
        /// level ID fails here.
        /// </summary>
        private async Task<bool> IsSchoolDataValid()
        {
            var alertMessage = new StringBuilder();

            if (EducationalLevel == null || EducationalLevel.Id == 0)
            {
                alertMessage.AppendLine("* You have to choose the school stage".Translate());
            }
            if (Class == null || Class.Id == 0)
            {
                alertMessage.AppendLine("* يجب إختيار الصف الدراسي");
            }
            if (GetSelectedSchool() is null)
            {
                alertMessage.AppendLine("* School must be chosen".Translate());
            }

            // A message that isn't blank means at least one of the three checks failed.
            var noMaxMsg = alertMessage.ToString();
            if (!string.IsNullOrWhiteSpace(noMaxMsg))
            {
                await UserDialogs.Instance.NewAlertAsync(noMaxMsg, "Error".Translate(), "OK".Translate());
                return false;
            }

            return true;
        }

        protected override async Task EndOfWizard()
        {
            await SharedCommands.DisplayEndOfWizardMsg();
        }

        /// <summary>
        /// Runs only after IsExamLocationDataValid passes. When editing, an update is sent and, on
        /// success, the survey opens and then SuccessCallBack runs. When creating, a student goes
        /// straight to payment with the "WithThankYou" flow. Any other user type has the student
        /// cleared and is returned to step 0, so another registration can start.
        /// </summary>
        public ICommand SaveCommand => new AsyncCommand(async () =>
        {
            if (await IsExamLocationDataValid())
            {
                await ServiceCaller.CallServiceFunction(async () =>
                {

                    var dTORegistrationsToExam = GetRegistrationObject();

                    if (IsEdit)
                    {
                        // The update carries the old registration's ID and the current student's
                        // ID alongside the freshly built registration object.
                        dTORegistrationsToExam.ID = OldRegistration.ID;
                        dTORegistrationsToExam.UserID = Student.ID;

                        if (await SharedCommands.CheckApiResponse<bool?>
                        (await registrationsClient.UpdateAsync(dTORegistrationsToExam)))
                        {
                            await OpenSurvey(ServicesEnum.kangaroo, async () =>
                            {
                                SuccessCallBack();
                            });
                           
                        }
                    }
                    else if (await SharedCommands.CheckApiResponse<int?>
                        (await registrationsClient.CreateAsync(dTORegistrationsToExam)))
                    {
                        if (UserType == KangarooUserType.Student)
                        {
                            await StartPaymentCommand.ExecuteAsync("WithThankYou");
                        }
                        else
                        {
                            Student = null;
                            CurrentIndex = 0;
                            await MoveToPreviousViewAction(CurrentIndex);
                        }
                    }

                    // The value returned here is not used by the command.
                    return 0;
                });
            }
        });

        /// <summary>
        /// Starts payment for the student's registration. The string "WithThankYou" decides two
        /// things: whether a thank-you page replaces the top page when an invoice already exists,
        /// and which handler runs when the payment popup closes. If OldRegistration is null, the
        /// user's first registration from the server is used instead. Any exception hides the
        /// loading popup and shows the same error alert as a failed payment result.
        /// </summary>
        public AsyncCommand<string> StartPaymentCommand => new AsyncCommand<string>(async (parameter) =>
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                try
                {
                    int regId = 0;
                    if (OldRegistration == null)
                    {
                        // Every filter except the signed-in user's ID is passed as -1, and the
                        // first returned registration is taken as the one to pay for.
                        var dataOldRegistration = await registrationsClient.GetRegistrationsToExamAsync(-1, SharedStatuses.Ibda.IbdaUser.ID, -1, -1);
                        if (dataOldRegistration.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                        {
                            OldRegistration = dataOldRegistration.ResultObject[0];
                            if (OldRegistration != null)
                                regId = OldRegistration.ID.Value;
                        }
                    }

                    // When the registration already has an invoice, no new payment is generated
                    // and the command ends here.
                    if (OldRegistration.HasInvoice == true)
                    {
                        if (parameter == "WithThankYou")
                        {
                            await UiHelper.ReplaceTopPage(SharedStatuses.NavigationService,
                                new ThankYouPage("تمت عملية التسجيل بنجاح"
                                , "الرجوع"
                                , "تم التسجيل"), 1);
                        }
                        
                        return 0;
                    }

                    await LoadingPopup.Show("جاري التحويل إلى شاشة الدفع");
                    await Task.Delay(200);
                    // A registration without an ID gives 0, which triggers a second lookup of the
                    // user's first registration before the invoice is requested.
                    regId = OldRegistration.ID.HasValue ? OldRegistration.ID.Value : 0;
                    if (regId == 0)
                    {
                        var dataOldRegistration = await registrationsClient.GetRegistrationsToExamAsync(-1, SharedStatuses.Ibda.IbdaUser.ID, -1, -1);
                        if (dataOldRegistration.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                        {
                            var latestRegistration = dataOldRegistration.ResultObject[0];
                            if (latestRegistration != null)
                                regId = latestRegistration.ID.Value;
                        }
                    }

                    // SystemUniqueID links the invoice request to the registration ID found above.
                    var model = new InvoiceDataModel()
                    {
                        ServicesID = 7,
                        UserId = SharedStatuses.Ibda.IbdaUser.ID,
                        SystemUniqueID = regId
                    };
                    var apiResult = await registrationsClient.GeneratePaymentAsync(model);

                    if (apiResult.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                    {
                        var sessionResult = apiResult.ResultObject;
                        // Only the "WithThankYou" flow leads to the survey when the popup closes.
                        // Every other parameter reloads the data instead.
                        var page = new HybridWebViewPopup(sessionResult, ServicesVariables.kangaroo);
                        if (parameter == "WithThankYou")
                        {
                            page.Disappearing += PaymentPage_DisappearingWithThankYou;
                        }
                        else
                        {
                            page.Disappearing += PaymentPage_Disappearing;
                        }


                        // The loading popup is hidden on every path: before the payment page is
                        // pushed, on a failed result, and in the catch block.
                        await LoadingPopup.Hide();
                        await PopupNavigation.Instance.PushAsync(page, true);
                    }
                    else
                    {
                        await LoadingPopup.Hide();
                        await UserDialogs.Instance.NewAlertAsync("تعذر إصدار الفاتورة", "خطأ", null);
                    }
                }
                catch (Exception)
                {
                    await LoadingPopup.Hide();
                    await UserDialogs.Instance.NewAlertAsync("تعذر إصدار الفاتورة", "خطأ", null);
                }
                return 0;
            });
        });

        /// <summary>
        /// Reopens an existing payment session instead of generating a new one. It sends
        /// OldRegistration.BillsSessionID as SystemUniqueID to GetSessionDataAsync, and closing the
        /// popup always reloads the data through PaymentPage_Disappearing.
        /// </summary>
        public ICommand ViewPaymentCommand => new AsyncCommand(async () =>
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var model = new InvoiceDataModel()
                {
                    ServicesID = 7,
                    UserId = SharedStatuses.Ibda.IbdaUser.ID,
                    SystemUniqueID = OldRegistration.BillsSessionID
                };
                var apiResult = await registrationsClient.GetSessionDataAsync(model);

                if (apiResult.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                {
                    var sessionResult = apiResult.ResultObject;
                    await LoadingPopup.Show(string.Empty);
                    var page = new HybridWebViewPopup(sessionResult, ServicesVariables.kangaroo);
                    page.Disappearing += PaymentPage_Disappearing;
                    await LoadingPopup.Hide();
                    await PopupNavigation.Instance.PushAsync(page, true);
                }
                else
                {
                    // This failure alert is shown with the synchronous Alert call and is not
                    // awaited, unlike the alerts in StartPaymentCommand.
                    UserDialogs.Instance.Alert("تعذر إصدار الفاتورة", "خطأ", null);
                }
                return 0;
            });
        });

        /// <summary>
        /// ValidateKangarooSurveyAsync sets this to true only when the survey is unanswered and at
        /// least one question came back.
        /// </summary>
        public bool HasQuestions
        {
            get => _hasQuestions;
            set => SetProperty(ref _hasQuestions, value);
        }

        public ObservableCollection<LookupValue> HowKnowAnswers
        {
            get => _howKnowTypes;
            set => SetProperty(ref _howKnowTypes, value);
        }

        public bool OtherAnswerShown
        {
            get => _otherAnswerShown;
            set => SetProperty(ref _otherAnswerShown, value);
        }

        /// <summary>
        /// Free text sent with answer 17 in SendSurvey.
        /// </summary>
        public string OtherHowDidYouKnow
        {
            get => _otherHowDidYouKnow;
            set => SetProperty(ref _otherHowDidYouKnow, value);
        }

        /// <summary>
        /// Only the answer with Id 17 toggles the free-text field. OtherAnswerShown becomes the
        /// opposite of that answer's IsSelected value at the moment the command runs.
        /// </summary>
        public ICommand HowKnowChanged => new Command<object>(async (parameter) =>
        {
            if (parameter != null && parameter is LookupValue value && value.Id == 17)
            {
                OtherAnswerShown = !value.IsSelected;
            }

            var selectedItemsCount = HowKnowAnswers.Count(a => a.IsSelected);
        });

        /// <summary>
        /// A user who has already answered the Kangaroo survey gets no questions. Otherwise each
        /// returned question becomes a LookupValue, using its Id and its String as the Name. A null
        /// or empty list sets HasQuestions to false. Any exception is swallowed and leaves
        /// HasQuestions and HowKnowAnswers as they were.
        /// </summary>
        public async Task ValidateKangarooSurveyAsync()
        {
            try
            {
                var service = new UserService();
                bool AnsweredSurvey = await service.CheckIfAnsweredSurvey(CurrentAppUser.ID, (int)SurveyType.Kangaroo);
                if (AnsweredSurvey) { HasQuestions = false; return; }
                var questions = await service.GetSurveyQuestions();
                if (questions?.Any() == true)
                {
                    HowKnowAnswers = new ObservableCollection<LookupValue>();
                    foreach (var q in questions)
                    {
                        HowKnowAnswers.Add(new LookupValue()
                        {
                            Id = q.Id,
                            Name = q.String
                        });
                    }
                    HasQuestions = true;
                }
                else { HasQuestions = false; }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Nothing is sent unless at least one answer is selected. Each selected answer becomes one
        /// detail under QuestionId 1, and only answer 17 carries the OtherHowDidYouKnow text.
        /// Failures are logged through App.LogEvent rather than shown to the user.
        /// </summary>
        private async Task SendSurvey()
        {
            try
            {
                if (HowKnowAnswers == null || !HowKnowAnswers.Any(a => a.IsSelected)) return;
                var service = new UserService();
                var dto = new UserAnswerDto();
                dto.ServiceId = (int)SurveyType.Kangaroo;
                dto.UserId = (int)CurrentAppUser.ID;
                dto.UserAnswerDetails = new List<UserAnswerDetails>();
                // ToList takes a copy of the selected answers before the details are built.
                foreach (var item in HowKnowAnswers.Where(a => a.IsSelected).ToList())
                {
                    dto.UserAnswerDetails.Add(new UserAnswerDetails()
                    {
                        AnswerId = item.Id,
                        QuestionId = 1,
                        Other = item.Id == 17 ? OtherHowDidYouKnow : null
                    });
                }
                await service.SurveySendAnswer(dto);
            }
            catch (Exception ex)
            {
                App.LogEvent(LoginEventsNames.TamayozSurveyFailed, ex.ToString());
            }
        }

        /// <summary>
        /// Runs when the payment popup closes outside the thank-you flow. It is posted to the main
        /// thread because the handler is void. Passing null to InitializeDataAsync reloads the
        /// screen as a new registration, which clears IsEdit and OldRegistration and resets the
        /// student to the signed-in user.
        /// </summary>
        private void PaymentPage_Disappearing(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await LoadingPopup.Show("جاري إعادة تحميل البيانات");
                await InitializeDataAsync(null);
                // The loading popup stays visible for another 500 ms after the reload finishes.
                await Task.Delay(500);
                await LoadingPopup.Hide();
            });
        }

        /// <summary>
        /// Runs after a payment that started from a new registration; it opens the Kangaroo survey
        /// and then SuccessCallBack.
        /// </summary>
        private void PaymentPage_DisappearingWithThankYou(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await OpenSurvey(ServicesEnum.kangaroo, async () =>
                {
                    SuccessCallBack();
                });
            });
        }

        /// <summary>
        /// Opens a fixed web page in a popup web view on the main thread. Any exception from
        /// creating or pushing the popup is ignored.
        /// </summary>
        public Command ShowTermsAndConditionsCommand => new Command(() =>
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    var webView = new NewWebPagePopUp(title: "", url: "http://registration.example/Bebras/#/PaymentInstructions/");
                    await PopupNavigation.Instance.PushAsync(webView, true);
                }
                catch (Exception)
                {
                }
            });
        });
    }
}
