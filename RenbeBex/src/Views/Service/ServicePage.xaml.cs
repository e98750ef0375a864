/*
 * Hosts a service's view in a page. One constructor shows the given view at once and records the
 * chosen service type in shared status; the parameterless one leaves the view to be picked when
 * the page appears. On Appearing, if the content is still an activity indicator, the handler reads
 * the selected service from shared status and switches on its type, building the matching view
 * and, for some types, loading data or running its first action before showing it. A missing or
 * unlisted service gets a translated notice instead. The back button asks for confirmation before
 * popping the main navigation page.
 */
#region

using RenbeBex.Common;
using RenbeBex.Services;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.TaarrofService;
using RenbeBex.Views.Ibda.Registration;
using RenbeBex.Views.Ibda.Winners;
using RenbeBex.Views.Mawhoob;
using RenbeBex.Views.Registration;
using RenbeBex.Views.ResearchSupport.ConsultationRequest;
using RenbeBex.Views.ResearchSupport.FinancialRequest;
using RenbeBex.Views.ResearchSupport.InformationRequest;
using RenbeBex.Views.Scholarship;
using RenbeBex.Views.Shawer;
using RenbeBex.Views.Shawer.Registration;
using RenbeBex.Views.Taarrof;
using RenbeBex.Views.Training;
using RenbeBex.Views.Training.BrowseCourses;
using RenbeBex.Views.Training.Registration;
using RenbeBex.Views.Login.RecoverAccount;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.UserControls;
using RenbeBex.ViewModels.Training;

#endregion

namespace RenbeBex.Views.Service
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServicePage : ContentPage
    {
        /// <summary>
        /// Shows content immediately and does not subscribe to Appearing, so the service switch
        /// below never runs for pages built this way.
        /// </summary>
        public ServicePage(
            View content,
            ServiceType serviceType = ServiceType.NoService,
            Func<Task> actionOnAppearing = null)
        {
            InitializeComponent();

            // Only a real service type is recorded under the selected-service key; with the
            // default NoService the shared entry is left untouched.
            if (serviceType != ServiceType.NoService)
                SharedStatuses.AddStatus(SharedStatuses.Keys.SelectedServiceKey, new ServiceSimpleInfo
                {
                    ServiceType = serviceType
                });

            Content = content;
            _actionOnAppearing = actionOnAppearing;
        }

        /// <summary>
        /// Whatever InitializeComponent sets stays as content until the Appearing handler replaces
        /// it, which it does only while that content is an ActivityIndicator.
        /// </summary>
        public ServicePage()
        {
            InitializeComponent();

            Appearing += ServicePage_Appearing;
        }

        /// <summary>
        /// Set only by the content constructor; it stays null on the parameterless path, where
        /// OnAppearing adds nothing.
        /// </summary>
        private Func<Task> _actionOnAppearing;
        /// <summary>
        /// The stored action runs on every appearance, not just the first, so an action that loads
        /// data repeats whenever the page reappears.
        /// </summary>
        protected override async void OnAppearing()
        {
            if (_actionOnAppearing != null)
                await _actionOnAppearing.Invoke();

            base.OnAppearing();
        }

        private async void ServicePage_Appearing(object sender, EventArgs e)
        {
            AppSettings.LoadAppVariables();
            // Allow time for the Loading Indicator Page to load and render
            await Task.Delay(250);

            // A page that already shows a service view keeps that view when it appears again
            // instead of being rebuilt.
            if (Content is ActivityIndicator)
            {
                var selectedService =
                        SharedStatuses.GetStatus<ServiceSimpleInfo>(SharedStatuses.Keys.SelectedServiceKey);

                // With no stored selection, the page falls back to the unavailable-service notice.
                if (selectedService == null)
                {
                    SetContentToNoService();
                }
                else
                {
                    switch (selectedService.ServiceType)
                    {
                        // The Ibda landing page is never shown. It is built only so its commands
                        // load, and is then handed to the registration view.
                        case ServiceType.IbdaRegistration:
                            var ibdaLanding = new Views.Ibda.IbdaServiceLandingPage();
                            await ibdaLanding.LoadCommandsFunction();
                            Content = new IbdaRegistrationView(ibdaLanding);
                            break;
                        
                        case ServiceType.IbdaWinners:
                        {
                            Content = new IbdaWinnersView();
                            break;
                        }
                        
                        case ServiceType.TaarrofServiceId:
                            Content = new TaarrofLandingView();
                            break;
                        
                        // This case may leave Content unchanged: depending on shared flags it can
                        // pop this page or navigate elsewhere.
                        case ServiceType.TaarrofService:
                            await OpenTaarrofView();
                            break;
                        
                        case ServiceType.ExamsServiceId:
                            Content = new MawhoobMainView();
                            break;

                        // scholarship
                        case ServiceType.ScholarshipServiceId:
                            Content = new ScholarshipLandingPage();
                            break;

                        // The view model's data is awaited before the view is created, so the view
                        // receives an already loaded model.
                        case ServiceType.TrainingServiceId:
                            TrainingLandingVm viewModel = new TrainingLandingVm();
                            await viewModel.LoadDataAsync();
                            Content = new TrainingLandingView(viewModel);
                            break;
                        
                        case ServiceType.TrainingRegistration:
                            Content = new TrainingRegistrationView(new TrainingRegistrationVm());
                            break;
                        
                        case ServiceType.TrainingBrowsingPrograms:
                            Content = new TrainingViewCoursesView();
                            break;

                        // SetContent shows the view first and then awaits its OnAppearing, because
                        // a View, unlike a page, has no appearing lifecycle of its own.
                        case ServiceType.ConsultationServiceId:
                            var myConsultationsView = new MyConsultationsView();
                            await SetContent(myConsultationsView, myConsultationsView.OnAppearing);
                            break;
                        
                        case ServiceType.ResearchSupportInformationRequest:
                            Content = new ResearchSupportInformationRequest(new ResearchSupportInformationRequestVm());
                            break;
                        
                        case ServiceType.ResearchSupportFinancialRequest:
                            Content = new ResearchSupportFinancialRequest(new ResearchSupportFinancialRequestVm());
                            break;
                        
                        case ServiceType.ResearchSupportConsultationRequest:
                            Content = new ResearchSupportConsultationRequest(new ResearchSupportConsultationRequestVm());
                            break;

                        case ServiceType.ShawerAddConsultation:
                            Content = new NewConsultationView(new NewConsultationVm());
                            break;

                        case ServiceType.Registration:
                            Content = new RegistrationView();
                            break;

                        case ServiceType.AccountRecovery:
                            Content = new AccountRecoveryView();
                            break;
                        
                        // Any type not listed above, NoService included, ends on the notice.
                        default:
                            SetContentToNoService();
                            break;
                    }
                }
            }

            

            base.OnAppearing();
        }

        /// <summary>
        /// The order matters: the view is placed before its action runs, so the action works on a
        /// view that is already displayed.
        /// </summary>
        private async Task SetContent(View view, Func<Task> onAppearingAction = null)
        {
            Content = view;
            if (onAppearingAction != null) await onAppearingAction();
        }

        /// <summary>
        /// Builds the fallback in code: a translated title bar over a centred red message that
        /// fills the remaining height. It replaces any current content.
        /// </summary>
        private void SetContentToNoService()
        {
            var stack = new StackLayout();
            stack.Children.Add(new TitleBar { Title = TranslateExtension.Translate("Unknown service") });
            stack.Children.Add(
                new Label
                {
                    TextColor = Color.IndianRed,
                    Text = TranslateExtension.Translate("Service Unavailable, Please try again later"),
                    FontSize = 18,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.FillAndExpand
                }
            );

            Content = stack;
        }

        /// <summary>
        /// Branches on the two nomination flags in shared Taarrof status, and the student flag is
        /// checked first. With neither flag set it returns without touching Content, so the
        /// indicator stays.
        /// </summary>
        private async Task OpenTaarrofView()
        {
            var service = new TaarrofService();

            if (SharedStatuses.Taarrof.IsStudentNomination)
            {
                // Clears the teacher flag so that later readers of the shared status see only the
                // student nomination.
                SharedStatuses.Taarrof.IsTeacherNomination = false;
                // The service landing's registration: its nomination and open checks, the terms, then
                // the initialised wizard on a page of its own; this page gives way to it.
                var landing = new TaarrofServiceLandingPage();
                // The landing's commands must be loaded before its registration command can be
                // executed below.
                await landing.LoadCommandsFunction();
                await SharedStatuses.NavigationService.PopAsync();
                landing.OpenTaarrofRegistrationCommand.Execute(null);
            }
            else if (SharedStatuses.Taarrof.IsTeacherNomination)
            {
                SharedStatuses.Taarrof.IsTeacherNomination = true;
                // Registration settings are checked before the teacher view is shown. If
                // CheckApiResponse rejects the response, the page is popped instead of being given
                // content.
                var response = await service.CheckRegisterationOpenSettings(1);

                if (await SharedCommands.CheckApiResponse<object>(response))
                {
                    Content = new TeacherNominationView();
                }
                else
                {
                    await SharedStatuses.NavigationService.PopAsync();
                }
            }
        }

        /// <summary>
        /// Returns true, so the platform never handles back on its own. The dialog decides, and
        /// because the call is not awaited, this returns before the user answers.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            ExitOnBackPressed();
            return true;
        }

        /// <summary>
        /// Static, so it needs no page instance. It pops the application's main NavigationPage only
        /// on a yes answer, and does nothing if the main page is not a NavigationPage.
        /// </summary>
        internal static async Task ExitOnBackPressed()
        {
            if (
                await Acr.UserDialogs.UserDialogs.Instance.ConfirmAsync(
                    TranslateExtension.Translate("Are you sure you want to exit the service?"),
                    TranslateExtension.Translate("Confirm")
                    , TranslateExtension.Translate("Yeah"), TranslateExtension.Translate("No")
                )
            )
            {
                (Application.Current.MainPage as NavigationPage)?.PopAsync();
            }
        }
    }
}
