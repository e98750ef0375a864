using System.Linq;
using Xamarin.Forms;

namespace RenbeBex.Behaviors
{
    /// <summary>
    /// Set EmailBehavior.AttachBehavior="True" on an entry: its text turns red while it is not a
    /// valid e-mail address.
    /// </summary>
    public class EmailBehavior : Behavior<Entry>
    {
        /// <summary>
        /// Attached property. Setting it to true adds an EmailBehavior to the entry, and setting it
        /// to false removes the first one found.
        /// </summary>
        public static readonly BindableProperty AttachBehaviorProperty =
            BindableProperty.CreateAttached("AttachBehavior", typeof(bool), typeof(EmailBehavior), false, propertyChanged: OnAttachBehaviorChanged);

        public static bool GetAttachBehavior(BindableObject view) => (bool)view.GetValue(AttachBehaviorProperty);

        public static void SetAttachBehavior(BindableObject view, bool value) => view.SetValue(AttachBehaviorProperty, value);

        private static void OnAttachBehaviorChanged(BindableObject view, object oldValue, object newValue)
        {
            // Only entries take the behaviour. On any other view the value is stored but has no
            // effect.
            if (!(view is Entry entry)) return;
            if ((bool)newValue) entry.Behaviors.Add(new EmailBehavior());
            else entry.Behaviors.Remove(entry.Behaviors.FirstOrDefault(b => b is EmailBehavior));
        }

        protected override void OnAttachedTo(Entry entry)
        {
            entry.TextChanged += OnTextChanged;
            base.OnAttachedTo(entry);
        }

        protected override void OnDetachingFrom(Entry entry)
        {
            entry.TextChanged -= OnTextChanged;
            base.OnDetachingFrom(entry);
        }

        /// <summary>
        /// Null or empty text keeps the default colour, so a blank field is not shown as wrong.
        /// </summary>
        private static void OnTextChanged(object sender, TextChangedEventArgs e)
            => ((Entry)sender).TextColor = string.IsNullOrEmpty(e.NewTextValue) || Validator.ValidEmailAddress(e.NewTextValue) ? Color.Default : Color.Red;
    }
}
