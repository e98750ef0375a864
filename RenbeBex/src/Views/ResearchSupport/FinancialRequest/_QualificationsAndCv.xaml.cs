using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.ResearchSupport.FinancialRequest
{
    /// <summary>The CV and work experience of a financial request's second step.</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _QualificationsAndCv : StackLayout
    {
        public _QualificationsAndCv()
        {
            InitializeComponent();
        }
    }
}
