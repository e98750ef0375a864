/*
 * Drives a student's self-registration wizard. InitializeDataAsync must run first: it loads the
 * student's school record through yassirClient and limits the grade list to that record's grade
 * stage, or shows an alert and returns false when registration can't go on. MoveToNext then walks
 * the personal step, the educational step and an optional mother step. SendRegisterationAsync
 * fills CurrentRegisteration from the chosen grade, the signed-in user and the school record, then
 * saves it. After a successful save, or when only viewing, an account check, account creation and
 * sign-on token sequence closes the page and opens an external browser.
 */
using Acr.UserDialogs;
using FFImageLoading.Svg;
using RenbeBex.Common;
using RenbeBex.MarkupExtension;
using RenbeBex.Models.Taarrof;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.LookupService;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.Services.TaarrofService;
using RenbeBex.UserControls;
using RenbeBex.Views;
using RenbeBex.Views.Taarrof;
using PubSub;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Windows.Input;
using RenbeBex.Services.Yassir;
using Xamarin.Essentials;
using RenbeBex.Behaviors;
using Registration = RenbeBex.Services.TaarrofService.Registration;
using User = RenbeBex.Services.TaarrofService.User;

namespace RenbeBex.ViewModels.Taarrof
{
    using Registration = RenbeBex.Services.TaarrofService.Registration;
    public class StudentNominationVm : NominationBaseVm
    {
        #region  Reactive vars

        /// <summary>
        /// The first three values match the positions of the WizardItems entries, and MoveToNext
        /// compares CurrentIndex against them.
        /// </summary>
        private const int PersonalDataStep = 0;
        private const int EducationalDataStep = 1;
        private const int MotherDataStep = 2;
        private const int ParentDataStep = 3;

        /// <summary>
        /// Read fresh on each access. GetSchoolFromYasirAsync uses its citizenship flags and
        /// IdNumber.
        /// </summary>
        public RenbeBex.Services.General.Contracts.User CurrentUser => SharedStatuses.Ibda.IbdaUser;

        /// <summary>
        /// Eight grades with Ids 3 to 10. Each read builds a new list, so all lookups match entries
        /// by Id, and LoadClassesAsync slices this list by position, so the order matters.
        /// </summary>
        public List<LookupValue> AllClasses => new List<LookupValue>
        {
            new LookupValue { Id = 3, Name = "Third grade primary".Translate() },
            new LookupValue { Id = 4, Name = "fourth grade primary".Translate() },
            new LookupValue { Id = 5, Name = "fifth year primary".Translate() },
            new LookupValue { Id = 6, Name = "sixth grade primary".Translate() },
            new LookupValue { Id = 7, Name = "Middle First Grade".Translate() },
            new LookupValue { Id = 8, Name = "Middle Second Grade".Translate() },
            new LookupValue { Id = 9, Name = "Grade 9".Translate() },
            new LookupValue { Id = 10, Name = "Grade 10".Translate() },
        };

        List<LookupValue> _classes;
        /// <summary>
        /// The grades offered to the picker. LoadClassesAsync narrows them to the school record's
        /// grade stage, and InitializeDataAsync uses them to reject a nomination for a grade
        /// outside that stage.
        /// </summary>
        public List<LookupValue> Classes
        {
            get => _classes;
            set => SetProperty(ref _classes, value);
        }

        /// <summary>
        /// The school record fetched in InitializeDataAsync. SendRegisterationAsync reads its
        /// evvalixSchoolID, so sending depends on initialization having returned true.
        /// </summary>
        private Services.Yassir.StudentEducationInformation schoolData;
        LookupValue _class;
        public LookupValue SelectedClass
        {
            get => _class;
            set
            {
                // ClassNote is recomputed on every assignment. Null or the Id 0 placeholder clears
                // it, and any real grade builds an Arabic notice that embeds the grade's Name.
                if (value == null || value.Id == 0)
                    ClassNote = "";
                else
                    ClassNote = "عزيزي الطالب سيتم نقلك لإكمال التسجيل في الإختبار في قياس كطالب في الصف : " + value.Name + " وفي حالة التسجيل في الإختبار في قياس بصف دراسي مخالف فسيؤدي ذلك الى الغاء درجة الإختبار";

                SetProperty(ref _class, value);
            }
        }

        string _classnote;
        public string ClassNote
        {
            get => _classnote;
            set => SetProperty(ref _classnote, value);
        }

        /// <summary>
        /// Carries out the save, the account check, the account creation and the token calls below.
        /// </summary>
        RegisterationV2Client _registerationV2Client = new RegisterationV2Client();
        LookupClient _lookupService = new LookupClient();
        #endregion

        /// <summary>
        /// Source of the student's school record in GetSchoolFromYasirAsync.
        /// </summary>
        private readonly YassirClient yassirClient = new YassirClient();

        public StudentNominationVm(Registration registration = null)
        {
        }

        /// <summary>
        /// Prepares the wizard for a new registration (Id null or 0) or for an existing one. It
        /// returns false after an alert when the school record can't be fetched or the nominated
        /// grade falls outside the record's stage, so callers should go on only on true.
        /// </summary>
        public async Task<bool> InitializeDataAsync(Registration registration)
        {
            // Stored first, because every later step reads this shared registration object and
            // writes to it.
            CurrentRegisteration = registration;

            if (CurrentRegisteration.Id == null || CurrentRegisteration.Id == 0)
            {
                // A new accelerated registration with a fixed grade preselects that grade and
                // locks the picker. Otherwise the Id 0 placeholder is set, and MoveToNext rejects
                // it until the student picks a real grade.
                if (CurrentRegisteration.IsAccelerated && CurrentRegisteration.AcceleratedClassID.HasValue)
                {
                    // An AcceleratedClassID outside 3 to 10 yields null here, which the
                    // SelectedClass setter treats like the placeholder.
                    SelectedClass = AllClasses.FirstOrDefault(a => a.Id == CurrentRegisteration.AcceleratedClassID.Value);
                    CurrentRegisteration.IsClassEditable = false;
                }
                else
                {
                    SelectedClass = new LookupValue { Id = 0 };
                    CurrentRegisteration.IsClassEditable = true;
                }

                // New registrations start with IsSaudiMother false, so MoveToNext sends straight
                // from the educational step unless that value changes.
                IsEditEnabled = true;
                FinalNextText = "التسجيل";
                IsSaudiMother = false;

                // Registration stops here without a school record, because LoadClassesAsync and
                // SendRegisterationAsync both read schoolData.
                schoolData = await GetSchoolFromYasirAsync();
                if (schoolData == null)
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error".Translate(), "نعتذر لعدم استكمال تسجيلك وذلك بسبب عدم توفر بياناتك التعليمية في خدمة وزارة التعليم. ولإستكمال عملية التسجيل يرجى مراجعة إدارة المدرسة لتحديث بياناتك التعليمية في نظام نور، ثم المحاولة مجدداً.", "OK".Translate());
                    return false;
                }

                // Example: a record with GradeId 2 leaves Classes as Ids 7 to 9. A
                // NominationClassID of 5 then fails this check, and the alert shows the record's
                // GradeName.
                await LoadClassesAsync();
                if (CurrentRegisteration.NominationClassID != null && !Classes.Any(a => a.Id == CurrentRegisteration.NominationClassID.Value))
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error".Translate(), "لايمكنك التسجيل حالياً حيث أنه قد تم ترشيحكم من قبل أحد ممثلي الموهوبين بإداراتك على صف ينتمي لمرحلة دراسية تختلف عن المرحلة الدراسية المعتمدة في بياناتك التعليمية بالوزارة وهي:  " + schoolData.SchoolInfo.GradeName, "OK".Translate());
                    return false;
                }

            }
            else
            {
                // Existing registrations need the school record too, both for the grade-stage
                // check and for sending.
                schoolData = await GetSchoolFromYasirAsync();
                if (schoolData == null)
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error".Translate(), "نعتذر لعدم استكمال تسجيلك وذلك بسبب عدم توفر بياناتك التعليمية في خدمة وزارة التعليم. ولإستكمال عملية التسجيل يرجى مراجعة إدارة المدرسة لتحديث بياناتك التعليمية في نظام نور، ثم المحاولة مجدداً.", "OK".Translate());
                    return false;
                }

                // Rebuilds EducationInfo from the saved SchoolClass, marked valid. The saved
                // mother answer is restored and becomes false when it was never set.
                EducationInfo = new EducationInfo { IsClassValid = true, Class = new LookupValue { Id = CurrentRegisteration.SchoolClass.ID.Value, Name = CurrentRegisteration.SchoolClass.ArabicName } };

                IsSaudiMother = CurrentRegisteration.IsSaudiMotherCheck.GetValueOrDefault();
                IsEditEnabled = true;
                FinalNextText = "التسجيل";

                await LoadClassesAsync();
                // Preselects the saved grade. An Id not found in AllClasses leaves SelectedClass
                // null, so MoveToNext asks for a grade again.
                SelectedClass = AllClasses.FirstOrDefault(a => a.Id == CurrentRegisteration.SchoolClass.ID);

                // Same grade-stage check as for new registrations, run after Classes is loaded.
                if (CurrentRegisteration.NominationClassID != null && !Classes.Any(a => a.Id == CurrentRegisteration.NominationClassID.Value))
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error".Translate(), "لايمكنك التسجيل حالياً حيث أنه قد تم ترشيحكم من قبل أحد ممثلي الموهوبين بإداراتك على صف ينتمي لمرحلة دراسية تختلف عن المرحلة الدراسية المعتمدة في بياناتك التعليمية بالوزارة وهي:  " + schoolData.SchoolInfo.GradeName, "OK".Translate());
                    return false;
                }
            }

            return true;
        }

        public override string Title => "The National Gifted Scout Program".Translate();


        public override string[] StepIndicatorTitles => new[] { "البيانات الشخصية", "البيانات التعليمية" };

        /// <summary>
        /// Wizard pages in step order. The mother page is reached only from the educational step,
        /// when IsSaudiMother is true.
        /// </summary>
        public override WizardViewNavigationStatus[] WizardItems => new[]
        {
           new WizardViewNavigationStatus(typeof(_PersonalDataStep), true),
           new WizardViewNavigationStatus(typeof(_EducationalDataStep), true),
           new WizardViewNavigationStatus(typeof(_MotherInfo), false),
        };

        /// <summary>
        /// True only for a non-Saudi app user whose shared user record has no IsSaudiMother answer
        /// yet.
        /// </summary>
        public bool CanAskSaudiMother => !CurrentAppUser.IsSaudi && !SharedStatuses.Taarrof.TaarrofUser.IsSaudiMother.HasValue;

        /// <summary>
        /// Each read creates a new Command. Personal data just advances. The educational step
        /// requires a real grade, then either moves to the mother page or sends at once. The mother
        /// step validates and sends, or opens the external registration when editing is off.
        /// </summary>
        public override ICommand MoveToNext => new Command((async () =>
        {
            var _step = CurrentIndex;
            switch (_step)
            {
                case PersonalDataStep:
                    // The pre-increment stores the new index in CurrentIndex and passes that same
                    // value to MoveToNextViewAction.
                    await MoveToNextViewAction(++CurrentIndex);
                    break;
                case EducationalDataStep:
                    try
                    {
                        if (SelectedClass == null || SelectedClass.Id == 0)
                        {
                           await UserDialogs.Instance.NewAlertAsync("يجب إدخال الصف الدراسي", "Error".Translate());
                        }
                        else
                        {
                            // Only a Saudi-mother answer needs the extra page. MotherInfo is
                            // replaced with a new instance, so that page is bound to fresh data.
                            if (IsSaudiMother)
                            {
                                MotherInfo = new MotherInfo();

                                await MoveToNextViewAction(++CurrentIndex);
                            }
                            else
                            {
                                await SendRegisterationAsync();
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception from the check, the navigation or the send ends up here.
                        // The loading popup is hidden first, in case SendRegisterationAsync left
                        // it showing.
                        await LoadingPopup.Hide();
                        await UserDialogs.Instance.NewAlertAsync("عفوا يُرجى الإتصال بخدمة العملاء", "Error".Translate());
                    }
                    break;
                case MotherDataStep:
                    if (IsEditEnabled)
                    {
                        await FireValidation();

                        // Mother data blocks sending only when the Saudi-mother answer is true.
                        if (IsSaudiMother && !MotherInfo.IsDataValid)
                        {
                            await UserDialogs.Instance.NewAlertAsync("Please make sure all data are entered correctly.".Translate(), "Error".Translate());
                            return;
                        }

                        await SendRegisterationAsync();
                    }
                    else
                    {
                        // With editing off nothing is saved, and the student is only sent on to
                        // the external registration.
                        await ViewRegisterationInQyiasAsync();
                    }
                    break;
            }
        }));

        /// <summary>
        /// Sends without the wizard's step checks, though SendRegisterationAsync still requires a
        /// selected grade.
        /// </summary>
        public ICommand SendCommand => new Command(async () =>
        {
            await SendRegisterationAsync();
        });

        /// <summary>
        /// Completes CurrentRegisteration and saves it. On OPP00 it makes sure the user has an
        /// account, creating one when the check doesn't return RES00, then fetches a sign-on token,
        /// pops this page and opens QiyasLink with the token appended. A failed step shows an
        /// alert, and a failed save shows the server's ResultMessage.
        /// </summary>
        private async Task SendRegisterationAsync()
        {
            // Uses <= 0, so both the Id 0 placeholder and any negative Id are refused.
            if (SelectedClass == null || SelectedClass.Id <= 0)
            {
                await UserDialogs.Instance.NewAlertAsync("يجب إختيار الصف الدراسي", null, "OK".Translate());
                return;
            }

            var userId = CurrentAppUser.ID;
            // The same user ID is recorded as the user, the nominator and the updater, with status
            // ID 1 and both timestamps taken from local time.
            CurrentRegisteration.IsSaudiMotherCheck = IsSaudiMother;
            CurrentRegisteration.UserId = new User { UserId = userId, Mobile = SharedStatuses.Ibda.IbdaUser.Mobile };
            CurrentRegisteration.Mobile = SharedStatuses.Ibda.IbdaUser.Mobile;
            CurrentRegisteration.Status = new LookUp { ID = 1 };
            CurrentRegisteration.CreatedOn = new DateTimeOffset(DateTime.Now);
            CurrentRegisteration.NomBy = new User { UserId = userId };
            CurrentRegisteration.UpdatedBy = new User { UserId = userId };
            CurrentRegisteration.UpdatedOn = new DateTimeOffset(DateTime.Now);
            // The grade's single Name fills both the Arabic and the English name.
            CurrentRegisteration.SchoolClass = new LookUp { ID = SelectedClass.Id, ArabicName = SelectedClass.Name, EnglishName = SelectedClass.Name };
            // Requires schoolData, which is set only by a successful InitializeDataAsync.
            CurrentRegisteration.StudentSchoolName = new LookUp { ID = schoolData.evvalixSchoolID };

            // This popup covers only the save. A second one is shown for the account and token
            // steps when the save succeeds.
            await LoadingPopup.Show("جاري الإرسال");
            var response = await _registerationV2Client.SaveRegisterationFromAngularAsync(CurrentRegisteration);
            await LoadingPopup.Hide();

            if (response.ResultCode == "OPP00")
            {
                await LoadingPopup.Show("نأمل الإنتظار ريثما يتم الإنتقال إلى قياس...");

                await Task.Delay(300);

                // An account counts as present when the check returns RES00 or, failing that, when
                // creation returns OPP00.
                var isQyiasAccount = false;
                var qyiasAccountResponse = await _registerationV2Client.CheckQiyasAccountAsync(userId);
                if (qyiasAccountResponse.ResultCode == "RES00")
                {
                    isQyiasAccount = true;
                }
                else
                {
                    var createQyiasAccountResponse = await _registerationV2Client.CreateQiyasAccountAsync(userId);
                    if (createQyiasAccountResponse.ResultCode == "OPP00")
                    {
                        isQyiasAccount = true;
                    }
                    else
                    {
                        isQyiasAccount = false;
                    }
                }

                if (isQyiasAccount)
                {
                    var tokenResponse = await _registerationV2Client.GetQiyasSSOTokenAsync(userId);
                    // The page is popped and the browser opened only when the token call returns
                    // OPP00 with a non-empty token.
                    if (tokenResponse.ResultCode == "OPP00" && !string.IsNullOrEmpty(tokenResponse.ResultObject))
                    {
                        var token = tokenResponse.ResultObject;
                        await LoadingPopup.Hide();
                        await NavigationService.PopAsync();
                        await Browser.OpenAsync(AppConstants.QiyasLink + token);
                    }
                    else
                    {
                        await UserDialogs.Instance.NewAlertAsync("عفوا يُرجى الإتصال بخدمة العملاء", "Error".Translate());
                        await LoadingPopup.Hide();
                    }
                }
                else
                {
                    await LoadingPopup.Hide();
                    await UserDialogs.Instance.NewAlertAsync("عفوا يُرجى الإتصال بخدمة العملاء", "Error".Translate());
                }
            }
            else
            {
                await UserDialogs.Instance.NewAlertAsync(response.ResultMessage, "Error".Translate());
            }
        }

        /// <summary>
        /// Narrows AllClasses by position. GradeId 1 gives Ids 3 to 6, GradeId 2 gives Ids 7 to 9,
        /// and GradeId 3 gives only Id 10, since Skip(7) leaves one entry. Any other GradeId keeps
        /// all eight. Needs schoolData to be set.
        /// </summary>
        public async Task LoadClassesAsync()
        {
            switch (schoolData.SchoolInfo.GradeId)
            {
                case 1:
                    Classes = AllClasses.Take(4).ToList();
                    break;
                case 2:
                    Classes = AllClasses.Skip(4).Take(3).ToList();
                    break;
                case 3:
                    Classes = AllClasses.Skip(7).Take(3).ToList();
                    break;
                default:
                    Classes = AllClasses;
                    break;
            }
        }

        /// <summary>
        /// Returns null when the user is neither IsCitizen nor IsMuqeemm, has no IdNumber, or has a
        /// record without a positive evvalixSchoolID and GradeId. The repository lookup is tried
        /// first, and the direct lookup only when it throws. An exception from the fallback or
        /// anywhere else also yields null.
        /// </summary>
        private async Task<Services.Yassir.StudentEducationInformation> GetSchoolFromYasirAsync()
        {
            try
            {
                Services.Yassir.StudentEducationInformation yasirInfo = null;

                if (!CurrentUser.IsCitizen && !CurrentUser.IsMuqeemm)
                    return yasirInfo;
                if (this.CurrentUser != null && !string.IsNullOrEmpty(this.CurrentUser.IdNumber))
                {
                    try
                    {
                        yasirInfo = await yassirClient.GetStudentEducationInformationFromRepositoryAsync(this.CurrentUser.IdNumber);
                    }
                    catch (Exception ex)
                    {
                        yasirInfo = await yassirClient.GetStudentEducationInformationAsync(this.CurrentUser.IdNumber);
                    }


                    // Both values must be positive, because SendRegisterationAsync stores
                    // evvalixSchoolID and LoadClassesAsync switches on GradeId.
                    if (yasirInfo != null && yasirInfo.evvalixSchoolID > 0 && yasirInfo.SchoolInfo.GradeId > 0)
                    {
                        return yasirInfo;

                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// open qiyas student registration.
        /// </summary>
        private async Task ViewRegisterationInQyiasAsync()
        {
            // Same account and token sequence as after a successful save in
            // SendRegisterationAsync, but nothing is saved first.
            var userId = CurrentAppUser.ID;

            await LoadingPopup.Show("نأمل الإنتظار ريثما يتم الإنتقال إلى قياس...");

            await Task.Delay(300);

            var isQyiasAccount = false;
            var qyiasAccountResponse = await _registerationV2Client.CheckQiyasAccountAsync(userId);
            // RES00 from the check means an account exists. Any other code triggers creation,
            // which must return OPP00.
            if (qyiasAccountResponse.ResultCode == "RES00")
            {
                isQyiasAccount = true;
            }
            else
            {
                var createQyiasAccountResponse = await _registerationV2Client.CreateQiyasAccountAsync(userId);
                if (createQyiasAccountResponse.ResultCode == "OPP00")
                {
                    isQyiasAccount = true;
                }
                else
                {
                    isQyiasAccount = false;
                }
            }

            if (isQyiasAccount)
            {
                var tokenResponse = await _registerationV2Client.GetQiyasSSOTokenAsync(userId);
                // Only an OPP00 response with a non-empty token pops this page and opens QiyasLink
                // with the token appended. Otherwise an alert is shown and the popup hidden.
                if (tokenResponse.ResultCode == "OPP00" && !string.IsNullOrEmpty(tokenResponse.ResultObject))
                {
                    var token = tokenResponse.ResultObject;
                    await LoadingPopup.Hide();
                    await NavigationService.PopAsync();
                    await Browser.OpenAsync(AppConstants.QiyasLink + token);
                }
                else
                {
                    await UserDialogs.Instance.NewAlertAsync("عفوا يُرجى الإتصال بخدمة العملاء", "Error".Translate());
                    await LoadingPopup.Hide();
                }
            }
            else
            {
                await LoadingPopup.Hide();
                await UserDialogs.Instance.NewAlertAsync("عفوا يُرجى الإتصال بخدمة العملاء", "Error".Translate());
            }
        }
    }
}
