/*
 * Runs the last step of Ibdaa registration. InitializeDate fills Conditions from a built-in text
 * when an app variable allows it, and loads the "how did you hear" survey options into
 * HowKnowAnswers unless the current user already answered. IsChecked and HowKnowChanged keep
 * CanSubmit up to date. SendRequest checks the survey selection, registers
 * SharedStatuses.Ibda.IbdaUser through SaveRegV2, then sends the answers, pops the page and shows
 * a thank-you popup. InitializeDate has to finish before the commands run, because they read
 * HasQuestions and HowKnowAnswers.
 */
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Models.Ibda;
using RenbeBex.Models.Taarrof;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General;
using RenbeBex.Services.General.Surveys;
using RenbeBex.Services.IbdaService;
using RenbeBex.Services.IbdaService.Contracts;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.UserControls;
using RenbeBex.Views.Ibda;
using RenbeBex.Views.Service;
using RenbeBex.Views.Taarrof;
using RenbeBex.Views.WebViews;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Acr.UserDialogs;
using System.ComponentModel;

namespace RenbeBex.ViewModels.Ibda
{
    public class AfterConfirmationIbdaRegVm : NotifyPropertyChange
    {
        readonly IbdaService _ibdaService = new IbdaService();



        bool _isChecked;
        bool _canSubmit;

        public bool HasReg = false;

        const int AcceptTermsAndConditionsStep = 0;

        public bool IsChecked
        {
            get {
                return _isChecked;
            }
            set
            {
                SetProperty(ref _isChecked, value);
                // With survey questions, submitting needs the checkbox and at least one selected
                // answer; without questions, CanSubmit simply follows the checkbox. Example:
                // HasQuestions true, value true and 2 answers selected gives CanSubmit true, while
                // 0 selected gives false.
                if (HasQuestions)
                    CanSubmit = HowKnowAnswers.Count(a => a.IsSelected == true) > 0 &&
                    IsChecked;
                else
                    CanSubmit = value;

            }
        }

        /// <summary>
        /// CanSubmit is written only by the IsChecked setter and HowKnowChanged, and SetProperty
        /// raises PropertyChanged only when the value differs.
        /// </summary>
        public bool CanSubmit
        {
            get { return _canSubmit; }

            set
            {
                SetProperty(ref _canSubmit, value);
            }
        }

        public List<string> Conditions { get; set; }
        /// <summary>
        /// Items are separated by '#'. Split('#') gives one entry per item and keeps the spaces
        /// around each one, because nothing trims them. The six separators give seven entries.
        /// </summary>
        private string conditionsText = "أن يكون المشارك سعودي الجنسية من طلبة المرحلة المتوسطة أو المرحلة الثانوية من الفئة العمرية(11– 20 سنة) " +
            "#  التسجيل للمشاركة في إبداع عن طريق النموذج الإلكتروني لطلب المشاركة، ولن يتم قبول أي مشروع غير مسجل. #  أن يكون المشارك من المدارس التابعة " +
            "لوزارة التعليم داخل المملكة، وللجنة التنفيذية الحق في استبعاد أي مشارك إذا ثبت وجود معلومات غير صحيحة في بياناته الأساسية. #  اختيار مشرف على " +
            "المشروع وفق الضوابط المحددة، وفي حال مخالفة أي من الضوابط المذكورة لن يتم اعتماد المشرف، علماً بأنه لن يترتب على الإشراف على المشروع أي حقوق مادية" +
            " في حال فوز المشروع في أي مرحلة من مراحل إبداع. #   ضرورة الحضور الشخصي للمشارك لكافة أيام البرامج التأهيلية والتدريبية وأيام المعارض المركزية ومعرض " +
            "إبداع للعلوم والهندسة ويحق للجنة التنفيذية استبعاد أي مشارك لا يلتزم بالحضور. #  يلتزم المشارك بالاطلاع على الأدلة الإرشادية والضوابط والأنظمة الخاصة" +
            " بإبداع عن طريق موقع موهبة. # سيتم مشاركة بيانات التسجيل مع وزارة التعليم لأغراض إحصائية.";
        public AfterConfirmationIbdaRegVm()
        {
        }
        GuardianInfo _guardianInfo = new GuardianInfo();
        bool _isProjectEditEnabled = true;

        public bool CanSendToArbt { get; set; } = true;

        public async Task InitializeDate()
        {
            // The built-in conditions are shown only when the variable reads exactly 1. Any other
            // value leaves an empty list and hides them.
            if (AppSettings.GetAppVariableValue(AppVariableEnum.IbdaaStaticConditions, 0) == 1)
            {
                Conditions = conditionsText.Split('#').ToList();
                HasCoditions = true;
            }
            else
            {
                Conditions = new List<string>();
                HasCoditions = false;
            }

            var question_service = new UserService();

            // A user who already answered the survey for the Ibdaa service gets no questions, and
            // in that case HowKnowAnswers is not assigned here.
            if (await question_service.CheckIfAnsweredSurvey(CurrentAppUser.ID, (int)ServicesEnum.Ibdaa))
                HasQuestions = false;
            else
            {
                var questions = await question_service.GetSurveyQuestions();

                // A null or empty question list is treated the same as an already answered survey.
                if (questions != null && questions.Any())
                {
                    // A fresh list is built on every call, so selections from an earlier load are
                    // discarded. Each question's Id and String become the LookupValue's Id and
                    // Name.
                    HowKnowAnswers = new List<LookupValue>();

                    foreach (var item in questions)
                    {
                        HowKnowAnswers.Add(new LookupValue()
                        {
                            Id = item.Id,
                            Name = item.String
                        });
                    }
                    // HasQuestions is turned on only after the list is filled, so the checks that
                    // read it find the answers in place.
                    HasQuestions = true;
                }
                else
                    HasQuestions = false;
            }
        }

        public System.Windows.Input.ICommand OpenUrlCommand
        {
            get
            {
                // Builds a new Command on each read and passes its parameter straight to the
                // shared OpenUriCommand.
                return new Xamarin.Forms.Command((parameter) => SharedCommands.OpenUriCommand.Execute(parameter));
            }
        }
        public System.Windows.Input.ICommand SendRequest
        {
            get
            {
                return new Xamarin.Forms.Command(async (parameter) =>
                {
                    try
                    {
                        // The checks run in order: none selected, then more than three, then
                        // missing Other text. Each failing check shows an alert and returns before
                        // anything is saved. Example: 4 selections pass the first check and stop
                        // at the second.
                        if (HasQuestions)
                            if (HowKnowAnswers.Count(a => a.IsSelected == true) == 0)
                            {
                                await UserDialogs.Instance.NewAlertAsync("برجاء إختيار الوسائل التي عرفت بها البرنامج", null, "OK".Translate());
                                return;
                            }

                        if (HasQuestions)
                            if (HowKnowAnswers.Count(a => a.IsSelected == true) > 3)
                            {
                                await UserDialogs.Instance.NewAlertAsync("يجب إختيار 3 وسائل كحد أقصى", null, "OK".Translate());
                                return;
                            }
                        // OtherAnswerShown is driven by HowKnowChanged. When it is on, the
                        // free-text answer must contain more than whitespace.
                        if (HasQuestions && OtherAnswerShown && string.IsNullOrWhiteSpace(OtherHowDidYouKnow))
                        {
                            await UserDialogs.Instance.NewAlertAsync("برجاء إختيار الوسيلة الأخرى التي عرفت بها البرنامج", null, "OK".Translate());
                            return;
                        }
                        await ServiceCaller.CallServiceFunction(async () =>
                        {
                            var ibdaService = new IbdaService();
                            // Registration uses the ID from the shared
                            // SharedStatuses.Ibda.IbdaUser, so that user must be set before this
                            // command runs.
                            var result = await ibdaService.SaveRegV2(SharedStatuses.Ibda.IbdaUser.ID);
                            // The codes are compared because GenericAPIResultEnum.Succeeded
                            // returns a new object on each read.
                            if (result.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                            {

                                // The survey is sent inside its own try block, so a failure there
                                // is only logged as IbdaSurveyFailed. The success log, the page
                                // pop and the popup still run.
                                try
                                {

                                    UserService userService = new UserService();
                                    var answers = new UserAnswerDto();
                                    answers.ServiceId = (int)ServicesEnum.Ibdaa;
                                    answers.UserId = (int)CurrentAppUser.ID;
                                    answers.UserAnswerDetails = new List<UserAnswerDetails>();
                                    // Each selected option becomes one answer detail under
                                    // QuestionId 1. The typed Other text is attached only to the
                                    // option whose Id is 17.
                                    foreach (var item in HowKnowAnswers.Where(a => a.IsSelected == true).ToList())
                                    {
                                        answers.UserAnswerDetails.Add(new UserAnswerDetails()
                                        {
                                            AnswerId = item.Id,
                                            QuestionId = 1,
                                            Other = item.Id == 17 ? OtherHowDidYouKnow : null
                                        });
                                    }

                                    await userService.SurveySendAnswer(answers);
                                }
                                catch (Exception ex)
                                {
                                    App.LogEvent(LoginEventsNames.IbdaSurveyFailed, ex.ToString());
                                }
                                App.LogEvent(LoginEventsNames.IbdaSuccess, "User registered in Ibdaa successfully");

                                // The registration page is popped first, and the thank-you popup
                                // is then pushed through the main thread.
                                await NavigationService.PopAsync();
                                Device.InvokeOnMainThreadAsync(async () =>
                                {
                                    await NavigationService.PushPopupAsync(new ThankYouWithRatingPopup("تمت عملية التسجيل بنجاح", "العودة", "تم التسجيل", ContentDBServicesEnum.Ibdaa));
                                });
                            }
                            else
                            {
                                // A non-success result is logged with the server's message, and
                                // that same message is shown to the user.
                                App.LogEvent(LoginEventsNames.IbdaFailed, result.ResultMessage);
                                await UserDialogs.Instance.NewAlertAsync(result.ResultMessage, "Error".Translate());
                            }

                            return 0;
                        });
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the checks or the service call reaches this catch and
                        // is logged as IbdaFailed.
                        App.LogEvent(LoginEventsNames.IbdaFailed, ex.ToString());
                    }
                });

            }
        }

        public bool HasCoditions
        {
            get { return _hasCoditions; }
            set { SetProperty(ref _hasCoditions, value); }
        }
        bool _hasCoditions;


        public TermsAndConditions TermsAndConditions
        {
            get { return _termsAndConditions; }
            set { SetProperty(ref _termsAndConditions, value); }
        }
        TermsAndConditions _termsAndConditions;
        bool _hasQuestions;
        ProjectData _projectData;
        ProjectQuestions _projectQuestions;
        StudentData _studentData;
        SupervisorData _supervisorData;
        public bool CanPrintIbdaCard { get; set; }
        public bool HasQuestions
        {
            get { return _hasQuestions; }
            set { SetProperty(ref _hasQuestions, value); }
        }

        List<LookupValue> _howKnowTypes = null;

        /// <summary>
        /// SetProperty compares list references, so PropertyChanged fires only when a different
        /// list is assigned. Toggling an item's IsSelected or adding items does not raise it for
        /// this property.
        /// </summary>
        public List<LookupValue> HowKnowAnswers
        {
            get { return _howKnowTypes; }
            set { SetProperty(ref _howKnowTypes, value); }
        }


        public bool OtherAnswerShown
        {
            get { return _otherAnswerShown; }
            set { SetProperty(ref _otherAnswerShown, value); }
        }

        bool _otherAnswerShown = false;
        public string OtherHowDidYouKnow
        {
            get { return _otherHowDidYouKnow; }
            set { SetProperty(ref _otherHowDidYouKnow, value); }
        }

        string _otherHowDidYouKnow;
        public System.Windows.Input.ICommand HowKnowChanged
        {
            get
            {
                return new Xamarin.Forms.Command<object>(async (parameter) =>
                  {
                      // A null parameter, or one that is not a LookupValue, skips the Other toggle
                      // but still recomputes CanSubmit, which needs HowKnowAnswers to be non-null.
                      if (parameter != null)
                      {
                          if (parameter is LookupValue item)
                          {
                              if (item.Id == 17)
                              {
                                  // The Other field is shown when the Id-17 item reads as not
                                  // selected at the moment this command runs.
                                  OtherAnswerShown = !item.IsSelected;
                              }
                          }
                      }
                      var e = HowKnowAnswers.Count(a => a.IsSelected == true);
                      CanSubmit = HowKnowAnswers.Count(a => a.IsSelected == true) >= 0 &&
                  IsChecked;
                  });
            }
        }

        /// <summary>
        /// On the main thread, shows a loading popup, pushes a modal web page with the competition
        /// terms, then hides the popup.
        /// </summary>
        public Command ShowTermsAndConditionsCommand => new Command(() =>
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {

                    var webPage = new NewWebPage("See the terms of the competition".Translate(), "https://www.gifted-programs.example/Ar/programs/competitions/Pages/Ibdaa.aspx", "", true);
                    await LoadingPopup.Show(string.Empty).ConfigureAwait(true);
                    await NavigationService.PushModalAsync(webPage);
                    await LoadingPopup.Hide();
                }
                catch (Exception)
                {
                }
            });
        });
        void IbdaRegistrationServiceVm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IsRegistrationEditEnabled))
                if (TermsAndConditions != null)
                    TermsAndConditions.RegisterOrSave = IsRegistrationEditEnabled == true ? "save".Translate() : "Next".Translate();
        }



        public bool IsRegistrationEditEnabled
        {
            get { return _isRegistrationEditEnabled; }
            set { SetProperty(ref _isRegistrationEditEnabled, value); }
        }

        bool _isRegistrationEditEnabled;
        IbdaServiceLandingPage _ibdaLandingVm;
        Services.IbdaService.Contracts.Project _project;

        /// <summary>
        /// The print label is used only when _project reports IsSend as true. A null _project falls
        /// through to the send label.
        /// </summary>
        public string SendTitle
        {
            get
            {
                if (_project?.IsSend == true)
                    return "Print Ibdaa Card".Translate();
                return "Send Project for Arbitartion".Translate();
            }
        }
    }
}
