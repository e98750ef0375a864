using Xamarin.Forms;

namespace RenbeBex.Behaviors
{
    /// <summary>How many times the attached animation plays before it stops.</summary>
    public class AnimationCountBehavior : Behavior<View>
    {
        public static readonly BindableProperty PlayCountProperty =
            BindableProperty.Create(nameof(PlayCount), typeof(int), typeof(AnimationCountBehavior), 1);

        public int PlayCount
        {
            get => (int)GetValue(PlayCountProperty);
            set => SetValue(PlayCountProperty, value);
        }
    }
}
