/*
 * Page that displays a ResultDTO by binding its XAML controls to it.
 */
using RenbeBex.Services.Kangaroo.Contracts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Kangaroo
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ResultView : ContentPage
	{

		public ResultView(ResultDTO vm)
		{
			InitializeComponent();
			// Set after InitializeComponent so the loaded bindings resolve against this object.
			BindingContext = vm;
		}
	}
}
