using RenbeBex.Common;
using RenbeBex.Services.General;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeBex;
using RenbeBex.CustomRender;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.General;
using RenbeBex.UserControls;
namespace RenbeBex.Views.Sofraa.Registration
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class _ExemptionStep : ContentView
	{
		public _ExemptionStep ()
		{
			InitializeComponent ();
		}
		private void IsYesPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Other YesNoSelection property changes are ignored.
			if(e.PropertyName == nameof(YesNoSelection.IsYes))
			{
				var vm = BindingContext as RegistrationViewModel; 
				// Any "yes" among the four answers sets both flags. All "no" or unanswered clears
				// them, overwriting the partial-exemption answer bound to NeedExamption.
				var show = vm.NeedExamption = vm.ExemptModel.IsFamiliesRegisteredInSocialSecurity == true
												|| vm.ExemptModel.IsHavingLegalStatusAsInsolvencyInstrument == true
												|| vm.ExemptModel.IsRelatedToCharities == true
												|| vm.ExemptModel.IsSonsOfMartyrs == true;
				vm.ShowExamption = show;
			}
		}
	}
}
