/*
 * Page for editing an exemption request for one registration id. Each time it appears, it resets
 * the bound view model to that id, enables editing, and loads the exemption data. Submitting saves
 * through the view model inside a service-call wrapper and, on success, shows a thank-you page in
 * place of the top page.
 */
using RenbeBex.Views.Service;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeBex.Services;
using RenbeBex.Services.Sofraa;
using RenbeBex.Helpers;
using RenbeBex.Views.Sofraa.Registration;
using RenbeBex.UserControls;

namespace RenbeBex.Views.InternationalPrograms.MyRequests
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ExemptionRequestEditorPage : ContentPage
	{
        private readonly int registrationId;

		public ExemptionRequestEditorPage (int registrationId)
		{
			InitializeComponent ();
            this.registrationId = registrationId;
		}
        /// <summary>
        /// The cast throws if BindingContext is not a RegistrationViewModel.
        /// </summary>
        RegistrationViewModel ViewModel => (RegistrationViewModel)BindingContext;
        protected async override void OnAppearing()
        {
            // A fresh DTO holding only the id replaces any earlier model on every appearance,
            // before the reload.
            ViewModel.RegistrationModel = new RegistrationDto { RegistrationId = registrationId };
            ViewModel.IsEditEnabled = true;
            ViewModel.IsStepEditor = true;
            await ViewModel.LoadExemptAsync();
            
        }

        /// <summary>
        /// Each read of this property builds a new command.
        /// </summary>
        public AsyncCommand SubmitCommand => new AsyncCommand(SubmitAsync);
        private async Task SubmitAsync()
        {
            await ServiceCaller.CallServiceFunction<int>(async () =>
            {
                if (await ViewModel.SaveExemptiontAsync())
                {
                    var thankYouPage = new ThankYouPage("تم الارسال بنجاح", "العودة", "تم الارسال بنجاح");
                    await UiHelper.ReplaceTopPage(SharedStatuses.NavigationService, thankYouPage);
                }
                // SubmitAsync ignores this value.
                return 0;
            });
        }
    }
}
