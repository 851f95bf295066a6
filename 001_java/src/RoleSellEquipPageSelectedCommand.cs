/*
 * Enters the role sell-equip page. It records the page type, hides the player info panel and the
 * global buttons, starts an empty sell list under Role_SellItem_Count, and removes any previously
 * selected equipment pack id.
 */
using System.Collections;

public class RoleSellEquipPageSelectedCommand : ICommand
{
    public RoleSellEquipPageSelectedCommand()
    {
    }
    public void Execute( params object[] iArgs )
    {
        SafeManager.Instance.Set( eCommonString.Role_Page_Type.ToString() , eRolePageType.SellEquip );
        TeldatiaGUIManager.Instance.GetCommandSys().Execute( typeof( UI_Global_OpenOrClosePlayerInfo ).ToString() , false );
        TeldatiaGUIManager.Instance.GetCommandSys().Execute( typeof( UI_Global_OpenOrCloseGlobalButton ).ToString() , false );

        var _sellItemCount = new ArrayList();
        SafeManager.Instance.Set( eCommonString.Role_SellItem_Count.ToString() , _sellItemCount );
        SafeManager.Instance.Remove( eCommonString.Role_Equip_ItemSelected_PackID.ToString() );
    }
}
