/*
 * Provides the landing page for a competition service and the wizard container it opens. Loading
 * the landing page resets the current exam selection and offers one command. Running that command
 * asks the server whether the user already has an exam registration. If so, it jumps straight to
 * the confirmation handler. Otherwise it shows a modal StudentDataConfirmation page, whose confirm
 * and edit events lead to the service page or to StudentDataEdit. Each event handler does its
 * navigation on the main thread.
 */
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.Mawhoob.Client;
using RenbeBex.UserControls;
using RenbeBex.ViewModels.Mawhoob;
using RenbeBex.Views.LandingView;
using RenbeBex.Views.Service;
using RenbeBex.Views.Tamyouz.Registration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace RenbeBex.Views.Mawhoob
{
    /// <summary>
    /// Wizard container driven by a new MawhoobVm instance created for each view.
    /// </summary>
    public class MawhoobMainView : WizardContainerView
    {
        public MawhoobMainView() : base(new MawhoobVm())
        {
        }
    }

    public class MawhoobServiceLandingPage : ServiceLandingPageBase
    {
        /// <summary>
        /// Used here only by CheckIfHasRegisterations.
        /// </summary>
        private ServicesClient _mawhoobServicesClient = new ServicesClient();
        public override string ServiceName => "Evvalix competition".Translate();

        public override ImageSource InfoGraphicImage => null;

        public override string HtmlIntroduction => null;

        public override bool IsFirstLoad => true;
        public override string AlertMessage { get; set; }
        public override System.Func<System.Threading.Tasks.Task<System.Collections.Generic.List<CommandData>>> LoadCommandsFunction
        {
            get
            {
                return async () =>
                {
                    // Resets the selected exam to 0 on every load, before any command is built.
                    CurrentAppUser.CurrentMawhoobExam = 0;
                    var commands = new List<CommandData>();
                    await ServiceCaller.CallServiceFunction(async () =>
                    {
                        commands.Add(new CommandData(OpenRegistrationCommand, "الإختبارات", null));
                        return true;
                    }, true);

                    return commands;
                };
            }
        }

        public ICommand OpenRegistrationCommand
        {
            get => new AsyncCommand(async () =>
            {
                await ServiceCaller.CallServiceFunction(async () =>
                {

                    try
                    {
                        // Users who already have a registration skip the confirmation page, and
                        // the handler runs directly.
                        if (await CheckIfHasRegisterations())
                        {
                            DataConfirmationPage_OnDataConfimred();
                            return 0;
                        }

                        var vm = new StudentDataConfirmationVM();
                        await vm.InitializeDataAsync();

                        var webPage = new StudentDataConfirmation("مسابقة موهوب", vm);
                        // The modal stays on the stack until the confirm handler pops it after
                        // pushing the service page.
                        webPage.OnDataConfimred += DataConfirmationPage_OnDataConfimred;
                        webPage.OnDataEditRequeted += DataConfirmationPage_OnDataEditRequeted;
                        await SharedStatuses.NavigationService.PushModalAsync(webPage);
                    }
                    catch (Exception ex)
                    {
                    }
                    return 0;
                }, true);
            });
        }

        private async Task<bool> CheckIfHasRegisterations()
        {
            bool hasRegs = false;
            await ServiceCaller.CallServiceFunction(async () =>
            {
                try
                {
                    var competitionsResponse = await this._mawhoobServicesClient.GetAllandSelectedServicesbyUserIdAsync(SharedStatuses.Ibda.IbdaUser.ID);
                    // Only the first returned record's exams are inspected, and a null or empty
                    // result leaves hasRegs false. For example, exam statuses [0, 2] give true,
                    // while [0, 0] give false.
                    if (await SharedCommands.CheckApiResponse(competitionsResponse) && competitionsResponse.ResultObject != null && competitionsResponse.ResultObject.Any())
                    {
                        if (competitionsResponse.ResultObject[0].Exams.Any(a => a.ExamRegisterationStatus > 0))
                            hasRegs = true;
                    }
                }
                catch (Exception ex)
                {

                }
                return 0;
            }, false);
            // hasRegs is set inside the lambda and read after the awaited call, so a failed or
            // swallowed request returns false.
            return hasRegs;
        }

        private void DataConfirmationPage_OnDataEditRequeted()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Marked accepted here too, before the edit page is shown.
                CurrentAppUser.MawhoobConditionsAccepted = true;
                await LoadingPopup.Show(string.Empty);
                await SharedStatuses.NavigationService.PushAsync(new StudentDataEdit());

                await LoadingPopup.Hide();
            }
            );
        }

        private void WebPage_OnConditionsAccepted()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                var vm = new StudentDataConfirmationVM();
                await vm.InitializeDataAsync();

                var webPage = new StudentDataConfirmation("مسابقة موهوب", vm);
                webPage.OnDataConfimred += DataConfirmationPage_OnDataConfimred;

                await SharedStatuses.NavigationService.PushModalAsync(webPage);
            }
           );
        }

        private void DataConfirmationPage_OnDataConfimred()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Set before navigation so the wizard started below sees the conditions as
                // accepted.
                CurrentAppUser.MawhoobConditionsAccepted = true;
                await LoadingPopup.Show(string.Empty);
                // Pushes onto the regular stack underneath the confirmation modal, which is closed
                // last.
                await SharedStatuses.NavigationService.PushAsync(new ServicePage(new MawhoobMainView(), ServiceType.NoService, null));
                App.LogEvent(LoginEventsNames.MawhoobOpened, "");
                await LoadingPopup.Hide();

                // When the registration check skipped the confirmation page, the modal stack may
                // be empty, and nothing is popped.
                if (Application.Current.MainPage.Navigation.ModalStack.Any())
                {
                    await (Application.Current.MainPage.Navigation.PopModalAsync());
                }
            }
             );
        }
    }
}
