/*
 * A Xamarin.Forms page that builds its compiled XAML layout and binds it to a supplied
 * upload-report view model.
 */
using RenbeBex.ViewModels.Training;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Training.BrowseCourses
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UploadReportPage : ContentPage
    {
        public UploadReportPage(UploadReportVm vm)
        {
            InitializeComponent();

            // Set after InitializeComponent so the XAML bindings resolve against this view model.
            BindingContext = vm;
        }
    }
}
