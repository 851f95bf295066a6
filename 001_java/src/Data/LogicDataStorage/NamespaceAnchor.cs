// AchievementResponseModule and MonitorModule open namespace Data.LogicDataStorage and use
// nothing from it; this keeps the namespace in existence. (The classes named Data in
// Logic_Account_PVE and Evnenia_Account_LevelUp are nested and unrelated.)
namespace Data.LogicDataStorage
{
	internal static class NamespaceAnchor {}
}
