/*
 * Keeps an Entry's text no longer than MaxLength by cutting off extra characters as they are typed
 * or set.
 */
using Xamarin.Forms;

namespace RenbeBex.Behaviors
{
    public class MaxLengthValidatorBehavior : Behavior<Entry>
    {
        public static readonly BindableProperty MaxLengthProperty =
            BindableProperty.Create(nameof(MaxLength), typeof(int), typeof(MaxLengthValidatorBehavior), 0, BindingMode.OneWay);

        public int MaxLength
        {
            get => (int)GetValue(MaxLengthProperty);
            set => SetValue(MaxLengthProperty, value);
        }

        protected override void OnAttachedTo(Entry bindable)
        {
            bindable.TextChanged += BindableTextChanged;
        }


        private void BindableTextChanged(object sender, TextChangedEventArgs e)
        {
            // With the default MaxLength of 0, any non-empty text is cut to empty.
            if (e.NewTextValue != null && e.NewTextValue.Length > 0 && e.NewTextValue.Length > MaxLength)
            {
                var entry = (Entry)sender;
                // E.g. MaxLength 5 turns abcdefg into abcde; the TextChanged this raises sees
                // length 5 and stops.
                entry.Text = e.NewTextValue.Substring(0, MaxLength);
            }

        }


        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.TextChanged -= BindableTextChanged;
        }

    }
}
