/*
 * Builds the dashboard tab's menu of translated entries, each pairing an icon resource with an
 * async action, and binds that list to ItemsPanel so one tile appears per entry. A tap goes
 * through DashboardItemClicked, which runs the tapped entry's action. Most actions create a new
 * view and hand it to the shared tabs container, one opens a service page and one pushes a page on
 * the shared navigation service. The interests and contact entries first fetch the current user's
 * data through ServiceCaller and open their view only if the response passes CheckApiResponse. All
 * actions depend on SharedStatuses already holding the container, the navigation service and the
 * signed-in user.
 */
using RenbeBex.CustomRender;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.Services.CompleteProfileService.Contracts;
using RenbeBex.ViewModels.CompleteProfile;
using RenbeBex.Views.CompleteProfile.Awards;
using RenbeBex.Views.CompleteProfile.ContactInfo;
using RenbeBex.Views.CompleteProfile.Exams;
using RenbeBex.Views.CompleteProfile.Followups;
using RenbeBex.Views.CompleteProfile.Intersets;
using RenbeBex.Views.CompleteProfile.SendNote;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MenuItem = RenbeBex.Models.MenuItem;
namespace RenbeBex.Views.CompleteProfile.Tabs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _DashboardTab : ContentView
    {
        public _DashboardTab()
        {
            // This must run before ItemsPanel is used, because the XAML-generated field is only
            // assigned here.
            InitializeComponent();

            // Each view is created inside its lambda, so every tap opens a new instance instead of
            // reusing one built at construction.
            var items = new List<MenuItem>()
             {
                new MenuItem()
                {
                     // Titles are translated when the constructor runs, so they use the language
                     // active at that moment.
                     Title = TranslateExtension.Translate("Follow-Ups"),
                     Icon = "resource://RenbeBex.Images.followsdash_icon_blue.svg",
                     MenuAction = async () =>{ await  SharedStatuses.CompleteProfileTabsContainer.NavigateToView(new _FollowUpLanding()); }
                },
                new MenuItem()
                {
                     Title =  TranslateExtension.Translate("Interests"),
                     Icon = "resource://RenbeBex.Images.interestsdash_icon_blue.svg",
                     MenuAction = InterestsMenuAction()
                },
                new MenuItem()
                {
                     Title =  TranslateExtension.Translate("Exams"),
                     Icon = "resource://RenbeBex.Images.examdash_icon_blue.svg",
                     MenuAction = async () =>{ await SharedStatuses.CompleteProfileTabsContainer.NavigateToView(new _Exams()); }
                },
                  new MenuItem()
                {
                     Title = TranslateExtension.Translate("Send a note"),
                     Icon = "resource://RenbeBex.Images.notedash_icon_blue.svg",
                     MenuAction =  async () =>{ await SharedStatuses.CompleteProfileTabsContainer.NavigateToView(new _SendNote()); }
                },
                new MenuItem()
                {
                     Title =  TranslateExtension.Translate("Awards and achievements"),
                     Icon = "resource://RenbeBex.Images.rewarddash_icon_blue.svg",
                     MenuAction = async () =>{ await SharedStatuses.CompleteProfileTabsContainer.NavigateToView(new _Awards()); }
                },
                new MenuItem()
                {
                     Title =  TranslateExtension.Translate("Introduction Managment"),
                     Icon = "resource://RenbeBex.Images.introdash_icon_blue.svg",
                     MenuAction = async () =>{ await SharedStatuses.CompleteProfileTabsContainer.NavigateToView(new IntroManagement()); }
                },
                // The e-portfolio's other screens, each opened the way its own code implies.
                new MenuItem { Title = TranslateExtension.Translate("Manage communication data"), Icon = "resource://RenbeBex.Images.notedash_icon_blue.svg", MenuAction = ContactMenuAction() },
                new MenuItem { Title = TranslateExtension.Translate("Areas of excellence"), Icon = "resource://RenbeBex.Images.rewarddash_icon_blue.svg", MenuAction = async () => { await SharedStatuses.CompleteProfileTabsContainer.NavigateToView(new ExcellenceFields._FieldsOfExcellence()); } },
                new MenuItem { Title = TranslateExtension.Translate("Dependants"), Icon = "resource://RenbeBex.Images.introdash_icon_blue.svg", MenuAction = async () => { await SharedStatuses.CompleteProfileTabsContainer.NavigateToView(new Followers.Dependants()); } },
                new MenuItem { Title = TranslateExtension.Translate("Qualifying programs"), Icon = "resource://RenbeBex.Images.examdash_icon_blue.svg", MenuAction = async () => { await SharedCommands.OpenViewInServicePage(new _QualifyingPrograms()); } },
                new MenuItem { Title = TranslateExtension.Translate("Print the profile"), Icon = "resource://RenbeBex.Images.followsdash_icon_blue.svg", MenuAction = async () => { await SharedStatuses.NavigationService.PushAsync(new PrintProfile.PrintProfileView()); } }
            };


            // BindableLayout creates one child per entry in list order; a plain List raises no
            // change notifications, so entries added after this call would not appear.
            ItemsPanel.SetValue(BindableLayout.ItemsSourceProperty, items);

        }

        /// <summary>
        /// The property builds a new Command on every read, so each binding that reads it gets its
        /// own instance.
        /// </summary>
        public Command DashboardItemClicked => new Command(async (parameter) =>
        {
            var item = parameter as MenuItem;
            // A parameter that is not a MenuItem, or an entry with no action, does nothing instead
            // of throwing.
            if (item?.MenuAction != null)
            {
                await item.MenuAction.Invoke();
            }
        });

        /// <summary>
        /// Returns a delegate instead of doing the work, so the fetch runs on each tap and not when
        /// the menu is built.
        /// </summary>
        private static Func<Task> InterestsMenuAction()
        {
            return async () =>
             {
                 // The work runs inside ServiceCaller.CallServiceFunction as a lambda returning an
                 // int; the returned 0 is not read in this file.
                 await ServiceCaller.CallServiceFunction(async () =>
                 {
                     var service = new UserInterestsClient();

                     // Needs SharedStatuses.Taarrof.TaarrofUser to be set, because its ID selects
                     // whose interests are fetched.
                     var response = await service.GetUserInterestsAsync(SharedStatuses.Taarrof.TaarrofUser.ID);

                     // If the check fails, the method returns without navigating.
                     if (await SharedCommands.CheckApiResponse(response))
                     {
                         // Each result item becomes an InterestsVm whose type is a LookupValue
                         // built from the item's id and name, with the item's tags copied into an
                         // ObservableCollection. A null ResultObject leaves data null.
                         var data = response.ResultObject?.ToList()?.Select(c => new InterestsVm
                         {
                             InterestingType = new LookupValue
                             {
                                 Id = c.InterestingTyepID,
                                 Name = c.InterestingTyepName
                             },
                             TagsList = new System.Collections.ObjectModel.ObservableCollection<UserTags>(c.UserTags),
                         }).ToList();

                         // The outer InterestsVm only holds the list in its Interests property.
                         // Null data becomes an empty list, so the view still opens; for example,
                         // three returned interest types give three entries.
                         await SharedStatuses.CompleteProfileTabsContainer.NavigateToView(new _Interests(new InterestsVm
                         {
                             Interests = new System.Collections.ObjectModel.ObservableCollection<InterestsVm>(data ?? new List<InterestsVm>())
                         }));
                     }

                     return 0;
                 }, true);


             };
        }

        /// <summary>
        /// Follows the same fetch-then-navigate pattern as InterestsMenuAction, this time for
        /// contact details.
        /// </summary>
        private static Func<Task> ContactMenuAction()
        {
            return async () =>
            {
                await ServiceCaller.CallServiceFunction(async () =>
                {
                    var service = new UserContactsClient();

                    var response = await service.GetUserContactsAsync(-1, SharedStatuses.Taarrof.TaarrofUser.ID);

                    // The conditions are checked left to right, so Length is never read on a null
                    // array. A failed check or an empty result means no navigation.
                    if (await SharedCommands.CheckApiResponse(response) && response.ResultObject != null && response.ResultObject.Length > 0)
                    {
                        // Only the first record is used; any further records are ignored.
                        var data = response.ResultObject[0];

                        // Full name, ID number, email and mobile come from the signed-in user in
                        // SharedStatuses. The record ID, creator, work and guardian phones,
                        // contact phones and emails, website and social accounts come from the
                        // fetched record.
                        var model = new ContactInfoVm
                        {
                            Id = data.ID,

                            Fullname = SharedStatuses.Taarrof.TaarrofUser.FullName,
                            CreatedBy = data.CreatedBy,
                            IdentificationNumber = SharedStatuses.Taarrof.TaarrofUser.IdNumber,

                            Email = SharedStatuses.Taarrof.TaarrofUser.Email,

                            MobileNumber = SharedStatuses.Taarrof.TaarrofUser.Mobile,
                            WorkNumber = data.WorkPhone,

                            ParentNumber = data.UserGuardianCellularPhoneNumber,

                            FirstContactPhone = data.FirstContactPhone,

                            SecondContactPhone = data.SecondContactPhone,

                            FirstEmail = data.FirstEmail,

                            SecondEmail = data.SecondEmail,

                            WebSite = data.WebSite,
                            FacebookAccount = data.FacebookAccount,

                            TwitterAccount = data.TwitterAccount,

                            FlickrAccount = data.FlickrAccount,
                            LinkedinAccount = data.LinkedinAccount
                        };

                        // The view opens only on this success path.
                        await SharedStatuses.CompleteProfileTabsContainer.NavigateToView(new _ContactInfo(model));
                    }

                    return 0;
                }, true);


            };
        }
    }
}
