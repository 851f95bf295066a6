// Evnenia_Formation_Room (both parts) opens namespace GameStruct and uses nothing from it; this
// keeps the namespace in existence.
namespace GameStruct
{
	internal static class NamespaceAnchor {}
}
