/*
 * A StackLayout whose child views are defined in its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Shawer.Registration
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class _SuccessSendConsultation : StackLayout
	{
		public _SuccessSendConsultation ()
		{
			// Builds the child views declared in the matching XAML.
			InitializeComponent ();
		}
	}
}
