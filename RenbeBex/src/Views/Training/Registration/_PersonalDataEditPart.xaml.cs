/*
 * A content view whose controls and layout all come from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Training.Registration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _PersonalDataEditPart : ContentView
    {
        public _PersonalDataEditPart()
        {
            // Builds the controls declared in the paired XAML.
            InitializeComponent();
        }
    }
}
