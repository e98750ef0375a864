/*
 * Code-behind for a StackLayout panel whose layout is declared in XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Qiyas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _GradesExplainPanel : StackLayout
    {
        public _GradesExplainPanel()
        {
            // Builds the child views declared in the XAML, so they exist before anything uses
            // them.
            InitializeComponent();            
        }       
    }
}
