/*
 * Fills education pickers from shared profile constants when the page appears, after a delay that
 * depends on the view mode. Add mode waits 100 ms and loads the age list, while the other mode
 * waits 3000 ms and preselects a social qualification.
 */
using EvvalixApp;
using EvvalixApp.HelpersReference;
using EvvalixApp.ViewModels;
using Plugin.InputKit.Shared.Controls;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.Followups.FollowUpEducation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddEducationView : ContentPage
    {
        async Task WaitAndExecute(int milliseconds, System.Action action)
        {
            await Task.Delay(milliseconds);

            action();
        }
        protected override async void OnAppearing()
        {
            // The action runs only after the await finishes, so combo setup happens after the
            // delay.
            await WaitAndExecute(IsAddView ? 100 : 3000, () =>
            {
                SocialDegreeCombo.ItemsSource = App.me.Settings.CompeleteProfileAllData.allConstants.SocialQualifications;
                if (IsAddView)
                {
                    EducationAgeCombo.ItemsSource = App.me.Settings.CompeleteProfileAllData.allConstants.child_ages;
                    // On iOS the first age is preselected, which requires child_ages to be
                    // non-empty.
                    if(Device.RuntimePlatform == Device.iOS)
                     EducationAgeCombo.SelectedItem = App.me.Settings.CompeleteProfileAllData.allConstants.child_ages[0];
                }
                else
                {

                    // Index 2 needs at least three qualifications, or this throws.
                    SocialDegreeCombo.SelectedItem = App.me.Settings.CompeleteProfileAllData.allConstants.SocialQualifications[2];

                }
            });
            // Because of the await above, the base call runs only after the delayed setup.
            base.OnAppearing();
        }
    }
}
