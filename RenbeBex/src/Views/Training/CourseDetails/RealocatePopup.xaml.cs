using System;

using RenbeBex.Services;
using RenbeBex.ViewModels.Training;
using RenbeBex.Views.Training.BrowseCourses;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Training.CourseDetails
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RealocatePopup : PopupPage
	{
		public RealocatePopup (CoursesRealocationVm vm)
		{
			InitializeComponent ();
		
            LytContent.Children.Add(new TrainingViewCoursesViewPop(vm));
        }

        protected override void OnAppearing()
        {

            // Set before base.OnAppearing so the embedded course list sees popup mode.
            SharedStatuses.ItemsSelectorIsPopup = true;
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            // Cleared on every dismissal, not only the button, so later selectors act as
            // non-popup.
            SharedStatuses.ItemsSelectorIsPopup = false;
            SharedStatuses.CurrentPopUp = null;
            base.OnDisappearing();
        }

        private void Button_OnClicked(object sender, EventArgs e)
        {
            SharedStatuses.NavigationService.PopPopupAsync();
        }
    }
}
