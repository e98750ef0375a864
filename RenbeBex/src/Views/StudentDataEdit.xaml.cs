/*
 * Hosts a modal Xamarin.Forms page for editing student data, bound to a StudentDataEditVM whose
 * data is loaded asynchronously whenever the binding context is set. The edit-type constructor
 * shows one of four step sections and presets the view model's IsConfirmed. While visible, the
 * page listens for "Confirmed" and "BankTypeSelected" messages from its own view model.
 * "Confirmed" closes the modal and raises OnDataConfimred, and "BankTypeSelected" resets three
 * yes/no selectors.
 */
using RenbeBex.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
using RenbeBex.Views.Tamyouz.Registration;

namespace RenbeBex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentDataEdit : ContentPage
    {
        /// <summary>
        /// Raised with no arguments after this modal page has been popped in ConfirmedChanged.
        /// </summary>
        public event DataConfimred OnDataConfimred;
        public StudentDataEdit()
        {
            try
            {
                BindingContext = new StudentDataEditVM();

                InitializeComponent();
            }
            catch (Exception ex)
            {
            }
        }

        public StudentDataEdit(DataEditType editType, StudentDataEditVM viewModel)
        {
            try
            {
                // Set before BindingContext so the edit type is already on the view model when
                // InitializeDataAsync is queued.
                viewModel.CurrentEditType = editType;

                BindingContext = viewModel;

                InitializeComponent();

                // Only the section matching editType stays visible. Bank sets IsConfirmed to
                // false, and the other three cases set it to true.
                switch (editType)
                {
                    case DataEditType.Communication:
                        StepEducation.IsVisible = false;
                        StepBank.IsVisible = false;
                        StepParent.IsVisible = false;
                        StepCommunication.IsVisible = true;
                        viewModel.IsConfirmed = true;
                        break;
                    case DataEditType.Education:
                        StepEducation.IsVisible = true;
                        StepBank.IsVisible = false;
                        StepParent.IsVisible = false;
                        StepCommunication.IsVisible = false;
                        viewModel.IsConfirmed = true;
                        break;
                    case DataEditType.Bank:
                        StepEducation.IsVisible = false;
                        StepBank.IsVisible = true;
                        StepParent.IsVisible = false;
                        StepCommunication.IsVisible = false;
                        viewModel.IsConfirmed = false;
                        break;
                    case DataEditType.Parent:
                        StepEducation.IsVisible = false;
                        StepBank.IsVisible = false;
                        StepParent.IsVisible = true;
                        StepCommunication.IsVisible = false;
                        viewModel.IsConfirmed = true;
                        // Queues the same selector reset that a "BankTypeSelected" message
                        // triggers.
                        BankTypeChanged(false);
                        break;
                }

            }
            catch (Exception ex)
            {
            }
        }
        #region HPC
        public StudentDataEdit(string pageTitle)
        {
            BindingContext = new StudentDataEditVM();

            InitializeComponent();

            // TitleBar exists only after InitializeComponent, so the title is set last.
            TitleBar.Title = pageTitle;
        }
        #endregion
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (BindingContext == null)
                return;

            // The load is posted to the main thread, so it runs after the constructor that
            // assigned BindingContext has finished, not inside it.
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (BindingContext is StudentDataEditVM viewModel)
                    await viewModel.InitializeDataAsync();
            });
        }

       
        protected override void OnAppearing()
        {
            base.OnAppearing();
           

            // Subscribe for events beacuse of popup popping
            MessagingCenter.Unsubscribe<StudentDataEditVM, bool>(this, "Confirmed");
            // Unsubscribing first keeps repeated OnAppearing calls, such as after a popup closes,
            // from registering duplicate handlers.
            MessagingCenter.Unsubscribe<StudentDataEditVM, bool>(this, "BankTypeSelected");
            // The source filter limits messages to this page's view model instance. If
            // BindingContext is not a StudentDataEditVM, the filter is null and any sender is
            // accepted.
            MessagingCenter.Subscribe<StudentDataEditVM, bool>(this, "Confirmed", (s, isConfirmed) =>
            {
                ConfirmedChanged(isConfirmed);
            }, BindingContext as StudentDataEditVM);

            MessagingCenter.Subscribe<StudentDataEditVM, bool>(this, "BankTypeSelected", (s, isConfirmed) =>
            {
                BankTypeChanged(isConfirmed);
            }, BindingContext as StudentDataEditVM);

            SharedStatuses.ItemsSelectorIsPopup = true;
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        private void ConfirmedChanged(bool isConfimed)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // While I'm disappearing a DropDownList will be appeared, sets the flag to close it
                SharedStatuses.ItemsSelectorIsPopup = false;
                // My Disappearance
                UserDialogs.Instance.ShowLoading();
                // The page is popped before OnDataConfimred fires, so handlers run with the
                // previous page on top. The loading dialog spans both steps.
                await Application.Current.MainPage.Navigation.PopModalAsync();

                OnDataConfimred?.Invoke();

                UserDialogs.Instance.HideLoading();
            });
        }
        private void BankTypeChanged(bool isConfimed)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Each selector moves to its second item (index 1) whatever value isConfimed has.
                YesNoConfirm.MoveToItem2(YesNoConfirm.Items[1]);
                YesNoConfirm2.MoveToItem2(YesNoConfirm2.Items[1]);
                YesNoSaudiMother.MoveToItem2(YesNoSaudiMother.Items[1]);
            });
        }
        public Command GoBackCommand
        {
            get
            {
                // A new Command is built on every read of this property. The pop is posted to the
                // main thread from inside the command action.
                return new Command(new Action(async () =>
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            await Application.Current.MainPage.Navigation.PopModalAsync();
                        }
                        catch (Exception ex)
                        {

                        }
                    });
                }));
            }
        }

    }
}
