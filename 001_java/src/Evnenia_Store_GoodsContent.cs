/*
 * Shows one store product in a detail panel. DoGetMethod receives the product's serial ID as text,
 * loads the product from storeService and draws its icon, activity tag, name, price, notes and buy
 * state. For a time-limited product, later DoGetMethod calls refresh the countdown at most once
 * per reFresTime. DoStart must run first, because it fills mObjectList and attaches the button
 * components that the drawing methods write into.
 */
using UnityEngine;
using System.Security.Cryptography;
using System;
using Str = System.String;

public class Evnenia_Store_GoodsContent : Evnenia_Base_Display, IDataCenterAdhesives
{
	private enum eObjName
	{
		None = -1,

		productLayer,
		iconField,
		actField,
		yesBtn,
		noBtn,
		nameText,
		priceText,
		dateText,
		note1,
		note2,

		otherBillingLayer,
		otherBillingIcon,
		maxText,

		storenew,
		darkLayer,
		timeTipText,

		MAX,
	}

	private const float reFresTime = 1f;

	private ProductStruct mProduct;
	private GameObject[] mObjectList = new GameObject[(int)eObjName.MAX];
	private ItemReviewBtnLogic mBuyBtnLogic;
	private OpenReviewBtnLogic mReviewBtnLogic;
	private OnButtonUpDelegateBtnLogic mOtherBillingBtnLogic;
	private float nowRefreshTime;

	public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
	{
		SetUpData(iDataCenter, Str.Empty, null);
		FindGameObject(ref mObjectList, iTargetObject);
		DisplayStatic();
		SetBtnLogic();
	    DC.OnMessageHandle += OnMessageHandle;
    }

	/// <summary>
	/// The product is reloaded only when the data is non-empty and has changed, so repeated calls
	/// with the same ID only run the countdown. The ID must parse as an int.
	/// </summary>
	public void DoGetMethod
		(GameObject iTargetObject, object iDataCenter, string iAttentionData)
	{
		if (
			iAttentionData != Str.Empty
			&& AttentionData != iAttentionData
		)
		{
			AttentionData = iAttentionData;
			int serialID = int.Parse(AttentionData);
			mProduct = DC.storeService.GetProduct(serialID);
			DisplayDetail();
			SetStoreInfo();
		}

		// nowRefreshTime starts at 0. After a redraw at 10.2 s, the next one comes on the first
		// call after 11.2 s. A product that is not yet open shows the dark layer and writes its
		// time to timeTipText instead of dateText.
		if (mProduct != null && mProduct.IsLimitTime && Time.time - nowRefreshTime > reFresTime)
		{
			string mActiveTime = mProduct.ActivityTimeWithCheck(true).ToString();
			if (mProduct.IsProductNotOpen) { mActiveTime = Str.Empty; }

			mObjectList[(int)eObjName.darkLayer].SetActive(mProduct.IsProductNotOpen);
			if (!mProduct.IsProductNotOpen)
			{
				ChangeText(mActiveTime, ref mObjectList[(int)eObjName.dateText], true);
			}
			else
			{
				ChangeText(mProduct.ActivityTimeWithCheck(true).ToString()
					, ref mObjectList[(int)eObjName.timeTipText], false);
			}
			
			nowRefreshTime = Time.time;
		}
	}

	public void SetStoreInfo()
	{
		if (mProduct != null && mProduct.IsLimitAmount)
		{
			ChangeText(mProduct.GetNote3()
				, ref mObjectList[(int)eObjName.maxText], false);
		}
	}

	public void DoDestroy()
	{
		DC.OnMessageHandle -= OnMessageHandle;
	}

    /// <summary>
    /// Re-fetches the product by the stored serial ID but redraws only the buy buttons, note2 and
    /// the limit text; the icons and the name stay as they are.
    /// </summary>
    public void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        if (iMsgCode == (int)eMsgCode.MixProductIconAndProductInfos)
        {
            int serialID = int.Parse(AttentionData);
            mProduct = DC.storeService.GetProduct(serialID);
            UpdateBuyBtnAndNote2();
            SetStoreInfo();
        }
    }

	#region METHOD
	/// <summary>
	/// The handler for the other-billing layer's delegate component is assigned later, in
	/// DisplayOtherBilling.
	/// </summary>
	private void SetBtnLogic()
	{
		mBuyBtnLogic = this.AddComponent<ItemReviewBtnLogic>(mObjectList[(int)eObjName.yesBtn]);
		mBuyBtnLogic.Target = ItemReviewBtnLogic.eTarget.Store;
		mReviewBtnLogic = this.AddComponent<OpenReviewBtnLogic>(mObjectList[(int)eObjName.productLayer]);
		mReviewBtnLogic.Target = OpenReviewBtnLogic.eTarget.GoToItemReview;
		mOtherBillingBtnLogic = this.AddComponent<OnButtonUpDelegateBtnLogic>(mObjectList[(int)eObjName.otherBillingLayer]);
	}

	private void DisplayStatic()
	{
		GameObject btnText = mObjectList[(int)eObjName.yesBtn].transform.FindTransform("btnText").gameObject;
		ChangeText(DC.GetGameText(eGameText.BUY), ref btnText, true);
		btnText = mObjectList[(int)eObjName.noBtn].transform.FindTransform("btnText").gameObject;
		ChangeText(DC.GetGameText(eGameText.BUY), ref btnText, true);
	}

	private void DisplayDetail()
	{
		if (mProduct == null)
		{
			TeldatiaDebug.LogError("The product is null.");
			return;
		}

		DisplayProduct();
	}

	/// <summary>
	/// The icon's name works as a cache key: only when it differs from the item ID is the handler
	/// rebound and the icon reloaded. The load callback then renames the icon to that ID.
	/// Guest-bound players first see a dialog that offers binding or going on to purchase.
	/// </summary>
	private void DisplayOtherBilling()
	{
		ItemData _item = DC.GetItemFormSoureData(mProduct.itemID);
        SafeManager.Instance.Set("Store_Other_Buy", mProduct);

		if (mObjectList[(int)eObjName.otherBillingIcon].name != _item.itemID.ToString())
		{
			mObjectList[(int)eObjName.otherBillingIcon].SetActive(false);
			mOtherBillingBtnLogic.OnButtonUpHandle =
				() =>
				{
					if ((int)BeforeGameManager.instance.GetBindingType() == (int)BindingType.BTYPE_GUEST)
					{
						DC.GetDialogController().ShowDialog
							(DC.GetGameText(eGameText.MSG_T_CLOSE_BETA_FB_WARNING),
							DC.GetGameText(eGameText.MSG_C_CLOSE_BETA_FB_WARNING),
							DC.GetGameText(eGameText.GO_BINDING),
							typeof(UI_Store_GoToAccountSet).ToString(),
							DC.GetGameText(eGameText.GO_PURCHASING),
							typeof(Store_GoToOtherBuy).ToString());
					}
					else
					{
						TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(Store_GoToOtherBuy).ToString());
					}
				};

			GameObject[] _icon = new GameObject[] { mObjectList[(int)eObjName.otherBillingIcon] };
			Action loadFinishHandle =
				() =>
				{
					_icon[0].name = _item.itemID.ToString();
					mObjectList[(int)eObjName.otherBillingIcon] = _icon[0];
				};
			TeldatiaThread.Start(ChangeIconList(new string[] { _item.assetLittleIcon }, _icon, false, loadFinishHandle));
		}

		mObjectList[(int)eObjName.productLayer].SetActive(false);
		mObjectList[(int)eObjName.otherBillingLayer].SetActive(true);
	}

	private void DisplayProduct()
	{
		mObjectList[(int)eObjName.productLayer].SetActive(true);
		mObjectList[(int)eObjName.otherBillingLayer].SetActive(false);
		ItemData _item = DC.GetItemFormSoureData(mProduct.itemID);

		GameObject[] _icon = new GameObject[]{ mObjectList[(int)eObjName.iconField] };
		GameObject[] _activityIcon = new GameObject[]{ mObjectList[(int)eObjName.actField] };
		// Renderer states are read before loading. Each callback puts the loaded object back into
		// its slot and restores that state.
		bool _meshIcon = mObjectList[(int)eObjName.iconField].GetComponent<MeshRenderer>().enabled;
		bool _meshActivityIcon = mObjectList[(int)eObjName.actField].GetComponent<MeshRenderer>().enabled;
		Action iconLoadFinish =
		() =>
		{
			mObjectList[(int)eObjName.iconField] = _icon[0];
			mObjectList[(int)eObjName.iconField].GetComponent<MeshRenderer>().enabled = _meshIcon;
		};
		Action actIconLoadFinish =
		() =>
		{
			mObjectList[(int)eObjName.actField] = _activityIcon[0];
			mObjectList[(int)eObjName.actField].GetComponent<MeshRenderer>().enabled = _meshActivityIcon;
		};

		TeldatiaThread.Start(ChangeIconList(new string[]{
        _item.assetLittleIcon
        }, _icon, false, iconLoadFinish)); // 設置物件圖片

		if (
			mProduct.activityType != (int)eProductType.None
		)
		{
			TeldatiaThread.Start(ChangeIconList(new string[]{
			DC.storeService.GetActivityIconAssetID
				((eProductType)mProduct.activityType, mProduct)
			}, _activityIcon, false, actIconLoadFinish)); // 設置物件圖片
		}
		else
		{
			mObjectList[(int)eObjName.actField].SetActive(false);
		}

		mObjectList[(int)eObjName.storenew].SetActive(mProduct.IsNewProduct);
		mObjectList[(int)eObjName.darkLayer].SetActive(mProduct.IsProductNotOpen);

		// SpecialDiscount shows effect_value. Otherwise sellType 0 keeps the fractional Price as
		// USD, and other sell types truncate it and add the ECOIN text, so 9.99 becomes 9. A price
		// of 0 shows the yellow FREE text.
		float productPrice = 0;
		if (mProduct.activityType == (int)eProductType.SpecialDiscount)
		{
            productPrice = mProduct.effect_value;
		}
		else
		{
			productPrice = (mProduct.sellType == 0) ? mProduct.Price : (int)mProduct.Price;
		}
		
		string freeText = DC.GetGameText(eGameText.PRICE,
			new object[] { DC.GetGameText(eGameText.COLOR_YELLOW, DC.GetGameText(eGameText.FREE)) });

		Action<eObjName, bool, string> Enroll =
		(_iEnum, _iIsWithShadow, _iStr) =>
		{ 
			ChangeText(_iStr,
				ref mObjectList[(int)_iEnum], _iIsWithShadow);
		};

		Enroll(eObjName.nameText, false, DC.GetGameText(eGameText.MULTIPLY, _item.name, mProduct.amount));

		Enroll(eObjName.priceText, false, (mProduct.sellType == 0)? 
        (productPrice == 0)? freeText : DC.GetGameText(eGameText.PRICE, DC.GetGameText(eGameText.USD, productPrice)) : 
        (productPrice == 0)? freeText : DC.GetGameText(eGameText.PRICE, productPrice + DC.GetGameText(eGameText.ECOIN)));

		Enroll(eObjName.dateText, true, mProduct.ActivityTimeWithCheck(true).ToString());
		Enroll(eObjName.note1, true, mProduct.GetNote1());
		Enroll(eObjName.note2, true, mProduct.GetNote2());
		Enroll(eObjName.maxText, false, mProduct.GetNote3());
		Enroll(eObjName.timeTipText, false, mProduct.ActivityTimeWithCheck(true).ToString());

		mBuyBtnLogic.ProductStruct = mProduct;

		// 更新購買按鈕與 note2
		UpdateBuyBtnAndNote2();
	}

	/// <summary>
	/// Exactly one of yesBtn and noBtn is active, following IsCanBuy. A null product counts as not
	/// buyable and clears note2.
	/// </summary>
	private void UpdateBuyBtnAndNote2()
	{
		bool btnActive = mProduct == null ? false : mProduct.IsCanBuy;
		mObjectList[(int)eObjName.yesBtn].SetActive(btnActive);
		mObjectList[(int)eObjName.noBtn].SetActive(!btnActive);
		mReviewBtnLogic.SetObjects(new object[] { mProduct, eSubFunction.Billing, eGameText.BUY, btnActive });
		ChangeText(mProduct == null ? Str.Empty : mProduct.GetNote2(),
			ref mObjectList[(int)eObjName.note2], true);
	}

	/// <summary>
	/// "L_Store_Normal" maps to productLayer, "msg" and "msgText" to note1 and note2, and "dark" to
	/// darkLayer. Unknown names give None.
	/// </summary>
	protected override int GetEnumFromString(string iObjectName)
	{
		switch (iObjectName)
		{
			case "L_Store_Normal":
				return (int)eObjName.productLayer;
			case "iconField":
				return (int)eObjName.iconField;
			case "actField":
				return (int)eObjName.actField;
			case "yesBtn":
				return (int)eObjName.yesBtn;
			case "noBtn":
				return (int)eObjName.noBtn;
			case "nameText":
				return (int)eObjName.nameText;
			case "priceText":
				return (int)eObjName.priceText;
			case "dateText":
				return (int)eObjName.dateText;
			case "msg":
				return (int)eObjName.note1;
			case "msgText":
				return (int)eObjName.note2;
			case "L_Store_MyCard":
				return (int)eObjName.otherBillingLayer;
			case "icon":
				return (int)eObjName.otherBillingIcon;
			case "maxText":
				return (int)eObjName.maxText;
			case "storenew":
				return (int)eObjName.storenew;
			case "dark":
				return (int)eObjName.darkLayer;
			case "timeTipText":
				return (int)eObjName.timeTipText;
			default:
				return (int)eObjName.None;
		}
	}
	#endregion
}
