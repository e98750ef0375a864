/*
 * Overrides OnAppearing on the partial AddEducationView page so that it does nothing beyond the
 * base ContentPage behaviour.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeBex.ViewModels;
using RenbeBex.Services.CommonContracts;

namespace RenbeBex.Views.CompleteProfile.Followups.FollowUpEducation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddEducationView : ContentPage
    {
        protected override void OnAppearing()
        {
            // No page-specific work runs here when the page appears.
            base.OnAppearing();
        }
    }
}
