/*
 * Runs the Bebras competition registration as a three-step wizard (basic data, student school,
 * exam location) and then hands off to payment. InitializeDataAsync fills CurrentRegistration
 * either from a registration passed in for editing or from the server copy for the signed-in user.
 * SaveCommand checks the agreement, posts the registration and chains into StartPaymentCommand.
 * StartPaymentCommand either shows a thank-you popup when an invoice exists or opens a payment web
 * view popup, whose Disappearing handler reloads the data or starts the survey. The state that all
 * of these share is CurrentRegistration, IsEdit and the signed-in user in
 * SharedStatuses.Ibda.IbdaUser.
 */
using Acr.UserDialogs;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.Bebras;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.IbdaService;
using RenbeBex.Services.PaymentService;
using RenbeBex.UserControls;
using RenbeBex.Views.Bebras.Invoice;
using RenbeBex.Views.Bebras.StudentRegistration;
using RenbeBex.Views.Service;
using RenbeBex.Views.WebViews.Payment;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Page = Xamarin.Forms.Page;

namespace RenbeBex.ViewModels.Bebras
{
    /// <summary>
    /// Properties raise change notifications through SetProperty. Every command and list property
    /// here is expression-bodied, so each read builds a new instance rather than returning a cached
    /// one.
    /// </summary>
    public class BebrasRegistrationVm : NavigableVmWithTalvavia
    {
        /// <summary>
        /// Client for reading and inserting the registration, and for the payment-session calls in
        /// StartPaymentCommand and ViewPaymentCommand.
        /// </summary>
        readonly RegisterationClient bebrasAPIClient = new RegisterationClient();
        /// <summary>
        /// Used only by OpenInvoiceCommand to encrypt the three ids sent when creating a bill.
        /// </summary>
        private readonly IbdaService _ibdaService = new IbdaService();
        /// <summary>
        /// Starts as true and is exposed through IsSchoolLocation.
        /// </summary>
        private bool _isSchoolLocation = true;
        private bool _isagreementChecked;
        /// <summary>
        /// Set by InitializeDataAsync. SaveCommand reads it to decide whether EducationInformation
        /// is rebuilt from the pickers or sent unchanged.
        /// </summary>
        protected bool _isEdit;
        private bool _showHint;
        /// <summary>
        /// Backing field of the EducationInformation property. It is separate from
        /// CurrentRegistration.EducationInformation, which is what the save path sends.
        /// </summary>
        private Services.Bebras.EducationInformation _educationInformation;
        private LookupValue _examLocation;
        private LookupValue _locationType;
        private LookupValue _school;
       
        private LookupValue _schoolType;
        private List<LookupValue> _schoolTypes;
        private string _paymentButtonText;

        public BebrasRegistrationVm() : base(ServicesEnum.Bebras)
        {

        }

        public override string Title => "التسجيل في مسابقة البيبراس";

        /// <summary>
        /// Three step titles, one per wizard step. The first two go through TranslateExtension and
        /// the third is a fixed Arabic literal.
        /// </summary>
        public override string[] StepIndicatorTitles => new[]
        {
            TranslateExtension.Translate("basic information"),
            TranslateExtension.Translate("Student's school"),
            "إقرار"
        };

        /// <summary>
        /// Captures the signed-in user when the object is built. InitializeDataAsync assigns it
        /// again through Student so that bindings are notified.
        /// </summary>
        private User _student = SharedStatuses.Ibda.IbdaUser;

        public override WizardViewNavigationStatus[] WizardItems
        {
            get
            {
                // The array order is the wizard's step order. Each step is built with the flag
                // true.
                WizardViewNavigationStatus[] wizarditems = {
                    new WizardViewNavigationStatus(typeof(_NewBasicData), true),
                    new WizardViewNavigationStatus(typeof(_NewStudentSchool), true),
                    new WizardViewNavigationStatus(typeof(_NewExamLocation), true),
                };
                return wizarditems;
            }
        }

        /// <summary>
        /// Finishing the wizard only shows the shared end-of-wizard message; nothing is saved here.
        /// </summary>
        protected override async Task EndOfWizard()
        {
            await SharedCommands.DisplayEndOfWizardMsg();
        }

        /// <summary>
        /// Gate for the school step: the wizard advances only when IsSchoolDataValid passes.
        /// Otherwise the validation alert is the only feedback and the step stays put.
        /// </summary>
        public ICommand ValidateStudentSchoolAndMoveNextCommand =>
            new AsyncCommand(async () =>
            {
                if (await IsSchoolDataValid()) MoveToNext.Execute(null);
            });

        public ICommand CheckTalvaviaAndMoveNextCommand =>
            new AsyncCommand(async () =>
            {
                // Refreshes the school data from the Yasir source first. The move forward happens
                // only if HasYassirInfo is true after that refresh.
                await UpdateSchoolFromYasirAsync();
                if (HasYassirInfo)
                {
                    MoveToNext.Execute(null);
                }
            });

        /// <summary>
        /// Runs every check instead of stopping at the first one, so the user sees all problems in
        /// one alert. For example, a missing class and a missing extra mobile number give a
        /// two-line message. The mobile checks read CurrentRegistration.User, so
        /// InitializeDataAsync must have run first.
        /// </summary>
        private async Task<bool> IsSchoolDataValid()
        {
            StringBuilder result = new StringBuilder();

            if (EducationalLevel == null)
            {
                result.AppendLine(TranslateExtension.Translate("* You have to choose the school stage"));
            }

            if (Class == null)
            {
                result.AppendLine("* يجب إختيار الصف الدراسي");
            }
            

            if (GetSelectedSchool() == null)
            {
                result.AppendLine(TranslateExtension.Translate("* School must be chosen"));
            }

            if (string.IsNullOrWhiteSpace(CurrentRegistration.User.Mobile))
            {
                result.AppendLine("يجب إدخال رقم الجوال");
            }

            if (string.IsNullOrWhiteSpace(CurrentRegistration.User.AltrMobile))
            {
                result.AppendLine("يجب إدخال رقم الجوال الإضافي");
            }

            var m = result.ToString();
            // The builder gets text only when a check appended a line, so a blank message means
            // every check passed.
            if (!string.IsNullOrWhiteSpace(m))
            {
                await UserDialogs.Instance.NewAlertAsync(m, TranslateExtension.Translate("Error"), TranslateExtension.Translate("OK"));
                return false;
            }

            return true;
        }



        /// <summary>
        /// Without an argument, this fetches the user's stored registration; with one, it edits
        /// that object in place. It runs again each time a payment popup closes, so it resets state
        /// before any network call.
        /// </summary>
        public async Task InitializeDataAsync(BebrasRegistertion oldRegisteration = null)
        {
            try
            {
                Student = SharedStatuses.Ibda.IbdaUser;
                // A fresh registration prefilled with the user's mobile is set first. A failed or
                // empty server lookup then leaves a blank but non-null registration for the
                // bindings and for IsSchoolDataValid.
                CurrentRegistration = new BebrasRegistertion
                {
                    User = new BebrasUser { Mobile = Student.Mobile },
                    EducationInformation = new EducationInformation()
                };

                // Levels are loaded before the branch because both branches then select Class from
                // Classes.
                EducationalLevels = await LoadEducationalLevels();



                if (oldRegisteration != null)
                {
                    // The edit path uses the passed object as it is and makes no server fetch.
                    IsEdit = true;
                    
                    CurrentRegistration = oldRegisteration;
                    // The hint shows for any trimmed student code other than "_". For example, " _
                    // " trims to "_" and gives false, while "A12" gives true.
                    ShowHint = CurrentRegistration.StudentCode.Trim() != "_";
                    LoadExistingDataForSchool(CurrentRegistration);
                    if (CurrentRegistration.EducationInformation != null)
                    {
                        // Class is matched by id. It becomes null when no entry in Classes has the
                        // stored ClassId.
                        Class = Classes.FirstOrDefault(a => a.Id == CurrentRegistration.EducationInformation.ClassId);
                    }
                }
                else
                {
                    IsEdit = false;
                    // Only a Founded result is deserialized. A reply with no user, or with UserId
                    // 0, is ignored and the blank registration stays. IsEdit remains false even
                    // when a stored copy is loaded.
                    var apiResult = await bebrasAPIClient.GetRegisterationAsync(SharedStatuses.Ibda.IbdaUser.ID);
                    if (apiResult.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
                    {
                        var br = JsonConvert.DeserializeObject<BebrasRegistertion>(apiResult.ResultObject.ToString());
                        if (br != null && br.User != null && br.User.UserId > 0)
                        {
                            CurrentRegistration = br;
                            ShowHint = CurrentRegistration.StudentCode.Trim() != "_";
                            if (CurrentRegistration.EducationInformation != null)
                            {
                                Class = Classes.FirstOrDefault(a => a.Id == CurrentRegistration.EducationInformation.ClassId);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

       
        public ICommand BackCommand => new AsyncCommand(
          async () =>
          {
              try
              {
                  // Pops the current page. Any exception from the navigation service is swallowed.
                  await SharedStatuses.NavigationService.PopAsync();
              }
              catch (Exception ex)
              {
              }
          });

        public ICommand SaveCommand => new AsyncCommand(async () =>
        {
            try
            {
                // The loading indicator shown here is hidden on every exit: after failed
                // validation, after the insert returns, and in the catch.
                UserDialogs.Instance.ShowLoading("جاري الإرسال ...");
                // Validate only checks the agreement box. The school fields are checked earlier by
                // IsSchoolDataValid on the school step.
                if (!Validate())
                {
                    UserDialogs.Instance.HideLoading();
                    return;
                }

                var school = GetSelectedSchool();
                // For a new registration, Id is forced to 0 and EducationInformation is rebuilt
                // from the selected Class, EducationalLevel and school, with an empty SchoolCity
                // lookup. Class, EducationalLevel and school are dereferenced here without checks,
                // relying on the school step having passed. In edit mode, the existing
                // EducationInformation is sent unchanged.
                if (!IsEdit)
                {
                    CurrentRegistration.Id = 0;
                    CurrentRegistration.EducationInformation = new EducationInformation()
                    {
                        ClassId = Class.Id,
                        EducationalGrade = new Services.CommonLookups.LookUp()
                        {
                            ID = EducationalLevel.Id
                        },
                        SchoolCity = new Services.CommonLookups.LookUp(),
                        SchoolId = school.Id
                    };
                }

                CurrentRegistration.User.UserId = SharedStatuses.Ibda.IbdaUser.ID;

                // CreatedBy and ModifiedBy are assigned the same BebrasUser instance, both
                // carrying the signed-in user's id.
                CurrentRegistration.CreatedBy = CurrentRegistration.ModifiedBy = new BebrasUser() { UserId = SharedStatuses.Ibda.IbdaUser.ID };
                var result = await bebrasAPIClient.InsertRegisterationAsync(CurrentRegistration);

                UserDialogs.Instance.HideLoading();

                if (result != null && result.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                {
                    // "WithThankYou" makes the payment flow end with the thank-you and survey path
                    // rather than a data reload.
                    await StartPaymentCommand.ExecuteAsync("WithThankYou");
                }
                else
                {
                    await UserDialogs.Instance.NewAlertAsync("خطأ", result.ResultMessage, "إغلاق");
                }
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
            }
        });

        /// <summary>
        /// Returns false and shows a synchronous alert when the agreement is unchecked; otherwise
        /// returns true.
        /// </summary>
        private bool Validate()
        {
            string message = "";

            if (!IsAgreementChecked)
            {
                message = "يجب الموافقة على شروط وضوابط المشاركة" + Environment.NewLine;
            }

            var res = message == "";
            if (!res)
            {
                UserDialogs.Instance.Alert(message, "خطأ", "حسناً");
            }

            return res;
        }

        public User Student
        {
            get => _student;
            set
            {
                SetProperty(ref _student, value);
            }
        }
        public bool ShowHint
        {
            get => _showHint;
            set => SetProperty(ref _showHint, value);
        }
        /// <summary>
        /// Replaced as a whole by InitializeDataAsync. The other commands read and write its
        /// members directly.
        /// </summary>
        public BebrasRegistertion CurrentRegistration { get => _currentRegistration; set => SetProperty(ref _currentRegistration, value); }
        
       

        public bool IsEdit
        {
            get => _isEdit;
            set => SetProperty(ref _isEdit, value);
        }

        public bool IsSchoolLocation
        {
            get => _isSchoolLocation;
            set { SetProperty(ref _isSchoolLocation, value); }
        }

        private readonly Services.General.LookupService _lookupService = new Services.General.LookupService();
        /// <summary>
        /// Used by LoadSchoolsTypes and LoadSchoolsMethod for school lookups.
        /// </summary>
        private readonly Services.Kangaroo.Client.LookupsClient _lookupsClient = new Services.Kangaroo.Client.LookupsClient();

       

        public bool IsAgreementChecked
        {
            get => _isagreementChecked;
            set
            {
                SetProperty(ref _isagreementChecked, value);
            }
        }

        /// <summary>
        /// Copies the stored education data back into the picker properties, then pushes
        /// StudentRegistrationView with this same instance. Edits therefore land on the same
        /// CurrentRegistration. It assumes CurrentRegistration.EducationInformation is not null.
        /// </summary>
        public ICommand EditRegistrationCommand => new AsyncCommand(async () =>
        {
            await ServiceCaller.CallServiceFunction<int>(async () =>
            {

                if (CurrentRegistration.EducationInformation.DepartmentOffice != null)
                {
                    EducationalAdministration = GetLookupValue(CurrentRegistration.EducationInformation.DepartmentOffice);
                }

                if (CurrentRegistration.EducationInformation.EducationalGrade != null)
                {
                    EducationalLevel = GetLookupValue(CurrentRegistration.EducationInformation.EducationalGrade);
                }

                if (CurrentRegistration.EducationInformation.ClassId.HasValue)
                {
                    // Class is matched here against AllClassesWithEnglish, not Classes as in
                    // InitializeDataAsync.
                    var cl = AllClassesWithEnglish.FirstOrDefault(a => a.Id == CurrentRegistration.EducationInformation.ClassId);
                    Class = cl;
                }

                if (CurrentRegistration.EducationInformation.SchoolId.HasValue)
                {
                    // The school is rebuilt from the stored id and name without loading the school
                    // list, so the picker shows the saved school directly.
                    School = new LookupValue { Id = CurrentRegistration.EducationInformation.SchoolId.Value, Name = CurrentRegistration.EducationInformation.SchoolName };
                }

                await SharedStatuses.NavigationService.PushAsync(new ServicePage(new StudentRegistrationView(this), ServiceType.NoService));

                // The 0 is only the int result that CallServiceFunction<int> requires; the same
                // holds for the other commands' return 0.
                return 0;
            });
        });

        public ICommand OpenInvoiceCommand => new AsyncCommand(async () =>
        {
            await ServiceCaller.CallServiceFunction<int>(async () =>
            {

                PPBillsClient client = new PPBillsClient();

                // The three ids are encrypted concurrently, and WhenAll waits for all of them
                // before any result is read.
                Task<ApiResult> registrationIdTask = _ibdaService.EncryptData(CurrentRegistration.Id.ToString());

                Task<ApiResult> servicesIdTask = _ibdaService.EncryptData("11");

                Task<ApiResult> userIdTask = _ibdaService.EncryptData(SharedStatuses.Ibda.IbdaUser.ID.ToString());

                await Task.WhenAll(registrationIdTask, servicesIdTask, userIdTask);

                // Needs all three results to be non-null, which otherwise leads to a generic
                // alert. It also needs all three to succeed; otherwise the three result messages
                // are shown joined by new lines.
                if (servicesIdTask.Result != null && userIdTask.Result != null&&registrationIdTask.Result!=null)
                {
                    if (registrationIdTask.Result.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode&&
                        servicesIdTask.Result.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode &&
                                            userIdTask.Result.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                    {


                        // Sends the encrypted strings as the bill keys. The invoice page opens
                        // only when CheckApiResponse accepts the response.
                        ApiResultG<BillsViewModel> invoiceResponse = await client
                     .CreateBillIfExistGetBillAsync(new BillsDTO
                     {
                         ServicesID = servicesIdTask.Result.ResultObject.ToString(),
                         UserID = userIdTask.Result.ResultObject.ToString(),
                         SystemUniqueID = registrationIdTask.Result.ResultObject.ToString()
                     });

                        if (await SharedCommands.CheckApiResponse(response: invoiceResponse))
                        {
                            await SharedStatuses.NavigationService.PushAsync(new Views.Bebras.Invoice.InvoiceView(invoiceResponse.ResultObject));
                        }
                    }
                    else
                    {
                        UserDialogs.Instance.Alert(registrationIdTask.Result.ResultMessage + Environment.NewLine + servicesIdTask.Result.ResultMessage + Environment.NewLine + userIdTask.Result.ResultMessage + Environment.NewLine, "خطأ");
                    }
                }
                else
                {
                    UserDialogs.Instance.Alert("تعذر إصدار الفاتورة", "خطأ");
                }
                return 0;
            });
        });


        /// <summary>
        /// The parameter selects the ending. "WithThankYou" leads to the thank-you and survey path;
        /// any other value leads to a data reload when the payment popup closes.
        /// </summary>
        public AsyncCommand<string> StartPaymentCommand => new AsyncCommand<string>(async (string parameter) =>
        {
            await ServiceCaller.CallServiceFunction<int>(async () =>
            {
                try
                {
                    // When an invoice already exists, no payment is requested. With
                    // "WithThankYou", the form is popped and a thank-you popup is shown; with any
                    // other parameter, nothing happens.
                    if (CurrentRegistration.HasInvoice == true)
                    {
                        if (parameter == "WithThankYou")
                        {
                            await SharedStatuses.NavigationService.PopAsync();
                            await SharedStatuses.NavigationService.PushPopupAsync(new ThankYouPopUp("تمت عملية التسجيل بنجاح", "الرجوع", "تم التسجيل"));
                        }

                        return 0;
                    }

                    await LoadingPopup.Show("جاري التحويل إلى شاشة الدفع");

                    await Task.Delay(200);

                    var regId = CurrentRegistration.Id;

                    // After a new save, the local Id is still 0 because SaveCommand set it so. The
                    // server copy is fetched here to get the assigned Id. If that fetch fails, 0
                    // is sent.
                    if (regId == 0)
                    {
                        var apiResult = await bebrasAPIClient.GetRegisterationAsync(SharedStatuses.Ibda.IbdaUser.ID);
                        if (apiResult.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
                        {
                            var br = JsonConvert.DeserializeObject<BebrasRegistertion>(apiResult.ResultObject.ToString());
                            if (br != null)
                            {
                                regId = br.Id;
                            }
                        }
                    }
                    // Service id 11 is the same fixed value used in OpenInvoiceCommand and
                    // ViewPaymentCommand.
                    var billDto = new InvoiceDataModel()
                    {
                        ServicesID = 11,
                        UserId = SharedStatuses.Ibda.IbdaUser.ID,
                        SystemUniqueID = regId
                    };
                    var paymentResponse = await bebrasAPIClient.GeneratePaymentAsync(billDto);
                    if (paymentResponse.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                    {
                        var result = paymentResponse.ResultObject;

                        var page = new HybridWebViewPopup(result, ServicesVariables.Bebras);

                        // The handler is attached before the popup is pushed so that closing it
                        // always triggers the chosen follow-up.
                        if (parameter == "WithThankYou")
                        {
                            page.Disappearing += PaymentPage_DisappearingWithThankYou;
                        }
                        else
                        {
                            page.Disappearing += PaymentPage_Disappearing;
                        }
                        // The loading popup is hidden before the payment popup is pushed, so the
                        // two are not stacked.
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
                catch (Exception ex)
                {
                    // Any failure in this flow hides the loading popup and shows the same invoice
                    // error as a failed payment response.
                    await LoadingPopup.Hide();
                    await UserDialogs.Instance.NewAlertAsync("تعذر إصدار الفاتورة", "خطأ");
                    return 0;
                }
            });
        });

        /// <summary>
        /// Reopens an existing payment session by sending BillsSessionID as the unique id. Closing
        /// it always reloads the data instead of the thank-you path.
        /// </summary>
        public ICommand ViewPaymentCommand => new AsyncCommand(async () =>
        {
            await ServiceCaller.CallServiceFunction<int>(async () =>
            {
                var dto = new InvoiceDataModel()
                {
                    ServicesID = 11,
                    UserId = SharedStatuses.Ibda.IbdaUser.ID,
                    SystemUniqueID = CurrentRegistration.BillsSessionID
                };

                var paymentResponse = await bebrasAPIClient.GetSessionDataAsync(dto);
                if (paymentResponse.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                {
                    var result = paymentResponse.ResultObject;

                    // Loading is shown only after the session response has arrived, around the
                    // popup construction.
                    await LoadingPopup.Show(string.Empty);
                    var page = new HybridWebViewPopup(result, ServicesVariables.Bebras);

                    page.Disappearing += PaymentPage_Disappearing;
                    await LoadingPopup.Hide();

                    await PopupNavigation.Instance.PushAsync(page);
                }
                else
                {
                    UserDialogs.Instance.Alert("تعذر إصدار الفاتورة", "خطأ");
                }

                return 0;
            });
        });



        public ICommand OpenSurveyCommand => new AsyncCommand(async () =>
        {
           // OpenSurvey is not awaited here. SuccessCallBack runs when the survey reports success.
           OpenSurvey(ServicesEnum.Bebras, async ()=>
           {
               SuccessCallBack();
           });

        });

        /// <summary>
        /// Opens the survey with an empty callback, so completing it leads nowhere.
        /// </summary>
        public void CheckSurvey()
        {
            OpenSurvey(ServicesEnum.Bebras, async () =>
            {
                
            });
        }

        private void SuccessCallBack()
        {
            // Marshalled to the main thread because it can be reached from popup events. The top
            // page is replaced with a ThankYouPage through UiHelper.ReplaceTopPage.
            Device.BeginInvokeOnMainThread(async () =>
            {
             await UiHelper.ReplaceTopPage(SharedStatuses.NavigationService, new  Views.Service.ThankYouPage("تمت عملية التسجيل بنجاح", "الرجوع", "تم التسجيل"));
            });
        }

        private void PaymentPage_Disappearing(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await LoadingPopup.Show("جاري إعادة تحميل البيانات");

                // Called without an argument, so it takes the fresh path: IsEdit becomes false and
                // the server copy is fetched again. This refreshes values such as HasInvoice and
                // BillsSessionID after payment.
                await InitializeDataAsync();
                // Keeps the loading popup up for another 500 ms after the reload before hiding it.
                await Task.Delay(500);
                await LoadingPopup.Hide();
            });
        }

        private void PaymentPage_DisappearingWithThankYou(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // This path does no reload. It awaits the survey, and success leads to
                // SuccessCallBack.
                await OpenSurvey(ServicesEnum.Bebras, async () =>
                {
                    SuccessCallBack();
                });
            });
        }

        /// <summary>
        /// Joins both names with " - ". For example, ArabicName "ع" and EnglishName "A" give "ع -
        /// A"; the Id is copied.
        /// </summary>
        private LookupValue GetLookupValue(Services.CommonLookups.LookUp lookUp)
        {
            return new LookupValue
            {
                Id = lookUp.ID,
                Name = lookUp.ArabicName + " - " + lookUp.EnglishName
            };
        }

        /// <summary>
        /// Builds only the combined name; Id keeps its default.
        /// </summary>
        private LookupValue GetLookupValue(string arabicName, string englishName)
        {
            return new LookupValue
            {
                Name = arabicName + " - " + englishName
            };
        }
        public LookupValue SchoolType
        {
            get => _schoolType;

            // Changing the school type clears School through the onChanged callback, so a school
            // picked under an earlier type is not kept.
            set => SetProperty(ref _schoolType, value, onChanged: () =>
            {
                School = null;

            });
        }

        public List<LookupValue> SchoolTypes
        {
            get => _schoolTypes;
            set => SetProperty(ref _schoolTypes, value);
        }

        /// <summary>
        /// Returns an empty list instead of null when the lookup does not succeed. Each name uses
        /// the "Arabic - English" format.
        /// </summary>
        public async Task<List<LookupValue>> LoadSchoolsTypes()
        {
            var result = await _lookupsClient.GetSchoolTypesWithEnglishAsync();
            if (result.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
            {
                return result.ResultObject.Select(a => new LookupValue
                {
                    Name = a.ArabicName + " - " + a.EnglishName,
                    Id = a.ID
                }).ToList();
            }
            return new List<LookupValue>();
        }

        /// <summary>
        /// Two fixed entries with ids 1 and 2, built again on each read.
        /// </summary>
        public List<LookupValue> LocationTypes => new List<LookupValue>
        {
            new LookupValue{Name = TranslateExtension.Translate("School"), Id = 1},
            new LookupValue{Name = TranslateExtension.Translate("Side"), Id = 2},
        };
        private BebrasRegistertion _currentRegistration;

        public LookupValue School { get => _school; set => SetProperty(ref _school, value); }

        /// <summary>
        /// Checks the educational administration, the school stage and the school type in that
        /// order. Each missing value shows an alert and returns an empty result without calling the
        /// server.
        /// </summary>
        private async Task<LookupListResultG> LoadSchoolsMethod()
        {
            if (EducationalAdministration == null)
            {
                await Application.Current.MainPage.DisplayAlert(TranslateExtension.Translate("Error"), TranslateExtension.Translate("Please select the Educational Administration first"), TranslateExtension.Translate("OK"));
                return new LookupListResultG();
            }

            if (EducationalLevel == null)
            {
                await Application.Current.MainPage.DisplayAlert(TranslateExtension.Translate("Error"), TranslateExtension.Translate("The school stage must be selected first."), TranslateExtension.Translate("OK"));
                return new LookupListResultG();
            }

            if (SchoolType == null)
            {
                await Application.Current.MainPage.DisplayAlert(TranslateExtension.Translate("Error"), "يجب إدخال نوع المدرسة", TranslateExtension.Translate("OK"));
                return new LookupListResultG();
            }
            // Gender is sent as 1 when CurrentUser.Gender is true and as 0 otherwise. The level id
            // is passed as a string.
            var scchools = await _lookupsClient.GetSchoolsAsync(EducationalAdministration.Id, EducationalLevel.Id.ToString(), SchoolType.Id, CurrentUser.Gender ? 1 : 0);

            // No ResultCode check is made. A null ResultObject gives a null list through ?., which
            // is wrapped in the result as it is.
            var result = scchools.ResultObject?.Select(x => new LookupValue() { 

            Id = x.ID, 
            Name = x.SchoolName 
            }).ToList();

            var res = new LookupListResultG { ResultObject = result };


            return res;
        }

        /// <summary>
        /// Not tied to CurrentRegistration.EducationInformation; setting it leaves the registration
        /// unchanged.
        /// </summary>
        public Services.Bebras.EducationInformation EducationInformation
        {
            get => _educationInformation;
            set => SetProperty(ref _educationInformation, value);
        }
    }
}
#pragma warning restore CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
