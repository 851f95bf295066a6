/*
 * Opens the fan page URL from the game-text table through Application.OpenURL, then hides the
 * FBFans badge and removes its stored entry if it was pending.
 */
using UnityEngine;

/// <summary>
/// Global的FB粉絲頁標籤事件
/// </summary>
public class UI_Global_Option_FBFansBtn : ICommand
{
    /// <summary>
    /// 開啟FB粉絲頁
    /// </summary>
    public void Execute(params object[] iArgs)
    {
        IDataForGUI dc = DataModule.GetDataCenterForGUI();
        Application.OpenURL(dc.GetGameText(eGameText.FACEBOOK_FANS_URL));

        if (dc.homePageService.isSubFunctionInPlayerPrefs(eSubFunction.FBFans))
        {
            TeldatiaModuleManager.Instance.SendMessage(string.Empty, GameMessage.SET_TINFO1_BUTTON_NOTIFICATION_ICON, (byte)eTinfo1Index.FBFans, false);
            dc.homePageService.removeSubFunctionListInPlayerPrefs(eSubFunction.FBFans);
        }
    }
}
