// Namespace ImmortalPacket: VirtualServerModule.cs opens it with `using` only.
namespace ImmortalPacket
{
    internal static class NamespaceAnchor { }
}
