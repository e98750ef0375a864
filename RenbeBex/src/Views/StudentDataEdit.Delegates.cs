using RenbeBex.ViewModels;
using Plugin.InputKit.Shared.Controls;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views
{
    /// <summary>
    /// Page to display the view.
    /// </summary>
    /// <seealso cref="Xamarin.Forms.ContentPage" />
    public partial class StudentDataEdit : ContentPage
    {
        /// <summary>
        /// Takes no arguments and returns nothing, so handlers receive no details about the
        /// confirmed data.
        /// </summary>
        public delegate void DataConfimred();        
    }
}
