/*
 * Builds the friend screen's tab bar. DoStart registers GUIFriendModule, binds the data and root
 * object, finds the named children, then wires four tab buttons into a ButtonGroup and sets the
 * tab labels. Each button carries an eFriendListType value that OnClickHandler turns into a GUI
 * command. For the LINE tab it instead stores list state and sends messages asking DataModule for
 * LINE friend data. GetEnumFromString maps child object names to ObjectList slots and returns None
 * for any other name.
 */
using System;
using UnityEngine;

public class Evnenia_Friend_Main : Evnenia_Base_Display, IDataCenterAdhesives
{
	/// <summary>
	/// Sized by MAX and indexed by eObjName, so each named child has exactly one slot; None (-1) is
	/// not a usable index.
	/// </summary>
	public GameObject[] ObjectList = new GameObject[(int)eObjName.MAX];	
	public enum eObjName
	{
		None = -1,
		BtnGroup,             
		Btn_FriendList,                   
		Btn_SearchFriend,   
		Btn_recommend,	
		Btn_Line_Friend,	
		Text_FriendList,  
		Text_DeleteFriend,
		Text_SearchFriend,
		Text_Recommend,
		Text_Line_Friend,
		MAX                
	}
	/// <summary>
	/// Picks which of the four group members starts selected, so it must stay within 0 to 3. It is
	/// not assigned in this class, so it remains 0, the friend-list button.
	/// </summary>
	private int eFriendTypeNumber;
	#region
	public void DoStart(GameObject targetObject, object datacenter, String attentionData)
	{
		//此cs使用到的gameobject
		AddGUIModule<GUIFriendModule>();
		// Data and the root object must be set up before FindGameObject, which searches under
		// TargetObject.
		SetUpData(datacenter, attentionData, targetObject);
		FindGameObject(ref ObjectList, TargetObject, null);
		SetBtnGroupAndBtnLogic();
		SetObjectText();
	}
	public void DoGetMethod(GameObject targetObject, object datacenter, String attentionData)
	{
	}
	public void DoDestroy()
	{
		// Closing this view tells catTraderService that a dialog was closed.
		DC.catTraderService.OnDialogClose();
	}	
	#endregion
	private void SetBtnGroupAndBtnLogic()
	{
		ButtonGroup aButtonGroup = ObjectList[(int)eObjName.BtnGroup].GetComponent<ButtonGroup>();
		// The four buttons occupy consecutive enum slots starting at Btn_FriendList (then
		// SearchFriend, recommend, Line_Friend). Reordering those enum members changes which
		// object lands in which group slot.
		const int number = 4;
		GroupMember[] memberStructure = new GroupMember[number];
		for (int i = 0; i < number; i++)
		{
			memberStructure[i] = new GroupMember();
			memberStructure[i].groupObject = ObjectList[(int)eObjName.Btn_FriendList + i];
		}
		memberStructure[eFriendTypeNumber].groupStatus = true;   //設定預設的group開啟
		aButtonGroup.SetGroupObject(memberStructure);
		EventHandlerBtnLogic btnlogic;
		// Each button gets its own EventHandlerBtnLogic. Its EnterValue is the eFriendListType
		// that comes back to OnClickHandler as iValue.
		btnlogic = ObjectList[(int)eObjName.Btn_FriendList].AddComponent<EventHandlerBtnLogic>();
		btnlogic.EnterValue = (int)eFriendListType.Check;
		btnlogic.OnClickHandler = OnClickHandler;
        btnlogic = ObjectList[(int)eObjName.Btn_recommend].AddComponent<EventHandlerBtnLogic>();
        btnlogic.EnterValue = (int)eFriendListType.Recommend;
        btnlogic.OnClickHandler = OnClickHandler;
		btnlogic = ObjectList[(int)eObjName.Btn_SearchFriend].AddComponent<EventHandlerBtnLogic>();
		btnlogic.EnterValue = (int)eFriendListType.Search;
		btnlogic.OnClickHandler = OnClickHandler;
		btnlogic = ObjectList[(int)eObjName.Btn_Line_Friend].AddComponent<EventHandlerBtnLogic>();
        btnlogic.EnterValue = (int)eFriendListType.LineFriend;
		btnlogic.OnClickHandler = OnClickHandler;
	}
	public void OnClickHandler(int iValue)
	{
		switch ((eFriendListType)iValue) {
		case eFriendListType.Check:
			TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(GUIFriend_CheckList).ToString());
			break;
		case eFriendListType.Delete:
			TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(GUIFriend_DeleteList).ToString());
			break;
		case eFriendListType.Search:
			// Search first sends BE_Friend_ListInfoInvalidMsg with an empty receiver name, then
			// runs the search list command.
			TeldatiaModuleManager.Instance.SendMessage(String.Empty,(int)eUIMsgCode.BE_Friend_ListInfoInvalidMsg);
			TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(GUIFriend_SearchList).ToString());
			break;
		case eFriendListType.Recommend:
			TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(GUIFriend_Recommend).ToString());
			break;
		case eFriendListType.LineFriend:
			// An empty LINE access token shows an error dialog instead of loading. The check is
			// skipped when running in the Windows editor.
			if(LineSDK_PORPG.instance.AccessToken == string.Empty && Application.platform != RuntimePlatform.WindowsEditor)
			{
				DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.MSG_T_ERROR), DC.GetGameText(eGameText.MSG_C_NO_LINK_LINE_ACCOUNT), DC.GetGameText(eGameText.CONFIRM));
			}
			else
			{
				// The list type is set to LINE and the cached list to null before the invalidation
				// message and the DataModule data request are sent.
				SafeManager.Instance.Set("BE_Friend_ListType", eFriendListType.LineFriend);
				SafeManager.Instance.Set("BE_Friend_List", null);
				TeldatiaModuleManager.Instance.SendMessage(String.Empty,(int)eUIMsgCode.BE_Friend_ListInfoInvalidMsg);
				TeldatiaModuleManager.Instance.SendMessage(typeof(DataModule).ToString(),(int)eUIMsgCode.GUIFriend_LineFriendData);
			}
			break;
		default:
			break;
		}
	}
	public void SetObjectText()
    {
        ChangeText(DC.GetGameText(eGameText.FRIEND_CHECK_OUT), ref ObjectList[(int)eObjName.Text_FriendList], true);
        ChangeText(DC.GetGameText(eGameText.FRIEND_DELETE), ref ObjectList[(int)eObjName.Text_DeleteFriend], true);
        ChangeText(DC.GetGameText(eGameText.FRIEND_FIND), ref ObjectList[(int)eObjName.Text_SearchFriend], true);
        ChangeText(DC.GetGameText(eGameText.FRIEND_RECOMMEND), ref ObjectList[(int)eObjName.Text_Recommend], true);
		ChangeText(DC.GetGameText(eGameText.LINE_FRIEND), ref ObjectList[(int)eObjName.Text_Line_Friend], true);
    }
	protected override int GetEnumFromString(string iObjectName)
	{
		// Names must match the child objects exactly; anything unmatched yields None.
		switch (iObjectName)
		{
			case "V_Friend_Tab":
				return (int)eObjName.BtnGroup;
			case "L_Btn_FriendList":
				return (int)eObjName.Btn_FriendList;
			case "L_Btn_SearchFriend":
				return (int)eObjName.Btn_SearchFriend;
			case "L_Btn_recommend":
				return (int)eObjName.Btn_recommend;
			case "L_Btn_Line_Friend":
				return (int)eObjName.Btn_Line_Friend;
			case "Text_FriendList":
				return (int)eObjName.Text_FriendList;
			case "Text_DeleteFriend":
				return (int)eObjName.Text_DeleteFriend;
			case "Text_SearchFriend":
				return (int)eObjName.Text_SearchFriend;
			case "Text_Recommend":
				return (int)eObjName.Text_Recommend;
			case "Text_Line_Friend":
				return (int)eObjName.Text_Line_Friend;
            default:
				return (int)eObjName.None;
		}
	}
}
