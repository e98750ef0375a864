/*
 * Code-behind for a XAML view that recomputes whether an exemption is needed when a property
 * change named IsYes arrives.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.ComponentModel;
using RenbeBex.ViewModels;
using RenbeBex.ViewModels.Training;

namespace RenbeBex.Views.Training.NewExemptionRequest
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ExemptionStep : ContentView
    {
        public _ExemptionStep()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Is null when the binding context is not a TrainingViewCoursesVm, so the handler then
        /// does nothing.
        /// </summary>
        TrainingViewCoursesVm Context => BindingContext as TrainingViewCoursesVm;
        private void IsYesPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if ( Context == null)
                return;
            
            // Changes to any other property are ignored.
            if (e.PropertyName == "IsYes")
            {
                // Nullable answers compare with true, so null counts as no: one true answer sets
                // both flags true, otherwise both become false.
                Context.ShowExamption = Context.NeedExamption = Context.ExemptModel.IsFamiliesRegisteredInSocialSecurity == true ||
                                                                Context.ExemptModel.IsHavingLegalStatusAsInsolvencyInstrument == true ||
                                                                Context.ExemptModel.IsRelatedToCharities == true ||
                                                                Context.ExemptModel.IsSonsOfMartyrs == true;
            }
        }
    }
}
