/*
 * Runs the bag's filter tab bar, which has four buttons. DoStart binds the data center and maps
 * child objects into m_objectList by name. It then subscribes to data-center messages, applies the
 * all filter, sets the button labels and wires the buttons. OnClickHandler sorts the bag items
 * into box, use and normal lists. It publishes the chosen list and the filter type through
 * SafeManager. When the bag list changes, the message handler re-applies the stored type.
 * DoDestroy removes the subscription added in DoStart.
 */
using System;
using System.Collections;
using UnityEngine;

public class Evnenia_Item_Title : Evnenia_Base_Display, IDataCenterAdhesives
{
	/// <summary>
	/// Holds one slot per eObjName value below MAX. DoStart fills it through FindGameObject, which
	/// maps child names through GetEnumFromString. Buttons and labels are then read by enum index.
	/// </summary>
	protected GameObject[] m_objectList = new GameObject[(int)eObjName.MAX];

	public enum eObjName {
		None = -1,
		btn_Group,
		btn_all,
		btn_box,
		btn_useitem,
		btn_item,
		btn_all_text,
		btn_box_text,
		btn_useitem_text,
		btn_item_text,
		btnDown,
		btnUp,
		MAX
	}

	protected override int GetEnumFromString(string inStr)
	{
		switch(inStr)
		{
			case "V_Bag_BtnSelect": return (int)(eObjName.btn_Group);
			case "L_Store_Btn0": return (int)(eObjName.btn_all);
			case "L_Store_Btn1": return (int)(eObjName.btn_box);
			case "L_Store_Btn2": return (int)(eObjName.btn_useitem);
			case "L_Store_Btn3": return (int)(eObjName.btn_item);
			case "btn0Text": return (int)(eObjName.btn_all_text);
			case "btn1Text": return (int)(eObjName.btn_box_text);
			case "btn2Text": return (int)(eObjName.btn_useitem_text);
			case "btn3Text": return (int)(eObjName.btn_item_text);
			case "btnDown": return (int)eObjName.btnDown;
			case "btnUp": return (int)eObjName.btnUp;
			default: return (int)eObjName.None;
		}
	}
	
	public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
	{	 
		this.SetUpData(iDataCenter, iAttentionData, iTargetObject);
		this.FindGameObject(ref m_objectList, iTargetObject);
		DC.OnMessageHandle += OnDCMessageHandler;

		// The filter starts on all. The call below publishes that list and stores the type that
		// OnDCMessageHandler reads back. eItemTypeNumber also picks which group button starts
		// selected.
		eItemTypeNumber = (int)iBagSelectedType.all;
		OnClickHandler(eItemTypeNumber);

		this.SetupItemWord();
		this.SetBtnGroupAndBtnLogic();
		
	}

	public void DoGetMethod(UnityEngine.GameObject iTargetObject, object iDataCenter, string iAttentionData)
	{
	
	}

	public void DoDestroy()
	{
		DC.OnMessageHandle -= OnDCMessageHandler;
	}

	bool isStarted;
	int eItemTypeNumber;

	void OnDCMessageHandler(int iMsgCode, string iSender, params object[] iObject)
	{
		switch (iMsgCode)
		{
		   case (int)eDataCenterMsgCode.DCMSG_BGEquipList_UpdateItemList :
			    // Re-runs the filter with the type saved by the last OnClickHandler call, so the
			    // selected tab is kept when the bag list is updated.
			    OnClickHandler((int)SafeManager.Instance.Get("Bag_ItemList_Type", null));
			    break;
		}
	}

	private void SetBtnGroupAndBtnLogic()
	{
		ButtonGroup lComponent = m_objectList[(int)eObjName.btn_Group].GetComponent<ButtonGroup>();

		int count = 4;
		GroupMember[] lGroupAry = new GroupMember[count];
		// Depends on btn_all, btn_box, btn_useitem and btn_item being consecutive in eObjName, so
		// i = 0..3 walks the four tab buttons in that order.
		for (int i=0; i < count; i++)
		{
			lGroupAry[i] = new GroupMember();
			lGroupAry[i].groupObject = m_objectList[(int)eObjName.btn_all + i];
		}

		// eItemTypeNumber indexes the four members directly, so the int value of the starting type
		// must lie in 0..3.
		lGroupAry[eItemTypeNumber].groupStatus = true;
		lComponent.SetGroupObject(lGroupAry);

		// UI分類管理2013/09/24
		EventHandlerBtnLogic EventLogic;

		// ALLボタン
		EventLogic = m_objectList[(int)eObjName.btn_all].AddComponent<EventHandlerBtnLogic>();
		// Each button gets its filter value as EnterValue, and OnClickHandler is registered on its
		// click event.
		EventLogic.EnterValue = (int)iBagSelectedType.all;
		EventLogic.OnClickHandler += OnClickHandler;

		// 貴重品ボタン
		EventLogic = m_objectList[(int)eObjName.btn_box].AddComponent<EventHandlerBtnLogic>();
		EventLogic.EnterValue = (int)iBagSelectedType.boxItem;
		EventLogic.OnClickHandler += OnClickHandler;

		// 使用ボタン
		EventLogic = m_objectList[(int)eObjName.btn_useitem].AddComponent<EventHandlerBtnLogic>();
		EventLogic.EnterValue = (int)iBagSelectedType.useItem;
		EventLogic.OnClickHandler += OnClickHandler;

		// それ以外ボタン
		EventLogic = m_objectList[(int)eObjName.btn_item].AddComponent<EventHandlerBtnLogic>();
		EventLogic.EnterValue = (int)iBagSelectedType.normalItem;
		EventLogic.OnClickHandler += OnClickHandler;
	}

	private void SetupItemWord()
	{
		// Sets the same label on every TeldatiaUIText under the given object, not only the first
		// one.
		Action<string, int> SetText = (string iString, int iEnum) => {
			TeldatiaUIText[] lText = m_objectList[iEnum].GetComponentsInChildren<TeldatiaUIText>();

			foreach (var text in lText)
			{
				GameObject obj = text.gameObject;
				this.ChangeText(iString, ref obj, false);
			}
		};

		SetText(this.DC.GetGameText(eGameText.ALL), (int)eObjName.btn_all_text);
		SetText(this.DC.GetGameText(eGameText.ITEM_BOX), (int)eObjName.btn_box_text);
		SetText(this.DC.GetGameText(eGameText.ITEM_USED), (int)eObjName.btn_useitem_text);
		SetText(this.DC.GetGameText(eGameText.ITEM_NORMAL), (int)eObjName.btn_item_text);
	}

	/// <summary>
	/// Rebuilds the filtered item array from DC.GetBagItems on every call and stores it under
	/// BE_Selected_Item_List. Nothing is cached between calls.
	/// </summary>
	public void OnClickHandler(int iValue)
	{
		iBagSelectedType enumType = (iBagSelectedType)iValue;
		object[] lItems = this.DC.GetBagItems();
		object[] lResultItems = null;
		
		ArrayList BoxItemList = new ArrayList();
		ArrayList UseItemList = new ArrayList();
		ArrayList NormalItemList = new ArrayList();	
		
		for (int i = 0; i < lItems.Length; i++)
		{
			Item lItem = lItems[i] as Item;
			if (lItem != null)
			{
				// Type 1 with openEffectType 1 goes to the box list, and type 1 with
				// openEffectType 2 goes to the use list. Everything else goes to normal, including
				// type 1 items with any other effect type. Entries that are not Item go into none
				// of the three lists.
				if(lItem.detail.type == 1 && lItem.detail.openEffectType ==1)
				{
					BoxItemList.Add(lItems[i]);
				}
				else if(lItem.detail.type == 1 && lItem.detail.openEffectType ==2)
				{
					UseItemList.Add(lItems[i]);
				}
				else
				{
					NormalItemList.Add(lItems[i]);
				}
			}
		}

		// The all filter passes the original array unchanged, so non-Item entries are shown only
		// under this filter.
		if (enumType == iBagSelectedType.all) lResultItems = lItems;

		if (enumType == iBagSelectedType.boxItem)
		{
			object[] lTmp = new object[BoxItemList.Count];
			
			for(int i = 0;i < lTmp.Length;i++)
			{
				lTmp[i] = BoxItemList[i];
			}
			lResultItems = lTmp;
		}
		
		if (enumType == iBagSelectedType.useItem) 
		{
			object[] lTmp = new object[UseItemList.Count];
			
			for(int i = 0;i < lTmp.Length;i++)
			{
				lTmp[i] = UseItemList[i];
			}
			lResultItems = lTmp;
		}
		
		if (enumType == iBagSelectedType.normalItem) 
		{
			object[] lTmp = new object[NormalItemList.Count];
			
			for(int i = 0;i < lTmp.Length;i++)
			{
				lTmp[i] = NormalItemList[i];
			}
			lResultItems = lTmp;
		}

		// If iValue matches none of the four types, lResultItems stays null and null is published.
		// Bag_ItemList_Update is reset to false after every filter.
		SafeManager.Instance.Set("Bag_ItemList_Type", enumType);
		SafeManager.Instance.Set("BE_Selected_Item_List", lResultItems);
		SafeManager.Instance.Set("Bag_ItemList_Update", false);
	}
}
