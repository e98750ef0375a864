// Stand-in for Xamanimation's ScrollViewScrollBehavior: follows the ScrollView's vertical offset in RelativeScrollY.
using Xamarin.Forms;

namespace Xamanimation
{
    public class ScrollViewScrollBehavior : Behavior<ScrollView>
    {
        public static readonly BindableProperty RelativeScrollYProperty =
            BindableProperty.Create(nameof(RelativeScrollY), typeof(double), typeof(ScrollViewScrollBehavior), 0d);

        public double RelativeScrollY
        {
            get => (double)GetValue(RelativeScrollYProperty);
            set => SetValue(RelativeScrollYProperty, value);
        }

        protected override void OnAttachedTo(ScrollView bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.Scrolled += OnScrolled;
        }

        protected override void OnDetachingFrom(ScrollView bindable)
        {
            bindable.Scrolled -= OnScrolled;
            base.OnDetachingFrom(bindable);
        }

        private void OnScrolled(object sender, ScrolledEventArgs e) => RelativeScrollY = e.ScrollY;
    }
}
