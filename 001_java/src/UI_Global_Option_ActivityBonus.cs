/*
 * Opens the activity bonus either as an external URL or as the in-game Activity view, depending on
 * the web-view switch. It then clears the ActivityBonus notification if one is pending.
 */
using UnityEngine;

/// <summary>
/// Global的ActivityBonus介面標籤事件
/// </summary>
public class UI_Global_Option_ActivityBonus : ICommand
{
    /// <summary>
    /// 開啟ActivityBonus頁
    /// </summary>
    public void Execute(params object[] iArgs)
    {
        string beforeGame_FB_ID = BeforeGameManager.instance.GetFB_ID();
        int nowChoiceServerID = BeforeGameManager.instance.GetNowChoiceServer().server_id;
        string anysdk_id = BeforeGameManager.instance.GetAnySDK_ID();

        IDataForGUI dc = DataModule.GetDataCenterForGUI();
        if(dc.functionStateService.isWebView_Switch)
        {
            // The URL is formatted from a game-text template with the login ID, the chosen server
            // ID and the player ID, in that order.
            string lxr = dc.GetGameText(eGameText.GET_OFFICIAL_BONUS_GIFT_URL, new object[] { beforeGame_FB_ID, nowChoiceServerID, dc.playerID });

            Application.OpenURL(lxr);
            Debug.Log("UI_Global_Activity");
        }
        else
        {
            // The flag is set only on the in-game branch; the URL branch leaves it untouched.
            SafeManager.Instance.Set("UI_Activity_Bonus", true); // 此flag只有在商品關閉時才會用到  => "洽活動介面,看是否在裡面"

            TeldatiaGUIManager.Instance.ChangeView("TInfo2", string.Empty, string.Empty, "Activity", "V_Activity_TInfo2", false, false);
        }

        // The badge clearing runs after either branch, so it happens whichever way the bonus was
        // opened.
        if (dc.homePageService.isSubFunctionInPlayerPrefs(eSubFunction.ActivityBonus))
        {
            TeldatiaModuleManager.Instance.SendMessage(string.Empty, GameMessage.SET_TINFO1_BUTTON_NOTIFICATION_ICON, (byte)eTinfo1Index.ActivityBonus, false);
            dc.homePageService.removeSubFunctionListInPlayerPrefs(eSubFunction.ActivityBonus);
        }
    }
}
