/*
 * Switches TInfo1 to the Mail view, saves itself as the back command, notifies the home page and
 * clears a pending Mail badge. When a Mail_Switch_Tab value is stored, it also requests that tab's
 * mail list and shows a loading dialog with a random tip while blocking touch.
 */
using UnityEngine;

/// <summary>
/// Global的Mail介面標籤事件
/// </summary>
public class UI_Global_Option_Mail:ICommand
{
    /// <summary>
    /// 切換至Mail介面
    /// </summary>
    public void Execute(params object[] iArgs)
    {
        TeldatiaGUIManager.Instance.ChangeView("TInfo1", string.Empty, string.Empty, "Mail", "V_Mail_TInfo1", false, false);
        SafeManager.Instance.Set("UI_Global_Back_Command", typeof(UI_Global_Option_Mail).ToString());

        TeldatiaModuleManager.Instance.SendMessage(typeof(global::Evnenia_Home_HomePage).ToString(), (byte)global::Evnenia_Home_HomePage.eCheckNotification.ClickTInfo1);
        //紅色感嘆號顯示
        IDataForGUI dc = DataModule.GetDataCenterForGUI();
        if (dc.homePageService.isSubFunctionInPlayerPrefs(eSubFunction.Mail))
        {
            TeldatiaModuleManager.Instance.SendMessage(string.Empty, GameMessage.SET_TINFO1_BUTTON_NOTIFICATION_ICON, (byte)eTinfo1Index.Mail, false);
            dc.homePageService.removeSubFunctionListInPlayerPrefs(eSubFunction.Mail);
        }

        //判斷是否有在狀態就要抓郵件列表
        if (SafeManager.Instance.ContainsKey("Mail_Switch_Tab"))
        {
            // The stored value is unboxed as int before the enum cast, so it must have been saved
            // as an int. A boxed byte or enum value would throw InvalidCastException here.
            eMailType mailType = (eMailType)(int)SafeManager.Instance.Get("Mail_Switch_Tab");
            GUICommandModule iCommandSys = TeldatiaModuleManager.Instance.FindModule<GUICommandModule>() as GUICommandModule;
            // The tab is passed as a byte argument. The loading dialog opens right after the
            // request is issued.
            iCommandSys.ExecuteCommand(typeof(MailGetListCommand).ToString(), (byte)mailType);

            NpcChatData npcChatData = dc.npcService.RandomNpcChatWithCondirion(eNPC.TipsText);
            string result = npcChatData == null ? string.Empty : npcChatData.context;

            // A missing chat entry leaves the loading text empty rather than null.
            dc.GetDialogController().ShowLoading(result);
            TeldatiaGUIManager.Instance.SetTouchStatus(false);
        }
    }
}
