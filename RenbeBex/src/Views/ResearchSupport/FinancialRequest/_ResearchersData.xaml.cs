using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.ResearchSupport.FinancialRequest
{
    /// <summary>The researchers of a team request, with adding one and sending the request.</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ResearchersData : StackLayout
    {
        public _ResearchersData()
        {
            InitializeComponent();
        }
    }
}
