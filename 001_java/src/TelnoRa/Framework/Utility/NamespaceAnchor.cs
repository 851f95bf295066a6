// Namespace TelnoRa.Framework.Utility: opened with `using` only.
namespace TelnoRa.Framework.Utility
{
    internal static class NamespaceAnchor { }
}
