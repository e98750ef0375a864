/*
 * Code-behind for a StackLayout whose content is declared in compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Tamyouz.CourseRequirements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _AddAttachments : StackLayout
    {
        public _AddAttachments()
        {
            // Builds the XAML-declared child views, which exist only after this call.
            InitializeComponent();
        }
    }
}
