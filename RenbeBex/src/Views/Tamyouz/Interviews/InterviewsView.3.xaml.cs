using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Tamyouz.Interviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InterviewsView : ContentPage
    {
	}
}
