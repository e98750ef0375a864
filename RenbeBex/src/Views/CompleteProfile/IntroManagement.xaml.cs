/*
 * A profile section view that loads the signed-in user's introduction text from a service and
 * saves edits back. The constructor starts the load, which fills Id and UserIntro; the UserIntro
 * setter raises change notifications so bound controls update. Saving sends Id, the user ID and
 * the text to the insert call, then on a valid response shows a translated alert and pops the
 * page. Both calls run through ServiceCaller and accept the same result codes.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CompleteProfileService;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IntroManagement : StackLayout
    {
        private string userIntro;

        /// <summary>
        /// Stays 0 until a load returns a record, or when the returned ID is null; the save sends
        /// it unchanged.
        /// </summary>
        public int Id { get; set; } = 0;
        /// <summary>
        /// Read from shared user state once, when the view is built.
        /// </summary>
        public string FullName { get; set; } = SharedStatuses.Taarrof.TaarrofUser.FullName;
        public string NationalId { get; set; } = SharedStatuses.Taarrof.TaarrofUser.IdNumber;

        public string UserIntro
        {
            get => userIntro;
            set
            {
                // An unchanged value returns early, so no notification is raised.
                if (value == userIntro)
                    return;
                userIntro = value;
                OnPropertyChanged(nameof(UserIntro));
            }
        }

        public IntroManagement()
        {
            InitializeComponent();
            // Not awaited, so the constructor returns before data arrives and Id and UserIntro
            // keep their defaults until then.
            LoadUserInto();
        }

        private async Task LoadUserInto()
        {
            await ServiceCaller.CallServiceFunction<int>(async () => 
            {
                var client = new RenbeBex.Services.CompleteProfileService.UserIntroductionClient();
                // Queries by the current user's ID, with -1 as the first argument.
                var response = await client.GetUserIntroductionAsync(-1, SharedStatuses.Taarrof.TaarrofUser.ID);

                bool isValid = await SharedCommands.CheckApiResponse(response,
                        "OPP00|RES00|RES-1|RES02", null, null, true, true, null, null);

                // A valid response without a result object leaves Id and the text untouched.
                if (isValid && response.ResultObject != null)
                {
                    Id = response.ResultObject.ID ?? 0;
                    UserIntro = response.ResultObject.IntroText;
                }

                return 0;
            }, true, null, null, true);
        }

        private async void SaveIntro_Clicked(object sender, EventArgs e)
        {
            await ServiceCaller.CallServiceFunction<int>(async () => 
            {
                var item = new UserIntroduction()
                {
                    ID = Id,
                    UserID = SharedStatuses.Taarrof.TaarrofUser.ID,
                    IntroText = UserIntro,

                };

                var client = new RenbeBex.Services.CompleteProfileService.UserIntroductionClient();
                var response = await client.InsertUserIntroductionAsync(item);

                bool isValid = await SharedCommands.CheckApiResponse(response,
                        "OPP00|RES00|RES-1|RES02", null, null, true, true, null, null);

                if (isValid)
                {
                    await UserDialogs.Instance.NewAlertAsync(new Acr.UserDialogs.AlertConfig
                    {
                        Title = "",
                        Message = TranslateExtension.Translate("Introduction has been added."),
                        OkText = TranslateExtension.Translate("Done")
                    });
                    // Runs only after the alert is dismissed; the delay follows the pop.
                    await SharedStatuses.NavigationService.PopAsync();
                    await Task.Delay(TimeSpan.FromSeconds(2));
                }

                return 0;
            }, true, null, null, true);
        }
    }
}
