/*
 * Lets the user answer a yes/no question and copies the answer into a view model. The constructor
 * queues view model creation and data loading on the main thread and binds the layout afterwards.
 * Each appearance sets the authentication header, colors the control by its current choice and
 * subscribes the handler, which stores the chosen value.
 */
using RenbeBex.Services;
using RenbeBex.ViewModels.Tamyouz;
using RenbeBex.Services.CommonContracts;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeBex.UserControls;
using RenbeBex.Helpers;

namespace RenbeBex.Views.Tamyouz.SaudiMother
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VerifySaudiMother : ContentPage
    {
        VerifySaudiMotherViewModel PageViewModel;
        public VerifySaudiMother()
        {
            InitializeComponent();
            Device.BeginInvokeOnMainThread(async () =>
            {
                PageViewModel = new VerifySaudiMotherViewModel();
                await PageViewModel.InitializeDataAsync();
                // Binding waits for the load, so the layout has no context until then.
                LytContent.BindingContext = PageViewModel;
            });
        }

        protected override void OnAppearing()
        {
            Device.BeginInvokeOnMainThread(async () => {
                await SharedStatuses.SetAuthenticationHeader();
                YesNoIsSaudi.SelectionColor = YesNoIsSaudi.SelectedItem.Id == 1 ? UiHelper.Green : UiHelper.Red;
                YesNoIsSaudi.ItemSelected += YesNoIsSaudi_ItemSelected;
            });
        }

        private void YesNoIsSaudi_ItemSelected(LookupValue obj)
        {
            PageViewModel.IsSaudiSelectedChoice = obj;

            // Only Id 1 sets the flag true; every other Id sets it false.
            if (obj.Id == 1)
            {
                PageViewModel.CurrentSaudiMother.SaudiMotherChk = true;
            }
            else
            {
                PageViewModel.CurrentSaudiMother.SaudiMotherChk = false;
            }
        }
    }
}
