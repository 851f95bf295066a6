/*
 * Switches TInfo1 to the Achievement view and notifies the home page of the TInfo1 click. It then
 * clears the Achievement badge when its sub-function entry is stored.
 */
using UnityEngine;

/// <summary>
/// Global的Achievement介面標籤事件
/// </summary>
public class UI_Global_Option_Bonus : ICommand
{
    /// <summary>
    /// 切換至Achievement介面
    /// </summary>
    public void Execute(params object[] iArgs)
    {
        TeldatiaGUIManager.Instance.ChangeView("TInfo1", string.Empty, string.Empty, "Achievement", "V_Achievement_TInfo1", false, false);
        TeldatiaModuleManager.Instance.SendMessage(typeof(global::Evnenia_Home_HomePage).ToString(), (byte)global::Evnenia_Home_HomePage.eCheckNotification.ClickTInfo1);

        // 紅色驚嘆號顯示與否 
        IDataForGUI dc = DataModule.GetDataCenterForGUI();
        // The check runs after the view change, so the view opens whether or not a badge was
        // pending.
        bool isSubFunctionInPlayerPrefs = dc.homePageService.isSubFunctionInPlayerPrefs(eSubFunction.Achievement);
        if (isSubFunctionInPlayerPrefs)
        {
            TeldatiaModuleManager.Instance.SendMessage(string.Empty, GameMessage.SET_TINFO1_BUTTON_NOTIFICATION_ICON, (byte)eTinfo1Index.Achievement, false);
            dc.homePageService.removeSubFunctionListInPlayerPrefs(eSubFunction.Achievement);
        }
    }
}
