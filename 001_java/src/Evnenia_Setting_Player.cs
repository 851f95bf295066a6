/*
 * Builds an account-settings panel with two sections, social-login binding and file reset, from
 * named child objects gathered into objectList. DoStart fills objectList through GetEnumFromString
 * and then sets texts and shows or hides each button. The binding button depends on the binding
 * type, and the restart button depends on the player level. DoStart also subscribes to data-center
 * messages, and DoDestroy unsubscribes and notifies catTraderService. The restart button only
 * opens a confirmation dialog. Restart_Btn_Res, which sends the reset request, runs only when a
 * ReceiveID_Login_Verify message arrives.
 */
using System;

using UnityEngine;

using Random = UnityEngine.Random;


public class Evnenia_Setting_Player : Evnenia_Base_Display, IDataCenterAdhesives
{
    #region Definations Of GameObject And Event Of Them

	/// <summary>
	/// Each value is the slot index of a child object in objectList. MAX sizes that array, and None
	/// (-1) marks a name that has no slot.
	/// </summary>
	public enum eObjName
	{
	    None = -1,
		fbTitle = 0,
	    fbTitleShadow,
	    fbText,
	    fbIcon,
	    
	    fbBtn,
	    fbBtnText,
	    
		restartTitle,
		restartText,
		restartShadow,
		restartBtn,
		restartBtnText,
		fbInfo,
		restartInfo,
		
	    MAX,
	}
	
	/// <summary>
	/// Filled by FindGameObject in DoStart, and read by index in SetObject.
	/// </summary>
	private GameObject[] objectList = new GameObject[(int)eObjName.MAX];

	#endregion
	
    #region Implemation Of Interface IDataCenterAdhesives

    /// <summary>
    /// FindGameObject must fill objectList before SetObject indexes into it.
    /// </summary>
    void IDataCenterAdhesives.DoStart(GameObject targetObject, object datacenter, string attentionData) {
		SetUpData(datacenter, attentionData, targetObject);
	
		FindGameObject(ref objectList, targetObject);
		
		SetObject();
		
		// Pairs with the removal in DoDestroy. If the handler stayed subscribed, the event would
		// keep calling into this panel after it is torn down.
		DC.OnMessageHandle += DataModuleMsgHandle;
	}
    void IDataCenterAdhesives.DoGetMethod(GameObject targetObject, object datacenter, string attentionData) { }
    void IDataCenterAdhesives.DoDestroy() {
		DC.OnMessageHandle -= DataModuleMsgHandle;
		
		DC.catTraderService.OnDialogClose();
	}
    #endregion
	
	#region Specific implemation of this class 

	/// <summary>
	/// Translates a child object's name into its objectList slot. Any name not listed gives None
	/// (-1).
	/// </summary>
	protected override int GetEnumFromString(string iObjectName) {
		switch(iObjectName) {
		case "fbTitle" :			return (int)eObjName.fbTitle;
		case "fbTitleShadow" :		return (int)eObjName.fbTitleShadow;
		case "fbText" :				return (int)eObjName.fbText;
		case "fbIcon" :				return (int)eObjName.fbIcon;
		
		case "fbBtn" :				return (int)eObjName.fbBtn;
		case "fbBtnText" :			return (int)eObjName.fbBtnText;
		
		case "restartTitle" :		return (int)eObjName.restartTitle;
		case "restartText" :		return (int)eObjName.restartText;
		case "restartShadow" :		return (int)eObjName.restartShadow;
		case "restartBtn" :			return (int)eObjName.restartBtn;
		case "restartBtnText" :		return (int)eObjName.restartBtnText;
		case "fbInfo" :				return (int)eObjName.fbInfo;
		case "restartInfo" :		return (int)eObjName.restartInfo;

		default :					return (int)eObjName.None;
		}
	}	
	
	#endregion
	
	#region Event Handle Of Datamodule

	/// <summary>
	/// Only ReceiveID_Login_Verify is acted on, by starting the reset request. Every other message
	/// code is ignored.
	/// </summary>
	private void DataModuleMsgHandle(int iMsgCode, string iSender, params object[] iObject) {
		switch((eGameMessage)iMsgCode) {
			case eGameMessage.ReceiveID_Login_Verify :
				Restart_Btn_Res();
				break;
			default: break;
		}
	}
	
	#endregion
	
	
	#region The Event Handle Func Of UI
	#region Function of objects

	private void SetObject() {		
		ChangeText(DC.GetGameText(eGameText.PLAYER_ACCOUNT_SETTING), ref objectList[(int)eObjName.fbTitle]);
		ChangeText(DC.GetGameText(eGameText.PLAYER_ACCOUNT_SETTING_DESCRIPTION), ref objectList[(int)eObjName.fbText]);

		// show or hide connect btn 
		if( BeforeGameManager.instance.GetBindingType() == BindingType.FacebookBinding ) {
			// The icon is shown only together with the button, and both are hidden in the else
			// branch.
			objectList[(int)eObjName.fbBtn].SetActive(true);

			objectList[(int)eObjName.fbIcon].SetActive(true);

			ChangeText(DC.GetGameText(eGameText.FACEBOOK_LOGIN), ref objectList[(int)eObjName.fbBtnText]);
			
			// The icon names and slots are paired by position: one icon name goes to one slot, and
			// the coroutine loads it.
			string[] iconName = new string[]{"friend_icon_fb"};
			GameObject[] iconSlot = new GameObject[]{objectList[(int)eObjName.fbIcon]};
			
			TeldatiaThread.Start(ChangeIconList(iconName, iconSlot));

			// The button handler is attached here once, because SetObject runs only from DoStart.
			objectList[(int)eObjName.fbBtn].AddComponent<OnButtonUpDelegateBtnLogic>().OnButtonUpHandle = FB_Btn_Res;
		} else {
			
			objectList[(int)eObjName.fbBtn].SetActive(false);
			
			objectList[(int)eObjName.fbIcon].SetActive(false);
		}
		
		var cOtherSettingsData = DC.LoadSourceData<OtherSettingsData>();
        // MaxRestartLevel caps the reset and is also inserted into the description text. For
        // example, with a cap of 10, a player at level 10 sees the restart button and one at level
        // 11 does not.
        int cResetMaxLevel = cOtherSettingsData[(int)eOtherSettingData.MaxRestartLevel].value;
		ChangeText(DC.GetGameText(eGameText.RESET_FILE), ref objectList[(int)eObjName.restartTitle]);
        ChangeText(DC.GetGameText(eGameText.RESET_FILE_DESCRIPTION, cResetMaxLevel), ref objectList[(int)eObjName.restartText]);
		
        // show or hide Reset_File btn 
        if (DC.playerLevel > cResetMaxLevel)
        {
            objectList[(int)eObjName.restartBtn].SetActive(false);
        }
        else
        {
            objectList[(int)eObjName.restartBtn].SetActive(true);    

            ChangeText(DC.GetGameText(eGameText.RESTART), ref objectList[(int)eObjName.restartBtnText]);

            objectList[(int)eObjName.restartBtn].AddComponent<OnButtonUpDelegateBtnLogic>().OnButtonUpHandle = ShowDoudleCheck;
        }
        
	}
	
	/// <summary>
	/// Opens the confirmation dialog with cancel and confirm labels. The GUI_ReSetAccount type name
	/// is passed as a string after the confirm label, and the cancel label's paired argument is
	/// empty.
	/// </summary>
	private void ShowDoudleCheck() {
		DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.PLAYER_ACCOUNT_SETTING),
                                            DC.GetGameText(eGameText.MSG_C_RESET_ACCOUNT),
                                            DC.GetGameText(eGameText.CANCEL),
                                            string.Empty,
                                            DC.GetGameText(eGameText.CONFIRM),
                                            typeof(GUI_ReSetAccount).ToString(),
                                            string.Empty);
	}
		
	#endregion
	#region Event handle of button

	/// <summary>
	/// Hands the login over to BeforeGameManager as a StartLINE_Login request.
	/// </summary>
	private void FB_Btn_Res() {
		BeforeGameManager.instance.CallGameHandler(eBerforeGameHandleType.StartLINE_Login);
	}

	/// <summary>
	/// Shows a loading dialog with a random tip, registers the reset-response handler and then
	/// sends the reset packet. Registering the handler before sending means the reply has a handler
	/// in place when it arrives.
	/// </summary>
	private void Restart_Btn_Res() {
		NpcChatData cNpcChat = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText);
		// When no tip matches the condition, the loading dialog gets an empty string.
		string cNpcChatString = cNpcChat == null ? string.Empty : cNpcChat.context;
        DC.GetDialogController().ShowLoading(cNpcChatString);

		NetworkModule networkModule = TeldatiaModuleManager.Instance.FindModule<NetworkModule>();

		networkModule.AddPacketHandler(PacketType.ReSetAccountResPacket, delegate(GamePacket iPacket) {
			// The loading dialog is closed before the error code is checked, so it closes on both
			// success and failure.
			DC.GetDialogController().CloseLoading();
            ReSetAccountResPacket cPacket = (ReSetAccountResPacket)iPacket;
            Debug.LogWarning(cPacket.errorCode);
			// An error code of 0 means success. The stored account-binding records are deleted and
			// a dialog tied to GUI_CloseGame is shown. Any other code only shows the failure
			// dialog.
			if( cPacket.errorCode == 0) {				
				DC.PlayerPrefsModule.DeleteAllBindAccountRecord();

                DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.MSG_T_RESET_SUCCESS),
                                                    DC.GetGameText(eGameText.MSG_C_RESET_SUCCESS),
                                                    DC.GetGameText(eGameText.CONFIRM),
                                                    typeof(GUI_CloseGame).ToString());
			} else {
                DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.MSG_T_RESET_FAIL),
                                                    DC.GetGameText(eGameText.MSG_C_RESET_FAIL),
                                                    DC.GetGameText(eGameText.CONFIRM),
                                                    string.Empty);
			}
		}, 1);

		ReSetAccountPacket cSendRestart = new ReSetAccountPacket();

		networkModule.SendPacket(cSendRestart);
	}
	
	#endregion
	#endregion	
}
