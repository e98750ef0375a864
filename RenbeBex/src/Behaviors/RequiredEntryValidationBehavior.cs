/*
 * Turns a BorderlessEntry's underline red while its text is null or empty and back to a fixed hex
 * color once it has text, updating on every text change.
 */
using RenbeBex.CustomRender;
using Xamarin.Forms;

namespace RenbeBex.Behaviors
{
   public class RequiredEntryValidationBehavior: Behavior<BorderlessEntry>
    {
        protected override void OnAttachedTo(BorderlessEntry bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.TextChanged += ValidationFunction;
        }

        protected override void OnDetachingFrom(BorderlessEntry bindable)
        {
            base.OnDetachingFrom(bindable);
            bindable.TextChanged -= ValidationFunction;
        }

        private void ValidationFunction(object sender, TextChangedEventArgs e)
        {
            var borderlessEntry = (BorderlessEntry)sender;
            // Only the underline changes; no validity state is stored, so nothing else can read
            // the result.
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                ((BorderlessEntry)sender).UnderlineColor = Color.IndianRed;
            }
            else
            {
                ((BorderlessEntry)sender).UnderlineColor = Color.FromHex("#dee2e6");
            }
        }
    }
}
