/*
 * Stores this button's equipType under Role_Select_Equip_Type, but only while Role_Page_Type is
 * Equip. The page type reads as None when the key is not stored.
 */
#pragma warning disable 219

using UnityEngine;

public class RoleSelectEquipBtnLogic : ButtonCustomLogic
{

    public eItemType equipType;

    public override void CustomLogic(params object[] iArgs)
    {
        eRolePageType eRole_Page = (eRolePageType)(int)SafeManager.Instance.Get("Role_Page_Type", (int)eRolePageType.None);

        switch (eRole_Page)
        {
            case eRolePageType.Equip:
                SafeManager.Instance.Set("Role_Select_Equip_Type", equipType);

                break;
        }     
    } 
}
