/*
 * Opens the friend view in the TInfo1 slot and tells the home page that a TInfo1 button was
 * tapped; when Friend is still marked in PlayerPrefs, it sends the Friend button's icon message
 * with false and removes the mark.
 */
using UnityEngine;

/// <summary>
/// Global的Friend介面標籤事件
/// </summary>
public class UI_Global_Option_Friend : ICommand
{
    /// <summary>
    /// 切換至Friend介面
    /// </summary>
    public void Execute(params object[] iArgs)
    {
        TeldatiaGUIManager.Instance.ChangeView("TInfo1", string.Empty, string.Empty, "Friend", "V_Friend_TInfo1", false, false);
        TeldatiaModuleManager.Instance.SendMessage(typeof(global::Evnenia_Home_HomePage).ToString(), (byte)global::Evnenia_Home_HomePage.eCheckNotification.ClickTInfo1);

        //紅色感嘆號顯示
        IDataForGUI dc = DataModule.GetDataCenterForGUI();
        // The mark is removed right after the message, so this branch runs only once per new mark.
        if (dc.homePageService.isSubFunctionInPlayerPrefs(eSubFunction.Friend))
        {
            TeldatiaModuleManager.Instance.SendMessage(string.Empty, GameMessage.SET_TINFO1_BUTTON_NOTIFICATION_ICON, (byte)eTinfo1Index.Friend, false);
            dc.homePageService.removeSubFunctionListInPlayerPrefs(eSubFunction.Friend);
        }
    }
}
