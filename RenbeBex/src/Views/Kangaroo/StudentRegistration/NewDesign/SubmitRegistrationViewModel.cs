/*
 * Drives the final Kangaroo registration step, which combines an optional "how did you hear about
 * us" survey, a terms checkbox and invoice payment. ValidateKangarooSurveyAsync decides whether
 * survey answers are required and loads them. ChangeCanSubmit joins those answers with the
 * checkbox into CanSubmit. SendRequest checks the answers, creates the registration and reloads it
 * into currentRegistration. It then sends the survey in the background and calls
 * StartPaymentAsync. The payment popup's disappearing handlers either reload the survey state or
 * replace the page with a thank-you page. The shared currentRegistration is what StartPaymentAsync
 * reads to decide whether an invoice already exists.
 */
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.Models;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General;
using RenbeBex.Services.General.Surveys;
using RenbeBex.Services.Kangaroo.Client;
using RenbeBex.Services.Kangaroo.Contracts;
using static RenbeBex.Services.SharedStatuses;
using static RenbeBex.Services.SharedStatuses.Ibda;
using RenbeBex.UserControls;
using RenbeBex.Views.Service;
using RenbeBex.Views.WebViews.Payment;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using SharedMethodsAndVariables = RenbeBex.Services.SharedStatuses;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Input;

namespace RenbeBex.Views.Kangaroo.StudentRegistration.NewDesign
{
    public class SubmitRegistrationViewModel : NotifyPropertyChange
    {
        private RegistrationsClient registrationsClient = new RegistrationsClient();
        /// <summary>
        /// Registration the payment flow works on; starts as an empty instance and is replaced by
        /// InitializeDataAsync or SendRequest after a successful create.
        /// </summary>
        private RegistrationsToExamViewModel currentRegistration = new RegistrationsToExamViewModel();
        /// <summary>
        /// With a model, it reloads that registration for the current user and keeps the first
        /// result, which throws if the list is empty. Without one, as called from
        /// PaymentPage_Disappearing, it leaves currentRegistration unchanged and only re-runs the
        /// survey check.
        /// </summary>
        public async Task InitializeDataAsync(RegistrationsToExamViewModel model = null)
        {
            if (model != null)
            {
                var registeredKangaroos = await registrationsClient.GetRegistrationsToExamAsync(model.ID.Value, IbdaUser.ID);
                currentRegistration = registeredKangaroos.ResultObject.First();
            }
            await ValidateKangarooSurveyAsync();
        }
        private KangarooUserType _userType;
        public KangarooUserType UserType
        {
            get { return _userType; }
            set { SetProperty(ref _userType, value); }
        }

        private bool _canSubmit;
        public bool CanSubmit
        {
            get { return _canSubmit; }
            set { SetProperty(ref _canSubmit, value); }
        }

        private bool _isChecked;
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // Recomputing here keeps the submit state in step with the checkbox, in addition
                // to the survey selection handler.
                SetProperty(ref _isChecked, value);
                ChangeCanSubmit();
            }
        }
        public ICommand SaveCommand
        {
            // A new AsyncCommand is built on every read of the property, so bindings that read it
            // twice get different instances.
            get { return new AsyncCommand(ExecuteSaveCommandAsync); }
        }
        private async Task ExecuteSaveCommandAsync()
        {
            // The lambda returns 0 only because the service-call wrapper expects a result. The
            // pipe-separated string lists the result codes CheckApiResponse is given for this
            // response.
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var registrationDTO = new RegistrationsToExamDTO
                {
                    UserID = IbdaUser.ID,
                };
                var registrationsClient = new RegistrationsClient();
                var res = await registrationsClient.CreateAsync(registrationDTO);
                await SharedCommands.CheckApiResponse<int?>(res, "OPP00|RES00|RES-1|RES02");
                return 0;
            }
            , true , null , null , true);
        }

        private bool _hasQuestions;
        public bool HasQuestions
        {
            get { return _hasQuestions; }
            set { SetProperty(ref _hasQuestions, value); }
        }

        public List<LookupValue> HowKnowAnswers
        {
            get { return _howKnowTypes; }
            set { SetProperty(ref _howKnowTypes, value); }
        }
        List<LookupValue> _howKnowTypes = new List<LookupValue>();

        private bool _otherAnswerShown;
        public bool OtherAnswerShown
        {
            get { return _otherAnswerShown; }
            set { SetProperty(ref _otherAnswerShown, value); }
        }

        private string _otherHowDidYouKnow;
        public string OtherHowDidYouKnow
        {
            get { return _otherHowDidYouKnow; }
            set { SetProperty(ref _otherHowDidYouKnow, value); }
        }
        public ICommand HowKnowChanged
        {
            get
            {
                return new Command(async (parameter) =>
                {
                    if (parameter != null)
                    {
                        // Parameters that are not a LookupValue skip the toggle but still trigger
                        // the CanSubmit recalculation below.
                        var item = parameter as LookupValue;
                        if (item != null)
                        {
                            if (item.Id == 17) // اخرى
                            {
                                // Visibility of the free-text box is set to the inverse of the
                                // item's IsSelected value at the moment the command runs.
                                OtherAnswerShown = !item.IsSelected;
                            }
                        }
                    }
                    ChangeCanSubmit();
                });
            }
        }
        /// <summary>
        /// Submitting requires the checkbox, and also at least one selected answer when a survey is
        /// shown. For example, with HasQuestions true, 2 answers selected and IsChecked false,
        /// CanSubmit is false. With HasQuestions false, only IsChecked counts.
        /// </summary>
        private void ChangeCanSubmit()
        {
            var count = HowKnowAnswers.Where(a => a.IsSelected).Count();
            if (HasQuestions)
            {
                CanSubmit = count > 0 && IsChecked;
            }
            else
            {
                CanSubmit = IsChecked;
            }
        }

        /// <summary>
        /// An already-answered survey or an empty question list leaves HasQuestions false, so no
        /// answers are demanded. Any exception is swallowed, which leaves HasQuestions and
        /// HowKnowAnswers at their previous values.
        /// </summary>
        public async Task ValidateKangarooSurveyAsync()
        {
            try
            {
                UserService userService = new UserService();
                var isExist = await userService.CheckIfAnsweredSurvey(CurrentAppUser.ID, (int)SurveyType.Kangaroo);
                if (isExist)
                {
                    HasQuestions = false;
                    return;
                }
                var questions = await userService.GetSurveyQuestions();
                if (questions != null && questions.Any())
                {
                    // Rebuilding the list replaces every previous selection; each question maps to
                    // a LookupValue whose Id and Name come from the question.
                    HowKnowAnswers = new List<LookupValue>(questions.Select(it => new LookupValue() { Id = it.Id, Name = it.String }));
                    HasQuestions = true;
                }
                else
                {
                    HasQuestions = false;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Posts one answer detail per selected item, all under question id 1. Nothing is sent when
        /// no item is selected, and failures are only logged, never shown to the user.
        /// </summary>
        private async Task SendSurveyAsync()
        {
            try
            {
                if (HowKnowAnswers == null || !HowKnowAnswers.Any(a => a.IsSelected))
                {
                    return;
                }
                UserService userService = new UserService();
                var userAnswer = new UserAnswerDto();
                userAnswer.ServiceId = (int)SurveyType.Kangaroo;
                userAnswer.UserId = (int)CurrentAppUser.ID;
                userAnswer.UserAnswerDetails = new List<UserAnswerDetails>();
                foreach (var item in HowKnowAnswers.Where(a => a.IsSelected).ToList())
                {
                    userAnswer.UserAnswerDetails.Add(new UserAnswerDetails
                    {
                        AnswerId = item.Id,
                        QuestionId = 1,
                        Other = item.Id == 17 ? OtherHowDidYouKnow : null
                    });
                }
                await userService.SurveySendAnswer(userAnswer);
            }
            catch (Exception ex)
            {
                App.LogEvent(LoginEventsNames.TamayozSurveyFailed, ex.ToString());
            }
        }
        public Command GoBackCommand
        {
            get
            {
                // The pop is marshalled to the main thread and its errors are swallowed. The
                // canExecute lambda returns true, so the command is never disabled.
                return new Command(async () => {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            await SharedMethodsAndVariables.NavigationService.PopAsync();
                        }
                        catch (System.Exception)
                        {
                        }
                    });
                },
() =>
{
    return true;
});
            }
        }
        /// <summary>
        /// The "WithThankYou" parameter chooses how completion is shown. When an invoice already
        /// exists, the page is popped and a thank-you popup is pushed. After a new payment, the
        /// disappearing handler shows a thank-you page. Errors inside are caught, the loading popup
        /// is hidden and an alert is shown.
        /// </summary>
        private async Task StartPaymentAsync(string parameter)
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                try
                {
                    // To check whether created invoice

                    if (currentRegistration.HasInvoice == true)
                    {
                        if (parameter == "WithThankYou")
                        {
                            await SharedMethodsAndVariables.NavigationService.PopAsync();
                            await SharedMethodsAndVariables.NavigationService.PushPopupAsync(new ThankYouPopUp("تمت عملية التسجيل بنجاح", "الرجوع", "تم التسجيل"));
                        }
                        // An existing invoice ends the flow here, so no second payment is
                        // generated for the same registration.
                        return 0;
                    }
                    await LoadingPopup.Show("جاري التحويل إلى شاشة الدفع");
                    // The short delay gives the loading popup time to appear before the network
                    // calls start.
                    await Task.Delay(200);
                    if (currentRegistration.ID == 0)
                    {
                        await registrationsClient.GetRegistrationsToExamAsync(-1, IbdaUser.ID);
                    }
                    // The invoice is keyed by the current registration's ID and the current user,
                    // so currentRegistration must already hold the created registration.
                    InvoiceDataModel dataModel = new InvoiceDataModel
                    {
                        ServicesID = 7,
                        UserId = IbdaUser.ID,
                        SystemUniqueID = currentRegistration.ID
                    };
                    var apiResult = await registrationsClient.GeneratePaymentAsync(dataModel);
                    if (apiResult.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                    {
                        var result = apiResult.ResultObject;
                        HybridWebViewPopup page = new HybridWebViewPopup(result, ServicesVariables.kangaroo);
                        if (parameter == "WithThankYou")
                        {
                            // Exactly one of the two handlers is attached, so closing the payment
                            // popup either replaces the page or refreshes the data, never both.
                            page.Disappearing += PaymentPage_DisappearingWithThankYou;
                        }
                        else
                        {
                            page.Disappearing += PaymentPage_Disappearing;
                        }
                        // The loading popup is hidden before the payment page is pushed, on both
                        // the success and failure paths, so it never stays over the payment view.
                        await LoadingPopup.Hide();
                        await PopupNavigation.Instance.PushAsync(page);
                    }
                    else
                    {
                        await LoadingPopup.Hide();
                        await UserDialogs.Instance.NewAlertAsync("تعذر إصدار الفاتورة", "خطأ");
                    }
                    return 0;
                }
                catch (System.Exception)
                {
                    await LoadingPopup.Hide();
                    await UserDialogs.Instance.NewAlertAsync("تعذر إصدار الفاتورة", "خطأ");
                    return 0;
                }

            }, true, null, null, true);
        }

        /// <summary>
        /// The payment popup can close without completing, so this handler shows a loading popup
        /// while the survey state is reloaded. The extra 500 ms delay keeps the loading popup
        /// visible briefly before it is hidden.
        /// </summary>
        private void PaymentPage_Disappearing(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await LoadingPopup.Show("جاري إعادة تحميل البيانات");
                await InitializeDataAsync();
                await Task.Delay(500);
                await LoadingPopup.Hide();
            });
        }
        private void PaymentPage_DisappearingWithThankYou(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // The thank-you page takes the place of the top page, so going back does not
                // return to this submit screen.
                await UiHelper.ReplaceTopPage(NavigationService, new ThankYouPage("تمت عملية التسجيل بنجاح", "الرجوع", "تم التسجيل"), 1);
            });
        }

        public Command SendRequestCommand
        {
            get
            {
                return new Command(SendRequest);
            }
        }

        /// <summary>
        /// The checks run in order: at least one answer, at most three, and free text when the
        /// other box is shown. For example, four selected answers pass the first check and stop at
        /// the second alert. Each failed check returns before any request is made.
        /// </summary>
        private async void SendRequest()
        {
            if (HasQuestions)
            {
                if (HowKnowAnswers.Where(a => a.IsSelected).Count() == 0)
                {
                    await ExtensionMethods.NewAlertAsync(UserDialogs.Instance, "برجاء إختيار الوسائل التي عرفت بها البرنامج", null, TranslateExtension.Translate("OK"));
                    return;
                }
            }
            if (HasQuestions)
            {
                if (HowKnowAnswers.Where(a => a.IsSelected).Count() > 3)
                {
                    await ExtensionMethods.NewAlertAsync(UserDialogs.Instance, "يجب إختيار 3 وسائل كحد أقصى", null, TranslateExtension.Translate("OK"));
                    return;
                }
            }
            if (HasQuestions && OtherAnswerShown && string.IsNullOrWhiteSpace(OtherHowDidYouKnow))
            {
                await ExtensionMethods.NewAlertAsync(UserDialogs.Instance, "برجاء إختيار الوسيلة الأخرى التي عرفت بها البرنامج", null, TranslateExtension.Translate("OK"));
                return;
            }
            var registrationDTO = new RegistrationsToExamDTO
            {
                UserID = CurrentAppUser.ID,
            };
            // Later steps run only when the create call succeeds; on any other result code the
            // method ends without a message.
            var apiResult = await registrationsClient.CreateAsync(registrationDTO);
            if (apiResult.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
            {
                await registrationsClient.AddMobileAppRegisterationAsync(IbdaUser.ID);
                var registeredKangaroos = await registrationsClient.GetRegistrationsToExamAsync(-1, IbdaUser.ID);
                // The created registration is found by matching the ID returned from CreateAsync
                // against the reloaded list, because StartPaymentAsync needs its ID and
                // HasInvoice.
                currentRegistration = registeredKangaroos.ResultObject.FirstOrDefault(it => it.ID == apiResult.ResultObject);
                // The survey is sent on a separate thread and not awaited, so its failures and
                // timing never hold up the payment step.
                new System.Threading.Thread(async () =>
                {
                    await SendSurveyAsync();
                }).Start();
                await StartPaymentAsync("WithThankYou");
            }
        }

        public Command ShowTermsAndConditionsCommand
        {
            get
            {
                // The link is opened on the main thread, and any failure to open it is ignored.
                return new Command(() =>
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            await LinkLauncher.OpenAsync("https://registration.example/Kangaroo/assets/Pages/Terms.html", "", null);
                        }
                        catch (System.Exception)
                        {
                        }
                    });
                });
            }
        }
    }
}
