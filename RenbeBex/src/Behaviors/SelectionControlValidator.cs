using System;
using RenbeBex.Helpers;
using RenbeBex.UserControls;
using Xamarin.Forms;

namespace RenbeBex.Behaviors
{
    /// <summary>Marks a picker (item, date or file) red until something is chosen.</summary>
    public class SelectionControlValidator : ValidationBehaviorBase<SelectionControl>
    {
        private SelectionControl _control;

        protected override void OnAttachedTo(SelectionControl control)
        {
            _control = control;
            control.SelectedItemChanged += Validate;
            control.BindingContextChanged += OnBindingContextChanged;
            base.OnAttachedTo(control);
        }

        protected override void OnDetachingFrom(SelectionControl control)
        {
            control.SelectedItemChanged -= Validate;
            control.BindingContextChanged -= OnBindingContextChanged;
            base.OnDetachingFrom(control);
        }

        /// <summary>
        /// The control's binding context is copied here so that bindings on this behaviour reach
        /// the control's view model.
        /// </summary>
        private void OnBindingContextChanged(object sender, EventArgs e) => BindingContext = _control.BindingContext;

        protected override void IsValidChanged()
        {
            // This grey matches EnhancedEntry's default border colour.
            if (_control != null) _control.BorderColor = IsValid ? Color.FromHex("#dee2e6") : UiHelper.Red;
        }

        protected override void Validate()
        {
            if (_control == null) return;
            // Flipping first means one of the two assignments always changes IsValid.
            IsValid = !IsValid;
            IsValid = _control.IsItemSelected;
        }
    }
}
