/*
 * Code-behind for a view in the new exemption request steps: after its XAML loads, it binds the
 * view to itself and gives five named controls each a pair of special values.
 */
using RenbeBex.ViewModels.Training;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Training.NewExemptionRequest
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ExemptionStep : ContentView
    {
        public _ExemptionStep()
        {
            InitializeComponent();
            // Runs after InitializeComponent, because the named controls it sets are only created
            // there.
            InitializeSpecialValues();
        }

        private void InitializeSpecialValues()
        {
            ThisView.BindingContext = this;
            IsFamiliesRegisteredInSocialSecurity.SpecialValues = new Tuple<int, int>(11, 10);
            IsRelatedToCharities.SpecialValues = new Tuple<int, int>(13, 12);
            IsSonsOfMartyrs.SpecialValues = new Tuple<int, int>(15, 14);
            IsHavingLegalStatusAsInsolvencyInstrument.SpecialValues = new Tuple<int, int>(17, 16);
            IsRelatedTheFollowingcategories.SpecialValues = new Tuple<int, int>(19, 18);
        }
    }
}
