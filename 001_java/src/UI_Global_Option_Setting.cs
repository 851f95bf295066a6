/*
 * Switches TInfo2 to the Settings view and notifies the home page of the TInfo1 click.
 */
using UnityEngine;

/// <summary>
/// Global的Setting介面標籤事件
/// </summary>
public class UI_Global_Option_Setting : ICommand
{
    /// <summary>
    /// 切換至Setting介面
    /// </summary>
    public void Execute(params object[] iArgs)
    {
        TeldatiaGUIManager.Instance.ChangeView("TInfo2", string.Empty, string.Empty, "Settings", "V_Settings_TInfo2", false, false);
        TeldatiaModuleManager.Instance.SendMessage(typeof(global::Evnenia_Home_HomePage).ToString(), (byte)global::Evnenia_Home_HomePage.eCheckNotification.ClickTInfo1);

        //紅色感嘆號顯示
        IDataForGUI dc = DataModule.GetDataCenterForGUI();
        // The Setting badge is hidden and its stored entry removed only when that entry exists.
        if (dc.homePageService.isSubFunctionInPlayerPrefs(eSubFunction.Setting))
        {
            TeldatiaModuleManager.Instance.SendMessage(string.Empty, GameMessage.SET_TINFO1_BUTTON_NOTIFICATION_ICON, (byte)eTinfo1Index.Setting, false);
            dc.homePageService.removeSubFunctionListInPlayerPrefs(eSubFunction.Setting);
        }
    }
}
