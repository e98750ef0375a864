/*
 * Code-behind for a reusable content view whose layout is defined in its paired XAML markup.
 */
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Bebras.StudentRegistration {
	[global::Xamarin.Forms.Xaml.XamlCompilation(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class _StudentSchool : global::Xamarin.Forms.ContentView {
		public _StudentSchool() {
			// Builds the view's controls from the XAML; named elements stay null until this call
			// runs.
			InitializeComponent();
		}
	}
}
