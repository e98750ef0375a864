/*
 * Code-behind for a StackLayout view whose XAML markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Scholarship.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ScholarshipRegistrationEdit : StackLayout
    {
        public _ScholarshipRegistrationEdit()
        {
            // Builds the child views declared in the paired XAML; named elements stay null until
            // then.
            InitializeComponent();
        }
    }
}
