/*
 * Validates an EditableKeyValue's text on every change and shows the result in its border color.
 * Validate applies either a list of predicates, all of which must pass, or one bindable predicate,
 * and writes IsValid; IsValidChanged then swaps the border color.
 */
using RenbeBex.Helpers;
using RenbeBex.UserControls;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace RenbeBex.Behaviors
{
    public class EditableKeyValueBehavior : ValidationBehaviorBase<EditableKeyValue>
    {
        public static readonly BindableProperty ValidationFunctionProperty =
            BindableProperty.Create(
                nameof(ValidationFunction),
                typeof(Func<string, bool>),
                typeof(EditableKeyValueBehavior),
                null,
                BindingMode.TwoWay);

        private EditableKeyValue _enhancedEntry;

        public Func<string, bool> ValidationFunction
        {
            get => (Func<string, bool>)GetValue(ValidationFunctionProperty);
            set => SetValue(ValidationFunctionProperty, value);
        }

        public IEnumerable<object> ValidationFunctions { get; set; }

        protected override void IsValidChanged()
        {
            _enhancedEntry.BorderColor = IsValid ? Color.FromHex("#dee2e6") : UiHelper.Red;
        }

        protected override void Validate()
        {
            // The list takes precedence; a null or empty list falls back to ValidationFunction,
            // and with neither set IsValid is left as it was.
            if (ValidationFunctions != null && ValidationFunctions.Any())
            {
                // Flipping first makes IsValid take two different values on every run, even when
                // the result repeats the last one.
                IsValid = !IsValid;
                // Each item is cast to Func<string, bool>; all of them are called and any false
                // gives false, e.g. results true, false, true yield false.
                IsValid = ValidationFunctions.Select(x => ((Func<string, bool>)x).Invoke(_enhancedEntry.ValueText)).Aggregate((a, b) => a && b);
                return;
            }

            if (ValidationFunction != null)
            {
                IsValid = !IsValid;
                IsValid = ValidationFunction(_enhancedEntry.ValueText);
            }

        }

        protected override void OnAttachedTo(EditableKeyValue enhancedEntry)
        {
            _enhancedEntry = enhancedEntry;
            enhancedEntry.TextChanged += EnhancedEntryOnTextChanged;
            enhancedEntry.BindingContextChanged += ChangeBindingContext;
            base.OnAttachedTo(enhancedEntry);
        }

        void ChangeBindingContext(object sender, EventArgs a)
        {
            // Behaviors do not inherit the control's binding context, so it is copied here for
            // bindings on ValidationFunction to resolve.
            BindingContext = ((EditableKeyValue)sender).BindingContext;
        }

        private void EnhancedEntryOnTextChanged(object sender, TextChangedEventArgs e)
        {
            Validate();
        }

        protected override void OnDetachingFrom(EditableKeyValue enhancedEntry)
        {
            enhancedEntry.TextChanged -= EnhancedEntryOnTextChanged;
            enhancedEntry.BindingContextChanged -= ChangeBindingContext;
            base.OnDetachingFrom(enhancedEntry);
        }
    }
}
