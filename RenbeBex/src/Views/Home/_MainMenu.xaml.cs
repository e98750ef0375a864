/*
 * Code-behind for the home side menu, a Grid whose XAML binds to the item list and commands here.
 * On construction it starts fetching the service catalogue from the services client, saving each
 * service's home image to disk and appending a summary to the shared Taarrof user's service list.
 * The menu entries are rebuilt on every read of MenuItems, and their tap commands lead to
 * navigation pushes, a switch to the services tab, the platform share sheet, or a confirmed
 * sign-out that clears stored credentials and the shared Ibda state before showing the login page.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RenbeBex.Common;
using RenbeBex.Controls;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.Client.ContentsService;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.ContentsService.Contracts;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.IbdaService;
using RenbeBex.Services.ServiceEvvalixGeneralService;
using RenbeBex.ViewModels.Home;
using RenbeBex.Views.Account;
using RenbeBex.Views.Account.AcountTab;
using RenbeBex.Views.Login.LoginView;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _MainMenu : Grid
    {
        public _MainMenu()
        {
            // GetSolvaliaServices is async void, so it runs only up to its first awaited call that
            // has not finished, then returns here and InitializeComponent proceeds while the
            // download continues in the background.
            GetSolvaliaServices();
            InitializeComponent();
            // The year is read once, when the menu is constructed.
            YearSpan.Text = DateTime.Now.Year.ToString();
        }

        /// <summary>
        /// Each read builds a new list with new Command objects, so the sign-out entry reflects the
        /// login state at the moment of the read: five fixed entries, plus a sixth when an Ibda
        /// user is signed in.
        /// </summary>
        public List<MenuItemModel> MenuItems
        {
            get
            {
                var items = new List<MenuItemModel>
                {
                        new MenuItemModel()
                        {
                            SvgImage = "resource://RenbeBex.Images.services_icon.svg",
                            Title = TranslateExtension.Translate("Evvalix Services"),
                            Description = TranslateExtension.Translate("Browse All Services"),
                            TapCommand = new Command(OpenAllServices)
                        },
                        new MenuItemModel()
                        {
                            SvgImage = "resource://RenbeBex.Images.contact_icon.svg",
                            Title = TranslateExtension.Translate("Contact Us"),
                            Description = TranslateExtension.Translate("Contact Evvalix"),
                            TapCommand = new Command(() =>
                            {
                                SharedStatuses.NavigationService.PushAsync(new ContactUsView());
                            })
                        },
                        new MenuItemModel()
                        {
                            SvgImage = "resource://RenbeBex.Images.info_icon.svg",
                            Title = TranslateExtension.Translate("About Evvalix App"),
                            Description = TranslateExtension.Translate("App Info"),
                            TapCommand = new Command(() =>
                            {
                                SharedStatuses.NavigationService.PushAsync(new AboutAppView());
                            })
                        },
                        new MenuItemModel()
                        {
                            SvgImage = "resource://RenbeBex.Images.share_icon.svg",
                            Title = TranslateExtension.Translate("Share Evvalix App"),
                            Description = TranslateExtension.Translate("Share the app with your friends"),
                            TapCommand = new Command(ShareApp)
                        },
                        new MenuItemModel()
                        {
                            SvgImage = "resource://RenbeBex.Images.info_icon.svg",
                            Title = TranslateExtension.Translate("About Evvalix"),
                            Description = TranslateExtension.Translate("Introducing Evvalix Foundation"),
                            TapCommand = new Command(() =>
                            {
                                SharedStatuses.NavigationService.PushAsync(new AboutEvvalixView());
                            })
                        },
                };
                // Sign out is appended last, so it appears at the end of the menu and only while
                // SharedStatuses.Ibda.IbdaUser is set.
                if (SharedStatuses.Ibda.IbdaUser != null)
                {
                    items.Add(new MenuItemModel()
                    {
                        SvgImage = "resource://RenbeBex.Images.logout.svg",
                        Title = TranslateExtension.Translate("Sign out"),
                        Description = TranslateExtension.Translate("Log out"),
                        TapCommand = new Command(Logout)
                    });
                }
                return items;
            }
        }


        /// <summary>
        /// An expression-bodied property, so a fresh Command is created on every access.
        /// </summary>
        public Command OpenCompleteProfilePage
            => new Command(
                () =>
                {
                    SharedStatuses.NavigationService.PushAsync(new AccountDataView());
                }
            );



        private void ChangeLanguage()
        {
            // Toggles between the two directions based on the current setting, e.g. right-to-left
            // becomes left-to-right.
            AppSettings.FlowDirection = AppSettings.IsRightToLeft ?
                FlowDirection.LeftToRight : FlowDirection.RightToLeft;
            // A new HomePage replaces the top of the navigation stack so the home screen is built
            // again under the new flow direction.
            var mainPage = new HomePage();
            UiHelper.ReplaceTopPage(SharedStatuses.NavigationService, mainPage);
        }

        private void OpenAllServices()
        {
            // The menu is hidden first when it is showing, so the services tab does not open
            // behind it; the null check keeps this step from running before a tabs container
            // exists.
            if (SharedStatuses.TabsContainer != null && SharedStatuses.TabsContainer.IsMenuShown)
            {
                SharedStatuses.TabsContainer.HideMenuAction();
            }
            // The services list opens as a new page in the services tab.
            SharedStatuses.TabsContainer?.ChangeCurrentTabTo(new ServicesListTab(), (int)Enums.Tabs.Services);
        }

        /// <summary>
        /// The same translated subject is passed as the request title and set as its Subject,
        /// alongside the translated body text and a link.
        /// </summary>
        private async void ShareApp(Object obj)
        {
            var subject = TranslateExtension.Translate("Application of talent services");
            await Share.RequestAsync(new ShareTextRequest(
                TranslateExtension.Translate("Welcome to  Evvalix App\r\nEvvalix App has a modern user-friendly design that provides users with a distinguished hassle-free experience making it easy to access Evvalix services and programs information. \r\nThe application provides distinguished services for gifted students all over the Kingdom that enable them to browse Evvalix Programs and participate in them."), subject)
            {
                Subject = subject,
                Uri = "https://services.giftedportal.example/SitePages/MOS.aspx"
            });
        }

        private async void Logout(Object obj)
        {
            // The dialog's title and OK button both use the "Confirm" text; declining leaves every
            // setting and session value untouched.
            var confirm = await UserDialogs.Instance.ConfirmAsync(TranslateExtension.Translate("Are you sure you want to sign out?"), TranslateExtension.Translate("Confirm"), TranslateExtension.Translate("Confirm"), TranslateExtension.Translate("Cancel"));
            if (!confirm)
                return;
            // Stored user name, password and the fingerprint-on-login flag are cleared first, then
            // every role flag, linked record and id in the shared Ibda state is reset.
            AppSettings.UserName = null;
            AppSettings.Password = null;
            AppSettings.ShowFingerOnLogin = false;
            SharedStatuses.Ibda.IbdaUser = null;
            SharedStatuses.Ibda.CurrentUserIbdaaRole = SystemUsersRules.None;
            SharedStatuses.Ibda.Arbitrator = null;
            SharedStatuses.Ibda.Project = null;
            SharedStatuses.Ibda.ArbitratorAdmin=null;
            SharedStatuses.Ibda.ProjectIds = null;
            SharedStatuses.Ibda.IbdaUser = null;
            SharedStatuses.Ibda.IsArbitratorAdmin= false;
            SharedStatuses.Ibda.IsArbitrator= false;
            SharedStatuses.Ibda.IsScientificCommeettee= false;
            SharedStatuses.Ibda.IsExhibitionAdmin= false;
            SharedStatuses.Ibda.ExhibitionUserId = -1;
            // Replaces the main page with the login page rather than pushing it onto the current
            // stack.
            await UiHelper.SetMainPage(SharedStatuses.NavigationService, new LoginPage());
        }

        private async void Button_OnClicked(object sender, EventArgs e)
        {
            await SharedStatuses.NavigationService.PushAsync(new LoginPage());
        }

        /// <summary>
        /// Loading runs when the shared service list is null or already holds entries; when the
        /// list exists and is empty, nothing is fetched.
        /// </summary>
        public async void GetSolvaliaServices()
        {
            if (SharedStatuses.Taarrof.TaarrofUser.EvvalixServices == null ||
                (SharedStatuses.Taarrof.TaarrofUser.EvvalixServices != null &&
                 SharedStatuses.Taarrof.TaarrofUser.EvvalixServices.Count > 0))
            {
                // A null result means the API check failed, and the method stops without touching
                // the list.
                var servicesList = await LoadServices();
                if (servicesList == null)
                    return;
                // Services are handled one at a time: each image download is awaited before saving
                // and adding the next entry, and entries are appended to the existing list rather
                // than replacing it.
                foreach (var data in servicesList)
                {
                    var img = await ImageService.DownloadImage(data.ServiceHomeImageUrl);
                    // The file name comes from the service id, so each service's image overwrites
                    // the same file on every load, e.g. id 2 is always saved as "Ibdaa.png".
                    ImageService.SaveToDisk(ServiceImageName(data.Id), img);
                    SharedStatuses.Taarrof.TaarrofUser.EvvalixServices.Add(new ServiceSimpleInfo()
                    {
                        Title = data.ServiceName,
                        CardImageUrl = data.ServiceHomeImageUrl == null ? null : data.ServiceHomeImageUrl,
                        ListImageUrl = data.ServiceHomeImageUrl == null ? null : data.ServiceHomeImageUrl,
                        Description = data.ServiceDescription,
                        IsLive = data.IsPublished.GetValueOrDefault(),
                        Year = System.DateTime.Now.Year.ToString(),
                        ServiceType = (ServiceType)data.Id

                    });
                }
            }
        }

        /// <summary>
        /// Returns the service list only when CheckApiResponse accepts the response; any other
        /// outcome yields null, which the caller treats as the signal to stop.
        /// </summary>
        private async Task<List<EvvalixServiceData>> LoadServices()
        {
            ServicesClient client = new ServicesClient();
            ApiResultG<List<EvvalixServiceData>> response = await client.GetServicesAsync();
            if (await response.CheckApiResponse())
            {
                return response.ResultObject;
            }
            return null;
        }
        /// <summary>
        /// Maps service ids 1 to 10 to fixed image file names; any other id, such as 0 or 11, falls
        /// back to "Taarrof.png", the same name used for id 1.
        /// </summary>
        private string ServiceImageName(int ServiceId)
        {
            switch (ServiceId)
            {
                case 1:
                    return "Taarrof.png";
                case 2:
                    return "Ibdaa.png";
                case 3:
                    return "Scholarship.png";
                case 4:
                    return "Training.png";
                case 5:
                    return "Mawhoob.png";
                case 6:
                    return "ResearchSupport.png";
                case 7:
                    return "Kangaroo.png";
                case 8:
                    return "Shawer.png";
                case 9:
                    return "Tamyouz.png";
                case 10:
                    return "InternationalPrograms.png";
                default:
                    return "Taarrof.png";
            }
        }
    }
}
