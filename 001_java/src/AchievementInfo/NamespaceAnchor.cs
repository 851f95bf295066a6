// AchievementService opens namespace AchievementInfo and uses nothing from it; this keeps the
// namespace in existence.
namespace AchievementInfo
{
	internal static class NamespaceAnchor {}
}
