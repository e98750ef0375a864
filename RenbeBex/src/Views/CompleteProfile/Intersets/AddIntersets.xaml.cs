/*
 * Page where the user saves interest tags for the interest type chosen on a shared InterestsVm.
 * The save handler runs its work inside ServiceCaller.CallServiceFunction, stops with an alert
 * when no tags string exists, and otherwise sends the tags to UserInterestsClient. On a good
 * response it confirms and pops the page. A separate method ties the add button's visibility to
 * whether an interest type is selected.
 */
using RenbeBex.ViewModels.CompleteProfile;
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CompleteProfileService;
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.Intersets
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddIntersets : ContentPage
    {
        public AddIntersets(InterestsVm vm)
        {
            // The view model is assigned before InitializeComponent, so it is already set when the
            // page's XAML is loaded.
            InterestsVm = vm;
            InitializeComponent();
        }

        private readonly _Interests _interests;
        public InterestsVm InterestsVm { get; set; }

        private async void SaveIntersets_OnClicked(object sender, EventArgs e)
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var tagsString = InterestsVm.TagsString;
                // Only null is rejected here; an empty string still goes on to the service.
                if (tagsString == null)
                {
                    await UserDialogs.Instance.NewAlertAsync("Please enter at least one item.".Translate(), null, "OK".Translate());
                    return 0;
                }

                var userInterestClient = new UserInterestsClient();
                // The current user's ID fills three argument positions, and the selected type's Id
                // is cast to long.
                if (await SharedCommands.CheckApiResponse<int>(await userInterestClient.InsertUserIntresetsandTagsAsync(
                    SharedStatuses.Taarrof.TaarrofUser.ID, tagsString, (long)InterestsVm.InterestingType.Id, SharedStatuses.Taarrof.TaarrofUser.ID,SharedStatuses.Taarrof.TaarrofUser.ID)))
                {
                    await UserDialogs.Instance.NewAlertAsync(new AlertConfig()
                    {
                        Title = "",
                        Message = "Saved successfully.".Translate(),
                        OkText = "Done".Translate()
                    });
                    await SharedStatuses.NavigationService.PopAsync();
                    await Task.Delay(TimeSpan.FromSeconds(2));
                  
                }

                return 0;
            });
            
        }

        private void InterestingType_SelectedItemChanged()
        {
            // The add button stays hidden while no interest type is selected.
            BtnAddItem.IsVisible = InterestsVm.InterestingType != null;
        }
    }
}
