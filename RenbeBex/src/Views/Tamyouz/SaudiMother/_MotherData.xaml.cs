/*
 * A StackLayout view whose child controls are declared in compiled XAML and built by its
 * constructor.
 */
using RenbeBex.MarkupExtension;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeBex.CustomRender;

namespace RenbeBex.Views.Tamyouz.SaudiMother
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _MotherData : StackLayout
	{
		#region Fields
		#endregion

		#region Ctors
		public _MotherData ()
		{
			// Builds the children declared in the XAML; without this call the layout stays empty.
			InitializeComponent ();
		}
		#endregion
	}
}
