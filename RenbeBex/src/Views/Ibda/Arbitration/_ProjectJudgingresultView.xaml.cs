/*
 * Keeps three check boxes acting as a single choice and mirrors that choice into the view model's
 * CurrentArbitration.IsNominatedforIbdaFinalFair: cBoxNotApplicable writes 0, cBoxScientific
 * writes 1, cBoxMedical writes 2, and null when none is checked. Each handler clears the other two
 * boxes when its own box becomes checked, so at most one box stays checked.
 */
using RenbeBex.Services.CommonContracts;
using RenbeBex.UserControls;
using RenbeBex.ViewModels.Ibda;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda.Arbitration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class _ProjectJudgingresultView : ContentView
    {
        public _ProjectJudgingresultView()
        {
            InitializeComponent();
        }
        void SelectionGroup_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var viewModel = (ArbitrationVm)BindingContext;
        }
        private void cBoxScientific_CheckedChanged(object sender, EventArgs e)
        {
            // BindingContext must be an ArbitrationVm; any other type throws InvalidCastException
            // here.
            var viewModel = (ArbitrationVm)BindingContext;

            if (cBoxScientific.IsChecked)
            {
                viewModel.CurrentArbitration.IsNominatedforIbdaFinalFair = 1;
                // Clearing the other boxes can run their handlers. Because this box stays checked,
                // their all-cleared test fails and the 1 written above is kept.
                cBoxMedical.IsChecked = false;
                cBoxNotApplicable.IsChecked = false;
            }
            // Reached when the user unchecks this box with no other box checked, so the field
            // returns to null.
            if (!cBoxMedical.IsChecked && !cBoxScientific.IsChecked && !cBoxNotApplicable.IsChecked)
            {
                viewModel.CurrentArbitration.IsNominatedforIbdaFinalFair = null;
            }
        }

        private void cBoxMedical_CheckedChanged(object sender, EventArgs e)
        {
            var viewModel = (ArbitrationVm)BindingContext;

            if (cBoxMedical.IsChecked)
            {
                // Same pattern as the scientific handler, with value 2.
                viewModel.CurrentArbitration.IsNominatedforIbdaFinalFair = 2;
                cBoxScientific.IsChecked = false;
                cBoxNotApplicable.IsChecked = false;
            }
            if (!cBoxMedical.IsChecked && !cBoxScientific.IsChecked && !cBoxNotApplicable.IsChecked)
            {
                viewModel.CurrentArbitration.IsNominatedforIbdaFinalFair = null;
            }
        }
        private void cBoxNotApplicable_CheckedChanged(object sender, EventArgs e)
        {
            var viewModel = (ArbitrationVm)BindingContext;

            if (cBoxNotApplicable.IsChecked)
            {
                // Ticking this box after cBoxMedical moves the value from 2 to 0 and clears
                // cBoxMedical.
                viewModel.CurrentArbitration.IsNominatedforIbdaFinalFair = 0;//no
                cBoxMedical.IsChecked = false;
                cBoxScientific.IsChecked = false;
            }
            // The null reset happens only when all three boxes are cleared.
            if (!cBoxMedical.IsChecked && !cBoxScientific.IsChecked && !cBoxNotApplicable.IsChecked)
            {
                viewModel.CurrentArbitration.IsNominatedforIbdaFinalFair = null;
            }
        }

    }
}
