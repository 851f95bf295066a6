/*
 * Marks the role screen's current page as Equip by storing it under Role_Page_Type.
 */
using UnityEngine;
public class RoleEquipPageSelectedCommand : ICommand
{
	public RoleEquipPageSelectedCommand()
	{
	}
	public void Execute( params object[] iArgs )
	{
        SafeManager.Instance.Set(eCommonString.Role_Page_Type.ToString(), eRolePageType.Equip);
	}
}
