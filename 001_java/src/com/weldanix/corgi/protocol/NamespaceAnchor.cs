// ComboSkillCheck, RobotTianMing and GUITutorialsModule open this namespace and use nothing from
// it; this keeps the namespace in existence.
namespace com.weldanix.corgi.protocol
{
	internal static class NamespaceAnchor {}
}
