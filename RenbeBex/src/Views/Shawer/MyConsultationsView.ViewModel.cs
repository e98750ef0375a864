/*
 * Adds to this StackLayout-based view a private field holding a MyConsultationsViewModel.
 */
using RenbeBex.Helpers;
using RenbeBex.Models;
using RenbeBex.Resources;
using RenbeBex.Services;
using RenbeBex.ViewModels.Shawer;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Shawer
{
    public partial class MyConsultationsView : StackLayout
    {
        /// <summary>
        /// Private by default and null until something assigns it.
        /// </summary>
        MyConsultationsViewModel ViewModel;
    }
}
