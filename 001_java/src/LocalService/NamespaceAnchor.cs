// ItemService opens namespace LocalService. Its LocalService.Item and HomePageService's
// LocalService.ProductsLead were the bag's Item and the reply's ProductsLead under a second name
// (the interfaces and every caller pass those), so both services now name them directly and
// nothing else of this namespace is used; this keeps the namespace in existence.
namespace LocalService
{
	internal static class NamespaceAnchor {}
}
