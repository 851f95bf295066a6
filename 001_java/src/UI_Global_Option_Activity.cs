using UnityEngine;

/// <summary>
/// Global的Activity介面標籤事件
/// </summary>
public class UI_Global_Option_Activity : ICommand
{
    /// <summary>
    /// 開啟Activity頁
    /// </summary>
    public void Execute(params object[] iArgs)
    {
        // The same web view as UI_Global_Option_ActivityBonus; without the bonus flag it shows the
        // activity page.
        SafeManager.Instance.Remove("UI_Activity_Bonus");
        TeldatiaGUIManager.Instance.ChangeView("TInfo2", string.Empty, string.Empty, "Activity", "V_Activity_TInfo2", false, false);

        //紅色感嘆號顯示
        IDataForGUI dc = DataModule.GetDataCenterForGUI();
        if (dc.homePageService.isSubFunctionInPlayerPrefs(eSubFunction.Action))
        {
            TeldatiaModuleManager.Instance.SendMessage(string.Empty, GameMessage.SET_TINFO1_BUTTON_NOTIFICATION_ICON, (byte)eTinfo1Index.Activity, false);
            dc.homePageService.removeSubFunctionListInPlayerPrefs(eSubFunction.Action);
        }
    }
}
