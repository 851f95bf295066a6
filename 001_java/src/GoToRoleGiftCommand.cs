/*
 * Opens the role page at its Skill tab in the Global TAll view when PartnerSkill is usable.
 * Otherwise it shows an unlock tip and returns without touching SafeManager. It shares the back
 * command UI_Global_Role with the equipment command.
 */
using UnityEngine;
using P31RestKit.ORMapping;
using P31RestKit.Service;

public class GoToRoleGiftCommand : ICommand
{
    IDataForGUI dc = DataModule.GetDataCenterForGUI();

	public GoToRoleGiftCommand()
	{
	}
	
	public void Execute(params object[] iArgs)
	{
        // The tip message is UNLOCK_TIP_INFO filled with the TWO and ONE texts.
        if (!dc.CanUseSubFunction(eSubFunction.PartnerSkill))
        {
            dc.GetDialogController().ShowDialog(dc.GetGameText(eGameText.FORMATION_NOT_SUPPORT),
                dc.GetGameText(eGameText.UNLOCK_TIP_INFO, dc.GetGameText(eGameText.TWO), dc.GetGameText(eGameText.ONE)),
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

        SafeManager.Instance.Set("UI_Role_Gift", true);

        SafeManager.Instance.Set("UI_Global_Back_Command", UI_CommandEnum.UI_Global_Role.ToString());

        TeldatiaGUIManager.Instance.ChangeView("TAll", string.Empty, string.Empty, "Global", "V_Global_TAll");

        // Set after ChangeView, like the equipment command, but with Skill as the page type.
        SafeManager.Instance.Set("Role_Page_Type", eRolePageType.Skill);
        // The background command receives false here.
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_ShowGlobalBackground).ToString(), false);
    }
}
