/*
 * Code-behind for a StackLayout compiled from XAML; its constructor only loads the markup-defined
 * layout.
 */
using RenbeBex.Models;
using System.Xml.Serialization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _SearchTypeManage : StackLayout {
        public _SearchTypeManage() {
            // Builds the child views declared in the paired XAML.
            InitializeComponent();
        }
    }
}
