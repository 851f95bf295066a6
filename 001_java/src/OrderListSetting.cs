//オーダー表示_ヘルパー

using System.Collections;
using System.Collections.Generic;
using System;

using UnityEngine;


/// <summary>
/// Sort-order picker with nine category buttons, an ascending/descending pair and a close button.
/// Clicks only record the choice in Order_Index and Order_UpDown. Closing writes both values to
/// SafeManager, raises update flags for the current list type and calls SetOrderFinished.
/// SetupString fills and preselects the buttons from saved or default values.
/// </summary>
public class OrderListSetting : MonoBehaviour
{
	/// <summary>
	/// These are the names of the caption and shadow children that ChangeText looks up under each
	/// button.
	/// </summary>
	protected const string btnText = "btnText";
	protected const string btnTextShadow = "btnTextShadow";
	
	/// <summary>
	/// These are the names of the two ButtonGroup children: the category group and the up/down
	/// group.
	/// </summary>
	protected const string groupOneName = "V_View_BtnGroup1";
	protected const string groupTwoName = "V_View_BtnGroup2";
	
	/// <summary>
	/// UpDown用のボタン
	/// </summary>	
	protected GameObject UpButton;
	protected GameObject DownButton;
	
	/// <summary>
	/// Close用のボタン
	/// </summary>
	protected GameObject CloseButton;
	
	/// <summary>
	/// 種類配列
	/// </summary>
	protected GameObject[] BtnList = new GameObject[9];
	
	// 選択したオーダーのインデックス
	private int Order_Index = -1;
	
	// 上下順
	private int Order_UpDown = -1;
	
	/// <summary>
	/// 上昇
	/// </summary>
	private int Order_Up = 0;
	
	/// <summary>
	/// 下降
	/// </summary>
	private int Order_Down = 1;
	
	/// <summary>
	/// オーダー完成後デリゲータ
	/// 一番 OrderIndex, UpDownIndex
	/// </summary>
	public Action<int, int> SetOrderFinished = null;
	
	/// <summary>
	/// The list type is read once in Awake from "Global_Order_Type" and decides how SetupString and
	/// OnBackClick behave.
	/// </summary>
	private enumOrderType orderType;
	
	void Awake()
	{
		TeldatiaBasePlane[] _orderBoardComponent = this.GetComponentsInChildren<TeldatiaBasePlane>(true);
		foreach (TeldatiaBasePlane _plane in _orderBoardComponent) {
			
			String _name = _plane.gameObject.name;
			switch (_name){
				case "L_View_SUpBtn0":
					BtnList[0] = _plane.gameObject;
					break;
					
				case "L_View_SUpBtn1":
					BtnList[1] = _plane.gameObject;
					break;
					
				case "L_View_SUpBtn2":
					BtnList[2] = _plane.gameObject;
					break;
					
				case "L_View_SUpBtn3":
					BtnList[3] = _plane.gameObject;
					break;
					
				case "L_View_SUpBtn4":
					BtnList[4] = _plane.gameObject;
					break;

				case "L_View_SUpBtn5":
					BtnList[5] = _plane.gameObject;
					break;

				case "L_View_SUpBtn6":
					BtnList[6] = _plane.gameObject;
					break;

				case "L_View_SUpBtn7":
					BtnList[7] = _plane.gameObject;
					break;

				case "L_View_SUpBtn8":
					BtnList[8] = _plane.gameObject;
					break;

				// "L_View_SDownBtn0" is bound to UpButton and "L_View_SDownBtn1" to DownButton.
				// Their click values are Order_Up (0) and Order_Down (1).
				case "L_View_SDownBtn0":
					UpButton = _plane.gameObject;
					break;

				case "L_View_SDownBtn1":
					DownButton = _plane.gameObject;
					break;

				case "close":
					CloseButton = _plane.gameObject;
					break;
			}
		}
		
		// 種類型_0: 装備 1: 紋章
		orderType = (enumOrderType)((int)SafeManager.Instance.Get("Global_Order_Type", null));
		
		// Each slot's EnterValue is its array index, so OnOrderClick receives 0 to 8. Every one of
		// the nine slots must have been bound by name before this step.
		for (int i = 0; i < BtnList.Length; ++i) {
			EventHandlerBtnLogic _logic = BtnList[i].AddComponent<EventHandlerBtnLogic>();
			_logic.EnterValue = i;
			_logic.OnClickHandler += OnOrderClick;
		}
		
		EventHandlerBtnLogic _UpLogic = UpButton.AddComponent<EventHandlerBtnLogic>();
		_UpLogic.EnterValue = Order_Up;
		_UpLogic.OnClickHandler += OnUpDownClick;
		
		EventHandlerBtnLogic _DownLogic = DownButton.AddComponent<EventHandlerBtnLogic>();
		_DownLogic.EnterValue = Order_Down;
		_DownLogic.OnClickHandler += OnUpDownClick;
		
		EventHandlerBtnLogic _CloseLogic = CloseButton.AddComponent<EventHandlerBtnLogic>();
		// No EnterValue is set for the close button, and OnBackClick does not use its argument.
		_CloseLogic.OnClickHandler += OnBackClick;
		
		// Everything starts hidden. SetupString shows only the buttons it is given text for.
		HideAll();
	}
	
	/// <summary>
	/// いろいろな種類OnClickを聞く方法。
	/// </summary>
	public void OnOrderClick(int iValue)
	{
		// The choice is only recorded here. Nothing is saved until the close button calls
		// OnBackClick.
		Order_Index = iValue;
	}
	
	public void OnUpDownClick(int iValue)
	{
		Order_UpDown = iValue;
	}
	
	/// <summary>
	/// いろいろな概要をOnClickを聞く方法
	/// </summary>
	public void OnBackClick(int iValue)
	{
		// Both values are saved before the type check, so they are stored even for None. They stay
		// -1 if nothing was clicked and SetupString never loaded them.
		SafeManager.Instance.Set("Global_Order_Index", Order_Index);
		SafeManager.Instance.Set("Global_Order_UpDown", Order_UpDown);
		
		// For the None type the method returns here, and neither the update flags nor
		// SetOrderFinished are triggered.
		if (orderType == enumOrderType.None) {
			return;
		}
		// 如果是装备
		if (orderType == enumOrderType.Equip) {
			SafeManager.Instance.Remove("Role_Equip_ItemSelected_PackID");
			SafeManager.Instance.Remove("Role_Selected_Equip");
			// The stored sell list is cleared in place and set back under the same key, so any
			// holder of that list sees it empty.
			if ( SafeManager.Instance.ContainsKey ( "Role_SellItem_Count" ) ) {
				ArrayList _sellList = (ArrayList)SafeManager.Instance.Get ( "Role_SellItem_Count", null );
				_sellList.Clear();
				SafeManager.Instance.Set ( "Role_SellItem_Count", _sellList );
			}

			SafeManager.Instance.Set( "Role_EquipList_Update", true );
		}
		// 如果是紋章
		if (orderType == enumOrderType.Soul) {
			SafeManager.Instance.Set("Soul_SoulCardList_Update", true);
		}
		
		//OrderChange Event
		if (SetOrderFinished != null) {
			// The callback receives the category index and the direction, where 0 is ascending and
			// 1 descending.
			SetOrderFinished(Order_Index, Order_UpDown);
		}
	}
	
	/// <summary>
	/// 文字列を設定する
	/// </summary>
	public void SetupString(string[] iStrings, string upString, string downString, int defaultIndex = 0, int defaultUp = 0)
	{
		// Hiding first means that slots past iStrings.Length stay hidden. For example, five
		// strings show BtnList[0] to BtnList[4].
		HideAll();
		
		// 如果是装备
		if (orderType == enumOrderType.Equip) {
			// Equip lists restore the saved choice, falling back to the given defaults. Soul lists
			// always start from the defaults, and None keeps the current fields.
			Order_Index = (int)SafeManager.Instance.Get("Global_Order_Index", defaultIndex);
			Order_UpDown = (int)SafeManager.Instance.Get("Global_Order_UpDown", defaultUp);
			
			// 如果是紋章
		} else if (orderType == enumOrderType.Soul) {
			Order_Index = (int)defaultIndex;
			Order_UpDown = (int)defaultUp;
		}
		

		
		
		// 種類配列
		GroupMember[] _groupMember = new GroupMember[iStrings.Length];
		
		// iStrings may hold at most nine entries, because each index addresses BtnList directly.
		for( int i = 0; i < iStrings.Length; ++i ){
			
			BtnList[i].SetActive(true);
			ChangeText(BtnList[i], iStrings[i]);
			
			_groupMember[i] = new GroupMember();
			_groupMember[i].groupObject = BtnList[i];
			
			// Only the button matching Order_Index is preselected. An index of -1 preselects none.
			if (i == Order_Index) {
				_groupMember[i].groupStatus = true;
			}
		}
		
		ButtonGroup _btnGroup = null;
		
		// The groups are searched once, and the result is reused for the second group below.
		ButtonGroup[] g = this.gameObject.GetComponentsInChildren<ButtonGroup>(true);
		foreach (ButtonGroup c in g) {
			if (c.name == groupOneName) {
				_btnGroup = c;
			}
		}
		
		if (_btnGroup == null) {
			TeldatiaDebug.LogWarning("ButtonGroup not found. V_View_BtnGroup1");
			// Returning here leaves the up and down buttons hidden and unregistered.
			return;
		}
		///Btnを登録する。
		_btnGroup.SetGroupObject(_groupMember);
		
		//上下順 昇(0) 降(1)

		System.Collections.ArrayList _upDownList = new System.Collections.ArrayList();


		// An empty label keeps that button hidden and out of the group. Order_UpDown 0 preselects
		// the up button.
		if (upString != string.Empty) {
			UpButton.SetActive(true);
			ChangeText(UpButton, upString);

			GroupMember _upMember = new GroupMember();
			_upMember.groupObject = UpButton;
			_upDownList.Add(_upMember);

			if( Order_UpDown == 0){
				_upMember.groupStatus = true;
			}
		}
		
		if (downString != string.Empty) {
			DownButton.SetActive(true);
			ChangeText(DownButton, downString);

			GroupMember _downMember = new GroupMember();
			_downMember.groupObject = DownButton;
			_upDownList.Add(_downMember);
			
			if( Order_UpDown == 1){
				_downMember.groupStatus = true;
			}
			
		}
		
		_btnGroup = null;
		
		foreach (ButtonGroup c in g) {
			if (c.name == groupTwoName) {
				_btnGroup = c;
			}
		}
		
		if (_btnGroup == null) {
			TeldatiaDebug.LogWarning("ButtonGroup not found. V_View_BtnGroup2");
			return;
		}

		// ToArray with the element type gives a typed GroupMember array of zero to two entries.
		_btnGroup.SetGroupObject((GroupMember[])_upDownList.ToArray (typeof(GroupMember)));
	}
	
	/// <summary>
	/// 全部を閉じる。
	/// </summary>
	public void HideAll()
	{
		foreach (GameObject item in BtnList) {
			item.SetActive(false);	
		}
		
		UpButton.SetActive(false);
		DownButton.SetActive(false);
	}
	
	// 指定オブジェクトの文字列を置き換る
	public void ChangeText(GameObject obj, string newText )
	{
		// Each button must have children named btnText and btnTextShadow. Both receive the same
		// text.
		Transform _objText = obj.transform.FindChild(btnText);
		Evnenia_Base_Display.ChangeTextForGameObject(_objText.gameObject, newText);
		_objText = obj.transform.FindChild(btnTextShadow);
		Evnenia_Base_Display.ChangeTextForGameObject(_objText.gameObject, newText);
	}
}
