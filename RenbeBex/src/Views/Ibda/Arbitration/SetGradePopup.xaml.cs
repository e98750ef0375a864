/*
 * Lets the user edit the degree and note of an ArbitratorProjectCriteriaResults and either keep or
 * discard the changes. When the binding context arrives, the current values are saved. If the
 * popup closes without the button being pressed, those saved values are written back into the
 * entries. Pressing the button publishes a group-total change message and closes the popup.
 */
using System;
using RenbeBex.Services;
using RenbeBex.Services.IbdaService.Contracts;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda.Arbitration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SetGradePopup : PopupPage
    {
        /// <summary>
        /// This flag is never reset. Once it is set, later binding changes are not saved and
        /// closing does not restore the entries.
        /// </summary>
        private bool _buttonClicked;
        private string _oldDegree, _oldNote;
        public SetGradePopup()
        {
            InitializeComponent();
            BindingContextChanged += SetGradePopup_BindingContextChanged;
        }
        private void SetGradePopup_BindingContextChanged(object sender, EventArgs e)
        {
            if (BindingContext is not ArbitratorProjectCriteriaResults criteriaResults || _buttonClicked)
                return;
            
            _oldDegree = criteriaResults.Degree.ToString();
            _oldNote = criteriaResults.ProjectArbitratorNote;
        }
        protected override void OnDisappearing()
        {
            if (BindingContext is ArbitratorProjectCriteriaResults && !_buttonClicked)
            {
                DegreeEntry.Text = _oldDegree;
                NotesEntry.Text = _oldNote;
            }
            base.OnDisappearing();
        }
        void Button_OnClicked(object sender, EventArgs e)
        {
            if (BindingContext is ArbitratorProjectCriteriaResults criteriaResults)
            {
                PubSub.Hub.Default
                    .Publish(new ArbitrationGroupTotalChanged(criteriaResults.GroupName, criteriaResults));
            }

            // The flag is set before the popup is popped, so OnDisappearing keeps the edited
            // values instead of restoring the old ones.
            _buttonClicked = true;
            SharedStatuses.NavigationService.PopPopupAsync();
        }
        
    }
}
