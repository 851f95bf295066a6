/*
 * Shows the soul card collection screen one quality tier at a time, with a collected/total count.
 * DoStart builds the visible cards per tier once through GetSoulCardCollect and copies the
 * owned-card record. It then labels six tier buttons and wires each button's click to
 * UpdateDisplayList with its own index. UpdateDisplayList highlights the chosen button, sizes the
 * sliding list to the tier's card count and fills every slot through UpdateIcon, which counts
 * owned cards into mRecordAmount. The chosen tier is saved in SafeManager so the next DoStart
 * reopens it, and DC message 144 forces the current tier to redraw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Extension;
using WebAPIRequest;

public class Evnenia_Soul_Collect : Evnenia_Base_Display, IDataCenterAdhesives
{
    /// <summary>
    /// Slot order of mObjectList, filled by GetEnumFromString; the six L_Soul_Quality entries must
    /// stay consecutive because buttons are addressed as L_Soul_Quality1 plus an index.
    /// </summary>
    private enum eObjName
    {
        None = -1,
        backBtn,
        backBtnText,
        titleName,
        titleNameShadow,
        btn_Group,
        L_Soul_Quality1,
        L_Soul_Quality2,
        L_Soul_Quality3,
        L_Soul_Quality4,
        L_Soul_Quality5,
        L_Soul_Quality6,
        V_Soul_CardCollectTop,
        cardCollectTotal,
        MAX,
    };
    /// <summary>
    /// Child slots of a card icon; UpdateIcon uses icon as a child index and reads the mask as
    /// child 0.
    /// </summary>
    private enum eObjIconName
    {
        None = -1,
        dark,
        icon,
        MAX,
    };

    /// <summary>
    /// Child slots of a tier button, matched by GetEnumPageBtnFromString.
    /// </summary>
    private enum eObjPageBtnName
    {
        None = -1,
        iconON,
        iconOFF,
        iconText,
        MAX,
    };

    private const int QUALITY_BUTTON_COUNT = 6;
    /// <summary>
    /// Index of the tier on screen; -1 means none, so the first UpdateDisplayList call never
    /// returns early.
    /// </summary>
    private int mPageIndex = -1;
    /// <summary>
    /// Owned-card tally for the tier being drawn, reset in UpdateDisplayList and raised by
    /// UpdateIcon.
    /// </summary>
    private int mRecordAmount;
    /// <summary>
    /// Button labels by button index: 0 is the ALL text, then the D, C, B, A and S type names.
    /// </summary>
    private string[] qualityBtnString;
	/// <summary>
	/// Set on the first visit to a tier: true when GetAsset returned an asset for every card's
	/// little icon, false as soon as one was missing.
	/// </summary>
	private Dictionary<eCardQuality, bool> mLoadedAsset = new Dictionary<eCardQuality, bool>();
    protected GameObject[] mObjectList = new GameObject[(int)eObjName.MAX];
    /// <summary>
    /// One child array per tier button, holding its on, off and text objects.
    /// </summary>
    private GameObject[][] m_qualitySelectedList = new GameObject[QUALITY_BUTTON_COUNT][];
    private Dictionary<eCardQuality, SoulCard[]> mSoulCardCollect;
    private eCardQuality mNowQuality = eCardQuality.E;
    /// <summary>
    /// Owned soul card ids; UpdateIcon looks ids up with BinarySearch, so this list must be sorted
    /// ascending or owned cards can be reported as not owned.
    /// </summary>
    public List<int> soulCardRecord = new List<int>();
	private TeldatiaLayerSlideAndExtern mSlid;
	/// <summary>
	/// The two button indices repainted on a tier change, addressed by Index.OfNowIndex and
	/// Index.OfLastIndex; both start at 0.
	/// </summary>
	private int[] indices = new int[2];
    /// <summary>
    /// Builds the tier table on first read if DoStart has not already set it.
    /// </summary>
    private Dictionary<eCardQuality, SoulCard[]> SoulCardCollect
    {
        get { return mSoulCardCollect ?? (mSoulCardCollect = GetSoulCardCollect()); }
    }

    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        setPlayInfoAndGlobalButtonOpenOrClose(Switch.Close);
        SetUpData(iDataCenter, string.Empty , null);
		FindGameObject(ref mObjectList, iTargetObject);
		mSlid = mObjectList[(int)eObjName.V_Soul_CardCollectTop].GetComponent<TeldatiaLayerSlideAndExtern>();

        // A new list is built from the service's record, so changes to this list do not reach the
        // service.
        soulCardRecord = new List<int>(DC.soulCardService.GetSoulCardRecord());
        
        mSoulCardCollect = GetSoulCardCollect();

        DisplayStatic();

        //排序quality type
        QualityTypeData[] datas = DC.LoadSourceData<QualityTypeData>();
        // Index 0 takes the localized ALL text and indices 1 to 5 take tier names read from
        // QualityTypeData by eQualityTypeId, in D to S order.
        qualityBtnString = new string[] { DC.GetGameText(eGameText.ALL), datas[(int)eQualityTypeId.D].type, datas[(int)eQualityTypeId.C].type, datas[(int)eQualityTypeId.B].type, datas[(int)eQualityTypeId.A].type, datas[(int)eQualityTypeId.S].type };

        SetBtnLogicAndButtonGroup();

        // Subscribed last, so a 144 message finds the tier table and buttons already set up.
        DC.OnMessageHandle += OnDCMessageHandler;
    }

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
    }

    public void DoDestroy()
    {
        // Removes the handler added in DoStart so DC stops calling into this screen.
        DC.OnMessageHandle -= OnDCMessageHandler;

        ITeldatiaAssetModule assetModule = (ITeldatiaAssetModule)TeldatiaModuleManager.Instance.FindModule<TeldatiaAssetModule>();

        if (assetModule != null)
            assetModule.UnloadAll();
    }

	private void OnDCMessageHandler(int iMsgCode, string iSender , params object[] iObject)
	{
		// Message 144 rebuilds the current tier. mPageIndex is cleared first so UpdateDisplayList
		// does not return early for the tier already shown.
		if(iMsgCode == 144)
		{
			mPageIndex = -1;
            UpdateDisplayList((int)mNowQuality);
		}
	}

	private void SetBtnLogicAndButtonGroup()
	{
		for(int i=0; i<QUALITY_BUTTON_COUNT; i++)
		{
			m_qualitySelectedList[i] = new GameObject[(int)eObjPageBtnName.MAX];
			// Each button's children are matched by GetEnumPageBtnFromString, so their scene names
			// must be iconOn, iconOff and iconText.
			FindGameObject(ref m_qualitySelectedList[i], mObjectList[(int)eObjName.L_Soul_Quality1+i],GetEnumPageBtnFromString);
			ChangeText(qualityBtnString[i], ref m_qualitySelectedList[i][(int)eObjPageBtnName.iconText], true);
			
			//-- BtnLgic
			EventHandlerBtnLogic tButtonLogic = mObjectList[(int)eObjName.L_Soul_Quality1+i].AddComponent<EventHandlerBtnLogic>();
			// The button index becomes the argument to UpdateDisplayList and is cast there to
			// eCardQuality, so button order must follow that enum's values.
			tButtonLogic.EnterValue = i;
			tButtonLogic.OnClickHandler = UpdateDisplayList;
		}

		// Restores the last saved tier, defaulting to All; a saved 0 is raised to 1, so the button
		// at index 0 is never opened at start. Example: a saved 3 sends ButtonUp to
		// L_Soul_Quality4.
		int quality = (int)SafeManager.Instance.Get("Soul_Quality_Selected", eCardQuality.All);

		if(quality == 0)
			quality = 1;
		
		// Raises ButtonUp on that button object rather than calling UpdateDisplayList directly.
		mObjectList[(int)eObjName.L_Soul_Quality1+ quality].SendMessage(EffectStatus.ButtonUp.ToString());
	}

	private void DisplayStatic()
	{
         // Title and its shadow both take the CardCollect sub-function name.
         UnlockFunctionData functionInfo = DC.GetSubFunctionData(eSubFunction.CardCollect);
         ChangeText(functionInfo.name, ref mObjectList[(int)eObjName.titleName]);
         ChangeText(functionInfo.name, ref mObjectList[(int)eObjName.titleNameShadow]);
         ChangeText(DC.GetGameText(eGameText.BACK), ref mObjectList[(int)eObjName.backBtnText]);
	}

	private void UpdateDisplayList(int nowIndex)
	{
		eCardQuality quality = (eCardQuality)nowIndex;

		// Clicking the tier already on screen does nothing.
		if(mPageIndex == nowIndex)
			return;

		mPageIndex = nowIndex;
		mNowQuality = quality;
		// Saved so SetBtnLogicAndButtonGroup reopens this tier on the next DoStart.
		SafeManager.Instance.Set("Soul_Quality_Selected", quality);

		// Only the new and the previous button are repainted. Example: previous 2, new 4: button 4
		// turns on in yellow and button 2 turns off in white; when both entries are equal the same
		// button is painted on twice.
		indices[(int)Index.OfNowIndex]=nowIndex;
		foreach(int i in indices)
		{
			bool btnSwitch = Switch.Close;
			eGameText color = eGameText.COLOR_WRITE;

			if(i == nowIndex)
			{
				btnSwitch = Switch.Open;
				color = eGameText.COLOR_YELLOW;
			}
			
			m_qualitySelectedList[i][(int)Index.OfOnStatus].SetActive(btnSwitch);
			m_qualitySelectedList[i][(int)Index.OfOffStatus].SetActive(!btnSwitch);
			ChangeText(DC.GetGameText(color, qualityBtnString[i]), ref m_qualitySelectedList[i][(int)Index.OfIconTextObj]);
		}
		// Stored so the next change turns this button off.
		indices[(int)Index.OfLastIndex] = nowIndex;

		// The list is shrunk to zero entries here, then regrown below to this tier's size.
		mSlid.MovingToStart( true );
		mSlid.exampleExternObjectCount = 0;
		mSlid.SetExternObjectPosition();
		
        // Checked once per tier; the first card whose little icon GetAsset cannot return marks the
        // tier false and stops the scan.
        if (!mLoadedAsset.ContainsKey(quality))
		{
			mLoadedAsset[quality] = true;

			foreach( SoulCard soulCard in SoulCardCollect[quality] )
            {
				if (GetAsset(soulCard.detail.assetLittleIcon) == null)
				{
					mLoadedAsset[quality] = false;
					break;
				}
			}
		}

		mSlid.MovingToStart( true );
		mSlid.exampleExternObjectCount = SoulCardCollect[quality].Length;
		mSlid.SetExternObjectPosition();

        mRecordAmount = 0;
        
        int count = SoulCardCollect[quality].Length;

		// Touch is off while slots are filled and back on afterwards; externObjects must hold at
		// least count entries after SetExternObjectPosition.
		TeldatiaGUIManager.Instance.SetTouchStatus(false);
        for ( short i = 0; i < count; ++i)
            UpdateIcon(mSlid.externObjects[i], SoulCardCollect[quality][i]);
		TeldatiaGUIManager.Instance.SetTouchStatus(true);
        
        // Shows owned over total, for example the DIVIDE text built from 7 and 20 when 7 of 20
        // cards are owned.
        ChangeText(DC.GetGameText(eGameText.DIVIDE, mRecordAmount, SoulCardCollect[quality].Length), ref mObjectList[(int)eObjName.cardCollectTotal]);
	}
	
	private void UpdateIcon(GameObject iObj, SoulCard iSoulCard)
    {
        // Child 0 is the dark mask, shown over cards not owned.
        GameObject objPicMask = iObj.transform.GetChild(0).gameObject;
        GameObject gameObjOfIconShelter = iObj.transform.GetChild((int)eObjIconName.icon).gameObject;
        // The icon renderer's enabled state is captured now and reapplied to the object handed
        // back after the icon swap.
        bool isRenderIcon = gameObjOfIconShelter.renderer.enabled;

        #region BnLojc
        OpenReviewBtnLogic tButtonLogic = AddComponent<OpenReviewBtnLogic>(iObj);
        tButtonLogic.Target = OpenReviewBtnLogic.eTarget.GoToSoulCardReview;
        tButtonLogic.SetObjects(iSoulCard);
        #endregion

        // Hidden until ChangeIconWithCoroutine reports the new icon, then shown again by
        // changeIconFinish.
        iObj.SetActive(false);
        Action<GameObject> changeIconFinish = delegate(GameObject returnObj){
            gameObjOfIconShelter = returnObj;
            gameObjOfIconShelter.renderer.enabled = isRenderIcon;
            iObj.SetActive(true);
        };

        ChangeIconWithCoroutine(iSoulCard.detail.assetLittleIcon, gameObjOfIconShelter, changeIconFinish, string.Empty);

        // A card counts as owned when its id is found in soulCardRecord; each owned card adds one
        // to mRecordAmount.
        bool isOpen = soulCardRecord.BinarySearch(iSoulCard.id) >= 0;
        if (isOpen)
            mRecordAmount++;

        objPicMask.SetActive(!isOpen);
    }

    /// <summary>
    /// Maps a tier to its eQualityTypeId index; any other value gives -1.
    /// </summary>
    private int GetPageIndex(eCardQuality iQualityType)
    {
        switch(iQualityType)
        {
            case eCardQuality.All:
                return (int)eQualityTypeId.ALL;
            case eCardQuality.D:
                return (int)eQualityTypeId.D;
            case eCardQuality.C:
                return (int)eQualityTypeId.C;
            case eCardQuality.B:
                return (int)eQualityTypeId.B;
            case eCardQuality.A:
                return (int)eQualityTypeId.A;
            case eCardQuality.S:
                return (int)eQualityTypeId.S;
            default:
                return -1;
        }
    }

    /// <summary>
    /// All maps to the general Quality flag; any value not listed throws NotSupportedException.
    /// </summary>
    private eSoulCardDataTypeFlags ConvertQuality(eCardQuality iQualityType)
    {
        switch ( iQualityType )
        {
        case eCardQuality.D:
            return eSoulCardDataTypeFlags.D;
        case eCardQuality.C:
            return eSoulCardDataTypeFlags.C;
        case eCardQuality.B:
            return eSoulCardDataTypeFlags.B;
        case eCardQuality.A:
            return eSoulCardDataTypeFlags.A;
        case eCardQuality.S:
            return eSoulCardDataTypeFlags.S;
        case eCardQuality.All:
            return eSoulCardDataTypeFlags.Quality;
        default:
            throw new System.NotSupportedException("not support this type : " + iQualityType);
        }
    }

    private Dictionary<eCardQuality, SoulCard[]> GetSoulCardCollect()
    {
        // Keeps only visible cards, each with its id and max HP, ATK and DEF, and asks the asset
        // module to load its little icon as it is read.
        SoulCardData[] soulCardData = DC.GetSoulCardFormSoureData();
        LinkedList<SoulCard> cardList = new LinkedList<SoulCard>();

        foreach (SoulCardData soulCard in soulCardData)
            if (soulCard.isVisible)
            {
                cardList.AddLast(new SoulCard { id = soulCard.soulCardID, HP = soulCard.maxHP, ATK = soulCard.maxATK, DEF = soulCard.maxDEF });
                TeldatiaGUIManager.Instance.GetAssetModule().Load(soulCard.assetLittleIcon, null, false);
            }

        SoulCard[] _CardAll = cardList.ToArray();
        Dictionary<eCardQuality, SoulCard[]> _SoulCardCollect = new Dictionary<eCardQuality, SoulCard[]>();
        // Each tier array comes from DC.GetSoulCards filtering _CardAll by the tier flag with
        // SoulCardID and Ascending added; six arrays are built, All included.
        Action<eCardQuality> sortCard = delegate(eCardQuality _iQualityType)
        {
            _SoulCardCollect[_iQualityType] = DC.GetSoulCards
                (
                    ConvertQuality(_iQualityType) | eSoulCardDataTypeFlags.SoulCardID | eSoulCardDataTypeFlags.Ascending,  // Flags
                    _CardAll
                );
        };

        sortCard(eCardQuality.D);
        sortCard(eCardQuality.C);
        sortCard(eCardQuality.B);
        sortCard(eCardQuality.A);
        sortCard(eCardQuality.S);
        sortCard(eCardQuality.All);

        return _SoulCardCollect;
    }
	
    /// <summary>
    /// Scene names use iconOn and iconOff, not the enum spelling; any other name gives None.
    /// </summary>
    private int GetEnumPageBtnFromString(string iObjectName)
    {
        switch(iObjectName)
        {
            case "iconOn":
                return (int)eObjPageBtnName.iconON;
            case "iconOff":
                return (int)eObjPageBtnName.iconOFF;
            case "iconText":
                return (int)eObjPageBtnName.iconText;
            default: 
                return (int)eObjPageBtnName.None;
        }
    }

    /// <summary>
    /// Unknown names give None.
    /// </summary>
    private int GetEnumIconFromString(string iObjectName)
    {
        switch(iObjectName)
        {
            case "icon":
                return (int)eObjIconName.icon;
            case "dark":
                return (int)eObjIconName.dark;
            default: 
                return (int)eObjIconName.None;
        }
    }
	
	/// <summary>
	/// The scene object V_Soul_BtnGroup fills the btn_Group slot; unknown names give None.
	/// </summary>
	protected override int GetEnumFromString(string iObjectName)
    {
		switch(iObjectName)
		{
		case "backBtn":
			return (int)eObjName.backBtn;
		case "backBtnText":
			return (int)eObjName.backBtnText;
		case "titleName":
			return (int)eObjName.titleName;
		case "titleNameShadow":
			return (int)eObjName.titleNameShadow;
		case "V_Soul_BtnGroup":
			return (int)eObjName.btn_Group;
		case "L_Soul_Quality1":
			return (int)eObjName.L_Soul_Quality1;
		case "L_Soul_Quality2":
			return (int)eObjName.L_Soul_Quality2;
		case "L_Soul_Quality3":
			return (int)eObjName.L_Soul_Quality3;
		case "L_Soul_Quality4":
			return (int)eObjName.L_Soul_Quality4;
		case "L_Soul_Quality5":
			return (int)eObjName.L_Soul_Quality5;
       case "L_Soul_Quality6":
			return (int)eObjName.L_Soul_Quality6;
		case "V_Soul_CardCollectTop":
			return (int)eObjName.V_Soul_CardCollectTop;
		case "cardCollectTotal":
			return (int)eObjName.cardCollectTotal;
		default: 
			return (int)eObjName.None;
		}
    }
}
