/*
 * Marks the role screen's current page as Skill by storing it under Role_Page_Type.
 */
using UnityEngine;
public class RoleSkillPageSelectedCommand : ICommand
{
	public RoleSkillPageSelectedCommand()
	{
	}
	public void Execute( params object[] iArgs )
	{
        SafeManager.Instance.Set(eCommonString.Role_Page_Type.ToString(), eRolePageType.Skill);
	}
}
