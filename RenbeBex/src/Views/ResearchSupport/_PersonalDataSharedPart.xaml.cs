/*
 * Code-behind for a StackLayout view whose child elements are declared in XAML and compiled ahead
 * of time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using RenbeBex.Helpers;
using RenbeBex.Models;

namespace RenbeBex.Views.ResearchSupport
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _PersonalDataSharedPart : StackLayout
    {
        public _PersonalDataSharedPart()
        {
            // Builds the XAML-declared children; without this call the layout would stay empty.
            InitializeComponent();
        }
    }
}
