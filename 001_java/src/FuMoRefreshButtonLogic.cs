/*
 * Asks the player to confirm a FuMo list refresh. The message text includes the ecoin cost from
 * RESET_FUMO_GLOBAL_LIST_USE_ECOIN, the close button gets an empty command name, and confirm runs
 * FuMoRefreshCommand.
 */
using UnityEngine;

public class FuMoRefreshButtonLogic : ButtonCustomLogic
{
    private IDataForGUI dc;

    public FuMoRefreshButtonLogic() { }

    private void Awake()
    {
        dc = DataModule.GetDataCenterForGUI();
    }

    public override void CustomLogic(params object[] iArgs)
    {
        string titleText = dc.GetGameText(eGameText.FUMO_REFRESH_TITLE);
        string context = dc.GetGameText(eGameText.MSG_C_FUMO_REFRESH_MESSAGE, dc.GetOtherSettings(eOtherSettings.RESET_FUMO_GLOBAL_LIST_USE_ECOIN));
        dc.GetDialogController().ShowDialog(titleText, context,
            dc.GetGameText(eGameText.CLOSE), string.Empty,
            dc.GetGameText(eGameText.CONFIRM), typeof(FuMoRefreshCommand).ToString());
    }
}
