/*
 * A StackLayout save control whose constructors load the XAML layout, then optionally replace the
 * label's text and tint it royal blue when enabled or light gray when disabled.
 */
using RenbeBex;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Tamyouz.Registration
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class _SaveButton : StackLayout
	{
		/// <summary>
		/// Leaves the label's text and color as the XAML markup defines them.
		/// </summary>
		public _SaveButton()
		{
			InitializeComponent();
		}
		public _SaveButton(bool isEnabled)
		{
			InitializeComponent();

			// Only the label color reflects the flag; the layout's own IsEnabled property is not
			// changed here.
			if (isEnabled)
				LblSave.TextColor = Color.RoyalBlue;
			else
				LblSave.TextColor = Color.LightGray;
		}
		public _SaveButton(bool isEnabled, string text)
		{
			InitializeComponent();
			LblSave.Text = text;

			if (isEnabled)
				LblSave.TextColor = Color.RoyalBlue;
			else
				LblSave.TextColor = Color.LightGray;
		}
	}
}
