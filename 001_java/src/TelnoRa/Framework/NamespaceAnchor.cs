// Namespace TelnoRa.Framework: the packet files open it with `using` and use nothing from it.
namespace TelnoRa.Framework
{
    internal static class NamespaceAnchor { }
}
