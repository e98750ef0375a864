/*
 * A XAML-compiled Xamarin.Forms view that takes its ExemptionRequestVm from the binding context
 * and offers a submit command that runs through ServiceCaller.
 */
using RenbeBex.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;

using Rg.Plugins.Popup.Extensions;
using RenbeBex.Helpers;
using RenbeBex.ViewModels.Training;
using System.Threading.Tasks;
using RenbeBex.Services;

namespace RenbeBex.Views.Training.NewExemptionRequest
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExemptionRequestEditorPage : ContentView
    {
        private readonly int trackId;
        public ExemptionRequestEditorPage()
        {
            InitializeComponent();
           
        }

        /// <summary>
        /// The cast runs on every read and throws if the binding context holds a different type.
        /// </summary>
        private ExemptionRequestVm ViewModel => (ExemptionRequestVm)BindingContext;
        

        protected async void OnAppearing()
        {

        }

        /// <summary>
        /// Every read of this property creates a new AsyncCommand that wraps SubmitAsync.
        /// </summary>
        public AsyncCommand SubmitCommand => new AsyncCommand(SubmitAsync);

        private async Task SubmitAsync()
        {
            var id = await ServiceCaller.CallServiceFunction(async () =>
            {
                return 0;
            }, true);
        }

    }

 
}
