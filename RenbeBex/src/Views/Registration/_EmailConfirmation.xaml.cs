/*
 * A StackLayout whose contents come from its compiled XAML markup, built when constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Registration
{
     [XamlCompilation(XamlCompilationOptions.Compile)]
     public partial class _EmailConfirmation : StackLayout
     {
          public _EmailConfirmation()
          {
               // Builds the XAML-declared children; any named elements stay null until this runs.
               InitializeComponent();
          }
     }
}
