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
				// Any "yes" among the four answers shows the partial-exemption question, answered
				// yes when it appears; all "no" or unanswered hides it and clears the answer. While
				// it stays shown, the user's answer (NeedExamption) is kept.
				var show = vm.ExemptModel.IsFamiliesRegisteredInSocialSecurity == true
												|| vm.ExemptModel.IsHavingLegalStatusAsInsolvencyInstrument == true
												|| vm.ExemptModel.IsRelatedToCharities == true
												|| vm.ExemptModel.IsSonsOfMartyrs == true;
				if (show != vm.ShowExamption)
					vm.NeedExamption = show;
				vm.ShowExamption = show;
			}
		}
	}
}
