// Stand-in for the XamForms.Enhanced namespaces, which the app imports but whose types it does not call.
namespace XamForms.Enhanced
{
    internal static class NamespaceAnchor { }
}

namespace XamForms.Enhanced.Extensions
{
    internal static class NamespaceAnchor { }
}
