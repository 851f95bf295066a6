// The L_Fighting_* files open namespace AssemblyCSharp (Unity's default script namespace) and use
// nothing from it; this keeps the namespace in existence.
namespace AssemblyCSharp
{
	internal static class NamespaceAnchor {}
}
