/*
 * Code-behind for a StackLayout whose content comes entirely from its compiled XAML markup.
 */
using RenbeBex.Services;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Login.RecoverAccount
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class _IdentityVerificationRequest : StackLayout {
		public _IdentityVerificationRequest() {
			// Builds the child views declared in XAML; they do not exist before this call.
			InitializeComponent();
		}
	}
}
