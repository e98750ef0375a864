/*
 * View model for a registration screen that gathers a terms checkbox and optional survey answers,
 * submits the registration and then routes the user to payment. InitializeDate must run before
 * SendRequest because it sets Student and CurrentRegistration and decides HasQuestions and
 * HowKnowAnswers. IsChecked and HowKnowChanged recompute CanSubmit from those values. SendRequest
 * validates the answers, inserts the registration, posts the survey answers and then runs
 * StartPaymentCommand with "WithThankYou". The payment popup's Disappearing handler either reloads
 * the data through InitializeDate or pops the page and shows a thank-you popup, depending on which
 * path opened it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Newtonsoft.Json;
using RenbeBex.Models;
using RenbeBex.Models.Ibda;
using RenbeBex.Services;
using RenbeBex.Services.Bebras;
using Xamarin.Forms;
using static RenbeBex.MarkupExtension.ExtensionMethods;
using static RenbeBex.MarkupExtension.TranslateExtension;
using Rg.Plugins.Popup.Extensions;
using RenbeBex.Helpers;
using RenbeBex.Common;
using RenbeBex.UserControls;
using RenbeBex.Services.CommonContracts;
using Rg.Plugins.Popup.Services;
using RenbeBex.Views.WebViews.Payment;
using RenbeBex.Services.General;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.General.Surveys;
using RenbeBex.Services.IbdaService.Contracts;
using Microsoft.AppCenter.Analytics;
using System.Net.NetworkInformation;

namespace RenbeBex.ViewModels.Bebras
{
    public class AfterConfirmationBebrasRegVm : NotifyPropertyChange
    {

        private bool _isChecked;
        /// <summary>
        /// Changing this flag recomputes CanSubmit. When a survey is shown, both the checkbox and
        /// at least one selected answer are needed: with 2 answers selected and the box ticked,
        /// CanSubmit is true, and with 0 selected it is false. When there is no survey, CanSubmit
        /// simply follows the checkbox.
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                SetProperty(ref _isChecked, value);
                // HowKnowAnswers is only read when HasQuestions is true, which InitializeDate sets
                // only after it has filled the list.
                if (HasQuestions)
                    CanSubmit = HowKnowAnswers.Count(a => a.IsSelected) > 0 && IsChecked;
                else
                    CanSubmit = value;
            }
        }

        private bool _canSubmit;
        public bool CanSubmit
        {
            get => _canSubmit;
            set => SetProperty(ref _canSubmit, value);
        }


        public bool HasReg = false;
        const int AcceptTermsAndConditionsStep = 0;
        private SupervisorData _supervisorData;


        #region Terms And Conditions Propertie


        private TermsAndConditions _termsAndConditions;
        private bool _hasCoditions = false;
        private bool _hasQuestions = false;
        private List<LookupValue> _howKnowTypes;
        private bool _otherAnswerShown = false;
        private string _otherHowDidYouKnow;
        private Views.Ibda.IbdaServiceLandingPage _ibdaLandingVm;

        public bool HasCoditions
        {
            get => _hasCoditions;
            set
            {
                SetProperty(ref _hasCoditions, value);
            }
        }

        public TermsAndConditions TermsAndConditions
        {
            get => _termsAndConditions;
            set
            {
                SetProperty(ref _termsAndConditions, value);
            }
        }

        public bool HasQuestions
        {
            get => _hasQuestions;
            set
            {
                SetProperty(ref _hasQuestions, value);
            }
        }

        /// <summary>
        /// Each loaded survey answer becomes a LookupValue whose IsSelected the view toggles;
        /// SendRequest turns the selected items into the survey submission.
        /// </summary>
        public List<LookupValue> HowKnowAnswers
        {
            get => _howKnowTypes;
            set
            {
                SetProperty(ref _howKnowTypes, value);
            }
        }

        public bool OtherAnswerShown
        {
            get => _otherAnswerShown;
            set
            {
                SetProperty(ref _otherAnswerShown, value);
            }
        }

        public string OtherHowDidYouKnow
        {
            get => _otherHowDidYouKnow;
            set
            {
                SetProperty(ref _otherHowDidYouKnow, value);
            }
        }


        /// <summary>
        /// A new Command is built on every get. Its parameter is the answer the user tapped.
        /// </summary>
        public ICommand HowKnowChanged
        {
            get
            {
                return new Command<object>(async (parameter) =>
                {
                    if (parameter != null)
                    {
                        var answer = parameter as LookupValue;
                        if (answer != null)
                        {
                            // Answer Id 17 is the one whose free-text value SendRequest sends as
                            // Other, so its state drives whether the text entry is shown.
                            if (answer.Id == 17)
                            {
                                // Visibility is set to the inverse of the answer's IsSelected
                                // value as read when the command runs.
                                OtherAnswerShown = !answer.IsSelected;

                            }
                        }
                    }
                    var count = HowKnowAnswers.Count(a => a.IsSelected);
                    CanSubmit = HowKnowAnswers.Count(a => a.IsSelected) >= 0 && IsChecked;

                });
            }

        }

        /// <summary>
        /// The "WithThankYou" parameter marks the call SendRequest makes after a new registration.
        /// It decides how the page closes: directly with a thank-you popup, or through
        /// PaymentPage_DisappearingWithThankYou once payment is dismissed.
        /// </summary>
        public AsyncCommand<string> StartPaymentCommand
        {
            get
            {
                return new AsyncCommand<string>(
                    async (parameter) =>
                    {
                        await ServiceCaller.CallServiceFunction(async () =>
                        {
                            try
                            {
                                // When the registration already has an invoice, no payment session
                                // is created. Only the thank-you path pops the page and shows a
                                // popup; any other parameter just returns.
                                if (CurrentRegistration.HasInvoice == true)
                                {
                                    if (parameter == "WithThankYou")
                                    {
                                        await SharedStatuses.NavigationService.PopAsync();
                                        await SharedStatuses.NavigationService.PushPopupAsync(new Views.Service.ThankYouPopUp("تمت عملية التسجيل بنجاح", "الرجوع", "تم التسجيل"));
                                    }
                                    // The 0 returned here and below is not read by this command.
                                    return 0;
                                }

                                await LoadingPopup.Show("جاري التحويل إلى شاشة الدفع");
                                await Task.Delay(200);
                                int regId = CurrentRegistration.Id;
                                // SendRequest sets CurrentRegistration.Id to 0 before inserting,
                                // so after a new registration the id is fetched from the server by
                                // user ID. If that lookup is not Founded, regId stays 0 and is
                                // sent as it is.
                                if (regId == 0)
                                {
                                    var result = await bebrasAPIClient.GetRegisterationAsync(SharedStatuses.Ibda.IbdaUser.ID);
                                    if (result.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
                                    {
                                        BebrasRegistertion bebrasRegisteration = JsonConvert.DeserializeObject<BebrasRegistertion>(result.ResultObject.ToString());
                                        if (bebrasRegisteration != null)
                                        {
                                            regId = bebrasRegisteration.Id;
                                        }
                                    }

                                }

                                InvoiceDataModel invoiceDataModel = new InvoiceDataModel()
                                {
                                    ServicesID = 11,
                                    UserId = SharedStatuses.Ibda.IbdaUser.ID,
                                    SystemUniqueID = regId,
                                };


                                // The invoice request ties the user to the registration id through
                                // SystemUniqueID. Only a Succeeded result opens the payment popup.
                                ApiResultG<SessionResult> result1 = await bebrasAPIClient.GeneratePaymentAsync(invoiceDataModel);

                                if (result1.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                                {
                                    SessionResult sessionResult = result1.ResultObject;
                                    var page = new HybridWebViewPopup(sessionResult, ServicesVariables.Bebras);
                                    // The handler is attached before the popup is pushed, so
                                    // closing the popup always triggers either a data reload or
                                    // the thank-you flow.
                                    if (parameter == "WithThankYou")
                                    {
                                        page.Disappearing += PaymentPage_DisappearingWithThankYou;
                                    }
                                    else
                                    {
                                        page.Disappearing += PaymentPage_Disappearing;
                                    }
                                    // The loading popup is hidden before the payment popup is
                                    // pushed and on each failure path, so it never stays above the
                                    // payment page.
                                    await LoadingPopup.Hide();
                                    await PopupNavigation.Instance.PushAsync(page);
                                }
                                else
                                {
                                    await LoadingPopup.Hide();
                                    await UserDialogs.Instance.NewAlertAsync("تعذر إصدار الفاتورة", "خطأ", null);
                                }

                                return 0;
                            }
                            catch (Exception)
                            {
                                await LoadingPopup.Hide();
                                await UserDialogs.Instance.NewAlertAsync("تعذر إصدار الفاتورة", "خطأ", null);
                                return 0;
                            }
                        });
                    });
            }

        }


        /// <summary>
        /// Reopens an existing payment session rather than creating one, using the registration's
        /// BillsSessionID as SystemUniqueID. Closing this popup always goes through the reload
        /// handler.
        /// </summary>
        public ICommand ViewPaymentCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    await ServiceCaller.CallServiceFunction(async () =>
                    {
                        InvoiceDataModel invoiceDataModel = new InvoiceDataModel()
                        {
                            ServicesID = 11,
                            UserId = SharedStatuses.Ibda.IbdaUser.ID,
                            SystemUniqueID = CurrentRegistration.BillsSessionID,
                        };
                        var result = await bebrasAPIClient.GetSessionDataAsync(invoiceDataModel);
                        if (result.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                        {
                            SessionResult sessionResult = result.ResultObject;
                            await LoadingPopup.Show(string.Empty);
                            var servicePaymentPage = new HybridWebViewPopup(sessionResult, ServicesVariables.Bebras);
                            servicePaymentPage.Disappearing += PaymentPage_Disappearing;
                            await LoadingPopup.Hide();
                            await PopupNavigation.Instance.PushAsync(servicePaymentPage);
                        }
                        else
                        {
                            // This path uses the non-awaited Alert, so the command finishes
                            // without waiting for the user to close the dialog.
                            UserDialogs.Instance.Alert("تعذر إصدار الفاتورة", "خطأ", null);
                        }

                        return 0;
                    });
                });
            }

        }

        /// <summary>
        /// Runs on the main thread because it drives popups. Calling InitializeDate with no
        /// argument resets CurrentRegistration to a new object holding only the user ID, sets
        /// IsEdit to false and reloads the survey state.
        /// </summary>
        private void PaymentPage_Disappearing(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await LoadingPopup.Show("جاري إعادة تحميل البيانات");
                await InitializeDate();
                await Task.Delay(500);
                await LoadingPopup.Hide();
            });
        }
        /// <summary>
        /// Used only for payment popups opened with "WithThankYou". It skips the reload and goes
        /// straight to closing the page with the rating popup.
        /// </summary>
        private void PaymentPage_DisappearingWithThankYou(object sender, EventArgs e)
        {
            SuccessCallBack();
          
        }

        /// <summary>
        /// Opens the fixed terms page through LinkLauncher on the main thread; any failure to open
        /// it is swallowed.
        /// </summary>
        public Command ShowTermsAndConditionsCommand
        {
            get => new Command(() =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        await LinkLauncher.OpenAsync("https://registration.example/Bebras/assets/Pages/Terms.html", "", null);

                    }
                    catch (Exception)
                    { // ignored 
                    }

                });

            });
        }

        /// <summary>
        /// When IsRegistrationEditEnabled changes, the TermsAndConditions button label switches
        /// between the translated "save" and "Next". Nothing changes if TermsAndConditions is null.
        /// </summary>
        private void IbdaRegistrationServiceVm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IsRegistrationEditEnabled))
            {
                if (TermsAndConditions != null)
                    TermsAndConditions.RegisterOrSave = IsRegistrationEditEnabled ? Translate("save") : Translate("Next");
            }
        }


        private bool _isRegistrationEditEnabled;
        public bool IsRegistrationEditEnabled
        {
            get => _isRegistrationEditEnabled;
            set => SetProperty(ref _isRegistrationEditEnabled, value);
        }



       

        #endregion

        #region Backup Surveys
        private Project _project;

        #endregion


        private BebrasRegistertion _currentRegistration;
        private User _student;
        private bool _isEdit;

        public User Student
        {
            get => _student;
            set => SetProperty(ref _student, value);
        }
        public BebrasRegistertion CurrentRegistration
        {
            get => _currentRegistration;
            set => SetProperty(ref _currentRegistration, value);
        }

        public bool IsEdit
        {
            get => _isEdit;
            set => SetProperty(ref _isEdit, value);
        }

       


        /// <summary>
        /// One client instance serves every server call this view model makes: lookup, insert,
        /// invoice and session data.
        /// </summary>
        readonly RegisterationClient bebrasAPIClient = new RegisterationClient();
        public AfterConfirmationBebrasRegVm()
        {
         
        }


        /// <summary>
        /// Any exception is swallowed, leaving whatever state had been set before the failure.
        /// </summary>
        public async Task InitializeDate(BebrasRegistertion oldRegisteration = null)
        {
            try
            {
                Student = SharedStatuses.Ibda.IbdaUser;
                CurrentRegistration = new BebrasRegistertion();
                CurrentRegistration.User = new BebrasUser()
                {

                    Mobile = Student.Mobile
                };
                CurrentRegistration.EducationInformation = new EducationInformation();
                // A passed registration puts the screen in edit mode and becomes the working
                // object. Otherwise a new registration is created with only the current user's ID.
                if(oldRegisteration != null)
                {
                    IsEdit = true;
                    CurrentRegistration = oldRegisteration;
                }
                else
                {
                    IsEdit = false;
                    CurrentRegistration = new BebrasRegistertion()
                    {
                        User = new BebrasUser()
                        {
                            UserId = SharedStatuses.Ibda.IbdaUser.ID,
                        }
                    };
                }
                var userService = new UserService();

                // A user who has already answered the survey for this service gets no questions,
                // so CanSubmit then depends only on the checkbox.
                var alreadyAnswered = await userService.CheckIfAnsweredSurvey(CurrentAppUser.ID, (int)ServicesEnum.Bebras);
                if (alreadyAnswered)
                {
                    HasQuestions = false;
                }
                else
                {
                    var questions = await userService.GetSurveyQuestions();
                    if (questions != null && questions.Any())
                    {
                        // The list is rebuilt on every call, so earlier selections are dropped.
                        // HasQuestions is set only after the list is filled, so the IsChecked
                        // setter never reads a missing list.
                        HowKnowAnswers = new List<LookupValue>();
                        foreach (var item in questions)
                        {
                            HowKnowAnswers.Add(new LookupValue() { Id = item.Id, Name = item.String });
                        }
                        HasQuestions = true;
                    }
                    else
                    {
                        HasQuestions = false;
                    }
                }

            }
            catch (Exception ex) { }
        }



        public ICommand OpenUrlCommand => new Command((parameter) =>
        {
            SharedCommands.OpenUriCommand.Execute(parameter);
        });



        /// <summary>
        /// Validation runs in order and stops at the first failure with an alert. With questions
        /// shown, 0 selected or more than 3 selected is rejected (4 selected, for example, fails).
        /// When OtherAnswerShown is true, blank or whitespace text for the other answer is also
        /// rejected.
        /// </summary>
        public ICommand SendRequest => new Command(async (parameter) =>
        {
            try
            {
                if (HasQuestions)
                {
                    if (HowKnowAnswers.Count(a => a.IsSelected) == 0)
                    {
                        await UserDialogs.Instance.NewAlertAsync("برجاء إختيار الوسائل التي عرفت بها البرنامج", null,
                            Translate("OK"));
                        return;
                    }

                }
                if (HasQuestions)
                {
                    if (HowKnowAnswers.Count(a => a.IsSelected) > 3)
                    {
                        await UserDialogs.Instance.NewAlertAsync("يجب إختيار 3 وسائل كحد أقصى"
                            , null,
                            Translate("OK"));
                        return;
                    }

                }

                if (HasQuestions && OtherAnswerShown &&
                    string.IsNullOrWhiteSpace(OtherHowDidYouKnow))
                {
                    await UserDialogs.Instance.NewAlertAsync("برجاء إختيار الوسيلة الأخرى التي عرفت بها البرنامج",
                        null, Translate("OK"));
                    return;
                }

                // Before inserting, the id is reset to 0 and every user reference is stamped with
                // the current user's ID. CreatedBy and ModifiedBy are assigned the same object.
                CurrentRegistration.Id = 0;
                CurrentRegistration.User.UserId = SharedStatuses.Ibda.IbdaUser.ID;


                CurrentRegistration.CreatedBy = CurrentRegistration.ModifiedBy = new BebrasUser()
                {
                    UserId = SharedStatuses.Ibda.IbdaUser.ID,
                };

                var apiResult = await bebrasAPIClient.InsertRegisterationAsync(CurrentRegistration);
                UserDialogs.Instance.HideLoading();

                if (apiResult != null &&
                    apiResult.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                {
                    // Sending the survey has its own catch, so a failure there is logged and the
                    // flow still goes on to payment.
                    try
                    {
                        UserService userService = new UserService();
                        var UserAnswerDto = new UserAnswerDto();
                        UserAnswerDto.ServiceId = (int)ServicesEnum.Bebras;
                        UserAnswerDto.UserId = (int)CurrentAppUser.ID;
                        UserAnswerDto.UserAnswerDetails = new List<UserAnswerDetails>();
                        // Each selected answer becomes one detail under question 1. Only answer 17
                        // carries the OtherHowDidYouKnow text; every other answer sends null.
                        var selectedAnswers = HowKnowAnswers.Where(a => a.IsSelected).ToList();
                        foreach (var item in selectedAnswers)
                        {
                            UserAnswerDto.UserAnswerDetails.Add(new UserAnswerDetails()
                            {
                                AnswerId = item.Id
                                ,
                                QuestionId = 1,
                                Other = item.Id == 17 ? OtherHowDidYouKnow : null
                            });
                        }
                        await userService.SurveySendAnswer(UserAnswerDto);
                    }

                    catch (Exception ex)
                    {
                        App.LogEvent(LoginEventsNames.BebrasSurveyFailed, ex.ToString());
                        //ignore saving how did you know Failed
                    }

                    App.LogEvent(LoginEventsNames.BebrasSuccess, "User registered in Bebras successfully");
                    // StartPaymentCommand then sees Id 0, fetches the saved registration's id from
                    // the server and opens payment on the thank-you path.
                    await StartPaymentCommand.ExecuteAsync("WithThankYou");
                }
                else
                {
                    // A non-success result is logged, and the server's message is shown as it is.
                    App.LogEvent(LoginEventsNames.BebrasFailed, apiResult.ResultMessage);
                    await App.Current.MainPage.DisplayAlert("خطأ", apiResult.ResultMessage, "إغلاق");
                    return;
                }
            }
            catch (Exception ex)
            {
                // Any other exception is logged under the IbdaFailed event name and swallowed
                // without a message to the user.
                App.LogEvent(LoginEventsNames.IbdaFailed, ex.ToString());
                return;
            }



        });

        /// <summary>
        /// Pops the current page and then pushes the thank-you popup with rating for this service.
        /// Errors during either navigation step are ignored.
        /// </summary>
        private void SuccessCallBack()
        {
            Device.InvokeOnMainThreadAsync(async () =>
                            {
                                try
                                {
                                    await SharedStatuses.NavigationService.PopAsync();
                                    var thankYouPage = new Views.Service.ThankYouWithRatingPopup(
                                      "تمت عملية التسجيل بنجاح"
                                         , "العودة", "تم التسجيل"  , ContentDBServicesEnum.Bebras
                                      );
                                    await SharedStatuses.NavigationService.PushPopupAsync(thankYouPage);
                                }
                                catch (Exception ex) { /*ignored*/ }
                            });
        }

    }
}
