/*
 * Drives a five-step competition wizard: it loads the user's exams, lets the user pick one, checks
 * eligibility with the server, validates student, survey and optional mother data, and then saves
 * a registration, change or cancellation. The constructor pre-fills ExamRegistration from IbdaUser
 * and starts LoadCompetitions. After that, MoveToNext and the commands read and update the shared
 * SelectedExam, ExamRegistration and UserFullInfo. RegisterInSelectedExam relies on
 * ValidateStudentData having run first, because it reads the class, school and user data that the
 * validation copied in. Paid exams continue into OpenPayment, which shows the invoice popup and
 * picks a follow-up page when that popup closes.
 */
#region using

using Acr.UserDialogs;
using RenbeBex.Behaviors;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.General.Surveys;
using RenbeBex.Services.Mawhoob.Client;
using RenbeBex.Services.Mawhoob.Contracts;
using RenbeBex.Services.UserProfileService.Client;
using RenbeBex.UserControls;
using RenbeBex.ViewModels.Login;
using RenbeBex.Views.Mawhoob;
using RenbeBex.Views.Service;
using RenbeBex.Views.WebViews;
using RenbeBex.Views.WebViews.Payment;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using static RenbeBex.Services.SharedStatuses.Ibda;
#endregion

namespace RenbeBex.ViewModels.Mawhoob
{
    public class MawhoobVm : NavigableVmWithTalvavia
    {
        /// <summary>
        /// Client for the competitions list, invoice creation and invoice session lookup.
        /// Exam-specific calls go through _examsRegistrationClient instead.
        /// </summary>
        private ServicesClient _mawhoobServicesClient;
        
        /// <summary>
        /// Backs RegisterEnabled. LoadCompetitions sets it to true once a non-empty result has been
        /// stored.
        /// </summary>
        private bool _registerButtonEnabled;
        private bool _alreadyRegistered;

        /// <summary>
        /// Wizard step indices. They must stay in the same order as the entries of WizardItems,
        /// because MoveToNext and the change-speciality commands compare them with or assign them
        /// to CurrentIndex.
        /// </summary>
        private const int StepMawhoobCompetitions = 0;
        private const int StepMawhoobCompetitionDetails = 1;
        private const int StepMawhoobRegistration = 2;
        private const int StepSaudiMotherData = 3;
        private const int StepChangeExam = 4;
        /// <summary>
        /// Result code that GetOldRegistrationId accepts. Other calls pass their own code strings.
        /// </summary>
        private const string SuccessCode = "RES00";

        /// <summary>
        /// First ServicesList returned by the server. It stays null until LoadCompetitions
        /// succeeds, and that method skips reloading while it is non-null.
        /// </summary>
        private ServicesList _competitions;

        private UserFullInfoParentAndBank _userFullInfoParentAndBank;
        private ExamRegistertion _examRegistration;
        private bool _isAcceptConditions;
        private string _sendButtonText;
        private string _registerButtonText;
        private Exam _selectedExam;
        private ExamsRegisterationClient _examsRegistrationClient;
        private bool _isAcceptConditions1;
        private bool _isListEmpty;
        private bool _onlySaved;
        
        public MawhoobVm() 
        {
            _mawhoobServicesClient = new ServicesClient();
            // Pre-fills the applicant from the signed-in IbdaUser so that later steps only add
            // mobile, class, school and survey data. The Address is the residence country (or,
            // failing that, the birth country) followed by "-" and the residence city. For
            // example, a residence country A with city B gives "A-B". With no countries or city it
            // gives just "-".
            ExamRegistration = new ExamRegistertion()
            {
                User = new Services.Mawhoob.Contracts.User()
                {
                    FirstName = IbdaUser.FirstName,
                    SecondName = IbdaUser.SecondName,
                    ThirdName = IbdaUser.ThirdName,
                    LastName = IbdaUser.FamilyName,
                    FullName = IbdaUser.FullName,
                    UserId = IbdaUser.ID,
                    NationalID = IbdaUser.IdNumber,
                    Nationality = IbdaUser.Nationality,
                    Address = (IbdaUser.ResidenceCountry?.Name ?? IbdaUser.BirthCountry?.Name) + "-" + IbdaUser.ResidenceCity?.Name,
                    Phone = IbdaUser.HomePhone,
                    Gender = IbdaUser.Gender,
                    BirthDate = IbdaUser.BirthDate,
                    Email = IbdaUser.Email,
                },
                EducationInformation = new Services.Mawhoob.Contracts.EducationInformation()
            };
                        
            _sendButtonText = "إرسال";
            _registerButtonText = "التسجيل";
            _examsRegistrationClient = new ExamsRegisterationClient();

            // Loading runs on the main thread so the loading popup can be shown around
            // LoadCompetitions. The constructor returns before the data arrives, so bindings first
            // see null Competitions and UserFullInfo.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await LoadingPopup.Show(string.Empty);

                await LoadCompetitions();

                await LoadingPopup.Hide();
            });
        }


        /// <summary>
        /// Full profile fetched by LoadCompetitions. ValidateStudentData stops with an alert when
        /// it is null. RegisterInSelectedExam reads UserContact.Mobile and IsSaudiMother from it.
        /// </summary>
        public UserFullInfoParentAndBank UserFullInfo
        {
            get => _userFullInfoParentAndBank;
            set
            {
                SetProperty(ref _userFullInfoParentAndBank, value);
            }
        }

        public string SendButtonText
        {
            get => _sendButtonText;
            set => SetProperty(ref _sendButtonText, value);
        }

        public string RegisterButtonText
        {
            get => _registerButtonText;
            set => SetProperty(ref _registerButtonText, value);
        }

        private bool _isConfirmed;
        public bool IsConfirmed
        {
            get => _isConfirmed;
            set => SetProperty(ref _isConfirmed, value);
        }

        private bool _isPending;
        public bool IsPending
        {
            get => _isPending;
            set => SetProperty(ref _isPending, value);
        }

        private bool _isNew;
        public bool IsNew
        {
            get => _isNew;
            set => SetProperty(ref _isNew, value);
        }

        

        public bool RegisterEnabled
        {
            get => _registerButtonEnabled;
            set => SetProperty(ref _registerButtonEnabled, value);
        }

        private List<Exam> _examsForChange;
        /// <summary>
        /// Candidate exams for a speciality change: every exam in Competitions whose
        /// ExamRegistertionID differs from the selected one. The getter builds a fresh list on each
        /// read and ignores the backing field. It returns an empty list when there is no selection
        /// or no exams.
        /// </summary>
        public List<Exam> ExamsForChange
        {
            get
            {

                if (SelectedExam == null || Competitions == null || Competitions.Exams == null ||
                    !Competitions.Exams.Any()) 
                    return new List<Exam>();
                return Competitions.Exams.Where(a=>a.ExamRegistertionID != SelectedExam.ExamRegistertionID).ToList();
            }
            set => SetProperty(ref _examsForChange, value);
        }

       

        public override string Title => TranslateExtension.Translate("Evvalix competition");

        public override string[] StepIndicatorTitles => new string[] 
        { 
            TranslateExtension.Translate("View competitions"),
            TranslateExtension.Translate("Participation")
        };

        /// <summary>
        /// Order matters: entry i is the view shown when CurrentIndex is i. Only the competitions
        /// list starts enabled.
        /// </summary>
        public override WizardViewNavigationStatus[] WizardItems => new WizardViewNavigationStatus[]
        {
            new WizardViewNavigationStatus(typeof(_MawhoobCompetitions), true),
            new WizardViewNavigationStatus(typeof(_MawhoobCompetitionDetails), false),
            new WizardViewNavigationStatus(typeof(_MawhoobRegistration), false),
            new WizardViewNavigationStatus(typeof(_SaudiMotherData), false),
            new WizardViewNavigationStatus(typeof(_ChangeExamList), false)
        };

        /// <summary>
        /// Gates the Saudi-mother step used by IsSaudiMother. All three conditions must hold, and
        /// SelectedExam must already be set, since it is dereferenced without a null check.
        /// </summary>
        public bool IsShowSaudiMotherQuestion
        {
            get => IbdaUser.VerificationType != 2 && IbdaUser.IsSaudiMother != true && SelectedExam.RequireMotherIdApproval == true;
        }

        public ExamRegistertion ExamRegistration
        {
            get => _examRegistration;
            set => SetProperty(ref _examRegistration, value);
        }

        /// <summary>
        /// Step-specific handler for the wizard's forward action. Every branch except the
        /// registration and mother-data ones ends with the base advance. Any exception thrown in a
        /// branch is replaced by a generic error alert, so the user stays on the current step.
        /// </summary>
        public override ICommand MoveToNext => new AsyncCommand(async () =>
        {
            try
            {
                switch (CurrentIndex)
                {
                    // Both server checks must succeed before the user may leave the details view.
                    // The first returns a boolean eligibility flag, and the second returns "Ok" or
                    // a text describing a prerequisite or conflict, which is shown as-is.
                    case StepMawhoobCompetitionDetails:
                        var response1 = await _examsRegistrationClient.CheckUserToExamAsync(IbdaUser.ID, SelectedExam.Id.Value);
                        var response = await _examsRegistrationClient.CheckExamPrerequistsAndConflictsAsync(SelectedExam.Id.Value, IbdaUser.ID);
                        // A null response or a null ResultObject from either call is reported as a
                        // general failure, before the boolean cast below could throw.
                        if (response1 == null || response == null || response1.ResultObject == null ||
                            response.ResultObject == null)
                        {
                            await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync("حدث خطأ أثناء تنفيذ العملية المطلوبة .... نرجو إعادة المحاولة لاحقاً", TranslateExtension.Translate("Error"));
                        }
                        else if ((bool)response1.ResultObject)
                        {

                            if (response.ResultObject.ToString() == "Ok")
                            {
                                base.MoveToNext.Execute(null);
                            }
                            else
                            {
                                await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(response.ResultObject.ToString(),
                                "خطأ", TranslateExtension.Translate("OK"));
                            }
                        }
                        else
                        {
                            await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(response1.ResultMessage,
                                "خطأ", TranslateExtension.Translate("OK"));
                        }

                        break;

                    // Registration happens here only when the student data is valid and
                    // IsSaudiMother returns false. A true result means the mother question
                    // applies: either the wizard has already moved on to the mother-data step,
                    // which registers later, or the user was told they are ineligible.
                    case StepMawhoobRegistration:
                        bool valid = await ValidateStudentData();
                        if (valid)
                        {
                            valid = !await IsSaudiMother();
                        }

                        if (valid)
                        {
                            await RegisterInSelectedExam();
                        }
                        break;

                    // Reached only after IsSaudiMother advanced the wizard. ExamRegistration
                    // already holds the class and school data from ValidateStudentData, so only
                    // the mother fields are checked before saving.
                    case StepSaudiMotherData:
                        {
                            if (await ValidateMotherData())
                            {
                                await RegisterInSelectedExam();
                            }
                            break;
                        }

                    default:
                        base.MoveToNext.Execute(null);
                        break;
                }
            }
            catch (Exception e)
            {
                await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync("حدث خطأ أثناء تنفيذ العملية المطلوبة .... نرجو إعادة المحاولة لاحقاً", TranslateExtension.Translate("Error"));
            }
            
            

           
        });

        /// <summary>
        /// Runs when an exam is tapped in the list. It prepares the details view state and then
        /// advances one step.
        /// </summary>
        public ICommand ExamSelectedCommand => new AsyncCommand<Exam>(async (exam) =>
        {
            if (exam is null || exam.Id<=0)
            {
                return;
            }

            // Turns a comma-separated class list into one class per line for display. For example,
            // "7,8,9" becomes three lines. The exam object itself is modified, so the change stays
            // in Competitions.
            if (!string.IsNullOrEmpty(exam.TargetClassesString) && exam.TargetClassesString.Contains(","))
            {
                exam.TargetClassesString = exam.TargetClassesString.Replace(",", Environment.NewLine);
            }
            SelectedExam = exam;

            // ExamRegisterationStatus 0, 1 and 2 map one-to-one onto IsNew, IsPending and
            // IsConfirmed. Any other value leaves all three false.
            IsNew = SelectedExam.ExamRegisterationStatus == 0;
            IsPending = SelectedExam.ExamRegisterationStatus == 1;
            IsConfirmed = SelectedExam.ExamRegisterationStatus == 2;

            RegisterButtonText = "التسجيل";
            // With an existing invoice, the user may only view it, and only for a non-zero amount.
            // Without one, payment may be started only for a pending registration with an amount.
            // For example, Amount 100, no invoice and status 1 enables start payment and disables
            // view payment.
            if (SelectedExam.HasInvoice)
            {
                IsStartPaymentAllowed = false;
                IsViewPaymentAllowed = _selectedExam.Amount > 0;
            }
            else
            {
                IsViewPaymentAllowed = false;
                IsStartPaymentAllowed = _selectedExam.Amount > 0 && IsPending;
            }
            base.MoveToNext.Execute(null);
        });

        /// <summary>
        /// Opens the terms page in a web popup on the main thread. Failures to push the popup are
        /// swallowed.
        /// </summary>
        public Command ShowTermsAndConditionsCommand => new Command(() =>
        {
            Device.BeginInvokeOnMainThread(
            async () =>
            {
                try
                {
                    var page = new NewWebPagePopUp("", "https://registration.example/Mawhoob/assets/Pages/Terms.html");
                    await PopupNavigation.Instance.PushAsync(page, true);
                }
                catch (Exception ex)
                {

                }
            });
        });

        /// <summary>
        /// Cancels the current registration after confirmation. It needs a selected exam that
        /// already has a registration id, otherwise nothing happens.
        /// </summary>
        public ICommand DeleteDraftCommand => new AsyncCommand(async () =>
        {
            if (SelectedExam != null && SelectedExam.ExamRegistertionID.HasValue)
            {
                if (await UserDialogs.Instance.ConfirmAsync("هل انت متأكد من الرغبة في إلغاء التسجيل؟", "تنبيه", "إلغاء التسجيل", "العودة"))
                {
                    await CancelRegistration((int)SelectedExam.ExamRegistertionID.Value);
                }
            }
        });
        /// <summary>
        /// Jumps to the change-exam list. CurrentIndex is set to the step just before
        /// StepChangeExam and then the base advance is called, the same forward move used
        /// elsewhere.
        /// </summary>
        public ICommand StartChangeSpecialityCommand => new AsyncCommand(async () =>
        {
            if (SelectedExam != null && SelectedExam.ExamRegistertionID.HasValue)
            {
                CurrentIndex = StepChangeExam - 1;
                base.MoveToNext.Execute(null);
            }
        });
        /// <summary>
        /// Resets CurrentIndex to the competitions list and then calls the base advance from there.
        /// </summary>
        public ICommand CancelChangeSpecialityCommand => new AsyncCommand(async () =>
        {

            CurrentIndex = StepMawhoobCompetitions;
            base.MoveToNext.Execute(null);

            
        });
        /// <summary>
        /// Swaps the existing registration to the tapped exam after confirmation. Both a valid
        /// target exam and an existing registration on SelectedExam are required.
        /// </summary>
        public ICommand CompleteChangeSpecialityCommand => new AsyncCommand<Exam>(async (exam) =>
        {
            if (exam is null || exam.Id<=0)
            {
                return;
            }

            if (SelectedExam != null && SelectedExam.ExamRegistertionID.HasValue)
            {
                if (await UserDialogs.Instance.ConfirmAsync("هل انت متأكد من الرغبة في تغيير التخصص؟", "تنبيه", "تغيير التخصص", "إلغاء"))
                {
                    await ChangeSelectedExam(exam);
                }
            }

            
        });
      

        public Exam SelectedExam
        {
            get => _selectedExam;
            set => SetProperty(ref _selectedExam, value);
        }

        public ServicesList Competitions
        {
            get => _competitions;
            set => SetProperty(ref _competitions, value);
        }

        public bool IsAcceptConditions
        {
            get => _isAcceptConditions;
            set => SetProperty(ref _isAcceptConditions, value);
        }

        /// <summary>
        /// Read straight from IbdaUser on each access, so it does not raise change notifications.
        /// </summary>
        public string StudentName => IbdaUser.FullName;

        public bool IsAcceptConditions1
        {
            get => _isAcceptConditions1;
            set => SetProperty(ref _isAcceptConditions1, value);
        }

        public bool IsListEmpty
        {
            get => _isListEmpty;
            set => SetProperty(ref _isListEmpty, value);
        }

       

        /// <summary>
        /// Saves the registration prepared by ValidateStudentData, and IsSaudiMother or
        /// ValidateMotherData, for the selected exam. A free exam is saved as sent and the user
        /// sees the thank-you page. A paid exam is saved unsent and goes on to the invoice popup,
        /// whose close handler shows the thank-you popup. A failed save only logs the result
        /// message, and any alert comes from CheckApiResponse.
        /// </summary>
        private async Task RegisterInSelectedExam()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                // Id 0 marks the registration as new on each call. IsSend is true only for a zero
                // Amount, so paid exams stay unsent until payment.
                ExamRegistration.IsSend = _selectedExam.Amount == 0;
                ExamRegistration.Id = 0;
                ExamRegistration.Exam = _selectedExam;

                // This replaces the Class that ValidateStudentData built. It is kept when no
                // exam class has the selected class id.
                var matchedClass = _selectedExam.ExamClasses?.FirstOrDefault(x =>
                    x.Id == ExamRegistration.EducationInformation.SelectedClass.Id);
                if (matchedClass != null)
                    ExamRegistration.EducationInformation.Class = matchedClass;
                // UserFullInfo must be non-null here. ValidateStudentData, which runs first on
                // both paths, returns false when it is missing.
                ExamRegistration.CreatedBy = new Services.Mawhoob.Contracts.User() { UserId = IbdaUser.ID };
                ExamRegistration.User.UserId = IbdaUser.ID;
                ExamRegistration.User.VerificationType = (UserVerificationType)IbdaUser.VerificationType;
                ExamRegistration.User.Mobile = UserFullInfo.UserContact.Mobile;
                ExamRegistration.User.IsSaudiMother = UserFullInfo.IsSaudiMother;

                var registrationResponse = await _examsRegistrationClient.SaveRegisterationAsync(ExamRegistration);
                // Success is judged by the result code "OPP00" through CheckApiResponse. Only then
                // are the survey answers sent and the next page opened.
                if (await SharedCommands.CheckApiResponse<JToken>(registrationResponse, "OPP00"))
                {
                    App.LogEvent(LoginEventsNames.MawhoobSuccess, "");
                    // Survey failures are logged inside SendSurvey and never stop the registration
                    // flow.
                    await SendSurvey();

                    if (_selectedExam.Amount != 0)
                    {
                        var successMessage = "تم حفظ طلب المشاركة في الاختبار بنجاح." + Environment.NewLine + "مع تمنياتنا بالتوفيق";
                        // The "WithThankYou" argument makes OpenPayment attach the close handler
                        // that shows the rating thank-you popup. The success message passed here
                        // is used only if OpenPayment throws.
                        await OpenPayment(ServicesEnum.MawhoobPayment, async () => { SuccessCallBack(successMessage); }, "WithThankYou");
                    }
                    else
                    {
                        var successMessage = "تم تسجيلكم في الاختبار بنجاح." + Environment.NewLine + "مع تمنياتنا بالتوفيق";
                        SuccessCallBack(successMessage);
                    }
                }
                else
                {
                    App.LogEvent(LoginEventsNames.MawhoobFailed, registrationResponse == null
                        ? ""
                        : registrationResponse.ResultMessage);
                }

                return 0;
            });
            
        }

        /// <summary>
        /// Collects every missing or invalid mother field into one message instead of stopping at
        /// the first. For example, an empty name and a bad mobile produce two lines in a single
        /// alert. It returns true only when no line was added.
        /// </summary>
        private async Task<bool> ValidateMotherData()
        {
            StringBuilder message = new StringBuilder();
            if (!Validator.IsFilled(ExamRegistration.MotherName))
                message.AppendLine(TranslateExtension.Translate("* The mother's name must be entered."));
            if (!Validator.NationalIdNumber(ExamRegistration.MotherNationalId))
                message.AppendLine(TranslateExtension.Translate("* The mother's ID number must be entered correctly."));
            if (!Validator.NotNullValidSaudiMobileNumber(ExamRegistration.MotherMobile))
                message.AppendLine(TranslateExtension.Translate("* The mother's mobile number must be entered correctly"));
            if (!Validator.IsFilled(ExamRegistration.MotherIdImgUrl))
                message.AppendLine(TranslateExtension.Translate("* A file must be filed for the mother's identity."));
            if (!Validator.IsFilled(ExamRegistration.StudentBirthIdImgUrl))
                message.AppendLine(TranslateExtension.Translate("* A file must be submitted for the student's birth certificate."));
            string errorMsg = message.ToString();
            if (!string.IsNullOrWhiteSpace(errorMsg))
            {
                await UserDialogs.Instance.NewAlertAsync(errorMsg, TranslateExtension.Translate("Check that the inputs are correct"), TranslateExtension.Translate("OK"));
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Returns true when the mother question applies, meaning the normal registration must not
        /// run now. In that case an eligible user is advanced to the mother-data step, and an
        /// ineligible one gets an alert and stays. It returns false when the question does not
        /// apply, letting MoveToNext register directly.
        /// </summary>
        private async Task<bool> IsSaudiMother()
        {
            if (IsShowSaudiMotherQuestion)
            {
                if (ExamRegistration.IsSaudiMother)
                {
                    base.MoveToNext.Execute(null);
                }
                else if (!ExamRegistration.IsSaudiMother)
                {
                    await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("Sorry, you cannot request participation in this test because the conditions for requesting participation do not apply to you"),
                    TranslateExtension.Translate("The mother is not Saudi"), TranslateExtension.Translate("OK"));
                }
                return true;
            }
            return false;
        }

        private void ThankyouPage_Disappearing(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Validates and copies the student's profile, school and class data into
        /// ExamRegistration.EducationInformation. When isSend is true it also checks the survey
        /// answers and the conditions checkbox. The mobile error is collected first but only shown
        /// at the end. The profile, school and study-data checks each return early with their own
        /// alert, so a mobile error appears only when those pass.
        /// </summary>
        private async Task<bool> ValidateStudentData(bool isSend = true)
        {
            StringBuilder message = new StringBuilder();

            if (!Validator.CheckNullValidSaudiMobileNumberWith966(ExamRegistration.User.AltrMobile))
            {
                message.AppendLine("يجب إدخال رقم الجوال في صيغة 9665xxxxxxxx");
            }


            if (UserFullInfo == null)
            {
                await UserDialogs.Instance.NewAlertAsync("تعذر إسترجاع بيانات الطالب", TranslateExtension.Translate("Error"));
                return false;
            }
            // Fills the inherited school fields from the profile. HasYassirInfo, EducationalLevel,
            // Class and EducationalAdministration are read only after this call.
            MapGlobalUserInfoToYassirInfo(UserFullInfo);
            if (!HasYassirInfo)
            {
                await UserDialogs.Instance.NewAlertAsync("تعذر إسترجاع بيانات المدرسة", TranslateExtension.Translate("Error"));
                return false;
            }
            if (EducationalLevel == null || EducationalLevel.Id <= 0 || Class == null || Class.Id <= 0 || EducationalAdministration == null || EducationalAdministration.Id <= 0)
            {
                await UserDialogs.Instance.NewAlertAsync("تعذر إسترجاع البيانات الدراسية", TranslateExtension.Translate("Error"));
                return false;
            }



            if (isSend)
            {

                // When the survey applies, between one and three answers must be selected. For
                // example, zero or four selected answers each stop the step with an alert.
                if (HasQuestions && HowKnowAnswers.Count(a => a.IsSelected) == 0)
                {
                    await UserDialogs.Instance.NewAlertAsync("برجاء إختيار الوسائل التي عرفت بها البرنامج", null,
                        TranslateExtension.Translate("OK"));
                        return false;
                }

                if (HasQuestions && HowKnowAnswers.Count(a => a.IsSelected) > 3)
                {
                    await UserDialogs.Instance.NewAlertAsync("يجب إختيار 3 وسائل كحد أقصى", null,
                        TranslateExtension.Translate("OK"));
                    return false;
                }
                

                // When the free-text answer is shown, it must not be blank.
                if (HasQuestions && OtherAnswerShown && string.IsNullOrWhiteSpace(OtherHowDidYouKnow))
                {
                    await UserDialogs.Instance.NewAlertAsync("برجاء إختيار الوسيلة الأخرى التي عرفت بها البرنامج", null,
                        TranslateExtension.Translate("OK"));
                    return false;
                }
            }

            ExamRegistration.EducationInformation.EducationalGrade = EducationalLevel;
            ExamRegistration.EducationInformation.SelectedClass = Class;
            // When TalvaviaHasIssue is set, the fallback school is used, and its lookup also serves
            // as the school city.
            ExamRegistration.EducationInformation.SchoolName = TalvaviaHasIssue ? SchoolWhenTalvaviaIsDead.Name : YasirEducationInformation.schoolNameAr;
            ExamRegistration.EducationInformation.SchoolId = TalvaviaHasIssue ? SchoolWhenTalvaviaIsDead.Id : YasirEducationInformation.evvalixSchoolID;
            ExamRegistration.EducationInformation.SchoolCity = TalvaviaHasIssue ? SchoolWhenTalvaviaIsDead : new LookupValue()
            {
                Id = YasirEducationInformation.SchoolInfo.SchoolCityId,
                Name = YasirEducationInformation.SchoolInfo.SchoolCityName
            };

            ExamRegistration.EducationInformation.DepartmentOffice = TalvaviaHasIssue ? EducationalAdministration : new LookupValue()
            {
                Id = YasirEducationInformation.SchoolInfo.EducationAdministrationId,
                Name = YasirEducationInformation.SchoolInfo.EducationAdministrationName
            };
            // Stores only the LMSClassID of the matching exam class, or -1 when none matches.
            // RegisterInSelectedExam later replaces this with the full matched class when one
            // exists.
            try
            {
                if (SelectedExam.ExamClasses != null)
                {
                    var examClass = SelectedExam.ExamClasses.FirstOrDefault(a =>
                        a.Id == ExamRegistration.EducationInformation.SelectedClass.Id);
                    if (examClass != null)
                    {
                        ExamRegistration.EducationInformation.Class = new ExamClass()
                        {
                            LMSClassID = examClass.LMSClassID
                        };
                    }
                    else
                    {
                        ExamRegistration.EducationInformation.Class = new ExamClass()
                        {
                            LMSClassID = -1
                        }; 
                    }
                }
            }
            catch (Exception e)
            {
                
            }
           

            // The conditions checkbox is only required when isSend is true.
            if (!IsAcceptConditions)
            {
                if (isSend)
                    message.AppendLine(TranslateExtension.Translate("* Registration requirements must be approved."));
            }

            string errorMsg = message.ToString();
            if (!string.IsNullOrWhiteSpace(errorMsg))
            {
                await UserDialogs.Instance.NewAlertAsync(errorMsg, TranslateExtension.Translate("Check that the inputs are correct"), TranslateExtension.Translate("OK"));
                return false;
            }
            else
            {
                return true;
            }
        }

        protected override async Task EndOfWizard()
        {
            await SharedCommands.DisplayEndOfWizardMsg();
        }

        /// <summary>
        /// Deletes a registration by id. On a successful "OPP00" result, the top page is replaced
        /// with a thank-you page. A failure leaves the view unchanged.
        /// </summary>
        private async Task CancelRegistration(int oldRegistrationId)
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                if (await SharedCommands.CheckApiResponse<JToken>(await _examsRegistrationClient.DeleteExamRegisterationRequestAsync(oldRegistrationId, IbdaUser.ID), "OPP00"))
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        var page = new ThankYouPage("تم حذف طلب المشاركة في الاختبار بنجاح." + Environment.NewLine + "مع تمنياتنا بالتوفيق", "العودة", TranslateExtension.Translate("Cancel registration"));
                        page.Disappearing += ThankyouPage_Disappearing;
                        await UiHelper.ReplaceTopPage(SharedStatuses.NavigationService, page, 1);
                    });
                }
                return 0;
            });
        }

        /// <summary>
        /// Looks up the user's registration for SelectedExam. It returns its id when the result
        /// code equals SuccessCode, otherwise -1.
        /// </summary>
        private async Task<int> GetOldRegistrationId()
        {
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                var registrationResponse = await _examsRegistrationClient.GetExamRegisterationRequestAsync(IbdaUser.ID, SelectedExam.Id.GetValueOrDefault());
                return await SharedCommands.CheckApiResponseShort(registrationResponse, SuccessCode) ? registrationResponse.ResultObject.Id : -1;
            });
        }

        /// <summary>
        /// Loads the profile and the competition list once. It returns early when the profile
        /// cannot be fetched or the list is already loaded. Only the first ServicesList from the
        /// result is used, and each exam's colors are set from its registration status before the
        /// list is stored.
        /// </summary>
        private async Task LoadCompetitions()
        {
            UserFullInfo = await GlobalUserInfo.GetUserInfoAsync();
            if (UserFullInfo == null || Competitions != null)
            {
                return;
            }

            await ServiceCaller.CallServiceFunction(async () =>
            {
                var allExamsResult = await _mawhoobServicesClient.GetAllandSelectedServicesbyUserIdAsync(IbdaUser.ID);
                // Both "RES00" and "RES-1" count as success here, so the empty-list check below
                // still runs for either code.
                if (await SharedCommands.CheckApiResponse(allExamsResult, "RES00|RES-1", showErrorMessage: true, showSuccessMessage: true))
                {
                    if (allExamsResult.ResultObject.Length > 0)
                    {
                        var color = "#198754";
                        var newColor = "#0d6efd";
                        var questionColor = "#f8f9fa";
                        var servicesList = allExamsResult.ResultObject[0];
                        foreach (var exam in servicesList.Exams)
                        {
                            // Status 0, 1 and 2 each get their own background and text color.
                            // Exams with any other status keep their existing colors.
                            switch (exam.ExamRegisterationStatus)
                            {
                                case 0:
                                    exam.ExamColor = Color.FromHex(questionColor);
                                    exam.ExamTextColor = Color.Black;
                                    break;
                                case 1:
                                    exam.ExamColor = Color.FromHex(newColor);
                                    exam.ExamTextColor = Color.White;
                                    break;
                                case 2:
                                    exam.ExamColor = Color.FromHex(color);
                                    exam.ExamTextColor = Color.White;
                                    break;
                            }
                        }
                        Competitions = servicesList;
                        RegisterEnabled = true;
                    }

                    if (Competitions?.Exams == null || !Competitions.Exams.Any())
                    {
                        IsListEmpty = true;
                    }
                    else
                    {
                        IsListEmpty = false;
                    }
                }

                // Runs after the exam request whatever its result, so the survey state is
                // refreshed even when the list failed to load.
                await ValidateSurvey();

                return 0;
            });
        }

        /// <summary>
        /// Sends the old and new exam ids for the current user. On success it shows the thank-you
        /// page. Otherwise it shows the server's ResultObject text, or an empty message when there
        /// is no response, and logs the same text.
        /// </summary>
        private async Task ChangeSelectedExam(Exam newExam)
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                

                ExamChangeRegistertion model = new ExamChangeRegistertion()
                {
                    CurrentExamId = newExam.Id.Value,
                    OldExamId =  SelectedExam.Id.Value,
                    UpdatedBy = IbdaUser.ID,
                    UserId = IbdaUser.ID,
                    LangId = 0,
                };

                var registrationResponse = await _examsRegistrationClient.ChangeExamRegisterationAsync(model);

                if (registrationResponse != null && registrationResponse.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                {
                    App.LogEvent(LoginEventsNames.MawhoobSuccess, "");
                    var successMessage = "تم تغيير التخصص بنجاح." + Environment.NewLine + "مع تمنياتنا بالتوفيق";
                    SuccessCallBack(successMessage);
                }
                else
                {
                    await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(registrationResponse==null ? "" : registrationResponse.ResultObject?.ToString(), "خطأ");
                    App.LogEvent(LoginEventsNames.MawhoobFailed, registrationResponse == null ? "" : registrationResponse.ResultObject?.ToString());
                }

                return 0;
            });

        }

        private bool _hasQuestions = false;
        public bool HasQuestions
        {
            get => _hasQuestions;
            set => SetProperty(ref _hasQuestions, value);
        }

        /// <summary>
        /// Survey answer options built by ValidateSurvey. The IsSelected flag on each item is what
        /// ValidateStudentData counts and SendSurvey submits.
        /// </summary>
        private List<LookupValue> _howKnowTypes;

        public List<LookupValue> HowKnowAnswers
        {
            get => _howKnowTypes;
            set => SetProperty(ref _howKnowTypes, value);
        }

        private bool _otherAnswerShown = false;
        public bool OtherAnswerShown
        {
            get => _otherAnswerShown;
            set => SetProperty(ref _otherAnswerShown, value);
        }

        private string _otherHowDidYouKnow;
        public string OtherHowDidYouKnow
        {
            get => _otherHowDidYouKnow;
            set => SetProperty(ref _otherHowDidYouKnow, value);
        }

        /// <summary>
        /// Only the answer with Id 17 matters here. OtherAnswerShown is set to the opposite of that
        /// item's IsSelected value at the moment the command runs. Other items and non-LookupValue
        /// parameters are ignored.
        /// </summary>
        public ICommand HowKnowChanged
        {
            get
            {
                return new Command<object>(async (parameter) =>
                {
                    if (parameter != null)
                    {
                        LookupValue lookupValue = parameter as LookupValue;
                        if (lookupValue != null && lookupValue.Id == 17)
                        {
                            OtherAnswerShown = !lookupValue.IsSelected;
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Sets HasQuestions, which gates every survey check in ValidateStudentData. It stays false
        /// when the survey was already answered, when there are no questions, or when any call
        /// throws. Otherwise it fills HowKnowAnswers from the returned items and sets HasQuestions
        /// to true.
        /// </summary>
        private async Task ValidateSurvey()
        {
            try
            {
                UserService userService = new UserService();
                var answered = await userService.CheckIfAnsweredSurvey(CurrentAppUser.ID, (int)AllStaticLocalServices.Mawhoob);
                if (answered)
                {
                    HasQuestions = false;
                }
                else
                {
                    var questions = await userService.GetSurveyQuestions();
                    if (questions != null && questions.Any())
                    {
                        HowKnowAnswers = new List<LookupValue>();
                        foreach (var dto in questions)
                        {
                            HowKnowAnswers.Add(new LookupValue()
                            {
                                Id = dto.Id,
                                Name = dto.String
                            });
                        }
                        

                        HasQuestions = true;
                    }
                    else
                    {
                        HasQuestions = false;
                    }
                }


            }
            catch (Exception e)
            {
                
            }
            
        }

        /// <summary>
        /// Sends only the selected answers, all under question id 1. The free text from
        /// OtherHowDidYouKnow goes only with answer Id 17. Nothing is sent when no answer is
        /// selected, and errors are logged instead of thrown.
        /// </summary>
        private async Task SendSurvey()
        {
            try
            {
                if (HowKnowAnswers == null || !HowKnowAnswers.Any(a => a.IsSelected))
                {
                    return;
                }

                UserService userService = new UserService();

                UserAnswerDto model = new UserAnswerDto();
                model.ServiceId = (int)AllStaticLocalServices.Mawhoob;
                model.UserId = (int)CurrentAppUser.ID;
                model.UserAnswerDetails = new List<UserAnswerDetails>();

                foreach (var answer in HowKnowAnswers.Where(a => a.IsSelected).ToList())
                {
                    model.UserAnswerDetails.Add(new UserAnswerDetails()
                    {
                        AnswerId = answer.Id,
                        QuestionId = 1,
                        Other = answer.Id == 17 ? OtherHowDidYouKnow : null
                    });
                }
                await userService.SurveySendAnswer(model);
            }
            catch (Exception e)
            {
                App.LogEvent(LoginEventsNames.MawhoobSurveyFailed, e.ToString());
            }
        }

        private bool _isViewPaymentAllowed;
        public bool IsViewPaymentAllowed
        {
            get => _isViewPaymentAllowed;
            set => SetProperty(ref _isViewPaymentAllowed, value);
        }

        private bool _isStartPaymentAllowed;
        public bool IsStartPaymentAllowed
        {
            get => _isStartPaymentAllowed;
            set => SetProperty(ref _isStartPaymentAllowed, value);
        }

        /// <summary>
        /// Passing SuccessCallBack an empty message opens the main view, not a thank-you page. That
        /// callback only runs if OpenPayment throws.
        /// </summary>
        public ICommand StartPaymentCommand => new AsyncCommand(async() =>
        {
            await OpenPayment(ServicesEnum.MawhoobPayment, async () =>
            {
                SuccessCallBack("");
            });

            
        });

        /// <summary>
        /// Creates an invoice for the selected exam's registration and shows it in a web popup.
        /// When parameter is "WithThankYou", closing the popup shows the rating thank-you popup;
        /// otherwise it reloads the main view. SuccessCall runs only when an exception is caught.
        /// </summary>
        public async Task OpenPayment(ServicesEnum servicesEnum, Func<Task> SuccessCall, string parameter = null)
        {
           
            await ServiceCaller.CallWithLoading(async () =>
            {
                try
                {
                    await Task.Delay(1000);

                    // A registration saved a moment ago may have no id on the local exam yet. In
                    // that case the list is fetched again and the matching exam, if it has a
                    // positive registration id, replaces SelectedExam.
                    var registrationId = SelectedExam.ExamRegistertionID;
                    if (!registrationId.HasValue || registrationId == 0)
                    {
                        var allExamsResult = await _mawhoobServicesClient.GetAllandSelectedServicesbyUserIdAsync(IbdaUser.ID);
                        if (await SharedCommands.CheckApiResponse(allExamsResult, "RES00|RES-1", showErrorMessage: true, showSuccessMessage: true)
                            && allExamsResult.ResultObject.Length > 0)
                        {
                            var registeredExam = allExamsResult.ResultObject[0].Exams.FirstOrDefault(a => a.Id == _selectedExam.Id);
                            if (registeredExam != null && registeredExam.ExamRegistertionID > 0)
                            {
                                SelectedExam = registeredExam;
                                registrationId = _selectedExam.ExamRegistertionID;
                            }
                        }
                    }

                    // Without a registration id no invoice can be tied to it, so the user gets an
                    // error alert and nothing further happens.
                    if (!registrationId.HasValue || registrationId == 0)
                    {
                        await LoadingPopup.Hide();
                        await UserDialogs.Instance.NewAlertAsync("تعذر إصدار الفاتورة", "خطأ");
                        return 0;
                    }

                    InvoiceDataModel model = new InvoiceDataModel();
                    // The invoice is keyed by the MawhoobPayment service id and the registration
                    // id, not by the servicesEnum argument.
                    model.ServicesID = (long)ServicesEnum.MawhoobPayment;
                    model.UserId = IbdaUser.ID;
                    model.SystemUniqueID = registrationId;

                    var result = await _mawhoobServicesClient.GeneratePaymentAsync(model);
                    if (result.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                    {
                        var sessionResult = result.ResultObject;
                        HybridWebViewPopup page = new HybridWebViewPopup(sessionResult, ServicesVariables.MawhoobPayment);

                        if (parameter == "WithThankYou")
                        {
                            page.Disappearing += PaymentPage_DisappearingWithThankYou;
                        }
                        else
                        {
                            page.Disappearing += PaymentPage_Disappearing;
                        }
                        
                        await LoadingPopup.Hide();

                        // The loading popup is hidden before pushing, so the payment popup is the
                        // visible top layer.
                        await PopupNavigation.Instance.PushAsync(page, true);
                    }
                    else
                    {
                        await LoadingPopup.Hide();
                        await UserDialogs.Instance.NewAlertAsync("تعذر إصدار الفاتورة", "خطأ");
                    }
                }
                catch (Exception)
                {
                    await LoadingPopup.Hide();
                    await SuccessCall();
                }

                return 0;
            }, true, "جاري التحويل إلى شاشة الدفع");
            Device.BeginInvokeOnMainThread(async () =>
            {
            });
        }

        /// <summary>
        /// Opens the existing invoice using the exam's BillsSessionID rather than its registration
        /// id. A failed lookup shows a blocking alert.
        /// </summary>
        public ICommand ViewPaymentCommand => new AsyncCommand(async () =>
        {
            await ServiceCaller.CallWithLoading(async () =>
            {
                await Task.Delay(1000);
                InvoiceDataModel model = new InvoiceDataModel();
                model.ServicesID = (long)ServicesEnum.MawhoobPayment;
                model.UserId = IbdaUser.ID;
                model.SystemUniqueID = SelectedExam.BillsSessionID;

                var result = await _mawhoobServicesClient.GetSessionDataAsync(model);
                if (result.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                {
                    var sessionResult = result.ResultObject;

                    await LoadingPopup.Show(string.Empty);

                    HybridWebViewPopup page = new HybridWebViewPopup(sessionResult, ServicesVariables.MawhoobPayment);

                    await LoadingPopup.Hide();

                    await PopupNavigation.Instance.PushAsync(page, true);
                }
                else
                {
                    UserDialogs.Instance.Alert("تعذر إصدار الفاتورة", "خطأ");
                }

                return 0;
            }, true, "جاري التحويل إلى شاشة استعراض الفاتورة");
        });

        /// <summary>
        /// After a plain payment popup closes, the top page is replaced with a fresh main view so
        /// the statuses and payment flags are reloaded from the server.
        /// </summary>
        private void PaymentPage_Disappearing(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await LoadingPopup.Show("جاري إعادة تحميل البيانات");
                await UiHelper.ReplaceTopPage(SharedStatuses.NavigationService,
                    new ServicePage(new MawhoobMainView()), 1);
                await Task.Delay(500);
                await LoadingPopup.Hide();
            });
        }
        /// <summary>
        /// After payment that follows a new registration, the current page is popped and the rating
        /// thank-you popup is pushed on top.
        /// </summary>
        private void PaymentPage_DisappearingWithThankYou(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await LoadingPopup.Hide();
                var successMessage = "تم حفظ طلب المشاركة بنجاح";
                await SharedStatuses.NavigationService.PopAsync();
                var thankYouPage = new ThankYouWithRatingPopup(successMessage, "العودة", "مع تمنياتنا بالتوفيق", ContentDBServicesEnum.Mawhoob);
                thankYouPage.Disappearing += ThankyouPage_Disappearing;
                await SharedStatuses.NavigationService.PushPopupAsync(thankYouPage, true);
            });
        }
        /// <summary>
        /// An empty message pushes a fresh main view. Any other message replaces the top page with
        /// a thank-you page showing it.
        /// </summary>
        private void SuccessCallBack(string successMessage)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (string.IsNullOrEmpty(successMessage))
                {
                    await SharedStatuses.NavigationService.PushAsync(
                        new ServicePage(new MawhoobMainView()));
                }
                else
                {
                    var page = new ThankYouPage(successMessage, "العودة", TranslateExtension.Translate("Take the test"));
                    page.Disappearing += ThankyouPage_Disappearing;
                    await UiHelper.ReplaceTopPage(SharedStatuses.NavigationService, page, 1);
                }
            });
        }
    }
}
