/*
 * A BoxView whose appearance comes from its paired XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.UserControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LineSeperator : BoxView
    {
        public LineSeperator()
        {
            // Applies the XAML-set properties; without this call, BoxView defaults remain.
            InitializeComponent();
        }
    }
}
