/*
 * Builds the e-coin store page. DoStart fills mObjectList, sets up the month-card panel and then,
 * depending on the store's business type, shows either a single external-purchase panel or up to
 * six coin product buttons. SetBtnGroups caches each coin button's children in btnWithObj, and
 * SettingProductDataForUI reads that cache to write amount, price, currency and bonus text.
 * Clicking a product opens a popup view and passes the choice through storeService.productSerialID
 * and productBtnNum. The page subscribes to data-center messages in DoStart and unsubscribes in
 * DoDestroy; purchase and month-card responses redraw the page.
 */
using UnityEngine;
using System.Collections.Generic;
using Str = System.String;

/// <summary>
/// 元寶頁面
/// </summary>
public class Evnenia_Store_ECoinPage : Evnenia_Base_Display, IDataCenterAdhesives
{
	#region const

	/// <summary>
	/// Each value is the index of one scene object in mObjectList, and MAX sizes the array.
	/// btn_buy1 to btn_buy6 sit at indices 0 to 5, and SettingProductDataForUI relies on this when
	/// it indexes mObjectList with a product index.
	/// </summary>
	private enum eObjName
	{
		None = -1,

		btn_buy1,
		btn_buy2,
		btn_buy3,
		btn_buy4,
		btn_buy5,
		btn_buy6,

		card1_Text0,
		card1_Textshadow,
        RMBText,

		mallcard0,
		card0_Text0,
		card0_Textshadow,

		card0_yesBtn1,
		yesBtn1_btnText,
		yesBtn1_btnTextShadow,
		Global_BtnBg08,
		Global_BtnBg10,

		btn_mallcard1,
        USDText,
		btn_mallcard2,
		bg1_1,

		dayText,
		dayTextshadow,

		myCardUI,
		normalUI,

		MAX,
	}

	#endregion

	#region CONSTANT 

	private const float mWaitUpdateListTime = 0.3f;

	#endregion

	#region VARIABLE

	private int mESellType = -1;
	private int mListLimit = 0;
	private float mWaitUpdateListTemp = 0.0f;

	private OpenReviewBtnLogic[] mReviewBtnLogic = new OpenReviewBtnLogic[6];

	private bool mIsWaitUpdateList = false;

    private ProductStruct monthCardProduct = null;

    /// <summary>
    /// Starts empty, so the length checks in SetBtnGroups and SettingProductDataForUI skip all work
    /// until DoStart fills it.
    /// </summary>
    private ProductStruct[] mECoinProductList = new ProductStruct[0];
    private GameObject[] mObjectList = new GameObject[(int)eObjName.MAX];
    private ProductStruct[] mMyCard = new ProductStruct[0];
	/// <summary>
	/// Maps each buy button to its seven children in mChildernObjPath order, so index 1 is the
	/// bonus text (Text1) and index 6 the gift marker.
	/// </summary>
	private Dictionary<GameObject,GameObject[]> btnWithObj = new Dictionary<GameObject, GameObject[]>();

	#endregion

    /// <summary>
    /// SetUpData and FindGameObject must run first, because every later step indexes mObjectList.
    /// myCardUI is hidden here and shown again only in the BTYPE_NATION_NEW_GOOGLE branch.
    /// </summary>
    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
		SetUpData(iDataCenter, Str.Empty, null);
		FindGameObject(ref mObjectList, iTargetObject);

        DC.OnMessageHandle += OnMessageHandle;
        mObjectList[(int)eObjName.myCardUI].SetActive(false);

        DC.storeService.productBtnNum = 0;
        monthCardProduct = DC.storeService.GetMonthCard();
        SetMonthCardDisplayStatic();
        //儲値方式
		if ( DC.storeService.GetBusinesseType() == (int)BusinesseType.BTYPE_NATION_NEW_GOOGLE)
		{
			mObjectList[(int)eObjName.myCardUI].SetActive(true);
			mObjectList[(int)eObjName.btn_buy1].SetActive(false);
			mObjectList[(int)eObjName.btn_buy2].SetActive(false);
			mObjectList[(int)eObjName.btn_buy3].SetActive(false);
			mObjectList[(int)eObjName.btn_buy4].SetActive(false);
			mObjectList[(int)eObjName.btn_buy5].SetActive(false);
			mObjectList[(int)eObjName.btn_buy6].SetActive(false);

			mMyCard = DC.storeService.GetMyCard();
			if (mMyCard.Length>0)
			{
				// Store_GoToOtherBuy reads this key and uses the stored value as the format string
				// of the URL it opens.
				SafeManager.Instance.Set("Store_Other_Buy", mMyCard[0].productidentifier);
			}

			// In this mode the whole myCardUI panel acts as one button.
			OnButtonUpDelegateBtnLogic mBuyBtnLogic = this.AddComponent<OnButtonUpDelegateBtnLogic>(mObjectList[(int)eObjName.myCardUI]);
			mBuyBtnLogic.OnButtonUpHandle = () => 
			{
				TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(Store_GoToOtherBuy).ToString());
			};
		}
		else
		{
			mECoinProductList = DC.storeService.GetECoinProduct();
			// SetBtnGroups must come first, because SettingProductDataForUI does nothing while
			// btnWithObj is empty.
			SetBtnGroups();
			SettingProductDataForUI();
		}
    }

    /// <summary>
    /// 服務端資料統一取得介面
    /// </summary>
    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
    }

    /// <summary>
    /// 刪除階段
    /// </summary>
    public void DoDestroy()
    {
        DC.OnMessageHandle -= OnMessageHandle;
    }

    /// <summary>
    /// In BTYPE_NATION_NEW_GOOGLE mode only the month card is redrawn, because no coin buttons were
    /// built. monthCardProduct is not fetched again; the redraw reads the current lastDays and
    /// IsGetReceive.
    /// </summary>
    public void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        switch ((eMsgCode)iMsgCode)
        {
            case eMsgCode.PurchaseProductRes:
            case eMsgCode.GetMonthCardDeitalRes:
            case eMsgCode.GetMonthCardProductRes:
            case eMsgCode.GUIStoreUpdateEcoinTitle:

				if (DC.storeService.GetBusinesseType() != (int)BusinesseType.BTYPE_NATION_NEW_GOOGLE)
					SettingProductDataForUI();

                SetMonthCardBtn();
                break;
        }
    }

    #region METHOD

    //令牌 兩個按鈕設定
    private void SetMonthCardDisplayStatic()
    {
        SetMonthCardBtn();

        // monthCardProduct is set only in DoStart, so these handlers are attached at most once.
        if (monthCardProduct != null)
        {
            OnButtonUpDelegateBtnLogic mBuyBtnLogic = this.AddComponent<OnButtonUpDelegateBtnLogic>(mObjectList[(int)eObjName.card0_yesBtn1]);
            mBuyBtnLogic.OnButtonUpHandle = () =>
            {
                // Does nothing once IsGetReceive is true. Otherwise it shows a loading dialog with
                // a random store tip (empty text if none is found) and sends the card's serial ID
                // to GetMonthCardProductCommand.
                if (!DC.storeService.IsGetReceive)
                {
                    NpcChatData mNpcChatData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (int)TipsTextSection.STORE);
                    string text = mNpcChatData == null ? Str.Empty : mNpcChatData.context;
                    DC.GetDialogController().ShowLoading(text);

                    ExceCommand(typeof(GetMonthCardProductCommand).ToString(), monthCardProduct.serialID);
                }
            };

            OnButtonUpDelegateBtnLogic mTextBtn = this.AddComponent<OnButtonUpDelegateBtnLogic>(mObjectList[(int)eObjName.btn_mallcard1]);
            mTextBtn.OnButtonUpHandle = () =>
            {
                TeldatiaGUIManager.Instance.ChangeView("TPop2", Str.Empty, Str.Empty, "Store", "V_Store_TPop2");
                DC.storeService.productSerialID = monthCardProduct.serialID;
                // 6 marks the month card and keeps it apart from the coin buttons, which use 0 to
                // 5.
                DC.storeService.productBtnNum = 6;
            };
        }
    }

    private void SetMonthCardBtn()
    {
        // Without a month card only btn_mallcard2 shows. Otherwise the panel's objects are first
        // switched on and the lastDays branch then hides some of them, so a redraw restores
        // objects that an earlier call hid.
        if (monthCardProduct != null)
        {
            //令牌
            mObjectList[(int)eObjName.btn_mallcard1].SetActive(true);
            mObjectList[(int)eObjName.btn_mallcard2].SetActive(false);

            //動態文字
            ChangeText(DC.GetGameText(eGameText.MONTHCARD_DAILY_ECOIN, DC.GetOtherSettings(eOtherSettings.MONTHCARD_DAILY_ECOIN))
                ,ref mObjectList[(int)eObjName.card1_Text0],false);

            ChangeText(DC.GetGameText(eGameText.MONTHCARD_DAILY_ECOIN, DC.GetOtherSettings(eOtherSettings.MONTHCARD_DAILY_ECOIN))
                ,ref mObjectList[(int)eObjName.card1_Textshadow],false);

            ChangeText(DC.storeService.lastDays.ToString(),
                ref mObjectList[(int)eObjName.dayText], false);

			ChangeText(DC.storeService.lastDays.ToString(),
                ref mObjectList[(int)eObjName.dayTextshadow], false);

            ChangeText(monthCardProduct.price, ref mObjectList[(int)eObjName.RMBText],false);

            ChangeText(DC.GetGameText(eGameText.CURRENCY), ref mObjectList[(int)eObjName.USDText],false);

            mObjectList[(int)eObjName.card1_Text0].SetActive(true);
			mObjectList[(int)eObjName.RMBText].SetActive(true);
            mObjectList[(int)eObjName.USDText].SetActive(true);
			mObjectList[(int)eObjName.mallcard0].SetActive(true);
            mObjectList[(int)eObjName.card0_yesBtn1].SetActive(true);
			mObjectList[(int)eObjName.bg1_1].SetActive(true);

            //領取狀態
            string getState = Str.Empty;
            // The label and the background both follow IsGetReceive. Unclaimed shows RECEIVE +
            // ECOIN over Global_BtnBg08; claimed shows ALREADY_RECEIVING over Global_BtnBg10.
            if (!DC.storeService.IsGetReceive)
            {
                getState = DC.GetGameText(eGameText.RECEIVE) + DC.GetGameText(eGameText.ECOIN);
            }
            else
            {
                getState = DC.GetGameText(eGameText.ALREADY_RECEIVING);
            }

            ChangeText(getState,
                ref mObjectList[(int)eObjName.yesBtn1_btnText], false);
            ChangeText(getState,
                ref mObjectList[(int)eObjName.yesBtn1_btnTextShadow], false);

            //按鈕是否可領取
            if (!DC.storeService.IsGetReceive)
            {
                mObjectList[(int)eObjName.Global_BtnBg08].SetActive(true);
                mObjectList[(int)eObjName.Global_BtnBg10].SetActive(false);
            }
            else
            {
                mObjectList[(int)eObjName.Global_BtnBg08].SetActive(false);
                mObjectList[(int)eObjName.Global_BtnBg10].SetActive(true);
            }

            //剩餘天數
            if (DC.storeService.lastDays == 0)
            {
				mObjectList[(int)eObjName.mallcard0].SetActive(false);
				mObjectList[(int)eObjName.bg1_1].SetActive(false);

                ChangeText(DC.GetGameText(eGameText.POINT_GET_DETAIL),
                    ref mObjectList[(int)eObjName.card0_Text0], false);
                ChangeText(DC.GetGameText(eGameText.POINT_GET_DETAIL),
                    ref mObjectList[(int)eObjName.card0_Textshadow], false);

                //我的卡
				if (DC.storeService.GetBusinesseType() == (int)BusinesseType.BTYPE_NATION_NEW_GOOGLE)
                {
                    mObjectList[(int)eObjName.RMBText].SetActive(false);
                    mObjectList[(int)eObjName.USDText].SetActive(false);
                }
            }
            else
            {
                mObjectList[(int)eObjName.card1_Text0].SetActive(false);
				mObjectList[(int)eObjName.RMBText].SetActive(false);
                mObjectList[(int)eObjName.USDText].SetActive(false);

                ChangeText(DC.GetGameText(eGameText.MONTHCARD_REMAIN_DAY),
                    ref mObjectList[(int)eObjName.card0_Text0], false);
                ChangeText(DC.GetGameText(eGameText.MONTHCARD_REMAIN_DAY),
                    ref mObjectList[(int)eObjName.card0_Textshadow], false);
            }
        }
        else
        {
            mObjectList[(int)eObjName.btn_mallcard1].SetActive(false);
            mObjectList[(int)eObjName.btn_mallcard2].SetActive(true);
        }
    }

	/// <summary>
	/// Wires buttons only for 1 to 6 products. Product i uses button slot i: it gets its seven
	/// children, a handler that opens TPop1 with that product, and the icon "Store_Card_Gem" + (i +
	/// 1), for example "Store_Card_Gem3" for the third. BtnNum is declared inside the loop, so each
	/// handler keeps its own index.
	/// </summary>
	private void SetBtnGroups()
	{
		string[] mChildernObjPath = 
		{
			"Text0",
			"Text1",
			"Text2",
			"actField",
			"icon",
			"Text3",
			"gift"
		};

		List<GameObject> mChildern_ObjList = new List<GameObject>();
		if (mECoinProductList.Length > 0 && mECoinProductList.Length <= 6)
		{
			for (int i = 0; i < mECoinProductList.Length; i++)
			{
				int BtnNum = (int)eObjName.btn_buy1 + i;
				mChildern_ObjList.Clear();

				for (int j = 0; j < mChildernObjPath.Length; j++)
				{
					GameObject mChildernObj = mObjectList[BtnNum].transform.FindTransform(mChildernObjPath[j]).gameObject;
					mChildern_ObjList.Add(mChildernObj);
				}

				OnButtonUpDelegateBtnLogic mDetailBtnlogic = this.AddComponent<OnButtonUpDelegateBtnLogic>(mObjectList[BtnNum]);
				mDetailBtnlogic.OnButtonUpHandle = () =>
				{
					TeldatiaGUIManager.Instance.ChangeView
						("TPop1", Str.Empty, Str.Empty, "Store", "V_Store_TPop1");
					DC.storeService.productSerialID = mECoinProductList[BtnNum].serialID;
					DC.storeService.productBtnNum = BtnNum;
				};



				TeldatiaThread.Start(ChangeIconList(new string[] {

					"Store_Card_Gem" + (i + 1)

				}, new GameObject[] {

                    mObjectList[BtnNum].transform.FindTransform(mChildernObjPath[4]).gameObject

				}, // 設置物件圖片
				true, null ));

				// ToArray copies the reused list before the next Clear. Add throws on a repeated
				// key, so this method runs only once, from DoStart.
				btnWithObj.Add(mObjectList[BtnNum], mChildern_ObjList.ToArray());
			} // for
		}
	}

	/// <summary>
	/// Writes amount to Text0, price to Text2, currency to Text3 and the bonus value to Text1 for
	/// each product.
	/// </summary>
	private void SettingProductDataForUI()
	{
		if (btnWithObj.Count>0&&mECoinProductList.Length>0&&mECoinProductList.Length<=6)
		{
            int mEffect_value = 0;
			for (int i = 0; i<mECoinProductList.Length; i++)
			{
				GameObject[] mObjList = btnWithObj[mObjectList[i]];
				ProductStruct mProductStruct = mECoinProductList[i];

                mEffect_value = mProductStruct.effect_value;

				mObjList[1].SetActive(true);
				mObjList[6].SetActive(true);
				ChangeText(mProductStruct.amount.ToString(),
					ref mObjList[0], false);

				ChangeText(mProductStruct.price,
					ref mObjList[2], false);

				ChangeText(DC.GetGameText(eGameText.CURRENCY),
					ref mObjList[5], false);

				// The first-purchase flag is read only for an index between 1 and length-1. A
				// non-zero byte hides actField. A zero byte adds amount to the bonus and loads the
				// "mall_tag_04" tag; for example effect_value 10 plus amount 100 shows 110.
				byte[] mFirstBillingData = DC.storeService.firstBillingData;
				if (mFirstBillingData != null && mFirstBillingData.Length>0 
					&& mProductStruct.firstbilling_index>0 &&
					mProductStruct.firstbilling_index< mFirstBillingData.Length
					)
				{
					if (mFirstBillingData[mProductStruct.firstbilling_index] != 0)
					{
						mObjectList[i].transform.FindTransform("actField").gameObject.SetActive(false);
                        mEffect_value = mProductStruct.effect_value;
					}
					else
					{
                        mEffect_value += mProductStruct.amount;
						TeldatiaThread.Start(ChangeIconList(new string[] {
						"mall_tag_04"
						}, new GameObject[] {
						mObjectList[i].transform.FindTransform("actField").gameObject
						}, // 設置物件圖片
						true, null));
					}
				}

                // A bonus of 0 or less hides the bonus text and the gift marker, though the text
                // is still written.
                if (mEffect_value <= 0)
				{
					mObjList[1].SetActive(false);
					mObjList[6].SetActive(false);
				}

                ChangeText(mEffect_value.ToString(),
					ref mObjList[1], false);
			}
		}
	}

	/// <summary>
	/// Some scene names differ from the slot names, for example "btn_mall_buy1" maps to btn_buy1
	/// and "L_Store_MyCard" to myCardUI. Unknown names give None.
	/// </summary>
	protected override int GetEnumFromString(string iObjectName)
	{
		switch (iObjectName)
		{
			case "btn_mall_buy1":
				return (int)eObjName.btn_buy1;
			case "btn_mall_buy2":
				return (int)eObjName.btn_buy2;
			case "btn_mall_buy3":
				return (int)eObjName.btn_buy3;
			case "btn_mall_buy4":
				return (int)eObjName.btn_buy4;
			case "btn_mall_buy5":
				return (int)eObjName.btn_buy5;
			case "btn_mall_buy6":
				return (int)eObjName.btn_buy6;

			case "card1_Text0":
				return (int)eObjName.card1_Text0;
			case "card1_Textshadow":
				return (int)eObjName.card1_Textshadow;
			case "RMBText":
			return (int)eObjName.RMBText;

			case "mallcard0":
				return (int)eObjName.mallcard0;
			case "card0_Text0":
				return (int)eObjName.card0_Text0;
			case "card0_Textshadow":
				return (int)eObjName.card0_Textshadow;

			case "card0_yesBtn1":
				return (int)eObjName.card0_yesBtn1;
			case "yesBtn1_btnText":
				return (int)eObjName.yesBtn1_btnText;
			case "yesBtn1_btnTextShadow":
				return (int)eObjName.yesBtn1_btnTextShadow;
			case "Global_BtnBg08":
				return (int)eObjName.Global_BtnBg08;
			case "Global_BtnBg10":
				return (int)eObjName.Global_BtnBg10;

			case "btn_mallcard1":
				return (int)eObjName.btn_mallcard1;
            case "btn_mallcard2":
                return (int)eObjName.btn_mallcard2;
            case "USDText":
                return (int)eObjName.USDText;

            case "bg1_1":
                return (int)eObjName.bg1_1;

            case "dayText":
                return (int)eObjName.dayText;
            case "dayTextshadow":
                return (int)eObjName.dayTextshadow;

            case "L_Store_MyCard":
                return (int)eObjName.myCardUI;

			case "L_Store_Btns":
				return (int)eObjName.normalUI;

			default:
				return (int)eObjName.None;
		}
	}

	#endregion
}
