/*
 * Shows the results of a soul ten-draw in ten fixed slots, lets the player open a detail view for
 * any result, and turns cards marked isSell into fragments with a transfer animation. DoStart
 * finds the UI, links to the Evnenia_Soul_DrawCard view that holds the draw data, and fills the
 * slots. setGoodsIconAndOtherSetting is public and rebuilds all per-draw state, so it can run
 * again for a new draw. Icons load in a coroutine that retries until done and then sets
 * isLoadingOver; each DoGetMethod call waits for that flag and the draw card's serial-review flag
 * before starting the transfer. If any card is sold, the confirm and draw-again buttons stay
 * hidden until the transfer starts, either on a timer or on a tap.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Evnenia_Soul_TenDrawReview : Evnenia_Base_Display, IDataCenterAdhesives
{
    //========================================================================
    #region Enum 列舉
    private enum eObjGoodsDataName : int
    {
        /// <summary>
        /// None (-1) is what GetGoodsDataObjFromString returns for a child name outside this list.
        /// The real parts run from 0 to 6, so MAX is 7, which matches childCount.
        /// </summary>
        None = -1,

        ResultOfIcon,                  //開出物件的icon
        ResultOfIconName,              //開出物件的名稱
        ResultOfQualityFrame,          //魂魄卡的品質icon
        GetNewSoulCard,                //是否獲得新的魂魄卡
        SoulFragmentTransferAnimation, //轉換組件
        ResultOfIconBase,              //icon的底
        TextOfAmountOfGoods,           //得到此開出物件的數量

        MAX
    }

    private enum eObjName : int
    {
        None = -1,

        /// <summary>
        /// The ten slot entries come first with values 0 to 9, so _objectsFromUI[i] for i below
        /// AmountOfGood is the i-th result slot. setGoodsDataToReference relies on this order.
        /// </summary>
        L_View_SoulGoodsData01,
        L_View_SoulGoodsData02,
        L_View_SoulGoodsData03,
        L_View_SoulGoodsData04,
        L_View_SoulGoodsData05,
        L_View_SoulGoodsData06,
        L_View_SoulGoodsData07,
        L_View_SoulGoodsData08,
        L_View_SoulGoodsData09,
        L_View_SoulGoodsData10,
        TenDrawAgainBtn,
        TenDrawAgainText,
        TenDrawAgainInfo,
        TenDrawCostObj,
        DrawOverConfirmBtn,
        DrawOverConfirmText,

        MAX
    }
    #endregion
    //========================================================================
    #region 字串所對應到的列舉
    protected override int GetEnumFromString(string inStr)
    {
        // Maps scene child names to eObjName. Several names differ from the enum names:
        // "TendrawBtn" gives TenDrawAgainBtn, "TendrawSpend" gives TenDrawAgainInfo and "money"
        // gives TenDrawCostObj. Any other name gives None (-1).
        switch (inStr)
        {
            case "L_View_SoulGoodsData01": return (int)eObjName.L_View_SoulGoodsData01;
            case "L_View_SoulGoodsData02": return (int)eObjName.L_View_SoulGoodsData02;
            case "L_View_SoulGoodsData03": return (int)eObjName.L_View_SoulGoodsData03;
            case "L_View_SoulGoodsData04": return (int)eObjName.L_View_SoulGoodsData04;
            case "L_View_SoulGoodsData05": return (int)eObjName.L_View_SoulGoodsData05;
            case "L_View_SoulGoodsData06": return (int)eObjName.L_View_SoulGoodsData06;
            case "L_View_SoulGoodsData07": return (int)eObjName.L_View_SoulGoodsData07;
            case "L_View_SoulGoodsData08": return (int)eObjName.L_View_SoulGoodsData08;
            case "L_View_SoulGoodsData09": return (int)eObjName.L_View_SoulGoodsData09;
            case "L_View_SoulGoodsData10": return (int)eObjName.L_View_SoulGoodsData10;
            case "TendrawBtn": return (int)eObjName.TenDrawAgainBtn;
            case "tendrawBtnText": return (int)eObjName.TenDrawAgainText;
            case "ConfirmBtn": return (int)eObjName.DrawOverConfirmBtn;
            case "confirmBtnText": return (int)eObjName.DrawOverConfirmText;
            case "TendrawSpend": return (int)eObjName.TenDrawAgainInfo;
            case "money": return (int)eObjName.TenDrawCostObj;
            default: return (int)eObjName.None;
        }
    }

    private int GetGoodsDataObjFromString(string inStr)
    {
        // Passed to FindGameObject as the name lookup for the children of one result slot. Names
        // must match exactly, including case.
        switch (inStr)
        {
            case "icon": return (int)eObjGoodsDataName.ResultOfIcon;
            case "iconName": return (int)eObjGoodsDataName.ResultOfIconName;
            case "qualityFrame": return (int)eObjGoodsDataName.ResultOfQualityFrame;
            case "new": return (int)eObjGoodsDataName.GetNewSoulCard;
            case "DoubleDrawAnim": return (int)eObjGoodsDataName.SoulFragmentTransferAnimation;
            case "Global_IconBase": return (int)eObjGoodsDataName.ResultOfIconBase;
            case "numberText": return (int)eObjGoodsDataName.TextOfAmountOfGoods;

            default: return (int)eObjGoodsDataName.None;
        }
    }
    #endregion
    //========================================================================
    #region 外部使用地變數
    public const string DrawItemView = "V_View_SoulGoods_TInfo4";
    /// <summary>
    /// These names, together with DrawItemView, are the arguments for
    /// TeldatiaGUIManager.ChangeView. TInfo4 with View opens the detail views from
    /// OnGoodsIconClick, and TInfo3 with Global opens VGlobalTInfo3 from OnConfirmClick.
    /// </summary>
    public const string DrawSoulCardView = "V_View_SoulCard_TInfo4";
    public const string DrawTenSoulCardView = "V_View_SoulTenDraw_TInfo3";
    public const string VGlobalTInfo3 = "V_Global__TInfo3";
    public const string VGlobalTInfo4 = "V_Global__TInfo4";
    public const string TInfo3 = "TInfo3";
    public const string TInfo4 = "TInfo4";
    public const string Global = "Global";
    public const string View = "View";
    #endregion
    //========================================================================
    #region 可操作的變數
    private const byte AmountOfGood = 10;
    /// <summary>
    /// There are ten slots of seven parts each. setGoodsIconAndOtherSetting places results into
    /// these slots in order, so the result array must hold at most AmountOfGood entries.
    /// </summary>
    private const byte childCount = 7;
    /// <summary>
    /// Indexed as _objectsOfGoodsData[slot][part], where part is an eObjGoodsDataName value. Filled
    /// by setGoodsDataToReference.
    /// </summary>
    private GameObject[][] _objectsOfGoodsData = new GameObject[AmountOfGood][];
    private BagGoods[] aryOfBagGoodsOfDrawResult;
    private GameObject[] _objectsFromUI = new GameObject[(int)eObjName.MAX];
    /// <summary>
    /// Taken from the draw card view. OnGoodsIconClick writes a kept soul card into its first
    /// element before storing the array under "Global_SoulCardReview".
    /// </summary>
    private object[] aryOfStorageData;
    /// <summary>
    /// Slot indices of cards marked isSell in the current draw. Starts empty and is rebuilt from
    /// lztOfSellSoulCardIndex at the end of each setGoodsIconAndOtherSetting.
    /// </summary>
    private byte[] aryOfSellSoulCardIndex = new byte[0];
    private List<byte> lztOfSellSoulCardIndex;
    /// <summary>
    /// Slot indices that hold a SoulCard. changeGoodsIcon uses it to also load a quality frame for
    /// those slots.
    /// </summary>
    private List<byte> lztOfSoulCardIndex;
    private Evnenia_Soul_DrawCard referenceOfEvnenia_SoulDrawCard;
    private JuHunDrawMember resultOfJuHunDraw;
    /// <summary>
    /// Little-icon asset name per slot, kept so changeGoodsIcon can retry each load every frame.
    /// </summary>
    private string[] aryOfResultGoodsAssetName = new string[AmountOfGood];
    /// <summary>
    /// A reused Item with id 500024. Its amount is overwritten with a card's sellPrice each time a
    /// sold card is shown as fragments.
    /// </summary>
    private Item fragmentOfSoulCard;
    private Item storageOfItem;
    /// <summary>
    /// Set by changeGoodsIcon once every icon has loaded, and cleared by
    /// checkIsOverForChangIconAndSerialSoulCardReview, so the transfer starts only once per load.
    /// </summary>
    private bool isLoadingOver = false;
    private int costOfEcoinForTenDraw;
    /// <summary>
    /// Seconds that changeIconToSoulFragment waits before swapping icons. Set in setClassAttribute.
    /// </summary>
    private float transferAnimationLength;
    /// <summary>
    /// Cleared when the transfer starts by tap or by timer. TransferSoulFragmentAnimation checks it
    /// after its delay so the transfer does not start twice.
    /// </summary>
    private bool isAutoPlayTransferAnimation = Switch.Open;
    /// <summary>
    /// Error code from the draw card view. At 0, draw-again proceeds; any greater value is passed
    /// to OnErrorSituation instead.
    /// </summary>
    private byte ErrorSituation = 0;
    #endregion

    /// <summary>
    /// The call order matters. The slot parts need _objectsFromUI; setClassAttribute needs the draw
    /// card reference and slot 0's animation; setStaticData shows the cost read in
    /// setClassAttribute; and setBtnLogic sizes its loop from the results loaded by
    /// setGoodsIconAndOtherSetting.
    /// </summary>
    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        SetUpData(iDataCenter, iAttentionData, iTargetObject);
        FindGameObject(ref _objectsFromUI, iTargetObject);

        setInstanceToReference();
        setGoodsDataToReference();
        setClassAttribute();
        setStaticData();
        setGoodsIconAndOtherSetting();
        setBtnLogic();
    }

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        // Each call only polls whether both the icon loading and the draw card's serial review are
        // finished.
        checkIsOverForChangIconAndSerialSoulCardReview();
    }

    public void DoDestroy()
    {
        // Removes the handler added in setStaticData before the references it uses are cleared.
        DC.OnMessageHandle -= OnMessageHandle;

        resultOfJuHunDraw.ClearClassField();
        // This also sets gameObject to null, which is the signal both coroutines check after their
        // waits so they can stop.
        NullRerferenceAndUnloadAsset();
    }

    private void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        // When the path-record response arrives, the error code is read again so that
        // OnTenDrawAgainBtnClick acts on the latest value.
        if ((int)eMsgCode.UserDataJuHunPathRecordRet == iMsgCode)
        {
            ErrorSituation = referenceOfEvnenia_SoulDrawCard.ErrorCodeOfIndexSituation((int)Evnenia_Soul_DrawCard.IndexIngredient.OfType_Sub_Error);
        }
    }

    private void setBtnLogic()
    {
        // Only slots that hold a result get click handlers. EnterValue carries the slot index j,
        // which OnGoodsIconClick receives as iValue. The byte i is set once, to the result count.
        for (byte i = (byte)aryOfBagGoodsOfDrawResult.Length, j = 0; j < i; j++)
        {
            this.AddComponent<ButtonExternBase>(_objectsOfGoodsData[j][(int)eObjGoodsDataName.ResultOfIconBase]);

            EventHandlerBtnLogic examine = this.AddComponent<EventHandlerBtnLogic>(_objectsOfGoodsData[j][(int)eObjGoodsDataName.ResultOfIconBase]);
            examine.OnClickHandler = OnGoodsIconClick;
            examine.EnterValue = j;
        }

        // The handler on this view's own object lets a tap start the fragment transfer early. Its
        // collider is switched on and off by setStateOfTransferAnimationSetting.
        this.AddComponent<OnButtonUpDelegateBtnLogic>(gameObject).OnButtonUpHandle = OnStartTransferAnimationAndIcon;
        this.AddComponent<OnButtonUpDelegateBtnLogic>(_objectsFromUI[(int)eObjName.DrawOverConfirmBtn]).OnButtonUpHandle = OnConfirmClick;
        this.AddComponent<OnButtonUpDelegateBtnLogic>(_objectsFromUI[(int)eObjName.TenDrawAgainBtn]).OnButtonUpHandle = OnTenDrawAgainBtnClick;
    }

    private void setGoodsDataToReference()
    {
        // Finds the seven parts inside each of the ten slot objects, using
        // GetGoodsDataObjFromString instead of GetEnumFromString.
        for (int i = 0; i < AmountOfGood; i++)
        {
            _objectsOfGoodsData[i] = new GameObject[childCount];
            FindGameObject(ref _objectsOfGoodsData[i], _objectsFromUI[i], GetGoodsDataObjFromString);
        }
    }

    private void setInstanceToReference()
    {
        // Reaches the draw card view through the sibling path V_Soul_TMain/V_Soul_Card_TView under
        // this object's parent. Every later step uses this reference, so that view must exist at
        // that path.
        referenceOfEvnenia_SoulDrawCard = ((gameObject.transform.parent.transform.Find("V_Soul_TMain/V_Soul_Card_TView").GetComponent<TeldatiaAdhesives>())._IDataCenterAdhesives) as Evnenia_Soul_DrawCard;
        resultOfJuHunDraw = referenceOfEvnenia_SoulDrawCard.InstanceOfJuHunDraw;

        referenceOfEvnenia_SoulDrawCard.SetAttributeOfAhdSoulTenDraw(this);
    }

    private void setClassAttribute()
    {
        lztOfSellSoulCardIndex = new List<byte>();
        lztOfSoulCardIndex = new List<byte>();

        fragmentOfSoulCard = new Item() { id = 500024 };

        // The ten-draw cost is read from the draw card's AmountOfResource at
        // IndexIngredient.OfTypeTen. It is only displayed, in setStaticData.
        costOfEcoinForTenDraw = referenceOfEvnenia_SoulDrawCard.AmountOfResource[(int)Evnenia_Soul_DrawCard.IndexIngredient.OfTypeTen];
        aryOfStorageData = referenceOfEvnenia_SoulDrawCard.storageOfResultSoulCardAndAdhesiveInstance;
        // Takes the first Animation under slot 0's transfer object, including inactive ones, and
        // uses its clip length for every slot. Dividing by 1.3 turns a 2.6 s clip into a 2.0 s
        // wait.
        transferAnimationLength = _objectsOfGoodsData[(int)Index.OfFirstData][(int)eObjGoodsDataName.SoulFragmentTransferAnimation].GetComponentsInChildren<Animation>(Switch.Open)[(int)Index.OfFirstData].clip.length;
        transferAnimationLength /= 1.3f;
    }

    public void setGameObjectActive(bool state)
    {
        gameObject.SetActive(state);
    }

    /// <summary>
    /// Rebuilds every per-draw list and flag from the current draw result, placing each result into
    /// the next slot. Example: results [Item, sold SoulCard, SoulCard] give soul-card slots {1, 2}
    /// and sold slots {1}. Slot 0 gets the item amount text; slots 1 and 2 get empty amount text
    /// and a visible quality frame.
    /// </summary>
    public void setGoodsIconAndOtherSetting()
    {
        ItemData examineItemDetail;
        SoulCard examineSoulCard;
        string examineNameOfResult;
        string examineAmountOfResult = string.Empty;
        byte examineCountOfGoods = 0;
        bool isAwardDataMore = Switch.Close;
        bool isNewSoulCard = Switch.Close;

        lztOfSellSoulCardIndex.Clear();
        lztOfSoulCardIndex.Clear();

        // The error code is refreshed here as well as in OnMessageHandle, so each new draw starts
        // with the current value.
        ErrorSituation = referenceOfEvnenia_SoulDrawCard.ErrorCodeOfIndexSituation((int)Evnenia_Soul_DrawCard.IndexIngredient.OfType_Sub_Error);
        aryOfBagGoodsOfDrawResult = resultOfJuHunDraw.getAryOfBagGoodsOfDrawResult();

        foreach (var examineBagItem in aryOfBagGoodsOfDrawResult)
        {
            // Only objects of exactly type Item take this branch. Every other BagGoods is cast to
            // SoulCard.
            if (examineBagItem.GetType() == typeof(Item))
            {
                examineItemDetail = (examineBagItem as Item).detail;
                examineAmountOfResult = DC.itemService.TextOfItemAmount((examineBagItem as Item));
                examineNameOfResult = examineItemDetail.name;
                aryOfResultGoodsAssetName[examineCountOfGoods] = examineItemDetail.assetLittleIcon;
            }
            else
            {
                isAwardDataMore = Switch.Open;
                examineSoulCard = examineBagItem as SoulCard;
                examineNameOfResult = examineSoulCard.detail.name;
                aryOfResultGoodsAssetName[examineCountOfGoods] = examineSoulCard.detail.assetLittleIcon;

                lztOfSoulCardIndex.Add(examineCountOfGoods);

                if (examineSoulCard.isSell)
                {
                    lztOfSellSoulCardIndex.Add(examineCountOfGoods);
                }

                // A card counts as new when the draw card view's new-card record contains it.
                // OnTenDrawAgainBtnClick clears that record before the next draw.
                if (referenceOfEvnenia_SoulDrawCard.lztOfNewSoulCardRecord.Contains(examineSoulCard))
                {
                    isNewSoulCard = Switch.Open;
                }
            }

            ChangeText(examineNameOfResult, ref _objectsOfGoodsData[examineCountOfGoods][(int)eObjGoodsDataName.ResultOfIconName]);
            ChangeText(examineAmountOfResult, ref _objectsOfGoodsData[examineCountOfGoods][(int)eObjGoodsDataName.TextOfAmountOfGoods]);

            _objectsOfGoodsData[examineCountOfGoods][(int)eObjGoodsDataName.GetNewSoulCard].SetActive(isNewSoulCard);
            _objectsOfGoodsData[examineCountOfGoods][(int)eObjGoodsDataName.ResultOfQualityFrame].SetActive(isAwardDataMore);
            _objectsOfGoodsData[examineCountOfGoods][(int)eObjGoodsDataName.SoulFragmentTransferAnimation].SetActive(Switch.Close);

            // The flags and the amount text are reset after each result so one slot's state does
            // not carry into the next.
            isAwardDataMore = Switch.Close;
            isNewSoulCard = Switch.Close;
            examineAmountOfResult = string.Empty;
            examineCountOfGoods++;
        }

        // If any card is sold, the confirm button, the draw-again button and its cost info stay
        // hidden until OnStartTransferAnimationAndIcon shows them again.
        if (lztOfSellSoulCardIndex.Count > 0)
        {
            _objectsFromUI[(int)eObjName.DrawOverConfirmBtn].SetActive(Switch.Close);
            _objectsFromUI[(int)eObjName.TenDrawAgainBtn].SetActive(Switch.Close);
            _objectsFromUI[(int)eObjName.TenDrawAgainInfo].SetActive(Switch.Close);
        }

        aryOfSellSoulCardIndex = lztOfSellSoulCardIndex.ToArray();

        TeldatiaThread.Start(changeGoodsIcon());
    }

    private void setStaticData()
    {
        // Subscribed once from DoStart and removed in DoDestroy.
        DC.OnMessageHandle += OnMessageHandle;

        GameObject ItemNumText = _objectsFromUI[(int)eObjName.TenDrawCostObj].transform.Find("numText").gameObject;
        GameObject ItemIcon = _objectsFromUI[(int)eObjName.TenDrawCostObj].transform.Find("icon").gameObject;

        // The cost icon comes from item 500002, and the number shown is costOfEcoinForTenDraw.
        ChangeIconWithCoroutine(DC.GetItemFormSoureData(500002).assetLittleIcon, ItemIcon);
        ChangeText(costOfEcoinForTenDraw.ToString(), ref ItemNumText);
        ChangeText(DC.GetGameText(eGameText.CONFIRM), ref _objectsFromUI[(int)eObjName.DrawOverConfirmText], true);

        ChangeText(DC.GetGameText(eGameText.PICK_OUT_TEM_TIME), ref _objectsFromUI[(int)eObjName.TenDrawAgainText], true);
    }

    /// <summary>
    /// Checks all ten slots every frame, whatever the result count, and counts each ChangeIcon call
    /// that returns false: the result icon for every slot, plus the quality frame for soul-card
    /// slots. A pass with no failures sets isLoadingOver for DoGetMethod and ends the loop. A null
    /// gameObject after the frame wait means DoDestroy has run, so the loop stops.
    /// </summary>
    private IEnumerator changeGoodsIcon()
    {
        while (true)
        {
            byte amountOfNotChangeOver = 0;

            for (byte index = 0; index < AmountOfGood; index++)
            {
                if (lztOfSoulCardIndex.Contains(index))
                {
                    SoulCardData soulCardDetail = (aryOfBagGoodsOfDrawResult[index] as SoulCard).detail;

                    if (!ChangeIcon(soulCardDetail.quality.assetQualitySoulBack, ref _objectsOfGoodsData[index][(int)eObjGoodsDataName.ResultOfQualityFrame]))
                    {
                        amountOfNotChangeOver++;
                    }
                }

                if (!ChangeIcon(aryOfResultGoodsAssetName[index], ref _objectsOfGoodsData[index][(int)eObjGoodsDataName.ResultOfIcon]))
                {
                    amountOfNotChangeOver++;
                }
            }

            if (amountOfNotChangeOver < 1)
            {
                isLoadingOver = Switch.Open;
                yield break;
            }

            yield return null;

            if (gameObject == null)
            {
                yield break;
            }
        }
    }

    private void checkIsOverForChangIconAndSerialSoulCardReview()
    {
        if (isLoadingOver)
        {
            // Runs once per load. Both flags are cleared before the transfer starts, so later
            // polls do nothing until a new load finishes. SendMessage calls the method named after
            // EffectStatus.ButtonOver on this object's components.
            if (referenceOfEvnenia_SoulDrawCard.IsOverSerialSoulCardReview())
            {
                isLoadingOver = Switch.Close;
                referenceOfEvnenia_SoulDrawCard.SetAttributeOfIsOverSerialSoulCardReview(Switch.Close);

                gameObject.SendMessage(EffectStatus.ButtonOver.ToString());
                TeldatiaThread.Start(TransferSoulFragmentAnimation());
            }
        }
    }

    //-------------------------------------------------------------------------
    //Button Click Event
    private void OnGoodsIconClick(int iValue)
    {
        // iValue is the slot index set as EnterValue in setBtnLogic. Items and sold cards both
        // open the item view through ItemWithDraw; a sold card is shown as item 500024 with its
        // sellPrice as the amount. A kept card opens the soul card view through SafeManager.
        BagGoods examine = aryOfBagGoodsOfDrawResult[iValue];

        if (examine.GetType() == typeof(Item))
        {
            resultOfJuHunDraw.ItemWithDraw = examine as Item;
            TeldatiaGUIManager.Instance.ChangeView(TInfo4, string.Empty, string.Empty, View, DrawItemView);
        }
        else
        {
            SoulCard examineSoulCard = examine as SoulCard;

            if (examineSoulCard.isSell)
            {
                fragmentOfSoulCard.amount = examineSoulCard.detail.sellPrice;
                resultOfJuHunDraw.ItemWithDraw = fragmentOfSoulCard;
                TeldatiaGUIManager.Instance.ChangeView(TInfo4, string.Empty, string.Empty, View, DrawItemView);
            }
            else
            {
                // The card goes into element 0 of the draw card's storage array, and the whole
                // array is stored under "Global_SoulCardReview" for the soul card view to read.
                aryOfStorageData[(int)Index.OfFirstData] = examineSoulCard;
                SafeManager.Instance.Set("Global_SoulCardReview", aryOfStorageData);
                TeldatiaGUIManager.Instance.ChangeView(TInfo4, string.Empty, string.Empty, View, DrawSoulCardView);
            }
        }

        PlaySE("se_ui_select");
    }

    private void OnConfirmClick()
    {
        // Hands control back to the draw card view and clears the 3D controller's ten-draw-again
        // flag, which OnTenDrawAgainBtnClick sets.
        referenceOfEvnenia_SoulDrawCard.PlaneUIControl();
        referenceOfEvnenia_SoulDrawCard.InstanceOf3DController.SetIsTenDrawAgainForAttribute(Switch.Close);

        TeldatiaGUIManager.Instance.ChangeView(TInfo3, string.Empty, string.Empty, Global, VGlobalTInfo3);

        PlaySE("se_ui_no");
    }

    private void OnTenDrawAgainBtnClick()
    {
        // If the error code is above 0, the draw card view handles it and this view stays open.
        // Otherwise this view hides, the new-card record is cleared, and a ten draw starts with
        // the again flag set. The yes sound plays in both cases.
        if (ErrorSituation > 0)
        {
            referenceOfEvnenia_SoulDrawCard.OnErrorSituation(ErrorSituation);
        }
        else
        {
            setGameObjectActive(Switch.Close);
            referenceOfEvnenia_SoulDrawCard.lztOfNewSoulCardRecord.Clear();

            referenceOfEvnenia_SoulDrawCard.InstanceOf3DController.SetIsTenDrawAgainForAttribute(Switch.Open);
            referenceOfEvnenia_SoulDrawCard.OnSoulBallClick((int)Index.OfTypeTen);
        }

        PlaySE("se_ui_yes");
    }
    //-------------------------------------------------------------------------

    private void NullRerferenceAndUnloadAsset()
    {
        // Setting gameObject to null is what stops changeGoodsIcon and changeIconToSoulFragment
        // after their next wait.
        gameObject = null;
        _objectsOfGoodsData = null;
        _objectsFromUI = null;
        aryOfBagGoodsOfDrawResult = null;
        aryOfStorageData = null;
        referenceOfEvnenia_SoulDrawCard = null;
        resultOfJuHunDraw = null;
        fragmentOfSoulCard = null;

        TeldatiaGUIManager.Instance.GetAssetModule().UnloadAll();
    }

    //-------------------------------------------------------------------------
    //魂魄轉移動畫
    private void setStateOfTransferAnimationSetting(bool state = false)
    {
        // The no-argument call clears both the auto-play flag and the collider on this object, so
        // a tap on it cannot restart the transfer.
        isAutoPlayTransferAnimation = state;
        gameObject.collider.enabled = state;
    }

    private IEnumerator TransferSoulFragmentAnimation()
    {
        // With sold cards, the collider is turned on so a tap can start the transfer, and after
        // 1.5 s it starts by itself unless a tap has already cleared isAutoPlayTransferAnimation.
        // Without sold cards, both are turned off and nothing starts.
        bool isSellSoulCard = aryOfSellSoulCardIndex.Length > 0;

        setStateOfTransferAnimationSetting(isSellSoulCard);

        if (isSellSoulCard)
        {
            yield return new WaitForSeconds(1.5f);

            if (isAutoPlayTransferAnimation)
            {
                OnStartTransferAnimationAndIcon();
            }
        }
    }

    private void OnStartTransferAnimationAndIcon()
    {
        // Clearing the flag and collider first means only the first of the tap or the timer runs
        // this method.
        setStateOfTransferAnimationSetting();

        foreach (byte sellCardIndex in aryOfSellSoulCardIndex)
        {
            _objectsOfGoodsData[sellCardIndex][(int)eObjGoodsDataName.SoulFragmentTransferAnimation].SetActive(Switch.Open);
        }

        PlaySE("se_ui_cardtochip");

        // The buttons hidden in setGoodsIconAndOtherSetting come back as soon as the transfer
        // starts, before the icons change.
        _objectsFromUI[(int)eObjName.DrawOverConfirmBtn].SetActive(Switch.Open);
        _objectsFromUI[(int)eObjName.TenDrawAgainBtn].SetActive(Switch.Open);
        _objectsFromUI[(int)eObjName.TenDrawAgainInfo].SetActive(Switch.Open);

        TeldatiaThread.Start(changeIconToSoulFragment());
    }

    private IEnumerator changeIconToSoulFragment()
    {
        // Waits for the scaled animation length, then stops if DoDestroy has run in the meantime.
        yield return new WaitForSeconds(transferAnimationLength);

        if (gameObject == null)
        {
            yield break;
        }

        byte coroutineCount = 0;
        byte lengthOfArySellSoulCard = (byte)aryOfSellSoulCardIndex.Length;

        while (true)
        {
            byte changeOkCount = 0;

            // Ends early when the first sold slot's transfer object is no longer active, which
            // happens when setGoodsIconAndOtherSetting sets up another draw.
            if (!_objectsOfGoodsData[aryOfSellSoulCardIndex[(int)Index.OfFirstData]][(int)eObjGoodsDataName.SoulFragmentTransferAnimation].activeSelf)
            {
                yield break;
            }

            // Icons are retried each frame until all sold slots change in the same pass.
            // coroutineCount keeps rising across passes, so the frame, amount and name updates run
            // on the first pass only. With two sold cards, the first pass sees 0 and 1 (both below
            // 2), and later passes see 2 and up.
            foreach (byte sellIndex in aryOfSellSoulCardIndex)
            {
                string strIcon = DC.GetItem(500024).detail.assetLittleIcon;

                if (ChangeIcon(strIcon, ref _objectsOfGoodsData[sellIndex][(int)eObjGoodsDataName.ResultOfIcon]))
                {
                    changeOkCount++;
                }

                if (coroutineCount++ < lengthOfArySellSoulCard)
                {
                    _objectsOfGoodsData[sellIndex][(int)eObjGoodsDataName.ResultOfQualityFrame].SetActive(Switch.Close);

                    // The shared fragment item takes this card's sellPrice just before its amount
                    // text is built; for example, a sellPrice of 30 shows the amount text for 30
                    // of item 500024.
                    fragmentOfSoulCard.amount = (aryOfBagGoodsOfDrawResult[sellIndex] as SoulCard).detail.sellPrice;
                    ChangeText(DC.itemService.TextOfItemAmount(fragmentOfSoulCard), ref _objectsOfGoodsData[sellIndex][(int)eObjGoodsDataName.TextOfAmountOfGoods]);
                    ChangeText(DC.GetItem(500024).detail.name, ref _objectsOfGoodsData[sellIndex][(int)eObjGoodsDataName.ResultOfIconName]);
                }
            }

            if (changeOkCount == (byte)lengthOfArySellSoulCard)
            {
                yield break;
            }

            yield return null;
        }
    }
    //-------------------------------------------------------------------------
}
