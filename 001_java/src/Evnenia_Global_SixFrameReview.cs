/*
 * Shows up to six received goods one slot at a time, taken from the object array stored under
 * "Global_SixFrameBoxRevies". SetObject queues formations, items, equipment and soul cards in that
 * order. ChangeOtherItem fills the slot for the queue head and loads its quality frame;
 * CheckLoadingQualityFinish then dequeues it and loads its icon, and CheckLoadingIconFinish moves
 * on to the next slot. When the queue is empty, the target gets ButtonOver and message 183 is
 * broadcast. DoDestroy relays show-off requests to other screens according to flags in
 * SafeManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Evnenia_Global_SixFrameReview : Evnenia_Base_Display ,IDataCenterAdhesives
{
	/// <summary>
	/// Message code sent to each screen whose show-off flag is set when this view closes.
	/// </summary>
	private const int API_SHOW_OFF = 269;
	private const int JUST_FOR_QUEUE_ACTION_GO_TO_NEXT = 183;
	/// <summary>
	/// Id thresholds are checked from the highest down in ChangeOtherItem to pick the frame asset:
	/// an id of 650000 exceeds FORMATION_LAPPING but not SOULCARD_LAPPING, so it gets the formation
	/// frame.
	/// </summary>
	private const int SOULCARD_LAPPING = 800000;
	private const int FORMATION_LAPPING = 600000;
	private const int EQUIP_LAPPING = 500000;
	private const int ITEM_LAPPING = 200000;

	void IDataCenterAdhesives.DoStart(GameObject targetObject , object datacenter,string attentionData)
	{
		SetUpData (datacenter,attentionData,targetObject);
		// SetUpData runs first so that DC and TargetObject are set before SetObject uses them.
		FindGameObject(ref m_objectList, TargetObject);
		SetObject();
	}
	
	void IDataCenterAdhesives.DoGetMethod(GameObject targetObject , object datacenter,string attentionData)
	{
	}
	
	void IDataCenterAdhesives.DoDestroy()
	{
		ITeldatiaAssetModule assetModule = TeldatiaModuleManager.Instance.FindModule<TeldatiaAssetModule>() as ITeldatiaAssetModule;
		if (assetModule != null)
		{
			assetModule.UnloadAll();
		}
// Each flag is read only when present and is cleared after its message is sent, so one close
// triggers each show-off once.
if(SafeManager.Instance.ContainsKey("Mail_ShowOffList_Flag") && (bool)SafeManager.Instance.Get("Mail_ShowOffList_Flag"))
{
// 從郵件列表點擊裝備，會二次打開物品資訊。（由於不能透過指令用參數跳轉，只能用此方法間接寫的。）
TeldatiaModuleManager.Instance.SendMessage(typeof(Evnenia_Mail_MailList).ToString(),API_SHOW_OFF);
SafeManager.Instance.Remove("Mail_ShowOffList_Flag");
}

if(SafeManager.Instance.ContainsKey("BE_Item_ShowBox_ShowOff") && (bool)SafeManager.Instance.Get("BE_Item_ShowBox_ShowOff"))
{
TeldatiaModuleManager.Instance.SendMessage(typeof(Evnenia_Item_List).ToString(),API_SHOW_OFF);
SafeManager.Instance.Remove("BE_Item_ShowBox_ShowOff");
}

// 炫裝酷卡轉職物品
if(SafeManager.Instance.ContainsKey("FuMo_ShowOffFlag") && (bool)SafeManager.Instance.Get("FuMo_ShowOffFlag"))
{
TeldatiaModuleManager.Instance.SendMessage(typeof(Evnenia_FuMo_Homepage).ToString(),API_SHOW_OFF);
SafeManager.Instance.Remove("FuMo_ShowOffFlag");
}
		
		// GUI_Global_SixFrameBox stores this key again on each open.
		SafeManager.Instance.Remove("Global_SixFrameBoxRevies");
	}
	
	protected sealed override int GetEnumFromString(string iObjectName)
	{
		switch (iObjectName)
		{
		case "itemFile1":
			return (int)eObjName.itemFile1;
		case "itemFile2":
			return (int)eObjName.itemFile2;
		case "itemFile3":
			return (int)eObjName.itemFile3;
		case "itemFile4":
			return (int)eObjName.itemFile4;
		case "itemFile5":
			return (int)eObjName.itemFile5;
		case "itemFile6":
			return (int)eObjName.itemFile6;
		case "yesBtn":
			return (int)eObjName.yesBtn;
		case "yesBtnText":
			return (int)eObjName.yesBtnText;
		case "yesBtnTextShadow":
			return (int)eObjName.yesBtnTextShadow;
		case "title":
			return (int)eObjName.title;
		case "titleBg":
			return (int)eObjName.titleBg;
		default:
			return (int)eObjName.None;
		}
	}
	
	/// <summary>
	/// Maps child names inside one item slot to eItemFile indices for _OjectList.
	/// </summary>
	protected int	GetItemFile (string iObjectName)
	{
		switch (iObjectName)
		{
		case "itemIcon":	return (int)eItemFile.itemIcon;
		case "numberText":	return (int)eItemFile.numberText;
		case "iconName":	return (int)eItemFile.iconName;
		case "qualityFrame":	return (int)eItemFile.qualityFrame;
		default:			return (int)eItemFile.Null;
		}
	}
	
	public enum eItemFile
	{
		Null		= -1,
		itemIcon = 0,
		numberText,
		iconName,
		qualityFrame,
		Max,
	}
	
	public enum eObjName
	{
		None	= -1,
		itemFile1,
		itemFile2,
		itemFile3,
		itemFile4,
		itemFile5,
		itemFile6,
		yesBtn,
		yesBtnText,
		yesBtnTextShadow,
		title,
		titleBg,
		MAX,
	}
	
	private void	SetObject ()
	{
		
		ChangeText(DC.GetGameText(eGameText.CONFIRM), ref m_objectList[(int)eObjName.yesBtnText], false);
		ChangeText(DC.GetGameText(eGameText.CONFIRM), ref m_objectList[(int)eObjName.yesBtnTextShadow], false);
		ChangeText(DC.GetGameText(eGameText.MSG_C_CONGRATULATION_GET), ref m_objectList[(int)eObjName.title], false);
		ChangeText(DC.GetGameText(eGameText.MSG_C_CONGRATULATION_GET), ref m_objectList[(int)eObjName.titleBg], false);
		
		// The slot counter restarts at 0 so the first good goes to itemFile1.
		totalCount = 0;
		object[] t_objs = (object[])SafeManager.Instance.Get("Global_SixFrameBoxRevies");
		// With no stored arguments only the fixed texts are shown and the load chain never starts,
		// so no ButtonOver is sent.
		if (t_objs == null)
		{
			return;
		}
		m_Item = t_objs[0] as Item[];
		m_Equip = t_objs[1] as Equip[];
		m_SoulCard = t_objs[2] as SoulCard[];
		
		// Optional element 3 is a command name given to the confirm button.
		if (t_objs.Length > 3 && t_objs[3] != null)
		{
			_command = t_objs[3].ToString();
			//set ok btn command
			var t_btnEx = m_objectList[(int)eObjName.yesBtn].GetComponent<ButtonExternBase>();
			if( t_btnEx != null )
			{
				t_btnEx.command = _command;
			}
		}
		
		// Formations, when given, are queued before the other goods and so take the first slots.
		if (t_objs.Length > 4)
		{
			m_Formation = t_objs[4] as Formation[];
			AddBagGoods(m_Formation);
		}
		
		AddBagGoods(m_Item);
		AddBagGoods(m_Equip);
		AddBagGoods(m_SoulCard);
		
		// Starts the chain at slot 0; later slots are reached from CheckLoadingIconFinish.
		ChangeOtherItem(m_objectList[0]);
	}
	
	private void AddBagGoods(BagGoods[] _goods)
	{
		if (_goods != null)
		{
			for (int i = 0; i < _goods.Length; i++)
			{
				BagGoods t_type = _goods[i];
				if (t_type.GetGoodsType() == eItemType.Item)
				{
					t_type.amount = (_goods[i] as Item).amount;
				}
				// Null arrays are skipped, but each element is used directly, so entries must be
				// non-null.
				allGoods.Enqueue(t_type);
			}
		}
	}
	
	private void ChangeOtherItem(GameObject tempObject)
	{
		if (allGoods.Count > 0)
		{
			// A fresh child array for each slot, since each slot has its own icon, text and frame
			// objects.
			_OjectList = new GameObject[(int)eItemFile.Max];
			// Peek, not Dequeue: the good stays at the head until CheckLoadingQualityFinish takes
			// it.
			BagGoods t_type = allGoods.Peek() as BagGoods;
			FindGameObject(ref this._OjectList, tempObject, GetItemFile);
			ChangeText(t_type.GetDetailProxy().name, ref _OjectList[(int)eItemFile.iconName], false);
			// An amount of -1 leaves the number text unchanged.
			if (t_type.amount != -1)
			{
				string strAmount= DC.itemService.TextOfItemAmount((Item)t_type, 1);
				ChangeText(strAmount, ref _OjectList[(int)eItemFile.numberText], false);
			}
			if (t_type.GetDetailProxy().quality != null)
			{
				if (t_type.id > SOULCARD_LAPPING)
				{
					ChangeIconByBoo(t_type.GetDetailProxy().quality.assetQualitySoulBack,_OjectList[(int)eItemFile.qualityFrame],CheckLoadingQualityFinish);
				}
				else if (t_type.id > FORMATION_LAPPING)
				{
					ChangeIconByBoo(t_type.GetDetailProxy().quality.assetQualityFormation,_OjectList[(int)eItemFile.qualityFrame],CheckLoadingQualityFinish);
				}
				else if (t_type.id > EQUIP_LAPPING)
				{
					return;
				}
				else if (t_type.id > ITEM_LAPPING)
				{
					ChangeIconByBoo(t_type.GetDetailProxy().quality.assetQualityBack,_OjectList[(int)eItemFile.qualityFrame],CheckLoadingQualityFinish);
				}
			}
			else
			{
				// With no quality the frame is skipped and the icon load follows at once.
				CheckLoadingQualityFinish();
			}
		}
		else
		{
			TargetObject.SendMessage(EffectStatus.ButtonOver.ToString());
			TeldatiaModuleManager.Instance.SendMessage(string.Empty, JUST_FOR_QUEUE_ACTION_GO_TO_NEXT);
		}
	}
	
	public void CheckLoadingIconFinish()
	{
		if (allGoods.Count > 0)
		{
			totalCount++;
			// totalCount 1 selects m_objectList[1], which is itemFile2. This relies on
			// itemFile1..6 being the first six indices, so more than six goods would reach yesBtn.
			ChangeOtherItem(m_objectList[0 + totalCount]);
		}
		else
		{
			TargetObject.SendMessage(EffectStatus.ButtonOver.ToString());
			TeldatiaModuleManager.Instance.SendMessage(string.Empty, JUST_FOR_QUEUE_ACTION_GO_TO_NEXT);
		}
	}
	
	public void CheckLoadingQualityFinish()
	{
		// Removes the good that ChangeOtherItem peeked and loads its little icon into the same
		// slot.
		BagGoods t_bag = allGoods.Dequeue() as BagGoods;
		ChangeIconByBoo(t_bag.GetDetailProxy().assetLittleIcon,_OjectList[(int)eItemFile.itemIcon],CheckLoadingIconFinish);
	}
	
	/** Change icon && show gameObject */
	private void ChangeIconByBoo(string[] _iconAssets ,GameObject[] _objects, System.Action _action = null)
	{
		TeldatiaThread.Start(ChangeIconList(_iconAssets,_objects,false,_action,false));
	}
	
	private void ChangeIconByBoo(string _iconAsset ,GameObject _object, System.Action _action = null)
	{
		TeldatiaThread.Start(ChangeIconList(new string[] {_iconAsset},new GameObject[] {_object},false,_action,false));
	}
	
	/** 呈現的物件 */
	private GameObject[] m_objectList = new GameObject[(int)eObjName.MAX];
	private Item[] m_Item = null;
	private Equip[] m_Equip = null;
	private SoulCard[] m_SoulCard = null;
	private Formation[] m_Formation = null;
	private Queue allGoods = new Queue();
	private int totalCount = 0 ;
	
	private int quickIconCount = 0;
	
	private GameObject[] _OjectList;
	
	//	指令名稱會改變
	private string _command = string.Empty;
}
