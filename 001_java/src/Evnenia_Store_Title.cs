/*
 * Drives the store header: the tab bar, VIP level and experience display, ecoin balance, banner
 * and close button. DoStart builds the tabs, fills the static texts, shows the current VIP state,
 * subscribes to DC messages and then asks for the product-list version. OnMessageHandle then
 * either requests the full list or closes the loading dialog and selects the default tab. Tab
 * presses write "Store_Page_Type" into SafeManager, which the goods list reads. Closing clears the
 * store flags and runs any queued "GoStoreCallBackCmd". When VIP experience rises, two coroutines
 * fill the bar in steps of one twentieth of the gain and play the level-up animation at each
 * threshold crossed.
 */
using System;
using System.Collections;
using UnityEngine;
using ZalleBex.CollectionDesign4._60;
using System.Collections.Generic;
using MilkCocoa;

/// <summary>
/// Evnenia store title.
/// </summary>
public class Evnenia_Store_Title : Evnenia_Base_Display, IDataCenterAdhesives
{
    /// <summary>
    /// Slots in mObjectList. btn_0 to btn_3 must stay consecutive, because SetBtnGroupAndBtnLogic
    /// reaches them as btn_0 + i.
    /// </summary>
    private enum eObjName
    {
        None = -1, banner, Needecoin, vip,
        icon2, icon3, vipText, vipText1,
        vipText2, ecoinRank, vipBar, btn_Group, btn_0,
        btn_1, btn_2, btn_3, levelUp, closeBtn,
        viplv_1, viplv_2,haveEcoinCount, haveEcoin, haveEcoinGrp,VIPTOP_animation,
        MAX
    }

    private VIPData[] mVipData;
    /// <summary>
    /// Starts at byte.MaxValue so that the first DisplayDetail sees a change and loads the banner,
    /// unless isBilling itself is 255.
    /// </summary>
    private byte mCurrentIsBilling = byte.MaxValue;
    /// <summary>
    /// Seconds since PlayLevelUpAnim last started the level-up animation; -1 before that.
    /// </summary>
    private float mCurrentAnimTime = -1;
    /// <summary>
    /// Cached clip length, -1 until AnimTime first reads it.
    /// </summary>
    private float mAnimTime = -1;
    /// <summary>
    /// Each experience gain is split into this many steps, one per frame.
    /// </summary>
    private const int EFFECT_FRAME = 20;
    private GameObject[] mObjectList = new GameObject[(int)eObjName.MAX];
    private TeldatiaLayerDefaultBar mVipExpBar;
    /// <summary>
    /// mCurrentVipExp is the value on screen and mDesiredVipExp is the target. Both start at
    /// DC.vipExp, so nothing animates until the experience changes.
    /// </summary>
    private int mCurrentVipExp;
    private int mDesiredVipExp;
    /// <summary>
    /// Set once a threshold is crossed in the current run, so that the out animation plays at the
    /// end.
    /// </summary>
    private bool mIsShowLevelUp;
    private Animation mAnimLevelUp;

    private Animation AnimLevelUp
    {
        get
        {
            // GetComponentInChildren skips inactive objects by default, so levelUp is briefly
            // activated and then hidden again. If no Animation is found, the lookup repeats on
            // every access.
            if (mAnimLevelUp == null)
            {
                mObjectList[(int)eObjName.levelUp].SetActive(true);
                mAnimLevelUp = mObjectList[(int)eObjName.levelUp].GetComponentInChildren<Animation>();
                mObjectList[(int)eObjName.levelUp].SetActive(false);
            }

            return mAnimLevelUp;
        }
    }

    private float AnimTime
    {
        get
        {
            // Reads the field mAnimLevelUp rather than the AnimLevelUp property, so AnimLevelUp
            // must have been used first. EffectVipExpUp(int) calls AnimLevelUp.Stop() before any
            // AnimTime read.
            if (mAnimTime == -1)
            {
                return mAnimTime = mAnimTime = mAnimLevelUp.clip.length;
            }
            return mAnimTime;
        }
    }

    /// <summary>
    /// Keyed by page type (1, 0 and 2, as DisplayStatic adds them). SettingTabOn hides the selected
    /// tab's entry and shows the rest.
    /// </summary>
    private Dictionary<int, GameObject> BtnUpOffs = new Dictionary<int, GameObject>();
    /// <summary>
    /// Index of the tab selected at start: 0 (btn_0, the Store tab) when the store was opened from
    /// the menu, 1 (btn_1, the ECoin tab) otherwise.
    /// </summary>
    private int eSellTypeNumber;

    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        SetUpData(iDataCenter);
        FindGameObject(ref mObjectList, iTargetObject);
        mVipData = DC.vipService.GetVIPSourceData();
        mCurrentVipExp = DC.vipExp;
        mDesiredVipExp = DC.vipExp;
        bool pIsMenu = (bool)SafeManager.Instance.Get("Store_I_AM_From_Menu", false);
        if (!pIsMenu)
        {
            eSellTypeNumber = 1;
        }
        SetBtnGroupAndBtnLogic();
        DisplayStatic();
        DisplayDetail();
        DisplayVip(DC.vip);
        SetMyHaveEcoin();
        DisplayVipExp(DC.vipExp, GetNextVipExp(DC.vip));

        // Subscribed before the version command below, so its StoreProductListVersionRes reply
        // reaches OnMessageHandle.
        DC.OnMessageHandle += OnMessageHandle;
        // At or past the last VIP entry, the progress panel is replaced by the top-level
        // animation.
        if (DC.vip >= mVipData.Length - 1)
        {
            mObjectList[(int)eObjName.vip].SetActive(false);
            mObjectList[(int)eObjName.VIPTOP_animation].SetActive(true);
        }
        NpcChatData _tipNpcChatData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 0);
        string _tipContext = _tipNpcChatData == null ? string.Empty : _tipNpcChatData.context;
        DC.GetDialogController().ShowLoading(_tipContext);
        ExceCommand(typeof(StoreProductListVersionCommand).ToString());
        // Paired with HomePageAddConversation in DoDestroy.
        TeldatiaModuleManager.Instance.SendMessage(typeof(Evnenia_Home_HomePage).ToString(), (int)eMsgCode.HomePageDelConversation);
    }

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
    }

    public void DoDestroy()
    {
        DC.OnMessageHandle -= OnMessageHandle;
        TeldatiaModuleManager.Instance.SendMessage(typeof(Evnenia_Home_HomePage).ToString(), (int)eMsgCode.HomePageAddConversation);
    }

    /// <summary>
    ///  up Tab
    /// </summary>
    private void SettingTabOn(int page)
    {
        // Nothing can be toggled before DisplayStatic fills the dictionary.
        if (BtnUpOffs.Count < 1)
        { return; }
        foreach (GameObject item in BtnUpOffs.Values)
        {
            item.SetActive(true);
        }

        if (BtnUpOffs.ContainsKey(page))
        {
            BtnUpOffs[page].SetActive(false);
        }

        // The owned-ecoin group shows only on the Store tab.
        switch ((eSellType)page)
        {
            case eSellType.ECoin:
            case eSellType.VIPGift:
                mObjectList[(int)eObjName.haveEcoinGrp].SetActive(false);
                break;
            case eSellType.Store:
                mObjectList[(int)eObjName.haveEcoinGrp].SetActive(true);
                break;
        }
    }

    public void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        switch ((eMsgCode)iMsgCode)
        {
            case eMsgCode.StoreProductListVersionRes:
                // iObject[0] must be a bool. True means the versions differ, so the full list is
                // requested.
                if ((bool)iObject[0])
                {
                    // 版本不一致update
                    ExceCommand(typeof(StoreProductListCommand).ToString());
                }
                else
                {
                    // 版本未更新且有產品
                    if (DC.storeService.GetBusinesseType() == 6)
                    {
                        // For business type 6, an empty MyCard array also triggers a full list
                        // request. Otherwise the loading dialog closes and the default tab is
                        // selected without a new request.
                        if (DC.storeService.GetMyCard().Length <= 0)
                        {
                            ExceCommand(typeof(StoreProductListCommand).ToString());
                        }
                        else
                        {
                            DC.GetDialogController().CloseLoading();
                            DisplayDefaultListView();
                            DC.homePageService.SetFunctionExclamation(eSubFunction.Billing, 0);
                        }
                    }
                    else
                    {
                        DC.GetDialogController().CloseLoading();
                        DisplayDefaultListView();
                        DC.homePageService.SetFunctionExclamation(eSubFunction.Billing, 0);
                    }
                }
                break;
            case eMsgCode.StoreProductListRes:
                // Reply to StoreProductListCommand: closes loading, selects the default tab and
                // sets the Billing exclamation to 0.
                DC.GetDialogController().CloseLoading();
                DisplayDefaultListView();
                DC.homePageService.SetFunctionExclamation(eSubFunction.Billing, 0);
                break;
            case eMsgCode.GUIStoreUpdateVip:
                DisplayDetail();
                break;
            case eMsgCode.GUIStoreUpdateEcoin:
                SetMyHaveEcoin();
                break;
        }
    }

    private void DisplayDefaultListView()
    {
        SafeManager.Instance.Set("Store_I_AM_In_Store", true);
        // A page type already stored means a tab was chosen earlier, so the selection is left as
        // it is.
        int page = (int)SafeManager.Instance.Get("Store_Page_Type", -1);
        if (page != -1)
        {
            return;
        }
        ButtonGroup pBtnGrp = (ButtonGroup)mObjectList[(int)eObjName.btn_Group].GetComponent(typeof(ButtonGroup));
        // Sends ButtonUp to the preselected tab, with no error if nothing receives it, and marks
        // that tab selected in the group.
        pBtnGrp.groupMs[eSellTypeNumber].groupObject.SendMessage(EffectStatus.ButtonUp.ToString(), SendMessageOptions.DontRequireReceiver);
        pBtnGrp.groupMs[eSellTypeNumber].groupStatus = true;
    }

    private void SetBtnGroupAndBtnLogic()
    {
        ButtonGroup pBtnGrp = (ButtonGroup)mObjectList[(int)eObjName.btn_Group].GetComponent(typeof(ButtonGroup));
        int pCount = 4;
        GroupMember[] pGroupMs = new GroupMember[pCount];
        for (int i = 0; i < pCount; i++)
        {
            pGroupMs[i] = new GroupMember();
            pGroupMs[i].groupObject = mObjectList[(int)eObjName.btn_0 + i];
        }
        // Only the preselected member starts with groupStatus true.
        pGroupMs[eSellTypeNumber].groupStatus = true;
        pBtnGrp.SetGroupObject(pGroupMs);

        // iType is written to Store_Page_Type on a press: 1 for Store and -1 for the others, which
        // the goods list does not act on. pageTyoe picks the tab that SettingTabOn shows, and the
        // ECoin tab also runs GetMonthCardDeitalCommand.
        Action<eObjName, int, int> pSetLogic = (iEnum, iType, pageTyoe) =>
        {
            OnButtonUpDelegateBtnLogic pLogic = AddComponent<OnButtonUpDelegateBtnLogic>(mObjectList[(int)iEnum]);
            pLogic.OnButtonUpHandle = () =>
            {
                SafeManager.Instance.Set("Store_Page_Type", iType);
                if (pageTyoe == (int)eSellType.ECoin)
                {
                    ExceCommand(typeof(GetMonthCardDeitalCommand).ToString());
                }
                SettingTabOn(pageTyoe);
            };
        };
        pSetLogic(eObjName.btn_0, 1, (int)eSellType.Store);
        pSetLogic(eObjName.btn_1, -1, (int)eSellType.ECoin);
        pSetLogic(eObjName.btn_2, -1, (int)eSellType.VIPGift);
        // btn_2 appears only when store exchange codes are enabled; btn_3 is always hidden.
        if (!DC.functionStateService.isStoreExchangeCode)
        {
            mObjectList[(int)eObjName.btn_2].SetActive(false);
        }
        mObjectList[(int)eObjName.btn_3].SetActive(false);
        OnButtonUpDelegateBtnLogic btnLgc = AddComponent<OnButtonUpDelegateBtnLogic>(mObjectList[(int)eObjName.closeBtn]);
        btnLgc.OnButtonUpHandle = () =>
        {
            // Touch stays off until the delayed close routine finishes.
            TeldatiaGUIManager.Instance.SetTouchStatus(false);
            TeldatiaThread.Start(DelayCheckThe_AfterCloseStoreCommand());
        };
    }

    private IEnumerator DelayCheckThe_AfterCloseStoreCommand()
    {
        // After 0.15 s, clears the in-store and from-menu flags and runs the queued callback
        // command if it is not empty. It then removes the command so it runs once, and turns touch
        // back on.
        yield return new WaitForSeconds(0.15f);

        SafeManager.Instance.Set("Store_I_AM_In_Store", false);
        SafeManager.Instance.Set("Store_I_AM_From_Menu", false);
        string _command = (string)SafeManager.Instance.Get("GoStoreCallBackCmd", string.Empty);
        if (_command != string.Empty)
        {
            ExceCommand(_command);
        }
        SafeManager.Instance.Remove("GoStoreCallBackCmd");
        TeldatiaGUIManager.Instance.SetTouchStatus(true);
    }

    private void DisplayStatic()
    {
        // Sets a tab's label and records its btnUpOff child under the page type. Dictionary.Add
        // throws if DisplayStatic runs twice.
        Action<eObjName, eGameText, int> pChange = (_iObjEnum, _iBtnName, pageCount) =>
        {
            GameObject pBtnName = TransformExtension.FindTransform(mObjectList[(int)_iObjEnum].transform, "btnText").gameObject;
            ChangeText(DC.GetGameText(_iBtnName), ref pBtnName);
            GameObject _openBtnTg = TransformExtension.FindTransform(mObjectList[(int)_iObjEnum].transform, "btnUpOff").gameObject;
            BtnUpOffs.Add(pageCount, _openBtnTg);
        };
        pChange(eObjName.btn_0, eGameText.STORE, 1);
        pChange(eObjName.btn_1, eGameText.ECOIN, 0);
        pChange(eObjName.btn_2, eGameText.PREROGATIVE, 2);
        ChangeText(DC.GetGameText(eGameText.ADD_MORE_ECION), ref mObjectList[(int)eObjName.vipText]);
        ChangeText(DC.GetGameText(eGameText.ECION_VIP_LVUP), ref mObjectList[(int)eObjName.vipText2]);
        ChangeText(DC.GetGameText(eGameText.CURRENT_HAVE), ref mObjectList[(int)eObjName.haveEcoin], false);
        // icon2 and icon3 both get the same small icon from one item's source data.
        TeldatiaThread.Start(ChangeIconList(new string[] { DC.GetItemFormSoureData(500002).assetLittleIcon },
            new GameObject[] { mObjectList[(int)eObjName.icon2] }));
        TeldatiaThread.Start(ChangeIconList(new string[] { DC.GetItemFormSoureData(500002).assetLittleIcon },
            new GameObject[] { mObjectList[(int)eObjName.icon3] }));
        if (!DC.functionStateService.isStoreExchangeCode)
        {
            mObjectList[(int)eObjName.vip].SetActive(false);
        }
    }

    private void DisplayDetail()
    {
        // The banner reloads only when isBilling changes. The callback copies _banner[0] back into
        // the banner slot, so any object ChangeIconList puts in the array becomes the tracked
        // banner.
        if (mCurrentIsBilling != DC.vipService.isBilling)
        {
            mCurrentIsBilling = DC.vipService.isBilling;
            GameObject[] _banner = new GameObject[] { mObjectList[(int)eObjName.banner] };
            TeldatiaThread.Start(ChangeIconList(new string[] { DC.storeService.GetBannerAssetID() }, _banner, false, () =>
            {
                mObjectList[(int)eObjName.banner] = _banner[0];
            }));
        }
        if (DC.vip >= mVipData.Length - 1)
        {
            mObjectList[(int)eObjName.vip].SetActive(false);
            mObjectList[(int)eObjName.VIPTOP_animation].SetActive(true);
        }
        // Without store exchange codes, the experience animation is skipped.
        if (!DC.functionStateService.isStoreExchangeCode)
        {
            return;
        }
        if (mCurrentVipExp != DC.vipExp)
        {
            TeldatiaThread.Start(EffectVipExpUp(DC.vipExp));
        }
    }

    private void SetMyHaveEcoin()
    {
        ChangeText(DC.ecoin.ToString(), ref mObjectList[(int)eObjName.haveEcoinCount], false);
    }

    private void DisplayVip(int iVip)
    {
        // The level label shows the next level, clamped to the last entry, while UpdateVip gets
        // the current level.
        ChangeText(DC.GetGameText(eGameText.VIP_LEVEL, GetNextVip(iVip)), ref mObjectList[(int)eObjName.vipText1], false);
        DC.storeService.UpdateVip(GetCurrentVip(iVip), ref mObjectList[(int)eObjName.viplv_1], ref mObjectList[(int)eObjName.viplv_2]);
    }

    private void DisplayVipExp(int iCurrentVipExp, int iNextVipExp)
    {
        // Example: 300 of 1000 shows 700 still needed, "300/1000" through DIVIDE, and a bar at
        // 0.3. A next value of zero or less sets the bar to 0 and avoids dividing by zero. The
        // needed amount goes negative if current exceeds next.
        int pSpace = iNextVipExp - iCurrentVipExp;
        ChangeText(pSpace.ToString(), ref mObjectList[(int)eObjName.Needecoin], false);
        ChangeText(DC.GetGameText(eGameText.DIVIDE, iCurrentVipExp, iNextVipExp), ref mObjectList[(int)eObjName.ecoinRank], false);
        if (mVipExpBar == null)
        {
            mVipExpBar = (TeldatiaLayerDefaultBar)mObjectList[(int)eObjName.vipBar].GetComponent(typeof(TeldatiaLayerDefaultBar));
        }
        if (iNextVipExp > 0)
        {
            mVipExpBar.barThumb = (iCurrentVipExp + 0f) / (iNextVipExp + 0f);
        }
        else
        {
            mVipExpBar.barThumb = 0;
        }
    }

    private IEnumerator EffectVipExpUp(int iEndVipExp)
    {
        // Restarts the effect: stops and hides any level-up animation, snaps the shown experience
        // to the previous target and waits one frame. Then it sets the new target and starts the
        // stepping loop.
        AnimLevelUp.Stop();
        mObjectList[(int)eObjName.levelUp].SetActive(false);
        mCurrentVipExp = mDesiredVipExp;
        mIsShowLevelUp = false;
        yield return null;
        mDesiredVipExp = iEndVipExp;
        TeldatiaThread.Start(EffectVipExpUp());
    }

    private IEnumerator EffectVipExpUp()
    {
        int _nextVipExp = GetNextVipExp(DC.vipService.GetVIPLevel(mCurrentVipExp));
        // GetNextVipExp clamps to the second-to-last entry, so this is the highest threshold. Once
        // it is reached, no further level-up is shown.
        int _maxVipExp = GetNextVipExp(mVipData[mVipData.Length - 1].vipLevel);
        bool mIsMaxExp = mCurrentVipExp >= _maxVipExp ? true : false;
        // The step is one twentieth of the gain, at least 1. Example: 0 to 100 steps by 5 over 20
        // frames, and 0 to 10 steps by 1 over 10 frames.
        int _dist = (mDesiredVipExp - mCurrentVipExp) / EFFECT_FRAME;
        _dist = _dist < 1 ? 1 : _dist;
        mObjectList[(int)eObjName.vipBar].SendMessage(EffectStatus.ButtonOver.ToString(), SendMessageOptions.DontRequireReceiver);
        while (mCurrentVipExp < mDesiredVipExp)
        {
            try
            {
                // The last step is cut short so it lands exactly on the target.
                if (mCurrentVipExp + _dist > mDesiredVipExp)
                {
                    mCurrentVipExp = mDesiredVipExp;
                }
                else
                {
                    mCurrentVipExp += _dist;
                }
                // Crossing the threshold plays the level-up animation, updates the level display
                // and fetches the next threshold; an unchanged threshold means the top has been
                // reached. Example: from 90 toward 130 with step 2 and threshold 100, the fifth
                // frame reaches 100 and levels up.
                if (mCurrentVipExp >= _nextVipExp && !mIsMaxExp)
                {
                    mIsShowLevelUp = true;
                    PlayLevelUpAnim(true);
                    DisplayVip(DC.vipService.GetVIPLevel(mCurrentVipExp));
                    int _preVipExp = _nextVipExp;
                    _nextVipExp = GetNextVipExp(DC.vipService.GetVIPLevel(mCurrentVipExp));
                    if (_preVipExp == _nextVipExp)
                    {
                        mIsMaxExp = true;
                    }
                }
                DisplayVipExp(mCurrentVipExp, _nextVipExp);
                if (mIsShowLevelUp && mCurrentAnimTime < AnimTime)
                {
                    mCurrentAnimTime += Time.deltaTime;
                }
            }
            catch
            { }
            // An exception inside a step is swallowed, and the loop carries on next frame.
            yield return null;
        }
        mCurrentVipExp = mDesiredVipExp;
        if (mIsShowLevelUp)
        {
            // After the fill, waits out the rest of the level-up clip before playing its out
            // animation.
            while (mCurrentAnimTime < AnimTime)
            {
                mCurrentAnimTime += Time.deltaTime;
                yield return null;
            }
            try
            {
                PlayLevelUpAnim(false);
            }
            catch
            { }
        }
    }

    private void PlayLevelUpAnim(bool iIsOn)
    {
        // No level-up animation plays when exchange codes are off.
        if (!DC.functionStateService.isStoreExchangeCode)
        {
            return;
        }
        // Resets the clock that EffectVipExpUp compares with the clip length.
        mCurrentAnimTime = 0;
        mObjectList[(int)eObjName.levelUp].SetActive(true);
        if (AnimLevelUp.isPlaying)
        {
            AnimLevelUp.Stop();
        }
        if (iIsOn)
        {
            mObjectList[(int)eObjName.levelUp].SendMessage(EffectStatus.ButtonOver.ToString(), SendMessageOptions.DontRequireReceiver);
            AnimLevelUp.Play("leveup_into_anime");
        }
        else
        {
            AnimLevelUp.Play("leveup_out_anime");
        }
    }

    private int GetCurrentVip(int iVip)
    {
        return GetFormatVip(iVip);
    }

    private int GetNextVip(int iVip)
    {
        // Only the parameter changes. The result is the next level, clamped to the last entry's
        // level.
        return GetFormatVip(iVip += 1);
    }

    private int GetNextVipExp(int iVip)
    {
        // The clamped level is used directly as the array index, so each entry's vipLevel is
        // expected to match its position.
        return mVipData[GetFormatVip(iVip, false)].exp;
    }

    /// <summary>
    /// Clamps iVip between the first entry's level and the last entry's level, or the
    /// second-to-last with iIsLastIndex false. With levels 0 to 10: 11 gives 10, -1 gives 0, and 11
    /// with false gives 9.
    /// </summary>
    private int GetFormatVip(int iVip, bool iIsLastIndex = true)
    {
        int pMinVip = mVipData[0].vipLevel;
        int pMaxVip = mVipData[mVipData.Length - (iIsLastIndex ? 1 : 2)].vipLevel;
        if (iVip > pMaxVip)
        {
            return pMaxVip;
        }
        else if (iVip < pMinVip)
        {
            return pMinVip;
        }
        return iVip;
    }

    protected override int GetEnumFromString(string iObjectName)
    {
        // Several scene names differ from the slot names; for example "bookNumText" fills
        // Needecoin and "myrock" fills the owned-ecoin group. Unknown names give None.
        switch (iObjectName)
        {
            case "banner":
                return (int)eObjName.banner;
            case "icon2":
                return (int)eObjName.icon2;
            case "icon3":
                return (int)eObjName.icon3;
            case "vip":
                return (int)eObjName.vip;
            case "bookNumText":
                return (int)eObjName.Needecoin;
            case "mybookNumText":
                return (int)eObjName.haveEcoinCount;
            case "myvipText":
                return (int)eObjName.haveEcoin;
            case "myrock":
                return (int)eObjName.haveEcoinGrp;
            case "vipText":
                return (int)eObjName.vipText;
            case "vipLvText":
                return (int)eObjName.vipText1;
            case "vipText2":
                return (int)eObjName.vipText2;
            case "vipNumText":
                return (int)eObjName.ecoinRank;
            case "vipBar":
                return (int)eObjName.vipBar;
            case "V_Store_BtnGroup":
                return (int)eObjName.btn_Group;
            case "L_Store_Btn0":
                return (int)eObjName.btn_0;
            case "L_Store_Btn1":
                return (int)eObjName.btn_1;
            case "L_Store_Btn2":
                return (int)eObjName.btn_2;
            case "L_Store_Btn3":
                return (int)eObjName.btn_3;
            case "levelUp":
                return (int)eObjName.levelUp;
            case "close":
                return (int)eObjName.closeBtn;
            case "viplv_1":
                return (int)eObjName.viplv_1;
            case "viplv_2":
                return (int)eObjName.viplv_2;
            case "VIPTOP_animation":
                return (int)eObjName.VIPTOP_animation;
            default:
                return (int)eObjName.None;
        }
    }
}
