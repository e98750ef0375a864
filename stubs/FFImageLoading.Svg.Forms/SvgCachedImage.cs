// Stand-in for FFImageLoading.Svg.Forms' SvgCachedImage and SvgImageSource: a CachedImage whose source names an SVG (not rendered here).
using System.Reflection;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace FFImageLoading.Svg.Forms
{
    public class SvgCachedImage : CachedImage { }

    /// <summary>An SVG held as an embedded resource name (and the assembly that holds it).</summary>
    public class SvgImageSource : ImageSource
    {
        public string Resource { get; private set; }
        public Assembly ResolvingAssembly { get; private set; }

        public override bool IsEmpty => string.IsNullOrEmpty(Resource);

        public static new SvgImageSource FromResource(string resource, Assembly resolvingAssembly = null)
            => new SvgImageSource { Resource = resource, ResolvingAssembly = resolvingAssembly };

        public override string ToString() => Resource;
    }
}

namespace FFImageLoading.Svg
{
    internal static class NamespaceAnchor { }
}
