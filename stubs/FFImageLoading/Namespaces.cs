// Stand-in for FFImageLoading's core assembly: the transformation contract and the namespaces the app imports.
namespace FFImageLoading.Work
{
    /// <summary>A change applied to an image once loaded (drawn by the platform, not here).</summary>
    public interface ITransformation { }
}

namespace FFImageLoading
{
    internal static class NamespaceAnchor { }
}

namespace FFImageLoading.Cache
{
    internal static class NamespaceAnchor { }
}

namespace FFImageLoading.Helpers.Exif
{
    internal static class NamespaceAnchor { }
}
