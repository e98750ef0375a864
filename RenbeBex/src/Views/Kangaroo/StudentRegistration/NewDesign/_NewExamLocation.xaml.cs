/*
 * A reusable XAML content view with no logic beyond loading its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Kangaroo.StudentRegistration.NewDesign
{ 
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class _NewExamLocation : ContentView
  {
    public _NewExamLocation()
    {
      // Builds the controls declared in XAML; named elements stay unset before this call.
      InitializeComponent();
    }
  }
}
