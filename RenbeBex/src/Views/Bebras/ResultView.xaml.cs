/*
 * Displays a result page whose XAML bindings read from the ResultDTO passed to the constructor.
 */
using RenbeBex.Services.Kangaroo.Contracts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Bebras {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResultView : ContentPage {
        public ResultView(ResultDTO vm) {
            InitializeComponent();
            // XAML bindings that name no source of their own read from vm.
            BindingContext = vm;
        }
    }
}
