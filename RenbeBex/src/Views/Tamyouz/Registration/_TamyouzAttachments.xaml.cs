/*
 * Code-behind for a StackLayout whose XAML markup is compiled at build time instead of parsed at
 * runtime.
 */
namespace RenbeBex.Views.Tamyouz.Registration
{
    [Xamarin.Forms.Xaml.XamlCompilationAttribute(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class _TamyouzAttachments : global::Xamarin.Forms.StackLayout
    {
        public _TamyouzAttachments()
        {
            // Builds the children declared in the paired XAML; named elements are only usable
            // after this call.
            InitializeComponent();
        }
    }
}
