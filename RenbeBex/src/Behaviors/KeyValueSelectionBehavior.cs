/*
 * Marks a KeyValueSelection valid only while it has an item selected, rechecking on every
 * selection change and showing the result in the control's border color. The control is stored at
 * attach time, and its binding context is copied onto the behavior whenever it changes.
 */
using RenbeBex.Helpers;
using RenbeBex.UserControls;
using System;
using Xamarin.Forms;

namespace RenbeBex.Behaviors
{
    public class KeyValueSelectionBehavior : ValidationBehaviorBase<KeyValueSelection>
    {
        private KeyValueSelection _selectionControl;

        protected override void OnAttachedTo(KeyValueSelection selectionControl)
        {
            _selectionControl = selectionControl;
            _selectionControl.SelectedItemChanged += SelectionControlOnSelectedItemChanged;
            _selectionControl.BindingContextChanged += ChangeBindingContext;
            base.OnAttachedTo(selectionControl);
        }

        protected override void OnDetachingFrom(KeyValueSelection bindable)
        {
            // Unsubscribes from the control stored at attach time, not the one passed in.
            _selectionControl.SelectedItemChanged -= SelectionControlOnSelectedItemChanged;
            _selectionControl.BindingContextChanged -= ChangeBindingContext;
            base.OnDetachingFrom(bindable);
        }

        private void SelectionControlOnSelectedItemChanged()
        {
            Validate();
        }

        void ChangeBindingContext(object sender, EventArgs e)
        {
            BindingContext = ((KeyValueSelection)sender).BindingContext;
        }

        protected override void IsValidChanged()
        {
            _selectionControl.BorderColor = IsValid ? Color.FromHex("#dee2e6") : UiHelper.Red;
        }

        protected override void Validate()
        {
            // Flipping first makes IsValid take two values per run even when the selection state
            // is unchanged.
            IsValid = !IsValid;
            IsValid = _selectionControl.IsItemSelected;
        }
    }
}
