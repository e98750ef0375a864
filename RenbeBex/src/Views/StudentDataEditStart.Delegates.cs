/*
 * Declares a nested delegate type on the StudentDataEditStart page that takes no arguments and
 * returns nothing.
 */
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.UserControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views
{
    public partial class StudentDataEditStart : ContentPage
    {
        public delegate void DataConfimred();
    }
}
