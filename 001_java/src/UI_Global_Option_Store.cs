using UnityEngine;

/// <summary>
/// Global的Store介面標籤事件
/// </summary>
public class UI_Global_Option_Store : ICommand
{
    /// <summary>
    /// 切換至Store介面
    /// </summary>
    public void Execute(params object[] iArgs)
    {
        // The store opens in TInfo2 over what was there (chat, special store); its close button
        // runs the stored "GoStoreCallBackCmd" to bring that view back.
        TeldatiaGUIManager.Instance.ChangeView("TInfo2", string.Empty, string.Empty, "Store", "V_Store_TInfo2", false, false);

        //紅色感嘆號顯示
        IDataForGUI dc = DataModule.GetDataCenterForGUI();
        if (dc.homePageService.isSubFunctionInPlayerPrefs(eSubFunction.Billing))
        {
            TeldatiaModuleManager.Instance.SendMessage(string.Empty, GameMessage.SET_TINFO1_BUTTON_NOTIFICATION_ICON, (byte)eTinfo1Index.Store, false);
            dc.homePageService.removeSubFunctionListInPlayerPrefs(eSubFunction.Billing);
        }
    }
}
