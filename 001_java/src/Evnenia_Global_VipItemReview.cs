/*
 * Shows a review panel for a purchasable product. The product, the button text and the buyable
 * flag come from the SafeManager entry "Global_ItemReview". The main item's icon, name and
 * description fill the top of the panel. Each ItemChangeData row whose itemID matches the
 * product's item fills one itemFile slot. The slots are filled one after another from a queue, and
 * each icon load's completion callback starts the next slot. Once the queue is empty, a ButtonOver
 * message is sent to TargetObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using iGame;
using P31RestKit;

public class Evnenia_Global_VipItemReview : Evnenia_Base_Display, IDataCenterAdhesives
{
	private Item m_item;
	private ProductStruct m_product;
	private AchievementStruct m_achievement;
	/// <summary>
	/// Zero-based count of slots already passed; the slot being filled is itemFile1 + totalCount.
	/// </summary>
	private int totalCount;
	private eGameText btnText;
	private bool isCanBuy;
	/// <summary>
	/// Children of the slot being filled, indexed by eItemFile. Each ChangeOtherItem call rebuilds
	/// it and ChangeIconForItem reads it, so only one slot can be in progress at a time.
	/// </summary>
	private GameObject[] _OjectList;
	public enum eObjName
	{
		None = -1,
		vipIcon,
		vipName,
		vipText,
		itemFile1,
		itemFile2,
		itemFile3,
		itemFile4,
		itemFile5,
		itemFile6,
		itemFile7,
		itemFile8,
		itemFile9,
		yesBtn,
		btnText,
		btnTextShadow,
		noBtnBg,
		yesBtnBg,
		MAX
	}
	public enum eItemFile
	{
		Null = -1,
		itemIcon,
		numberText,
		iconName,
		qualityFrame,
		Max
	}

	/// <summary>
	/// Panel objects indexed by eObjName, filled by FindGameObject from child names through
	/// GetEnumFromString.
	/// </summary>
	private GameObject[] m_objectList = new GameObject[(int)eObjName.MAX];

	/// <summary>
	/// ItemChangeData entries still to show. The head is the entry whose slot is being filled, and
	/// it is removed only after that slot's text is set.
	/// </summary>
	private Queue otherItems = new Queue ();

	/// <summary>
	/// Data must be set up before FindGameObject, which searches under TargetObject.
	/// </summary>
	void IDataCenterAdhesives.DoStart (UnityEngine.GameObject targetObject, object datacenter, string attentionData)
	{
		this.SetUpData (datacenter, attentionData, targetObject);

		this.FindGameObject (ref this.m_objectList, this.TargetObject, null);
		this.SetObject ();

	}

	void IDataCenterAdhesives.DoGetMethod (UnityEngine.GameObject targetObject, object datacenter, string attentionData){

	}
	
	void IDataCenterAdhesives.DoDestroy ()
	{
		// Unloads the asset module's contents if one is registered, then removes the
		// "Global_ItemReview" entry that SetObject reads.
		ITeldatiaAssetModule module = TeldatiaModuleManager.Instance.FindModule<TeldatiaAssetModule>() as ITeldatiaAssetModule;
		if(module != null) module.UnloadAll();
		SafeManager.Instance.Remove("Global_ItemReview");

	}
	
	/// <summary>
	/// Maps child object names to eObjName slots; any name not listed returns None (-1).
	/// </summary>
	protected override int GetEnumFromString(string iObjectName)
	{
		switch (iObjectName)
		{
		case "vipIcon":	         return (int)eObjName.vipIcon;
		case "vipName":		     return (int)eObjName.vipName;
		case "vipText":		     return (int)eObjName.vipText;
		case "itemFile1":		 return (int)eObjName.itemFile1;
		case "itemFile2":		 return (int)eObjName.itemFile2;
		case "itemFile3":		 return (int)eObjName.itemFile3;
		case "itemFile4":		 return (int)eObjName.itemFile4;
		case "itemFile5":		 return (int)eObjName.itemFile5;
		case "itemFile6":		 return (int)eObjName.itemFile6;
		case "itemFile7":		 return (int)eObjName.itemFile7;
		case "itemFile8":		 return (int)eObjName.itemFile8;
		case "itemFile9":		 return (int)eObjName.itemFile9;	
		case "yesBtn":		     return (int)eObjName.yesBtn;	
		case "btnText":		     return (int)eObjName.btnText;
		case "btnTextShadow":	 return (int)eObjName.btnTextShadow;
		case "noBtnBg":		     return (int)eObjName.noBtnBg;		
		case "yesBtnBg":		 return (int)eObjName.yesBtnBg;
		default:					return (int)eObjName.None;
		}
	}
	/// <summary>
	/// Same kind of mapping for the children of one itemFile slot; unknown names return
	/// eItemFile.Null.
	/// </summary>
	protected int GetItemFile(string iObjectName)
	{
		switch (iObjectName)
		{
		case "itemIcon":		 return (int)eItemFile.itemIcon;
		case "numberText":		 return (int)eItemFile.numberText;
		case "iconName":		 return (int)eItemFile.iconName;
		case "qualityFrame":	 return (int)eItemFile.qualityFrame;
		default:					return (int)eItemFile.Null;
		}
	}

	private void SetObject(){
		//必须从外界传来数据
		var reciveDate = (object[])SafeManager.Instance.Get ("Global_ItemReview", null);
		// Index 0 holds the ProductStruct, index 2 the button's eGameText and index 3 whether
		// buying is allowed.
		m_product = reciveDate [0] as ProductStruct;
		btnText = (eGameText)reciveDate [2];
		isCanBuy = (bool)reciveDate [3];

		// Only the id is set here; SetMainItem reads the name, description and icon through
		// m_item.detail.
		m_item = new Item ();
		m_item.id = m_product.itemID;
		TeldatiaDebug.Log ("m_item : " + m_item);

		if (m_item != null) {
			SetMainItem ();
			SetOtherItem ();
		}
	}
	
	private void SetMainItem(){
		ChangeIconByBoo (m_item.detail.assetLittleIcon, m_objectList [(int)eObjName.vipIcon]);
		ChangeText (m_item.detail.name, ref m_objectList [(int)eObjName.vipName]);
		ChangeText (m_item.detail.description, ref m_objectList [(int)eObjName.vipText]);

		TeldatiaDebug.LogWarning (btnText);
		ChangeText (DC.GetGameText (btnText), ref m_objectList [(int)eObjName.btnText]);
		ChangeText (DC.GetGameText (btnText), ref m_objectList [(int)eObjName.btnTextShadow]);

		// A buyable product shows the yes background and points the yes button at the store with
		// this product. Otherwise only the no background is shown and the button gets no store
		// logic here.
		if (isCanBuy) {
			m_objectList [(int)eObjName.noBtnBg].SetActive (false);
			m_objectList [(int)eObjName.yesBtnBg].SetActive (true);
			
			// Reuses an existing ItemReviewBtnLogic so that a second call does not add another
			// component.
			ItemReviewBtnLogic itemReviewBtnLogic = m_objectList [(int)eObjName.yesBtn].GetComponent<ItemReviewBtnLogic> () ? m_objectList [(int)eObjName.yesBtn].GetComponent<ItemReviewBtnLogic> () : m_objectList [(int)eObjName.yesBtn].AddComponent<ItemReviewBtnLogic>();
			itemReviewBtnLogic.Target = ItemReviewBtnLogic.eTarget.Store;
			itemReviewBtnLogic.ProductStruct = m_product;
		} else {
			m_objectList [(int)eObjName.noBtnBg].SetActive (true);
			m_objectList [(int)eObjName.yesBtnBg].SetActive (false);
		}
	}
	
	private void SetOtherItem(){
		if (m_item != null) {
			// Collects every ItemChangeData row whose itemID equals the product's item id, in
			// source order.
			ItemChangeData[] changeItemList = DC.LoadSourceData<ItemChangeData> ().Where (_Data => _Data.itemID == m_item.id).ToArray ();
			foreach(var item in changeItemList){
				otherItems.Enqueue(item);
			}
		}

		// Filling starts at itemFile1. With no rows, ButtonOver is sent at once so the panel still
		// finishes.
		totalCount = 0;
		if (otherItems.Count > 0) {
			ChangeOtherItem (m_objectList [(int)eObjName.itemFile1]);
		} else {
			this.TargetObject.SendMessage(EffectStatus.ButtonOver.ToString());
		}
	}

	private void ChangeOtherItem(UnityEngine.GameObject tempObject){
		_OjectList = new GameObject[(int)eItemFile.Max];
		
		// Peek throws on an empty queue, so callers only come here while entries remain queued.
		ItemChangeData changeData = otherItems.Peek () as ItemChangeData;
		BagGoods tempGoods = EquipItemProxy.GetGoods (changeData.changeItemID);
		// Passing GetItemFile maps this slot's children into _OjectList by eItemFile.
		FindGameObject (ref _OjectList, tempObject,GetItemFile);
		
		ChangeText (tempGoods.GetDetailProxy().name,ref _OjectList [(int)eItemFile.iconName]);
		ChangeText (DC.GetGameText(eGameText.CROSS,changeData.count.ToString()),ref _OjectList [(int)eItemFile.numberText]);
		
		// The quality frame loads first, and its completion calls ChangeIconForItem. Goods with an
		// id above 800000 use assetQualitySoulBack and the others use assetQualityBack. Goods
		// without a quality go straight to the icon.
		if (tempGoods.GetDetailProxy().quality != null) {
			 
			if (tempGoods.id > 800000) {
				
				ChangeIconByBoo (tempGoods.GetDetailProxy().quality.assetQualitySoulBack, _OjectList [(int)eItemFile.qualityFrame],ChangeIconForItem);
				
			} else {
				ChangeIconByBoo (tempGoods.GetDetailProxy().quality.assetQualityBack, _OjectList [(int)eItemFile.qualityFrame],ChangeIconForItem);
			}
		}else {
			ChangeIconForItem();
		}
	}
	
	public void ChangeIconForItem(){
		// Removes the same head entry that ChangeOtherItem peeked.
		ItemChangeData changeData = otherItems.Dequeue () as ItemChangeData;
		BagGoods tempGoods = EquipItemProxy.GetGoods (changeData.changeItemID);
		// After the icon loads, the next entry moves to the next slot; for example, the third
		// entry lands in itemFile1 + 2 = itemFile3. An empty queue ends the chain with ButtonOver.
		ChangeIconByBoo (tempGoods.GetDetailProxy().assetLittleIcon, _OjectList [(int)eItemFile.itemIcon],delegate {
			if(otherItems.Count>0){
				totalCount++;
				ChangeOtherItem(m_objectList[(int)eObjName.itemFile1+totalCount]);
			}else{
				this.TargetObject.SendMessage(EffectStatus.ButtonOver.ToString());
			}
		});
	}
	
	/// <summary>
	/// Loads run as coroutines through TeldatiaThread; _action fires when ChangeIconList finishes.
	/// </summary>
	private void ChangeIconByBoo (string[] _iconAssets,GameObject[] _objects,Action _action=null){
		TeldatiaThread.Start (ChangeIconList (_iconAssets,_objects,false,_action));
	}
	
	/// <summary>
	/// Single-asset form that wraps the asset and the object in one-element arrays.
	/// </summary>
	private void ChangeIconByBoo (string _iconAsset,GameObject _object,Action _action=null){
		TeldatiaThread.Start (ChangeIconList (new string[]{_iconAsset},new GameObject[]{_object},false,_action));
	}
}
