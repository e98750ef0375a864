/*
 * Code-behind for a XAML content view whose constructor only loads its compiled layout.
 */
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Ibda.CentralExhibitions
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class _ProjectJudgingresultView : ContentView
	{
		public _ProjectJudgingresultView()
		{
			// Builds the XAML layout; named elements stay null until this call runs.
			InitializeComponent();
		}
	}
}
