using System;
using RenbeBex.CustomRender;
using RenbeBex.Helpers;
using Xamarin.Forms;

namespace RenbeBex.Behaviors
{
    /// <summary>Checks an EnhancedEntry's text with ValidationFunction and colours its border.</summary>
    public class EntryValidatorBehavior : ValidationBehaviorBase<EnhancedEntry>
    {
        /// <summary>
        /// Until this is set, Validate returns early and the border keeps its colour.
        /// </summary>
        public static readonly BindableProperty ValidationFunctionProperty =
            BindableProperty.Create(nameof(ValidationFunction), typeof(Func<string, bool>), typeof(EntryValidatorBehavior));

        private EnhancedEntry _entry;

        public Func<string, bool> ValidationFunction
        {
            get => (Func<string, bool>)GetValue(ValidationFunctionProperty);
            set => SetValue(ValidationFunctionProperty, value);
        }

        protected override void OnAttachedTo(EnhancedEntry entry)
        {
            _entry = entry;
            entry.TextChanged += OnTextChanged;
            entry.BindingContextChanged += OnBindingContextChanged;
            base.OnAttachedTo(entry);
        }

        protected override void OnDetachingFrom(EnhancedEntry entry)
        {
            entry.TextChanged -= OnTextChanged;
            entry.BindingContextChanged -= OnBindingContextChanged;
            base.OnDetachingFrom(entry);
        }

        /// <summary>
        /// The entry's binding context is copied by hand so that bindings on this behaviour, such
        /// as ValidationFunction, resolve against the same view model.
        /// </summary>
        private void OnBindingContextChanged(object sender, EventArgs e) => BindingContext = _entry.BindingContext;

        private void OnTextChanged(object sender, TextChangedEventArgs e) => Validate();

        protected override void IsValidChanged()
        {
            // A valid value restores the same grey that EnhancedEntry uses as its default border
            // colour.
            if (_entry != null) _entry.BorderColor = IsValid ? Color.FromHex("#dee2e6") : UiHelper.Red;
        }

        protected override void Validate()
        {
            if (_entry == null || ValidationFunction == null) return;
            // IsValid is flipped first, so at least one of the two assignments changes IsValid
            // whatever the function returns.
            IsValid = !IsValid;
            IsValid = ValidationFunction(_entry.Text);
        }
    }
}
