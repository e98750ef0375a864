/*
 * Code-behind for a StackLayout whose XAML is compiled at build time; its constructor only loads
 * that markup.
 */
using RenbeBex.CustomRender;
using RenbeBex.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using System.Runtime.CompilerServices;
using RenbeBex.ViewModels;
using RenbeBex.UserControls;

namespace RenbeBex.Views.Tamyouz.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _TamyouzPersonalDataEdit : StackLayout
    {
        public _TamyouzPersonalDataEdit()
        {
            // Builds the child views declared in the XAML; named elements are null until this
            // call.
            InitializeComponent();
        }
    }
}
