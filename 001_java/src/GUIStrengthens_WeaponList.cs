using UnityEngine;

/// <summary>
/// Fills the strengthen page's list with weapons, worn or not, and clears the selection; the list view
/// rebuilds when it sees "Role_EquipList_Update" set to false.
/// </summary>
public class GUIStrengthens_WeaponList : GUICommandBase
{
    public GUIStrengthens_WeaponList(IGUICommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule)
    {
    }

    public override void Execute(params object[] iArgs)
    {
        SafeManager.Instance.Set("BE_Strengthens_List", dataCenter.GetEquips(eDataTypeFlags.Weapon | eDataTypeFlags.Unused | eDataTypeFlags.Useing));
        SafeManager.Instance.Set("BE_Strengthens_Type", eRoleEquipSelectedType.Weapon);
        SafeManager.Instance.Remove("Role_Equip_ItemSelected_PackID");
        SafeManager.Instance.Remove("Role_Selected_Equip");
        SafeManager.Instance.Set("Role_EquipList_Update", false);
    }
}
