/*
 * A Xamarin.Forms page that binds the view model passed to its constructor and awaits its
 * LoadMyCourses each time the page appears.
 */
using RenbeBex.ViewModels.Training;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Training.StudentRequests
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ParticipationRequests : ContentPage
    {
        public ParticipationRequests(ParticipationRequestsVm vm)
        {
            InitializeComponent();
            BindingContext = vm;
            Appearing += ParticipationRequests_Appearing;
        }

        private async void ParticipationRequests_Appearing(object sender, System.EventArgs e)
        {
            // If BindingContext was later set to null or another type, nothing loads.
            if (BindingContext is ParticipationRequestsVm vm)
            {
                await vm.LoadMyCourses();
            }
        }
    }
}
