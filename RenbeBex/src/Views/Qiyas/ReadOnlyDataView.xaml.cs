/*
 * Code-behind for a StackLayout whose children are declared in compiled XAML.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Qiyas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReadOnlyDataView : StackLayout
    {
        public ReadOnlyDataView()
        {
            // Builds the XAML-declared children; they are unavailable until this call runs.
            InitializeComponent();
        }
    }
}
