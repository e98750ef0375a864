// Stand-in for Octane.Xamarin.Forms.VideoPlayer: a View holding its video source and whether it plays (no video is decoded).
using Xamarin.Forms;

namespace Octane.Xamarin.Forms.VideoPlayer
{
    public class VideoPlayer : View
    {
        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create(nameof(Source), typeof(VideoSource), typeof(VideoPlayer), null);

        public VideoSource Source { get => (VideoSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }

        public bool IsPlaying { get; private set; }

        public void Play() => IsPlaying = true;
        public void Pause() => IsPlaying = false;
    }

    /// <summary>A video named by an embedded resource.</summary>
    public class VideoSource
    {
        public string Resource { get; private set; }

        public static VideoSource FromResource(string resource) => new VideoSource { Resource = resource };
    }
}

namespace Octane.Xamarin.Forms.VideoPlayer.Events
{
    internal static class NamespaceAnchor { }
}
