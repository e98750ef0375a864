// Stand-in for the AiForms.Dialogs namespace, which the app imports but whose types it does not call.
namespace AiForms.Dialogs
{
    internal static class NamespaceAnchor { }
}
