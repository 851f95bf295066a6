using UnityEngine;

/// <summary>
/// Fills the strengthen page's list with blood jades, worn or not, and clears the selection; the list view
/// rebuilds when it sees "Role_EquipList_Update" set to false.
/// </summary>
public class GUIStrengthens_BloodJadeList : GUICommandBase
{
    public GUIStrengthens_BloodJadeList(IGUICommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule)
    {
    }

    public override void Execute(params object[] iArgs)
    {
        SafeManager.Instance.Set("BE_Strengthens_List", dataCenter.GetEquips(eDataTypeFlags.BloodJade | eDataTypeFlags.Unused | eDataTypeFlags.Useing));
        SafeManager.Instance.Set("BE_Strengthens_Type", eRoleEquipSelectedType.BloodJade);
        SafeManager.Instance.Remove("Role_Equip_ItemSelected_PackID");
        SafeManager.Instance.Remove("Role_Selected_Equip");
        SafeManager.Instance.Set("Role_EquipList_Update", false);
    }
}
