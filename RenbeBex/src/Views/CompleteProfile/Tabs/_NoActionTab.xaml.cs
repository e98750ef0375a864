/*
 * Defines a StackLayout view, compiled from XAML, whose only code loads its markup.
 */
namespace RenbeBex.Views.CompleteProfile.Tabs
{

    using RenbeBex.Helpers;
    using Xamarin.Forms.Xaml;
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _NoActionTab : Xamarin.Forms.StackLayout
    {
        public _NoActionTab()
        {
            // Builds the child elements declared in the paired XAML; without this call the layout
            // stays empty.
            InitializeComponent();
        }
    }
}
