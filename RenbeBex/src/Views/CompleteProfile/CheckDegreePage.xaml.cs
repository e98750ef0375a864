/*
 * Runs the grade-announcement checks for the current user each time the page appears, then closes
 * the page's modal and routes the user to one of two views. VerifyUserData, wrapped in
 * ServiceCaller, reads the acceptance result for SharedStatuses.Ibda.IbdaUser.ID. An unconfirmed
 * announcement with no excluded-degree record opens CompleteDataView. Otherwise it requires a
 * grade record and loads it into _MiqyasGrades. Every failure or not-found result shows an alert
 * and pops the modal. The two text handlers write to the same shared user object, marking email or
 * mobile as not activated whenever they are edited.
 */
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Views.CompleteProfile.GradesAnnouncement.ServiceClient;
using RenbeBex.Views.CompleteProfile.GradesAnnouncement.ServiceClient.Models;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckDegreePage : ContentPage
    {

        public CheckDegreePage()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
            }
        }

        void TxtEmail_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Any edit to the email, even one character, sets EmailActivation to false on the
                // shared user.
                SharedStatuses.Ibda.IbdaUser.SetPropertye<bool?>(nameof(SharedStatuses.Ibda.IbdaUser.EmailActivation), false);
            }
            catch
            {
            }
        }
        void MobileNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Same rule for the mobile number: any change sets MobileActivation to false.
                SharedStatuses.Ibda.IbdaUser.SetPropertye<bool?>(nameof(SharedStatuses.Ibda.IbdaUser.MobileActivation), false);
            }
            catch
            {
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The check runs on the main thread after a 500 ms pause, so the alerts and modal pops
            // it issues happen there.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Task.Delay(500);
                await VerifyUserData();
            });
        }

        private async Task VerifyUserData()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                bool modalPopped = false;
                try
                {
                    UnifiedRegisterationClient serviceClient = new UnifiedRegisterationClient();


                    // Only a Founded result code lets the checks go on; any other code goes to the
                    // else branch, which shows the server's ResultMessage.
                    ApiResultG<AnnounceDegreeResultVM> result = await serviceClient.GetAcceptanceResultAsync(SharedStatuses.Ibda.IbdaUser.ID);
                    if (result.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
                    {
                        // "!= true" treats a null AnnouncementConfirm the same as false.
                        if (result.ResultObject.AnnouncementConfirm != true)
                        {
                            // The user is sent to CompleteDataView only when the excluded-degree
                            // lookup is not Founded. A confirmed announcement, or a Founded
                            // excluded record, falls through to the grade check below.
                            if ((await serviceClient.GetStudentsExcludedDegreeAsync(SharedStatuses.Ibda.IbdaUser.ID)).ResultCode != GenericAPIResultEnum.Founded.ResultCode)
                            {
                                await SharedStatuses.NavigationService.PopModalAsync();
                                await SharedCommands.OpenViewInServicePage(new CompleteDataView());
                                return 0;
                            }
                        }
                    }
                    else
                    {
                        await Application.Current.MainPage.DisplayAlert("خطأ", result.ResultMessage, "إغلاق");
                        await SharedStatuses.NavigationService.PopModalAsync();
                        return 0;
                    }

                    ApiResultG<bool> apiResultCheckUserHasGrade = await serviceClient.CheckCheckMeqiyasExamUsersAsync(SharedStatuses.Ibda.IbdaUser.ID);

                    if (apiResultCheckUserHasGrade.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
                    {
                        // Null and false both count as "no grade", so only an explicit true
                        // continues.
                        if (apiResultCheckUserHasGrade.ResultObject != true)
                        {
                            await Application.Current.MainPage.DisplayAlert("خطأ", "عفواً لا يوجد لك درجة لمقياس موهبة", "إغلاق");
                            await SharedStatuses.NavigationService.PopModalAsync();
                            return 0;
                        }
                    }
                    else
                    {
                        await Application.Current.MainPage.DisplayAlert("خطأ", "تعذر إسترجاع بيانات التسجيل", "إغلاق");
                        await SharedStatuses.NavigationService.PopModalAsync();
                        return 0;
                    }

                    // This is the success-path pop. The flag set after it tells the catch block
                    // not to pop a second time.
                    await SharedStatuses.NavigationService.PopModalAsync();
                    modalPopped = true;

                    // Grades are loaded before the view is built, so _MiqyasGrades receives an
                    // already-filled view model.
                    var gradesViewModel = new _MiqyasGradesViewModel();
                    await gradesViewModel.LoadStudentGrade();

                    await SharedCommands.OpenViewInServicePage(new _MiqyasGrades(gradesViewModel));
                    return 0;

                }
                catch (Exception ex)
                {
                    // Any exception in the chain ends here with a generic alert. The modal is
                    // popped only if the success-path pop has not already run.
                    await Application.Current.MainPage.DisplayAlert("حدث خطأ", "تعذر إسترجاع البيانات. برجاء المحاولة لاحقاً", TranslateExtension.Translate("OK"));
                    if (!modalPopped)
                        await SharedStatuses.NavigationService.PopModalAsync();
                    return 0;
                }

            });

        }
    }
}
