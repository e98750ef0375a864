/*
 * Code-behind for a StackLayout whose XAML is compiled at build time and loaded when constructed.
 */
using System.Runtime.CompilerServices;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Training.BrowseCourses
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _AvailableTracks : StackLayout
    {
        public _AvailableTracks()
        {
            // The generated InitializeComponent builds the child views from the XAML; without it
            // the layout stays empty.
            InitializeComponent();
        }
    }
}
