/*
 * A StackLayout view whose content comes from its XAML markup, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.ResearchSupport.ConsultationRequest
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ConsultationPart : StackLayout
    {        
        public _ConsultationPart()
        {  
            // Loads the children declared in the paired XAML.
            InitializeComponent();
        }       
    }
    
}
