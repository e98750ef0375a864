/*
 * Code-behind for a StackLayout whose children are declared in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Login.RecoverAccount
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class _AccountRecoverySendCode : StackLayout
	{
		public _AccountRecoverySendCode()
		{
			// Without this call, the layout would have none of its XAML-declared children.
			InitializeComponent();
		}
	}
}
