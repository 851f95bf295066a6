/*
 * Switches the TInfo2 slot to the AccountSet view, tells the home page that the TInfo1 area was
 * clicked, and then clears the AccountSet notification if one is pending.
 */
using UnityEngine;

/// <summary>
/// Global的AccountSet介面標籤事件
/// </summary>
public class UI_Global_Option_AccountSet : ICommand
{
    /// <summary>
    /// 切換至AccountSet介面
    /// </summary>
    public void Execute(params object[] iArgs)
    {
        TeldatiaGUIManager.Instance.ChangeView("TInfo2", string.Empty, string.Empty, "AccountSet", "V_AccountSet_TInfo2", false, false);
        TeldatiaModuleManager.Instance.SendMessage(typeof(global::Evnenia_Home_HomePage).ToString(), (byte)global::Evnenia_Home_HomePage.eCheckNotification.ClickTInfo1);

        //紅色感嘆號顯示
        IDataForGUI dc = DataModule.GetDataCenterForGUI();
        // Hiding the badge and removing the stored entry both happen only when the entry exists,
        // so reopening the view does nothing further.
        if (dc.homePageService.isSubFunctionInPlayerPrefs(eSubFunction.AccountSet))
        {
            TeldatiaModuleManager.Instance.SendMessage(string.Empty, GameMessage.SET_TINFO1_BUTTON_NOTIFICATION_ICON, (byte)eTinfo1Index.AccountSet, false);
            dc.homePageService.removeSubFunctionListInPlayerPrefs(eSubFunction.AccountSet);
        }
    }
}
