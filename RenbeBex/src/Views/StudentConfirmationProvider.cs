/*
 * Shows a modal page asking the student to confirm their data, then routes the outcome: confirming
 * runs the command given at construction, and an edit request pushes an edit page. Both handlers
 * are attached inside OpenStudentDataConfirmationPage, so neither fires before it runs. Each UI
 * step is posted to the main thread behind a loading popup.
 */
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.UserControls;
using RenbeBex.Views.Tamyouz.Registration;
using System.Windows.Input;
using Xamarin.Forms;

namespace RenbeBex.Views
{
    public class StudentConfirmationProvider
    {
        readonly string title;

        public StudentConfirmationProvider(string title, ICommand onConfirmed = null)
        {
            this.title = title;
            // May be null, in which case confirming does nothing.
            OnConfirmedAction = onConfirmed;
        }

        ICommand OnConfirmedAction { get; set; }


        public void OpenStudentDataConfirmationPage()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await LoadingPopup.Show("جاري التحقق ...");

                var vm = new StudentDataConfirmationVM();

                // Data is loaded before the page is built, so the page receives an already filled
                // view model.
                await vm.InitializeDataAsync();

                var dataConfirmationPage = new StudentDataConfirmation(title, vm);

                // Each call builds a fresh page and subscribes these handlers to that instance
                // only.
                dataConfirmationPage.OnDataConfimred += DataConfirmationPage_OnDataConfimred;

                dataConfirmationPage.OnDataEditRequeted += DataConfirmationPage_OnDataEditRequeted;

                await NavigationService.PushModalAsync(dataConfirmationPage);

                // The popup stays up until the modal push has completed.
                await LoadingPopup.Hide();
            });
        }

        void DataConfirmationPage_OnDataEditRequeted()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // The flag is set before the edit page is pushed.
                CurrentAppUser.MawhoobConditionsAccepted = true;

                await LoadingPopup.Show(string.Empty);

                await NavigationService.PushAsync(new StudentDataEdit());


                await LoadingPopup.Hide();
            });
        }

        void DataConfirmationPage_OnDataConfimred()
        {
            // The command runs with a null parameter.
            OnConfirmedAction?.Execute(null);
        }

    }
}
