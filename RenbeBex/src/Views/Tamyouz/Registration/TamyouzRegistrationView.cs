/*
 * Sets up a wizard page for a registration view model by picking which save button appears before
 * the title. It also announces the registration to message subscribers. An absent or editable
 * registration gets a button that runs the view model's StepSaveCommand. A read-only one gets a
 * button whose tap only shows an alert. Three seconds after construction, one MessagingCenter
 * message carrying the registration is sent on the main thread.
 */
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.TamayuzService;
using RenbeBex.Views;
using RenbeBex.Views.Service;
using System;
using Xamarin.Forms;
using XamForms.Controls;
using static RenbeBex.Localization.AppResources;

namespace RenbeBex.Views.Tamyouz.Registration
{
    public class TamyouzRegistrationView : NewWizardContainerView
    {
        public TamyouzRegistrationView(TamyouzRegistrationVm registrationVm) : base(registrationVm)
        {

            // A null Registration counts as editable, so a registration not yet created still gets
            // the working save button.
            if (registrationVm.Registration == null || !registrationVm.Registration.IsReadOnly)
            {

                var saveButton = new _SaveButton();
                // If Vm is not a TamyouzRegistrationVm, the cast yields null and the tap is bound
                // to no command.
                XamEffects.Commands.SetTap(saveButton, (Vm as TamyouzRegistrationVm)?.StepSaveCommand);
                ViewBeforeTitle = saveButton;

            }
            else
            {
                var disabledSaveButton = new _SaveButton(false);
                // Read-only registrations still get a tappable button, routed to the alert command
                // instead of saving.
                XamEffects.Commands.SetTap(disabledSaveButton, DisabledSaveCommand);
                ViewBeforeTitle = disabledSaveButton;
            }



            Device.StartTimer(TimeSpan.FromSeconds(3),
                
                   ()
                   =>
                   {
                       // Marshalled to the main thread so subscribers can touch UI. The payload is
                       // this view model's Registration, or a new empty Registeration when it is null.
                       Device.BeginInvokeOnMainThread(()=> 

                       MessagingCenter.Send(

                       Application.Current,
                       "TamayozUpdateYesNo",
                       registrationVm.Registration ?? new Services.TamayuzService.Contracts.Registeration()
                       )
                       );
                     
                       // Returning false makes Device.StartTimer run this callback once rather
                       // than repeating every three seconds.
                       return false;
                       
                   });
        }

        /// <summary>
        /// Each read builds a new AsyncCommand instance.
        /// </summary>
        public IAsyncCommand DisabledSaveCommand
        {
            get
            {
                return new AsyncCommand(
                 async () =>
                 {
                     // The alert has no title and a translated OK button.
                     await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync("عذراً لا يمكن التعديل على بيانات التسجيل",
                               null,
                               TranslateExtension.Translate("OK"));
                 });

            }
        }

    }
}
