/*
 * A Xamarin.Forms content view whose layout is declared in compiled XAML; the code-behind adds no
 * logic of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;
using RenbeBex.Behaviors;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Extensions;
using RenbeBex.CustomRender;
using RenbeBex.Models.Ibda;

namespace RenbeBex.Ibda.Volunteers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _AcademicData : ContentView
    {
        public _AcademicData()
        {
            // Builds the children declared in the XAML, so it must run before any named element is
            // used.
            InitializeComponent();
        }
    }
}
