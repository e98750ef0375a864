// Stand-in for Lottie.Forms' AnimationView: a View that holds the animation file and its playing state (nothing is drawn).
using Xamarin.Forms;

namespace Lottie.Forms
{
    public enum RepeatMode { Restart, Reverse, Infinite }

    public class AnimationView : View
    {
        public static readonly BindableProperty AnimationProperty =
            BindableProperty.Create(nameof(Animation), typeof(string), typeof(AnimationView), null);

        public static readonly BindableProperty AutoPlayProperty =
            BindableProperty.Create(nameof(AutoPlay), typeof(bool), typeof(AnimationView), false);

        public static readonly BindableProperty RepeatModeProperty =
            BindableProperty.Create(nameof(RepeatMode), typeof(RepeatMode), typeof(AnimationView), RepeatMode.Restart);

        public static readonly BindableProperty SpeedProperty =
            BindableProperty.Create(nameof(Speed), typeof(float), typeof(AnimationView), 1f);

        public static readonly BindableProperty IsPlayingProperty =
            BindableProperty.Create(nameof(IsPlaying), typeof(bool), typeof(AnimationView), false);

        public string Animation { get => (string)GetValue(AnimationProperty); set => SetValue(AnimationProperty, value); }
        public bool AutoPlay { get => (bool)GetValue(AutoPlayProperty); set => SetValue(AutoPlayProperty, value); }
        public RepeatMode RepeatMode { get => (RepeatMode)GetValue(RepeatModeProperty); set => SetValue(RepeatModeProperty, value); }
        public float Speed { get => (float)GetValue(SpeedProperty); set => SetValue(SpeedProperty, value); }
        public bool IsPlaying { get => (bool)GetValue(IsPlayingProperty); private set => SetValue(IsPlayingProperty, value); }

        /// <summary>
        /// Nothing is drawn or timed, so Speed and RepeatMode change nothing and IsPlaying stays
        /// true until Stop.
        /// </summary>
        public void Play() => IsPlaying = true;
        public void Stop() => IsPlaying = false;

        /// <summary>An AutoPlay animation starts once it is placed on a page.</summary>
        protected override void OnParentSet()
        {
            base.OnParentSet();
            if (AutoPlay && Parent != null) Play();
        }
    }
}
