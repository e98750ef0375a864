/*
 * Code-behind for a content view with build-time compiled XAML; it only loads its markup.
 */
using RenbeBex.Services.General;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda.ProjectData
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _AddProjectAttachments : ContentView
    {
        public _AddProjectAttachments()
        {
            // Named XAML elements are null until this call builds the view.
            InitializeComponent();
        }
    }
}
