/*
 * Runs the chat input bar: it sets the world tab label, applies the level gate and shows the free
 * or paid send text. It sends the typed text as a ChatRoomPacket. A send click checks level,
 * weighted length, then the daily free count and coin balance, and may first show a reminder
 * dialog. That dialog is given GUI_ChatSendMsg, whose Execute posts ChatMouseClick back to
 * OnMessageHandle and so to SendMsg. A ChatServiceSendSuccess message raises the daily count and
 * takes coins once the free sends are used up.
 */
using UnityEngine;

public class Evnenia_ChatRoom_Title : Evnenia_Base_Display, IDataCenterAdhesives
{
	
	private GameObject[] mObjectList = new GameObject[(int)eObjName.MAX];
	
	/// <summary>
	/// Input field read on each send and cleared after each attempt. It is set in DisplayStatic,
	/// which must run before any click.
	/// </summary>
	private TeldatiaLayerKeyInText KeyInText;
	
	//目前的頻道種類
	private eChatType nowChnnelType = eChatType.eCT_World;
	
	private GameObject Ecoin_Icon;
	
	private enum eObjName
	{
		None = -1,
		
		Win_Talking,
		
		Btn_Tab_World,
		Text_World,
		
		Btn_Close,
		
		//發送
		Btn_Send,
		Text_Send,
		
		//ICON
		Pic_iconObj,
		
		//贊助
		Text_tipText,
		
		MAX,
	}
	
	public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
	{ 
	
	}

	public void DoDestroy()
	{
	  this.DC.OnMessageHandle -= this.OnMessageHandle;
	}

	
	public void DoStart(GameObject targetObject, object datacenter, string attentionData)
	{
		SetUpData(datacenter);
		FindGameObject(ref mObjectList, targetObject);
		
		// The coin icon is a child named "icon" under the send button. UpdateSendBtnText toggles
		// it, so it must be found first.
		Ecoin_Icon = mObjectList[(int)eObjName.Btn_Send].transform.FindTransform("icon").gameObject;
	   	DisplayStatic();
		UpdateSendBtnText();
		SetBtnLogic();
		
		// Subscribed last, so no message reaches the handler before KeyInText and Ecoin_Icon are
		// set.
		DC.OnMessageHandle += this.OnMessageHandle;
	}
	
	private void DisplayStatic()
	{
		ChangeText(DC.GetGameText(eGameText.CHAT_TAB_WORLD), ref mObjectList[(int)eObjName.Text_World], true);
		KeyInText = mObjectList[(int)eObjName.Win_Talking].GetComponent<TeldatiaLayerKeyInText>();
		
		// Entry 44 of the other-settings table is compared with the player level. Below, entries
		// 37 and 38 act as the daily free send count and the cost of each paid send.
		int limitLevel = DC.LoadSourceData<OtherSettingsData>()[44].value;
		
		//如果玩家達不到條件，則關閉此功能
		if(DC.playerLevel < limitLevel)
		{
			// Disabling the input only blocks typing; the send button repeats the level check on
			// its own.
			KeyInText.enabled = false;
			ChangeText(DC.GetGameText(eGameText.MSG_C_CHAT_NEED_LEVEL, limitLevel), ref mObjectList[(int)eObjName.Text_tipText]);
		}
		
		TeldatiaThread.Start(ChangeIconList(new string[]{DC.GetItemFormSoureData(500002).assetLittleIcon}, new GameObject[]{mObjectList[(int)eObjName.Pic_iconObj]}, true));
	}
	
	private void UpdateSendBtnText()
	{
		int freeCount = DC.LoadSourceData<OtherSettingsData>()[37].value;
		
		int spendCost = DC.LoadSourceData<OtherSettingsData>()[38].value;

		//如果已經超過免費次數，則將免費顯示為0次
		if(DC.chat_count_daily < freeCount)
		{
			// Example: with 5 free sends and 3 used today, the button shows 2 with no coin icon.
			// At 5 or more, the paid text and the icon show instead.
			ChangeText(DC.GetGameText(eGameText.CHAT_FREE_SEND, freeCount - DC.chat_count_daily), ref mObjectList[(int)eObjName.Text_Send], true);
			Ecoin_Icon.SetActive(false);
			return;
		}

		ChangeText(" " + DC.GetGameText(eGameText.CHAT_COST_SEND, spendCost), ref mObjectList[(int)eObjName.Text_Send], true);
		Ecoin_Icon.SetActive(true);
	}
	
	private void SetBtnLogic()
	{
		// 送出訊息
		var btn_Send = this.AddComponent<OnButtonUpDelegateBtnLogic>(mObjectList[(int)eObjName.Btn_Send]);
	    btn_Send.OnButtonUpHandle = () => 
		{
			int freeCount = DC.LoadSourceData<OtherSettingsData>()[37].value;
		
			int spendCost = DC.LoadSourceData<OtherSettingsData>()[38].value;
			
			int limitLevel = DC.LoadSourceData<OtherSettingsData>()[44].value;
			
			//如果玩家等级不足則删除
			if(DC.playerLevel < limitLevel)
			{
				DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.MSG_T_SEND_FAIL), DC.GetGameText(eGameText.MSG_C_CHAT_NEED_LEVEL, limitLevel), DC.GetGameText(eGameText.CONFIRM));
				return;
			}
			
			//判斷目前是否超過字數
			string chatStr = KeyInText.GetText();
			
			// 132 is in the weighted units of GetChatContentCount, which is 132 ASCII or 66 wide
			// characters. The dialog reports half the count.
			if(GetChatContentCount(chatStr) > 132)
			{
				//檢查目前字串顯示為偶數
				DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.MSG_T_SEND_FAIL), DC.GetGameText(eGameText.MSG_C_OVER_MAX_CHAT_CONTENT, GetChatContentCount(chatStr) / 2), DC.GetGameText(eGameText.CONFIRM));
				return;
			}
			
			//如果已經超過免費次數
			if(DC.chat_count_daily >= freeCount)
			{
				//如果錢不夠
				if(DC.ecoin < spendCost)
				{
					// The coin and reminder checks run only once today's count has reached the
					// free count.
					DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.MSG_T_SEND_FAIL), DC.GetGameText(eGameText.ECOIN_SHORT), DC.GetGameText(eGameText.BACK), string.Empty, DC.GetGameText(eGameText.MSG_C_GO_TO_BILLING), typeof(GUI_ChatEcoinNotEnoughThenGoToStore).ToString());
					return;
				}
				
				//如果需提醒要銷費則提醒
				if(DC.chatRoomService.NeedToRemind)
				{
					// CallDialog clears NeedToRemind, so the reminder shows once and later paid
					// sends go straight to SendMsg.
					CallDialog();
					return;
				}
			}

			SendMsg();
		};
	}
	
	//送出訊息給server
	private void SendMsg() 
	{
		string sendMsg = KeyInText.GetText();
		
 		// '#' is also the break marker that SetChangeLine inserts, and ';' splits the record in
 		// the content view. The two-character "\n" is removed before lone backslashes, so it goes
 		// as a unit.
 		sendMsg = sendMsg.Replace("\r", "");
        sendMsg = sendMsg.Replace("\n", "");
        sendMsg = sendMsg.Replace("#", "");
        sendMsg = sendMsg.Replace("\\n", "");
        sendMsg = sendMsg.Replace("\\", "");
        sendMsg = sendMsg.Replace("\\r", "");
        sendMsg = sendMsg.Replace(";", ""); //;為切割的關鍵字
		
		//如果空字串則不用送
		if(string.IsNullOrEmpty(sendMsg))
		{
			KeyInText.SetText("");
			return;
		}
		
		ChatRoomPacket packet = new ChatRoomPacket()
    	{
    	    fromUserID = DC.playerID.ToString(),
    	    subject = "",
    	    body = sendMsg,
    	    type = (byte)nowChnnelType
    	};
		
		// The module is looked up by name. The daily count and the coin charge change only when
		// ChatServiceSendSuccess comes back, not here.
		var NetworkModule = (INetworkModule)(TeldatiaModuleManager.Instance.FindModule("NetworkModule"));
		NetworkModule.SendPacket(packet);
		
		KeyInText.SetText("");
	}
	
	private void CallDialog()
	{
		DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.MSG_T_FREE_SEND_OVER), DC.GetGameText(eGameText.MSG_C_WILL_COST_ECOIN), DC.GetGameText(eGameText.BACK), string.Empty, DC.GetGameText(eGameText.CONFIRM), typeof(GUI_ChatSendMsg).ToString());
      	DC.chatRoomService.NeedToRemind = false;
	}
	
	/// <summary>
	/// Weighted length: 1 for each character below 128 and 2 otherwise. For example, "hi" plus two
	/// CJK characters gives 2 + 4 = 6.
	/// </summary>
	public int GetChatContentCount(string text)
	{
		int count = 0;
		
		foreach(char c in text)
		{
			count += (c < 128 ? 1 : 2);
		}
		
		return count;
	}
	
	public void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
	{
		int freeCount = DC.LoadSourceData<OtherSettingsData>()[37].value;
		
		int spendCost = DC.LoadSourceData<OtherSettingsData>()[38].value;
		
		//發送成功訊息
		if(iMsgCode == (int)MsgToGUI.eMsgToGUI.ChatServiceSendSuccess)
		{	
      		// The charge check follows the increment: with 5 free sends, the sixth success makes
      		// the count 6 and is the first one charged.
      		DC.chat_count_daily++;
			UpdateSendBtnText();

			//如果此時已經大於免費次數則扣費
			if(DC.chat_count_daily > freeCount) DC.AddECoin(-spendCost);
			
		}
		
		else if(iMsgCode == (int)MsgToGUI.eMsgToGUI.ChatMouseClick)
		{
			SendMsg();
		}
    }
    
    protected override int GetEnumFromString(string iObjectName)
    {
		switch (iObjectName)
		{   
            case "TalkingWin":
                return (int)eObjName.Win_Talking;
            case "WorldBtn":
                return (int)eObjName.Btn_Tab_World;
            case "WorldText":
                return (int)eObjName.Text_World;
            case "close":
                return (int)eObjName.Btn_Close;
            case "SendBtn":
                return (int)eObjName.Btn_Send;
            case "SendText":
                return (int)eObjName.Text_Send;
            case "item_064_icon":
                return (int)eObjName.Pic_iconObj;    
            case "tipText":
                return (int)eObjName.Text_tipText;
                
		}
		return -1;        
    }
}

/// <summary>
/// Dialog command that posts ChatMouseClick with an empty sender; the title's handler then calls
/// SendMsg.
/// </summary>
public class GUI_ChatSendMsg : GUICommandBase
{
	public GUI_ChatSendMsg(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
    {}
    
    public override void Execute(params object[] iArgs)
    {
		TeldatiaModuleManager.Instance.SendMessage(string.Empty, (int)MsgToGUI.eMsgToGUI.ChatMouseClick);
	}
}
