// StoreService opens namespace TeldatiaKit and uses nothing from it; this keeps the namespace in
// existence.
namespace TeldatiaKit
{
	internal static class NamespaceAnchor {}
}
