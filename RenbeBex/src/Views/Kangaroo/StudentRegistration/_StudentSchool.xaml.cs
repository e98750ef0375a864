/*
 * Backs a XAML-defined view whose constructor only loads that markup.
 */
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Kangaroo.StudentRegistration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _StudentSchool
    {
        public _StudentSchool()
        {
            // Named XAML elements stay null until this runs.
            InitializeComponent();
        }
    }
}
