// Namespace ImmortalServer: VirtualServerModule.cs opens it with `using` only.
namespace ImmortalServer
{
    internal static class NamespaceAnchor { }
}
