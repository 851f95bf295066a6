/*
 * Keeps the last 30 world chat messages and handles setChatMsg messages from the data module.
 * World messages are appended, three error types open a send-failure dialog, and any positive type
 * is followed by a GetChatList broadcast. InitService must run to subscribe the handler.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChatRoomService : ServiceBase, IChatRoomService
{
	List<ChatRoomMsgStruct> lisWorldChatMsg = new List<ChatRoomMsgStruct>();

	bool _NeedToRemind = true;

	public ChatRoomService() { }

	public override void InitService()
	{
		dataModule.OnMessageHandle += OnMessageHandle;
	}

	#region private value
	public int MaxChatCount
	{
		get { return 30; }
	}

	public bool NeedToRemind
	{
		set { _NeedToRemind = value; }
		get { return _NeedToRemind; }
	}
	#endregion

	public ChatRoomMsgStruct[] GetChatList(eChatType ct)
	{
		switch (ct)
		{
			case eChatType.eCT_World:
				// Returns an array copy; any type other than world returns null.
				return lisWorldChatMsg.ToArray();
		}
		return null;
	}

	public void SetChatMsgToList(ChatRoomMsgStruct Msg, List<ChatRoomMsgStruct> list)
	{
		// Drops the oldest entry first, so a full list stays at MaxChatCount: the 31st message
		// removes the first.
		if (list.Count >= MaxChatCount)
		{
			list.RemoveAt(0);
		}
		list.Add(Msg);
	}

	void OnMessageHandle(int iMsgCode, string iToModule, params object[] iObject)
	{
		switch (iMsgCode)
		{
			case (int)eGDataModuleMsg.eDM_ChatRoom_setChatMsg:
				#region
				{
					ChatRoomMsgStruct Msg = iObject[0] as ChatRoomMsgStruct;
					// Types matching no case are neither stored nor shown.
					switch ((eChatType)Msg.type)
					{
						case eChatType.eCT_World:
							SetChatMsgToList(Msg, lisWorldChatMsg);
							break;
						case eChatType.eCT_ErrorWord:
							CallDialog(eChatType.eCT_ErrorWord);
							break;
						case eChatType.eCT_NeedECoin:
							CallDialog(eChatType.eCT_NeedECoin);
							break;
						case eChatType.eCT_NeedLevel:
							CallDialog(eChatType.eCT_NeedLevel);
							break;
					}
					if (Msg.type > 0)//判斷MsgType不為0
					{
						TeldatiaModuleManager.Instance.SendMessage(string.Empty, (int)eGDataModuleMsg.eDM_ChatRoom_GetChatList);
					}
				}
				#endregion
				break;
		}
	}

	private void CallDialog(eChatType eCT)
	{
		string _Title = string.Empty;
		string _Description = string.Empty;
		string _ConfirmButton = string.Empty;
		string _CancelButton = string.Empty;
		string _ConfirmButtonText = string.Empty;
		string _CancelButtonText = string.Empty;

		// Read for every dialog type, though only the level message uses it.
		int needLevel = dataModule.LoadSourceData<OtherSettingsData>()[(int)eOtherVar.eVal_ChatNeedLevel].value; // chat otherSetting

		switch (eCT)
		{
			case eChatType.eCT_ErrorWord:
				#region eCT_ErrorWord
				_Title = dataModule.GetGameText(eGameText.MSG_T_SEND_FAIL);
				_Description = dataModule.GetGameText(eGameText.MSG_C_ERROR_WORD);
				_ConfirmButton = dataModule.GetGameText(eGameText.CONFIRM);
				#endregion
				break;
			case eChatType.eCT_NeedECoin:
				#region eCT_NeedECoin
				_Title = dataModule.GetGameText(eGameText.MSG_T_SEND_FAIL);
				_Description = dataModule.GetGameText(eGameText.ECOIN_SHORT);
				_ConfirmButton = dataModule.GetGameText(eGameText.BACK);
				_ConfirmButtonText = dataModule.GetGameText(eGameText.MSG_C_GO_TO_BILLING);
				// The ECoin dialog gets the type name of GUI_ChatEcoinNotEnoughThenGoToStore in
				// the cancel-text argument, with a billing prompt as confirm text.
				_CancelButtonText = typeof(GUI_ChatEcoinNotEnoughThenGoToStore).ToString();
				#endregion
				break;
			case eChatType.eCT_NeedLevel:
				#region
				_Title = dataModule.GetGameText(eGameText.MSG_T_SEND_FAIL);
				_Description = dataModule.GetGameText(eGameText.MSG_C_CHAT_NEED_LEVEL, needLevel);
				_ConfirmButton = dataModule.GetGameText(eGameText.CONFIRM);
				#endregion
				break;
		}
		// Fields a case leaves unset are passed as empty strings.
		dataModule.GetDialogController().ShowDialog(_Title, _Description, _ConfirmButton, _CancelButton, _ConfirmButtonText, _CancelButtonText, string.Empty, 0, false, string.Empty, string.Empty, string.Empty, " ", string.Empty);
	}
}
