/*
 * Opens the role page at its equipment-strengthening tab in the Global TAll view, but only when
 * EquipEnch is usable. Otherwise it shows an unlock tip and stops. On success it sets the
 * equipment flag, points the back command at UI_Global_Role, switches views and records the role
 * page type.
 */
using UnityEngine;
using P31RestKit.ORMapping;
using P31RestKit.Service;


public class GoToEquipmentCommand : ICommand
{
    IDataForGUI dc = DataModule.GetDataCenterForGUI();

	public GoToEquipmentCommand()
	{
	}
	
	public void Execute(params object[] iArgs)
	{
        // The tip message is UNLOCK_TIP_INFO filled with the TWO and FOUR texts.
        if (!dc.CanUseSubFunction(eSubFunction.EquipEnch))
        {
            dc.GetDialogController().ShowDialog(dc.GetGameText(eGameText.FORMATION_NOT_SUPPORT),
                dc.GetGameText(eGameText.UNLOCK_TIP_INFO, dc.GetGameText(eGameText.TWO), dc.GetGameText(eGameText.FOUR)),
                dc.GetGameText(eGameText.CONFIRM),
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                0,
                false,
                string.Empty,
                string.Empty,
                string.Empty, " ", string.Empty);
            return;
        }

        SafeManager.Instance.Set("UI_Role_EquipMent", true);

        SafeManager.Instance.Set("UI_Global_Back_Command", UI_CommandEnum.UI_Global_Role.ToString());

        TeldatiaGUIManager.Instance.ChangeView("TAll", string.Empty, string.Empty, "Global", "V_Global_TAll");

        // Role_Page_Type is written after ChangeView but before the background command runs, with
        // the value StrengthenEquip.
        SafeManager.Instance.Set("Role_Page_Type", eRolePageType.StrengthenEquip);
        // This command passes true to the background command, where the draw-soul and gift
        // commands pass false.
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_ShowGlobalBackground).ToString(), true);
	}
}
