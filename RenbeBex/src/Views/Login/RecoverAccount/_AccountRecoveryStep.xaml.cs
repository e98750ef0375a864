/*
 * Replaces this view's content with the recovery step view that matches the recovery method of an
 * AccountRecoveryVm binding context, choosing again each time the binding context changes.
 */
using System;
using RenbeBex.Models.Login;
using RenbeBex.ViewModels.Login;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Login.RecoverAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _AccountRecoveryStep : ContentView
    {
        public _AccountRecoveryStep()
        {
            InitializeComponent();

            // The handler runs on every later binding context assignment, so the step is rebuilt
            // whenever a new view model arrives.
            BindingContextChanged += _SelectRecoveryMethod_BindingContextChanged;
        }

        void _SelectRecoveryMethod_BindingContextChanged(object sender, EventArgs e)
        {
            var bindingContext = BindingContext as AccountRecoveryVm;

            // A null context or one of another type leaves the current Content in place.
            if (bindingContext is null)
                return;

            // A method not matched below also leaves Content unchanged.
            switch (bindingContext.RecoveryMethodType)
            {
                case RecoveryMethodType.Birthdate:
                    Content = new _AccountRecoveryBirthdate();
                    break;

                // Email and Mobile share the same send-code view.
                case RecoveryMethodType.Email:
                    Content = new _AccountRecoverySendCode();
                    break;

                case RecoveryMethodType.Mobile:
                    Content = new _AccountRecoverySendCode();
                    break;

                case RecoveryMethodType.NoIdentity:
                case RecoveryMethodType.Identity:
                    Content = new _IdentityVerificationRequest();
                    break;
            }
        }
    }
}
