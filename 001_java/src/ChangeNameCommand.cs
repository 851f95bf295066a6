/*
 * Decides whether to open the V_View_Player_Name_TGUI view: if the player's ecoin is below the
 * CHANGE_NAME_ECOINS_COST setting it shows a not-enough dialog and passes it the
 * GUI_EcoinNotEnough_GoToStore type name, otherwise it switches the GUI to that view, and no
 * packet is sent here.
 */
using UnityEngine;
using System.Collections;

public class ChangeNameCommand : LogicCommandBase
{
    public ChangeNameCommand(ILogicCommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule)
    {

    }

    override public void Execute(params object[] iArgs) {
        string className = string.Empty;
        className = typeof(GUI_EcoinNotEnough_GoToStore).ToString();
        // An equal amount passes, so ecoin 100 against a cost of 100 opens the view.
        if (dataCenter.ecoin < dataCenter.GetOtherSettings(eOtherSettings.CHANGE_NAME_ECOINS_COST)) {
            this.dataCenter.GetDialogController().ShowDialog(this.dataCenter.GetGameText(eGameText.MSG_C_PURCHASE_FAIL_ECOIN_NOT_ENOUGH /*動作失敗，您的點數不足*/),
                this.dataCenter.GetGameText(eGameText.MAG_C_CAT_ECOIN_NOT_ENOUGHT /*您的點數不足囉！趕快快到商店補充點數吧！*/),
                this.dataCenter.GetGameText(eGameText.CLOSE /*關閉*/), string.Empty,
                this.dataCenter.GetGameText(eGameText.MSG_C_GO_TO_BILLING /*前往商店購買 */), className);
        }
        else {
            TeldatiaGUIManager.Instance.ChangeView("TGUI", "TGUI", "", "View", "V_View_Player_Name_TGUI",false,false);
        }
    }

    IEnumerator DelayFrame() {
        yield return null;
    }
}
