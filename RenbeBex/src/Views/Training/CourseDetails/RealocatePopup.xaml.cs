/*
 * Shows a popup that hosts a TrainingViewCoursesViewPop built on the given realocation view model.
 * While it is visible, it marks the shared item selector as a popup and passes each
 * "BankDataSaved" message on as "BankDataSavedWizard". On disappearing it clears the shared popup
 * state and drops both subscriptions.
 */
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
		private readonly CoursesRealocationVm _vm;

		public RealocatePopup (CoursesRealocationVm vm)
		{
			InitializeComponent ();
			_vm = vm;
		
            LytContent.Children.Add(new TrainingViewCoursesViewPop(vm));
        }

        protected override void OnAppearing()
        {

            SharedStatuses.ItemsSelectorIsPopup = true;
            base.OnAppearing();
            // While shown, a saved bank account (the wizard's bank step) moves this wizard on.
            MessagingCenter.Subscribe<Application>(this, "BankDataSaved", s => MessagingCenter.Send(Application.Current, "BankDataSavedWizard"));
        }

        protected override void OnDisappearing()
        {
            SharedStatuses.ItemsSelectorIsPopup = false;
            // CurrentPopUp is cleared here but is not set anywhere in this class.
            SharedStatuses.CurrentPopUp = null;
            // A closed wizard no longer reacts to a later saved bank account.
            MessagingCenter.Unsubscribe<Application>(this, "BankDataSaved");
            // Drops the view model's own subscription to the passed-on message, which this class
            // never creates.
            MessagingCenter.Unsubscribe<Application>(_vm, "BankDataSavedWizard");
            base.OnDisappearing();
        }

        private void Button_OnClicked(object sender, EventArgs e)
        {
            // The close request is not awaited.
            SharedStatuses.NavigationService.PopPopupAsync();
        }
    }
}
