// Stand-in for the XamForms.Controls namespace, which the app imports but whose types it does not call.
namespace XamForms.Controls
{
    internal static class NamespaceAnchor { }
}
