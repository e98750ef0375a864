/*
 * Compiled XAML content view for a registration step that exposes its binding context as the
 * registration view model.
 */
using RenbeBex.UserControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Sofraa.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _DesireStep : ContentView
    {
        public _DesireStep()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hard cast: null while BindingContext is unset, and throws InvalidCastException for any
        /// other type.
        /// </summary>
        public RegistrationViewModel ViewModel => (RegistrationViewModel)BindingContext;
    }
}
