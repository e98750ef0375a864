/*
 * Backs the profile tab of the complete-profile area with navigation commands and bindable flags
 * for the MSPI, notes and banner states. Commands open sub-views through the shared tabs
 * container, the navigation service or the service-page helper. On construction it loads
 * grade-visibility settings on the main thread, stores them in AppSettings and derives
 * BannerIsShown from them. Only after that does it set itself as BindingContext and fill the menu
 * list. The two public Check methods query remote clients for the Taarrof user and can only raise
 * their flags to true, never lower them.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.Services.CompleteProfileService.Contracts;
using RenbeBex.Services.IbdaService;
using RenbeBex.Views.CompleteProfile.Awards;
using RenbeBex.Views.CompleteProfile.Exams;
using RenbeBex.Views.CompleteProfile.GradesAnnouncement.ServiceClient;
using RenbeBex.Views.CompleteProfile.GradesAnnouncement.ServiceClient.Models;
using RenbeBex.Views.CompleteProfile.Participations;
using RenbeBex.Views.WebViews;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MenuItem = RenbeBex.Models.MenuItem;

namespace RenbeBex.Views.CompleteProfile.Tabs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _MyProfileTab
    {
        /// <summary>
        /// Backing fields for the bindable flags; each setter below raises a change notification
        /// only when the new value differs from the stored one.
        /// </summary>
        private bool _isExistNotes;
        private bool _isMspiStudents;
        private bool _isDegreeVisible;
        private bool _isQualifyingVisible;
        private bool _bannerIsShown;

        /// <summary>
        /// Every read of this property builds a new AsyncCommand; the personal-data view opens
        /// inside a service page with no service type and a null last argument.
        /// </summary>
        public object OpenCompletePersonalDataCommand => new AsyncCommand(async () =>
        {
            await SharedCommands.OpenViewInServicePage(new CompleteDataView(), Services.General.Contracts.ServiceType.NoService,
                                                        null);
        });


        /// <summary>
        /// Opens the grades check page modally, above the current navigation stack rather than
        /// inside the tabs container.
        /// </summary>
        public object OpenGradesAnnouncementCommand => new AsyncCommand(async () =>
        {
            await SharedStatuses.NavigationService.PushModalAsync(new CheckDegreePage());
        });

        public object OpenQualifyingProgramsCommand => new AsyncCommand(async () =>
        {
            // Navigation runs inside ServiceCaller's generic wrapper instead of being awaited
            // directly like the other commands.
            await ServiceCaller.CallServiceFunction<int>(async () =>
            {
                await SharedCommands.OpenViewInServicePage(new _QualifyingPrograms(), Services.General.Contracts.ServiceType.NoService,
                                                            null);
                // The 0 only satisfies the int result type that CallServiceFunction is called
                // with; nothing here reads it.
                return 0;
            });
        });

        /// <summary>
        /// Single client per tab instance, used by CheckGradesVisiblity when the tab is
        /// constructed.
        /// </summary>
        private readonly UnifiedRegisterationClient unifiedRegisterationClient = new UnifiedRegisterationClient();

        public _MyProfileTab()
        {
            InitializeComponent();
            // Not awaited: the work is queued to the main thread, so the constructor returns
            // before the settings load and before the menu list is populated.
            CheckGradesVisiblity();
        }

        public bool IsMspiStudents
        {
            get => _isMspiStudents;
            set
            {
                if (value == _isMspiStudents) return;
                _isMspiStudents = value;
                OnPropertyChanged();
            }
        }

        public bool IsExistNotes
        {
            get => _isExistNotes;
            set
            {
                if (value == _isExistNotes) return;
                _isExistNotes = value;
                OnPropertyChanged();
            }
        }

        public bool BannerIsShown
        {
            get => _bannerIsShown;
            set
            {
                if (value == _bannerIsShown) return;
                _bannerIsShown = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A new list, new MenuItem objects and a new Notes command are built on every read, with
        /// titles translated at that moment; CheckGradesVisiblity reads it once to set
        /// ListItems.ItemsSource.
        /// </summary>
        public List<MenuItem> MenuItems => new List<MenuItem>()
        {
            new MenuItem()
            {
                Title = TranslateExtension.Translate("Student Participations"),
                Icon = "contribute_icon_blue",
                Command = _openContributionsViewCommand
            },

            new MenuItem()
            {
                Title = TranslateExtension.Translate("Exams"),
                Icon = "exam_icon_blue",
                Command = _openExamsCommand
            },

            new MenuItem()
            {
                Title = TranslateExtension.Translate("Awards and achievements"),
                Icon = "details_icon_blue",
                Command = _openAwardsCommand
            },
            new MenuItem()
            {
                Title = TranslateExtension.Translate("Educational and Career info Follow ups"),
                Icon = "follows_icon_blue",
                Command = _openFollowsCommand
            },
            new MenuItem()
            {
                Title = TranslateExtension.Translate("Additional Info"),
                Icon = "profile_icon_blue",
                Command = _openAdditionalDetailsCommand
            },
            new MenuItem()
            {
                Title = TranslateExtension.Translate("Notes"),
                Icon = "edit_icon_blue",
                Command = new AsyncCommand(async () =>
                {
                    // Unlike the other entries, the Notes command is created inline with the list
                    // instead of coming from a readonly field.
                    await SharedStatuses.CompleteProfileTabsContainer
                        .NavigateToView(new UserNotesView(), 0, 0, false);
                })
            },
        };

        /// <summary>
        /// Readonly command fields reused by every read of MenuItems; each push creates a fresh
        /// view in the shared tabs container.
        /// </summary>
        private readonly ICommand _openAdditionalDetailsCommand = new AsyncCommand(async () =>
        {
            await SharedStatuses.CompleteProfileTabsContainer.NavigateToView(new AdditionalDetailsTab._OtherDetailsLandingView(), 0, 0, false);
        });

        private readonly ICommand _openAwardsCommand = new AsyncCommand(async () =>
        {
            await SharedStatuses.CompleteProfileTabsContainer.NavigateToView(new _Awards(), 0, 0, false);
        });

        private readonly ICommand _openContributionsViewCommand = new AsyncCommand(async () =>
        {
            await SharedStatuses.CompleteProfileTabsContainer.NavigateToView(new _ParticipationView(), 0, 0, false);
        });

        private readonly ICommand _openExamsCommand = new AsyncCommand(async () =>
        {
            await SharedStatuses.CompleteProfileTabsContainer.NavigateToView(new _Exams(), 0, 0, false);
        });

        private readonly ICommand _openFollowsCommand = new AsyncCommand(async () =>
        {
            await SharedStatuses.CompleteProfileTabsContainer.NavigateToView(new Followups._FollowUpLanding(), 0, 0, false);
        });

        /// <summary>
        /// Encrypts the Ibda user ID through IbdaService, then opens a web page whose uid query
        /// parameter carries the encrypted value.
        /// </summary>
        private readonly ICommand _printProfileCommand = new AsyncCommand(async () =>
        {
            IbdaService service = new IbdaService();
            ApiResult idEncryptedResult =
                await service.EncryptData(SharedStatuses.Ibda.IbdaUser.ID
                                                            .ToString());

            // Continues only when CheckApiResponse accepts the result against the listed codes;
            // otherwise no page is opened.
            if (!await SharedCommands.CheckApiResponse(idEncryptedResult,
                "OPP00|RES00|RES-1|RES02")) return;

            var url = $"https://services.talentportal.example/UserPrint/" +
                      $"APIPrintUserProfile.aspx?uid={idEncryptedResult.ResultObject}";

            await SharedStatuses.NavigationService.PushAsync(new NewWebPage(
                TranslateExtension.Translate("Print the mass file"), url, string.Empty));
        });

        /// <summary>
        /// Reaches out to the associated eportfolio databse to check wheater the user is in mspi students or not
        /// </summary>
        public async Task CheckCurrentUserIsMspiStudents()
        {
            // Looks the user up by the Taarrof user ID, whereas the grades and print paths use the
            // Ibda user ID.
            var serviceClient = new EPortfolioUserClient();
            ApiResultG<MSPIStudent[]> response =
                await serviceClient
                    .GetUserSchoolandClassAsync(SharedStatuses.Taarrof.TaarrofUser.ID);

            if (!await SharedCommands.CheckApiResponse(response, "RES00|RES-1")) return;
            // The property pattern rejects both a null and an empty array, and only the first
            // element's MSPIStudents is checked; for example a single entry with an empty
            // MSPIStudents leaves the flag unchanged.
            if (response.ResultObject is { Length: > 0 } &&
                !string.IsNullOrEmpty(response.ResultObject[0].MSPIStudents))
                IsMspiStudents = true;
        }

        /// <summary>
        /// Reaches out to the eportfolio database to check wheater the user has notes or not
        /// </summary>
        public async Task CheckIsExistNotes()
        {
            var serviceClient = new UsersNotesClient();
            ApiResultG<UsersNotes[]> response =
                await serviceClient.GetUsersNotesAsync(-1, SharedStatuses.Taarrof.TaarrofUser.ID);

            if (!await SharedCommands.CheckApiResponse(response, "RES00|RES-1")) return;
            // Any non-empty array sets the flag; a null or empty result leaves whatever value the
            // flag already had.
            if (response.ResultObject is { Length: > 0 })
                IsExistNotes = true;
        }

        private void CheckGradesVisiblity()
        {
            // Queued on the main thread so the loading dialog, the bindable property and the
            // ListItems updates all happen on the UI thread.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    UserDialogs.Instance.ShowLoading("جاري التحميل");

                    AnnounceDegreeSectionsVisibilitySettingsDTO settingsDto = await unifiedRegisterationClient.CheckGradesVisibility(SharedStatuses.Ibda.IbdaUser.ID);

                    UserDialogs.Instance.HideLoading();

                    // Stored even when null, replacing any settings kept from an earlier load.
                    AppSettings.EPortDegreesSettings = settingsDto;

                    // The banner needs both switches: FeatureIsEnabled true with ShowBanner false
                    // gives false, and a null DTO leaves BannerIsShown at its current value.
                    if (settingsDto is not null)
                        BannerIsShown = settingsDto.FeatureIsEnabled && settingsDto.ShowBanner;
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.WriteLine(ex);
                    // The loading dialog is hidden on failure too, so it does not stay on screen;
                    // settings and banner are not touched in this path.
                    UserDialogs.Instance.HideLoading();
                }
                // Runs after both the success and the failure path, so the menu always appears,
                // and the binding context is set only after BannerIsShown has its loaded value.
                BindingContext = this;
                ListItems.ItemsSource = MenuItems;
                ListItems.IsVisible = true;
            });
        }
    }
}
