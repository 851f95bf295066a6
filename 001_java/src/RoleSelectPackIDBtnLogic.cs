/*
 * Stores this button's Pack_Id under Role_List_PackID when the role page type is Equip or Skill,
 * or when no page type is stored at all. Other page types leave the value as it was.
 */
#pragma warning disable 219

using UnityEngine;

public class RoleSelectPackIDBtnLogic : ButtonCustomLogic
{

    public int Pack_Id;

    public override void CustomLogic(params object[] iArgs)
    {
        bool keys = SafeManager.Instance.ContainsKey("Role_Page_Type");
        if (keys)
        {
            // The default value is never used here, since the key was just found.
            eRolePageType eRole_Page = (eRolePageType)(int)SafeManager.Instance.Get("Role_Page_Type", eRolePageType.None);

            switch (eRole_Page)
            {
                case eRolePageType.Equip:
                    SafeManager.Instance.Set("Role_List_PackID", Pack_Id);
                    break;

                case eRolePageType.Skill:
                    SafeManager.Instance.Set("Role_List_PackID", Pack_Id);
                    break;
            }
        }
        else
        { 
            SafeManager.Instance.Set("Role_List_PackID", Pack_Id);  
        }
    }
}
