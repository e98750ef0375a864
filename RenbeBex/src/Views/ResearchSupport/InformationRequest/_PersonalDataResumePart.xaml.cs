/*
 * Code-behind for a StackLayout whose content comes entirely from its compiled XAML.
 */
using Xamarin.Forms;
using System.Runtime.CompilerServices;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.ResearchSupport.InformationRequest
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _PersonalDataResumePart : StackLayout
    {
		public _PersonalDataResumePart ()
		{
			// Loads the XAML-declared children; without it the layout stays empty.
			InitializeComponent ();
		}
    }
}
