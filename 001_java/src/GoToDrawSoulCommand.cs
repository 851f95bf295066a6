/*
 * Opens the soul draw-card page in the Global TAll view. If the data center reports NormalDrawCard
 * as new, it instead shows an unlock tip dialog and stops. Otherwise it stores a draw-card flag
 * and a back-command name in SafeManager, changes the view, and runs the background command.
 */
using UnityEngine;
using P31RestKit.ORMapping;
using P31RestKit.Service;

public class GoToDrawSoulCommand : ICommand
{

    /// <summary>
    /// Fetched once when the command object is created and reused by every Execute call on that
    /// object.
    /// </summary>
    IDataForGUI dc = DataModule.GetDataCenterForGUI();

	public GoToDrawSoulCommand()
	{
	}
	
	public void Execute(params object[] iArgs)
	{
        
        // The dialog's message is UNLOCK_TIP_INFO filled with the ONE and EIGHT texts. Returning
        // here leaves the current view and the SafeManager values unchanged.
        if (dc.IsFunctionNew(eSubFunction.NormalDrawCard))
        {
            dc.GetDialogController().ShowDialog(dc.GetGameText(eGameText.FORMATION_NOT_SUPPORT),
                dc.GetGameText(eGameText.UNLOCK_TIP_INFO, dc.GetGameText(eGameText.ONE), dc.GetGameText(eGameText.EIGHT)),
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
        
        SafeManager.Instance.Set("UI_Soul_DrawCard", true);

        // UI_Global_Back later reads this key to choose the command it runs, so a back action from
        // here runs UI_Global_Soul.
        SafeManager.Instance.Set("UI_Global_Back_Command", UI_CommandEnum.UI_Global_Soul.ToString());

        TeldatiaGUIManager.Instance.ChangeView("TAll", string.Empty, string.Empty, "Global", "V_Global_TAll");
        // Runs UI_Global_ShowGlobalBackground by its type name with false, which that command
        // forwards as its ABackground_Refresh argument.
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_ShowGlobalBackground).ToString(), false);
    }
}
