/*
 * Picks the identity-verification view to show: whenever the binding context changes, the content
 * is replaced by a has-identity or no-identity view based on the registration data.
 */
using RenbeBex.ViewModels.Registration;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _IdentityVerification : ContentView
    {
        public _IdentityVerification()
        {
            InitializeComponent();
            BindingContextChanged += _EmailVerification_BindingContextChanged;

        }

        private void _EmailVerification_BindingContextChanged(object sender, EventArgs e)
        {
            var registrationVm = BindingContext as RegistrationVm;
            // A null context or one that is not a RegistrationVm falls through to the no-identity
            // view. Each change builds a new child view.
            if (registrationVm != null && registrationVm.RegistrationData.HasIdentity)
                Content = new _HasIdentityVerification();
            else
                Content = new _NoIdentityVerification();
        }

    }
}
