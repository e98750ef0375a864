/*
 * A Xamarin.Forms content view whose layout comes from its XAML, compiled at build.
 */
namespace RenbeBex.Views.Ibda.ProjectData {


[Xamarin.Forms.Xaml.XamlCompilationAttribute(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
public partial class _AddProjectResearchPaper : Xamarin.Forms.ContentView {

public _AddProjectResearchPaper() {
// Builds the XAML-declared content before anything uses it.
InitializeComponent();
}
}
}
