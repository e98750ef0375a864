/*
 * A StackLayout whose children are defined in XAML compiled at build time.
 */
namespace RenbeBex.Views.InternationalPrograms.Payment {
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class _RefundRequestView : StackLayout {
		
		public _RefundRequestView() {
			// Builds the XAML-declared children of this layout.
			this.InitializeComponent();
		}
	}
}
