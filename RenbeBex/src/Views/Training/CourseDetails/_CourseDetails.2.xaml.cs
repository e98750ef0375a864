/*
 * A StackLayout view whose XAML is compiled at build time; construction just loads that markup.
 */
using FFImageLoading.Svg.Forms;
using RenbeBex.Helpers;
using PubSub;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Training.CourseDetails
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _CourseDetails : StackLayout
    {
        
        public _CourseDetails()
        {
            // Builds the XAML-declared children, so they exist only after this call.
            InitializeComponent();
        }
    }
}
