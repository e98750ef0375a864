/*
 * Typing in the mobile or email entry sets the matching nullable flag on the shared user,
 * MobileActivation or EmailActivation, to false.
 */
using System;
using RenbeBex.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Account.EditUserData
{
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class EditUserDataView : ContentPage
    {
        public EditUserDataView()
        {
            InitializeComponent();
            // The handlers are attached after InitializeComponent, because the named entries exist
            // only once the XAML has loaded.
            this.MobileNumber.TextChanged += this.MobileNumber_TextChanged;
            this.TxtEmail.TextChanged += this.TxtEmail_TextChanged;
        }

        private void TxtEmail_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Each text change resets the flag, and any exception is swallowed so that typing
                // goes on.
                SharedStatuses.Ibda.IbdaUser.SetPropertye<bool?>("EmailActivation", false);
            }
            catch (Exception)
            {
                //  ignored
            }
        }
        private void MobileNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                SharedStatuses.Ibda.IbdaUser.SetPropertye<bool?>("MobileActivation", false);
            }
            catch (Exception)
            {
                //  ignored
            }
        }
    }
}
