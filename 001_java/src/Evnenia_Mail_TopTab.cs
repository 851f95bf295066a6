/*
 * Drives the two mail tabs, system and friend: it sets the shared tab keys, labels both tabs and
 * requests the mail list of the chosen tab. DoStart seeds "Mail_Switch_Tab" and "Mail_GetListType"
 * with the system tab, asks for its list and blocks touch behind a loading dialog. DoGetMethod
 * compares the shared tab with the one last requested and, on a change, requests the new tab's
 * list the same way.
 */
using UnityEngine;
using CommandModule = GUICommandModule; // the old name of GUICommandModule

public class Evnenia_Mail_TopTab : Evnenia_Base_Display, IDataCenterAdhesives {
    public GameObject[] ObjectList;

    public enum ObjectNameType {
        None = -1,

        systemTab,                   	
        friendTab,              
                               
        MAX
    }

    private eMailType nowType;

    public Evnenia_Mail_TopTab() {

    }

    public void DoStart(GameObject targetObject, object datacenter, string attentionData) {
        // Sized by MAX to one slot per tab.
        ObjectList = new GameObject[(uint)ObjectNameType.MAX];

        SetUpData(datacenter, attentionData, targetObject);

        FindGameObject(ref ObjectList, targetObject);

        SafeManager.Instance.Set("Mail_Switch_Tab", eMailType.System);                 //讓上方切換分頁有初始狀態
        SafeManager.Instance.Set("Mail_GetListType", eMailType.System);                       //讓Call Moudule和按鈕註冊有預設值Equal前一個
        nowType = eMailType.System;

        CommandModule tt = TeldatiaModuleManager.Instance.FindModule<GUICommandModule>();       //事件註冊和呼叫
        // The list request passes the tab as its byte value.
        tt.ExecuteCommand(typeof(MailGetListCommand).ToString(), new object[] { (byte)eMailType.System });

        NpcChatData tNpcChatData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 0);
        string npcText = null == tNpcChatData ? string.Empty : tNpcChatData.context;

        DC.GetDialogController().ShowLoading(npcText); //System頁面，讀取開始

        TeldatiaGUIManager.Instance.SetTouchStatus(false);      //讀取時讓玩家不能滑動頁面

        UpdateStaticData();
    }

    /// <summary>
    /// Acts only when the shared tab differs from nowType, and only Friend and System are handled,
    /// so any other value requests nothing. nowType is updated before the request, so a second call
    /// with the same tab does nothing.
    /// </summary>
    public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData) {
        if (nowType != (eMailType)SafeManager.Instance.Get("Mail_Switch_Tab")) {
            CommandModule tt = TeldatiaModuleManager.Instance.FindModule<GUICommandModule>() as CommandModule;
            if ((eMailType)SafeManager.Instance.Get("Mail_Switch_Tab") == eMailType.Friend) {
                nowType = (eMailType)SafeManager.Instance.Get("Mail_Switch_Tab");                 //讓上方切換分頁有初始狀態
                tt.ExecuteCommand(typeof(MailGetListCommand).ToString(), new object[] { (byte)eMailType.Friend });
                NpcChatData tNpcChatData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 0);
                string npcText = null == tNpcChatData ? string.Empty : tNpcChatData.context;
                DC.GetDialogController().ShowLoading(npcText);           //Friend頁面，讀取開始
                TeldatiaGUIManager.Instance.SetTouchStatus(false);                  //讀取時讓玩家不能滑動頁面
            }
            if ((eMailType)SafeManager.Instance.Get("Mail_Switch_Tab") == eMailType.System) {
                nowType = (eMailType)SafeManager.Instance.Get("Mail_Switch_Tab");
                tt.ExecuteCommand(typeof(MailGetListCommand).ToString(), new object[] { (byte)eMailType.System });
                NpcChatData tNpcChatData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 0);
                string npcText = null == tNpcChatData ? string.Empty : tNpcChatData.context;
                DC.GetDialogController().ShowLoading(npcText); ;           //System頁面，讀取開始
                TeldatiaGUIManager.Instance.SetTouchStatus(false);                  //讀取時讓玩家不能滑動頁面
            }
        }
    }

    public void DoDestroy() {

    }

    /// <summary>
    /// UpdateStaticData : 讓上方Tag換行子文字
    /// </summary>
    /// <returns></returns>                  是否可以執行
    private bool UpdateStaticData() {
        string tempText = DC.GetGameText(eGameText.SYSTEM);
        GameObject tempObj;
        tempObj = ObjectList[0].transform.FindChild("L_Mail_Tab").FindChild("tab").gameObject;
        ChangeText(tempText, ref tempObj);
        tempObj = ObjectList[0].transform.FindChild("L_Mail_Tab").FindChild("tabShadow").gameObject;
        ChangeText(tempText, ref tempObj);

        tempText = DC.GetGameText(eGameText.GOOD_FRIEND); ;
        tempObj = ObjectList[1].transform.FindChild("L_Mail_Tab").FindChild("tab").gameObject;
        ChangeText(tempText, ref tempObj);
        tempObj = ObjectList[1].transform.FindChild("L_Mail_Tab").FindChild("tabShadow").gameObject;
        ChangeText(tempText, ref tempObj);

        return true;
    }

    /// <summary>
    /// UpdateData : 透過外部的呼叫進行設定更新
    /// </summary>
    /// <returns></returns>                  是否可以執行
    private bool UpdateData() {
        // 目前沒有
        return true;
    }

    /// <summary>
    /// 將輸入的字串轉換成ENUM
    /// </summary>
    /// <param name="inStr"></param>
    /// <returns></returns>
    protected override int GetEnumFromString(string inStr) {
        // 注意這裡ENUM不能亂取
        int inInt = -1;
        // Names must match the scene objects: V_Mail_SystemTab maps to slot 0, V_Mail_FriendTab to
        // slot 1, and any other name to -1.
        switch (inStr) {
            case "V_Mail_SystemTab":
                inInt = (int)ObjectNameType.systemTab;
                break;
            case "V_Mail_FriendTab":
                inInt = (int)ObjectNameType.friendTab;
                break;
            default:
                inInt = -1;
                break;
        }
        return inInt;
    }

}
