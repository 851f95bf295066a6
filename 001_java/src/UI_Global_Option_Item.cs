/*
 * Switches TInfo1 to the Bag view and notifies the home page of the TInfo1 click.
 */
using UnityEngine;

/// <summary>
/// Global的Bag介面標籤事件
/// </summary>
public class UI_Global_Option_Item : ICommand
{
    /// <summary>
    /// 切換至Bag介面
    /// </summary>
    public void Execute(params object[] iArgs)
    {
        TeldatiaGUIManager.Instance.ChangeView("TInfo1", string.Empty, string.Empty, "Bag", "V_Bag_TInfo1", false, false);
        TeldatiaModuleManager.Instance.SendMessage(typeof(global::Evnenia_Home_HomePage).ToString(), (byte)global::Evnenia_Home_HomePage.eCheckNotification.ClickTInfo1);
        
        //紅色感嘆號顯示
        IDataForGUI dc = DataModule.GetDataCenterForGUI();
        // The stored sub-function is Backpack but the badge index is Item. Both are cleared
        // together, and only when the Backpack entry exists.
        if (dc.homePageService.isSubFunctionInPlayerPrefs(eSubFunction.Backpack))
        {
            TeldatiaModuleManager.Instance.SendMessage(string.Empty, GameMessage.SET_TINFO1_BUTTON_NOTIFICATION_ICON, (byte)eTinfo1Index.Item, false);
            dc.homePageService.removeSubFunctionListInPlayerPrefs(eSubFunction.Backpack);
        }
    }
}
