// EnchService, EquipService, EquipExtensions and FormationService open namespace HibernateEntity
// and use nothing from it; this keeps the namespace in existence.
namespace HibernateEntity
{
	internal static class NamespaceAnchor {}
}
