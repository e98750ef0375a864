/*
 * Declares two parameterless, void-returning delegate types nested inside the
 * StudentDataConfirmation page's partial class.
 */
using Xamarin.Forms;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views
{
    public partial class StudentDataConfirmation : ContentPage
    {
        public delegate void DataConfimred();

        public delegate void DataEditRequeteded();

    }
}
