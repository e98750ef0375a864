/*
 * Runs a two-step wizard (personal data, then mother data) for submitting the signed-in user's
 * Saudi mother information. InitializeDataAsync first loads the student's registration, then any
 * existing mother record, and sets the HasRequest, CanAdd, CanReturn, CanCancel and CanEdit flags
 * from its StatusCode. If no record exists, it prepares a blank record bound to the registration.
 * On the last step, MoveToNext validates against the "TamyozSaudiMother" rules and submits through
 * AddRequestCommand, while UpdateRequestCommand resubmits a returned record. The registration must
 * load before the blank-record path, which reads CurrentRegistration.ID.
 */
using Acr.UserDialogs;
using RenbeBex.Behaviors;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.ContentsService;
using RenbeBex.Services.General;
using RenbeBex.Services.General.Contracts;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.Services.TamayuzService.Client;
using RenbeBex.Services.TamayuzService.Client.Client;
using RenbeBex.Services.TamayuzService.Contracts;
using RenbeBex.Views.Service;
using RenbeBex.Views.Tamyouz.SaudiMother;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace RenbeBex.ViewModels.Tamyouz
{
    public class VerifySaudiMotherViewModel : NavigableVm
    {
        /// <summary>
        /// Reads the shared user on every access rather than keeping a copy.
        /// </summary>
        public User CurrentUser => SharedStatuses.Ibda.IbdaUser;
        public override string Title => "إستكمال بيانات الأم السعودية";
        /// <summary>
        /// The titles are in the same order as WizardItems, so index 0 is personal data and index 1
        /// is mother data.
        /// </summary>
        public override string[] StepIndicatorTitles => new[] {"البيانات الشخصية", "بيانات الأم"};

        /// <summary>
        /// A new array is built on every access. Each position matches the CurrentIndex value used
        /// in MoveToNext.
        /// </summary>
        public override WizardViewNavigationStatus[] WizardItems => new[]
        {
           new WizardViewNavigationStatus(typeof(_PersonalData), true),
           new WizardViewNavigationStatus(typeof(_MotherData), true)
        };
        /// <summary>
        /// On the first step (index 0), and on any other index except 1, it defers to the base
        /// navigation. On the mother-data step (index 1) it never advances: it submits only when
        /// validation passes, and otherwise leaves the user on the step.
        /// </summary>
        public override ICommand MoveToNext => new AsyncCommand(async () =>
        {
            switch (CurrentIndex)
            {
                case 0:
                    base.MoveToNext.Execute(null);
                    break;
                case 1:
                    {
                        if (_Validator.IsDataStepValid(CurrentSaudiMother, "TamyozSaudiMother"))
                        {
                            // The property builds a fresh command, which is awaited here directly
                            // rather than bound to a button.
                            await AddRequestCommand.ExecuteAsync();
                        }
                        break;
                    }
                default:
                    base.MoveToNext.Execute(null);
                    break;
            }
        });


        SaudiMotherInfoClient saudiMotherInfoClient = new SaudiMotherInfoClient();

        private SaudiMotherValidator _Validator;

        public List<LookupValue> Choices { get; set; }

        private User _user;

        private SaudiMotherInfo _saudiMother;
        public SaudiMotherInfo CurrentSaudiMother
        {
            get => _saudiMother;
            set => SetProperty(ref _saudiMother, value);
        }

        private Registeration _registration;
        public Registeration CurrentRegistration
        {
            get => _registration;
            set => SetProperty(ref _registration, value);
        }


        private LookupValue _isSaudiSelectedChoice;
        public LookupValue IsSaudiSelectedChoice
        {
            get => _isSaudiSelectedChoice;
            set => SetProperty(ref _isSaudiSelectedChoice, value);
        }


        private readonly UserService _userService = new UserService();


        public VerifySaudiMotherViewModel()
        {
            // An empty record is set so the wizard bindings have an object before
            // InitializeDataAsync completes.
            _Validator = new SaudiMotherValidator();
            CurrentSaudiMother = new SaudiMotherInfo();
        }

        public IAsyncCommand SearchForUserCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                    });
                });
            }
        }


        public async Task InitializeDataAsync()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                try
                {
                    RegisterationClient cc = new RegisterationClient();

                    // If the registration is not found, an alert shows the server message.
                    // CurrentRegistration stays unset and the constructor's empty record remains.
                    var res = await cc.GetStudentRegisterationAsync(CurrentUser.ID, 0);

                    if (res.ResultCode != GenericAPIResultEnum.Founded.ResultCode)
                    {
                        await Application.Current.MainPage.DisplayAlert("خطأ", res.ResultMessage, "إغلاق");
                        return 0;
                    }

                    CurrentRegistration = res.ResultObject;



                    // Looks up the mother record by the current user's ID. The -1 and null
                    // arguments are passed through unchanged.
                    var apiresult = await saudiMotherInfoClient.GetSaudiMotherInfoAsync(-1, SharedStatuses.Ibda.IbdaUser.ID, null, null, null);

                    if (apiresult.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
                    {
                        var result = JsonConvert.DeserializeObject<List<SaudiMotherInfo>>(apiresult.ResultObject.ToString());

                        if (result != null && result.Any())
                        {
                            CurrentSaudiMother = result.FirstOrDefault();
                            CurrentSaudiMother.HasRequest = true;
                            CurrentSaudiMother.CanAdd = false;
                            // Unlike the exemption request, only ESC03 marks a record as rejected
                            // here. ESC04 is handled separately through CanReturn.
                            CurrentSaudiMother.IsRejected =
                               CurrentSaudiMother.StatusCode == "ESC03" ;// مرفوض

                            CurrentSaudiMother.CanReturn = CurrentSaudiMother.StatusCode == "ESC04";   // مسترجع

                            CurrentSaudiMother.CanCancel =
                                 CurrentSaudiMother.StatusCode == "ESC01"; // تحت الاجراء

                            // CanAdd was just set to false, so for a loaded record CanEdit equals
                            // CanReturn, meaning only a returned record can be edited.
                            CurrentSaudiMother.CanEdit = CurrentSaudiMother.CanAdd || CurrentSaudiMother.CanReturn;

                            return 0;
                        }
                    }


                    // New record: ID 0, tied to the loaded registration and the current user, and
                    // editable because CanAdd is true.
                    CurrentSaudiMother = new SaudiMotherInfo();
                    CurrentSaudiMother.ID = 0;
                    CurrentSaudiMother.CreatedBy = SharedStatuses.Ibda.IbdaUser.ID;
                    CurrentSaudiMother.RegistrationID = CurrentRegistration.ID;
                    CurrentSaudiMother.HasRequest = false;
                    CurrentSaudiMother.IsRejected = false;
                    CurrentSaudiMother.CanAdd = true;
                    CurrentSaudiMother.CanReturn = false;
                    CurrentSaudiMother.CanCancel = false;
                    CurrentSaudiMother.CanEdit = true;
                    return 0;
                }
                catch (Exception ex)
                {
                    return 0;
                }
            }, true);

        }




        public IAsyncCommand AddRequestCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    UserDialogs.Instance.ShowLoading("جاري الإرسال ...");
                    // The flag is set to true on every insert, whatever the page showed.
                    CurrentSaudiMother.SaudiMotherChk = true;
                    ApiResultG<JToken> apiresult;
                    // The finally block hides the loading dialog even if the insert throws. The
                    // exception still propagates to the caller.
                    try { apiresult = await saudiMotherInfoClient.InsertSaudiMotherInfoAsync(CurrentSaudiMother); }
                    finally { UserDialogs.Instance.HideLoading(); }

                    if (apiresult.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                    {

                        // On success, the thank-you page replaces the top page instead of being
                        // pushed on top of it.
                        await UiHelper.ReplaceTopPage(SharedStatuses.NavigationService, new ThankYouPage("لقد تم استلام طلبك وهو قيد المراجعة من قبل الإدارة", "الرجوع للرئيسية", ""), 1);
                    }
                    else
                    {
                        await Application.Current.MainPage.DisplayAlert("خطأ", apiresult.ResultMessage, "إغلاق");
                    }
                });
            }
        }


        public IAsyncCommand UpdateRequestCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    UserDialogs.Instance.ShowLoading("جاري الإرسال ...");

                    // Validates without the "TamyozSaudiMother" rule-set name that MoveToNext
                    // passes. A failure closes the loading dialog and sends nothing.
                    if (!_Validator.IsDataStepValid(CurrentSaudiMother))
                    {
                        UserDialogs.Instance.HideLoading();
                        return;
                    }

                    // Records the current user as the modifier before the returned record is
                    // resubmitted.
                    CurrentSaudiMother.ModifiedBy = CurrentUser.ID;

                    ApiResultG<JToken> apiresult;
                    try { apiresult = await saudiMotherInfoClient.UpdateReturnedSaudiMotherInfoAsync(CurrentSaudiMother); }
                    finally { UserDialogs.Instance.HideLoading(); }
                    if (apiresult.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                    {
                        await Application.Current.MainPage.DisplayAlert("تمت العملية بنجاح", "لقد تم استلام طلبك وهو قيد المراجعة من قبل الإدارة", "الرجوع للرئيسية");

                        await SharedStatuses.NavigationService.PopAsync();
                    }
                    else
                    {
                        await Application.Current.MainPage.DisplayAlert("خطأ", apiresult.ResultMessage, "إغلاق");
                    }
                });
            }
        }


        protected override Task EndOfWizard()
        {
            return Task.Run(()=> { });
        }
    }
}
