/*
 * A StackLayout view whose children and settings all come from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Scholarship.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ScholarshipRegistrationReadOnly : StackLayout
    {
        public _ScholarshipRegistrationReadOnly()
        {
            // Builds the XAML-declared content; without this call the layout stays empty.
            InitializeComponent();
        }
    }
}
