/*
 * A StackLayout view whose children are declared in its compiled XAML markup.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.ResearchSupport.DetailsPage
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class _PersonalDataResumeView : StackLayout
	{
		public _PersonalDataResumeView ()
		{
			// Builds the children declared in XAML; without this call the layout stays empty.
			InitializeComponent ();
		}
	}
}
