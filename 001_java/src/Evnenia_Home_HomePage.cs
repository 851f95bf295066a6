/*
 * Drives the home screen. It binds named child objects into a fixed slot table and loads up to
 * three battle-array partner models into a 3D layer, where a tap plays an animation and a drag
 * spins the model. It also runs the activity banners, a cross-promotion icon, badge counters, a
 * slide-out system menu, a cat trader button with a countdown and a training button with a
 * cooldown. DoStart wires everything once: it looks up objects, subscribes OnMessageHandle and a
 * timing callback, and starts asynchronous loads whose callbacks fill shared arrays such as
 * mPartnerObjList. DoGetMethod is then polled to move partners, refresh timers and toggle buttons,
 * and DoDestroy undoes the registrations. Replies to commands started here arrive as message codes
 * through OnMessageHandle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Evnenia_Home_HomePage : Evnenia_Base_Display, IDataCenterAdhesives
{
    private int replace_banner_time = 3000;
    private bool roback = false;
    private DateTime move_banner_time = DateTime.MinValue;
    /// <summary>
    /// Idle interval in milliseconds. Once this much time passes with no partner animation,
    /// DoGetMethod plays one on a random partner, so idle animations come about every 8 seconds.
    /// </summary>
    private int play_anim_time = 8000;
    /// <summary>
    /// Time of the last partner animation. DoStart sets it to now, and OnPartnerClick sets it again
    /// whenever it actually plays an animation.
    /// </summary>
    private DateTime play_partnerAnim_time = DateTime.MinValue;

    /// <summary>
    /// Name of the descendant under the 3D layer that receives the loaded background texture in
    /// UpdateBackground.
    /// </summary>
    private const string BackgroundName = "backGround";
    /// <summary>
    /// Asset key that UpdateBackground passes to ChangeIconList for the background object.
    /// </summary>
    private const string BackgroundID = "3D_home_scenesback";
    /// <summary>
    /// Child name used for badge objects under the icons, the practice button and ChickenBtn.
    /// </summary>
    private const string TIP = "tip";

    #region 顯示畫面 物件列表

    /// <summary>
    /// Maps a child object's name to its slot in eObjName and so to an index in mObjectList. Names
    /// not listed here give None (-1). "pracitceBtn" is matched as spelled, so the scene object
    /// must carry exactly that name.
    /// </summary>
    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "L_Home_3D":
                return (int)eObjName.partner3DLayer;
            case "leftArrow":
                return (int)eObjName.leftArrow;
            case "rightArrow":
                return (int)eObjName.rightArrow;
            case "catmallBtn":
                return (int)eObjName.catmallBtn;
            case "catVipBtn":
                return (int)eObjName.catVipBtn;
            case "exittime":
                return (int)eObjName.catExitTime;
            case "pracitceBtn":
                return (int)eObjName.practiceBtn;
            case "time":
                return (int)eObjName.practiceTime;
            case "L_Home_Collider_Left":
                return (int)eObjName.left_collider;
            case "L_Home_Collider_Middle":
                return (int)eObjName.middle_collider;
            case "L_Home_Collider_Right":
                return (int)eObjName.right_collider;
            case "formationBtn":
                return (int)eObjName.formationBtn;
            case "L_Home_Animation":
                return (int)eObjName.L_Home_Animation;
            case "icon00":
                return (int)eObjName.icon00Menu;
            case "icon01":
                return (int)eObjName.icon01Mail;
            case "icon02":
                return (int)eObjName.icon02Bag;
            case "icon03":
                return (int)eObjName.icon03ActivityBonus;
            case "icon04":
                return (int)eObjName.icon04Bonus;
            case "icon05":
                return (int)eObjName.icon05System;
            case "icon06":
                return (int)eObjName.icon06Account;
            case "icon07":
                return (int)eObjName.icon07Friend;
            case "icon08":
                return (int)eObjName.icon08Service;
            case "icon09":
                return (int)eObjName.icon09Weixin;
            case "ChickenBtn":
                return (int)eObjName.ChickenBtn;
            case "UnopenBtn":
                return (int)eObjName.UnopenBtn;
            case "V_Home_AD":
                return (int)eObjName.V_Home_AD;
            case "L_Home_Activity":
                return (int)eObjName.L_Home_Activity;

            default:
                return (int)eObjName.None;
        }
    }

    /// <summary>
    /// Sent by the menu options after they open a TInfo1 view, so the home page, menu and player
    /// info redraw their red badges.
    /// </summary>
    public enum eCheckNotification
    {
        ClickTInfo1 = (int)eMsgCode.UpdateHomePageMessageCount,
    }

    /// <summary>
    /// Slot indices into mObjectList. The values must stay contiguous and unchanged. The menu close
    /// loop adds 1..8 to icon00Menu, setChickenBtnTipStatus reads literal index 12 (ChickenBtn),
    /// and UpdateBackground and ShowPartners read literal index 0 (partner3DLayer).
    /// </summary>
    private enum eObjName
    {
        None = -1,
        partner3DLayer = 0,
        leftArrow = 1,
        rightArrow = 2,
        catmallBtn = 3,
        catVipBtn = 4,
        catExitTime = 5,
        practiceBtn = 6,
        practiceTime = 7,
        left_collider = 8,
        middle_collider = 9,
        right_collider = 10,
        formationBtn = 11,
        ChickenBtn = 12,
        UnopenBtn = 13,
        L_Home_Animation = 14,
        icon00Menu = 15,
        icon01Mail = 16,
        icon02Bag = 17,
        icon03ActivityBonus = 18,
        icon04Bonus = 19,
        icon05System = 20,
        icon06Account = 21,
        icon07Friend = 22,
        icon08Service = 23,
        icon09Weixin = 24,
        V_Home_AD = 25,
        L_Home_Activity = 26,

        /// <summary>
        /// Size of mObjectList. It must stay one past the largest slot value.
        /// </summary>
        MAX = 27,
    }

    /// <summary>
    /// Holds the scene objects found in DoStart, indexed by eObjName. Nearly every method here
    /// reads from it.
    /// </summary>
    private GameObject[] mObjectList = new GameObject[(int)eObjName.MAX];

    private string GetNameFromEnum(eObjName iObjectEnum)
    {
        switch (iObjectEnum)
        {
            case eObjName.catmallBtn:
                return "catmallBtn";
            case eObjName.catVipBtn:
                return "catVipBtn";
        }
        return string.Empty;
    }

    #endregion

    #region 部分成員

    /// <summary>
    /// Banners currently shown. It starts empty, so the first UpdateBanner call with any banners
    /// counts as a change in number. DoDestroy walks it to clear the texture handlers.
    /// </summary>
    private IActivityBannerStruct[] mBanners = new IActivityBannerStruct[] { };
    /// <summary>
    /// Banner page index. DoGetMethod copies it from the slide each time it is polled.
    /// </summary>
    private int mCurrentPage;
    /// <summary>
    /// One entry per partner position, indexed by eObjNamePartner. UpdatePartnerObjectNew first
    /// fills each entry with the named anchor object and then swaps in the created model once
    /// loading completes.
    /// </summary>
    private GameObject[] mPartnerObjList = new GameObject[3];
    /// <summary>
    /// Anchor transforms taken from the loaded background. SetPartnerPosition copies their
    /// positions onto the partner models.
    /// </summary>
    private Transform[] mPartnerObjListTransform = new Transform[3];
    /// <summary>
    /// Rest rotations captured when the background finished loading. OnParterRotationEnd eases each
    /// partner back to its entry.
    /// </summary>
    private Quaternion[] mPartnerObjListRotate = new Quaternion[3];
    /// <summary>
    /// True while a finger is dragging that partner. A new drag stops the ease-back coroutine for
    /// the same index.
    /// </summary>
    private bool[] mPartnerTouchNow = new bool[3];
    /// <summary>
    /// Banner slide component found under the target object in DoStart. UpdateBanner and
    /// DoGetMethod need it to be non-null.
    /// </summary>
    private TeldatiaLayerSlideAndExtern mSlide;

    #endregion

    #region 旋轉角色

    /// <summary>
    /// Partner position indices 0..2, shared by all the three-element partner arrays.
    /// </summary>
    private enum eObjNamePartner
    {
        None = -1,
        part1 = 0,
        part2 = 1,
        part3 = 2,
        MAX = 3,
    }

    /// <summary>
    /// Child names of the three partner anchors. UpdateBackgroundIsOver matches the same literal
    /// names, so both places must change together.
    /// </summary>
    private string GetNameFromPartnerEnum(eObjNamePartner iObjectEnum)
    {
        switch (iObjectEnum)
        {
            case eObjNamePartner.part1:
                return "01front";
            case eObjNamePartner.part2:
                return "02middle";
            case eObjNamePartner.part3:
                return "03back";
        }
        return string.Empty;
    }

    #endregion

    #region UI介面

    /// <summary>
    /// Animator on L_Home_Animation. It is assigned in SetMenuCommand, so SetMenuCommand must run
    /// before any Play call on it.
    /// </summary>
    private Animator systemBtnAnimator = null;
    /// <summary>
    /// Menu open state, flipped on each menu button release. UpdateTip reads it to choose between
    /// the menu badge and the option badges.
    /// </summary>
    private bool isMenuBtnOpen = false;
    /// <summary>
    /// Set true in DoStart and false in DoDestroy. A running ease-back coroutine checks it and
    /// stops once the page is gone.
    /// </summary>
    private bool Parter3DRotation = false;


    /// <summary>
    /// The "back" object under the 3D layer. UpdateBackgroundIsOver searches it for the partner
    /// anchors.
    /// </summary>
    private GameObject ibackGroundObj;
    /// <summary>
    /// Becomes true only after the background callback has found the "01front" anchor. Partner
    /// positioning and rotation wait for it.
    /// </summary>
    private bool BackGroundIsLoadOver = false;

    #endregion

    #region Patch A.3P 新增指引

    /// <summary>
    /// Found lazily and cached by UpdatePracticeState. A null value keeps that method from showing
    /// anything.
    /// </summary>
    private TrainingCDRecoverModule mTrainingModule;
    /// <summary>
    /// The "tip" child of the practice button, shown when the cooldown has ended.
    /// </summary>
    private GameObject mTrainingTip = null;
    /// <summary>
    /// The "dark" child of the practice button, shown while the cooldown runs.
    /// </summary>
    private GameObject mTrainingDark = null;

    #endregion

    // 以「跟著做」的Command來驅動。

    public void SetNewGuideProgress()
    {
        // Marks the guide as at step 3, then runs the command that stores teaching progress and
        // asks the tutorial module for the current guide data. OnMessageHandle hands this method
        // to the tutorial as a callback. Because OnMessageHandle only shows that guide while
        // progress is below 3, the guide is not offered again once this has run.
        DC.guideService.progress = 3;
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(SetTeachingProgressCommand).ToString());
        TeldatiaModuleManager.Instance.SendMessage(typeof(GUITutorialsModule).ToString(),
            (int)eGUITutorialsModuleAskID.NeedCurrentGuideData);
    }

    #region Implement IDataCenterAdhesives

    /// <summary>
    /// Set-up runs in a fixed order. SetUpData comes before the object lookup, mSlide before
    /// UpdateBanner, and SetMenuCommand before systemBtnAnimator.Play, because each later step
    /// reads what the earlier one assigned.
    /// </summary>
    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        // Without the 3D background the main camera clears to a solid color. DoDestroy switches it
        // back to Depth, so the two must stay paired.
        if (!ChinaUSE.isHome3D_BG)
        {
            GameObject.Find("Main Camera").GetComponent<Camera>().clearFlags = CameraClearFlags.SolidColor;
        }
        setPlayInfoAndGlobalButtonOpenOrClose(Switch.Open);

        SetUpData(iDataCenter, string.Empty, null);

        // Fills mObjectList by name. Every later mObjectList index in this class assumes this
        // lookup found the object.
        FindGameObject(ref mObjectList, iTargetObject);
        Parter3DRotation = true;
        // Subscribes to message codes. DoDestroy unsubscribes with the same method, otherwise this
        // page would keep receiving messages after it closes.
        DC.OnMessageHandle += OnMessageHandle;

        mSlide = iTargetObject.GetComponentInChildren<TeldatiaLayerSlideAndExtern>();

        SetMenuCommand();

        // Hides the practice button for now. UpdatePracticeState shows it again later, once its
        // module and tip objects are ready.
        UpdateBtnLock();
        UpdateTip();
        systemBtnAnimator.Play("Home_standby0");

        UpdatePartnerObject();
        // Hidden first so the activity icon only shows if UpdateProductsLeadIcon finds at least
        // one entry.
        mObjectList[(int)eObjName.L_Home_Activity].SetActive(false);
        UpdateBanner();        
        UpdateProductsLeadIcon();

        mObjectList[(int)eObjName.leftArrow].SetActive(false);
        mObjectList[(int)eObjName.rightArrow].SetActive(false);
        mObjectList[(int)eObjName.V_Home_AD].SetActive(false);
        mObjectList[(int)eObjName.UnopenBtn].SetActive(false);

        UpdateBackground();
            
        #region Patch A.3P 要顯示呼叫聯絡，等主畫面上layer開啟「next」才會。

        // Asks the contacts display to show. DoDestroy sends the same message with false.
        TeldatiaModuleManager.Instance.SendMessage(string.Empty, (int)eToolModuleMsg.SHOW_CONTACTS, new object[] { true });

        #endregion

        // The VIP trader button starts visible only when isStoreExchangeCode is set, and the
        // trader button starts hidden. The branch below adjusts both from the trader data.
        mObjectList[(int) eObjName.catVipBtn].SetActive(DC.functionStateService.isStoreExchangeCode);
        mObjectList[(int) eObjName.catmallBtn].SetActive(false);
        AddComponent<Evnenia_Global_Tutorial_Btn>(mObjectList[(int) eObjName.icon00Menu]);
        move_banner_time = DateTime.Now;
        play_partnerAnim_time = DateTime.Now;
        // Without trader data, a refresh command is sent. Its reply comes back as
        // CatRefreshItemList and turns the trader button on through UpdateTraderState. With data
        // already present, the open state decides at once which of the two buttons shows.
        if (!DC.catTraderService.HasData)
        {
            ExceCommand(typeof(CatTradeRefreshCommand).ToString(), (byte)2, 0);
        }
        else
        {
            if (!DC.catTraderService.IsOpening())
            {
                mObjectList[(int) eObjName.catmallBtn].SetActive(false);
                if (DC.functionStateService.isStoreExchangeCode)
                {
                    mObjectList[(int)eObjName.catVipBtn].SetActive(true);
                }
            }
            else
            {
                mObjectList[(int)eObjName.catmallBtn].SetActive(true);
                mObjectList[(int)eObjName.catVipBtn].SetActive(false);
            }
        }

        EventHandlerBtnLogic theEventHandlerBtnLogic;
        theEventHandlerBtnLogic =
            AddComponent<EventHandlerBtnLogic>(mObjectList[(int) eObjName.catmallBtn]);
        // Tapping the trader button hides the 3D partners. Its command is set in SetMenuCommand,
        // and CatCloseDialog shows the partners again.
        theEventHandlerBtnLogic.OnClickHandler = (iValue) => ShowPartners(false);

        theEventHandlerBtnLogic =
            AddComponent<EventHandlerBtnLogic>(mObjectList[(int) eObjName.catVipBtn]);
        // Shows loading and asks for the special store cost. The RequestSpecialStoreCostCoin or
        // RequestSpecialStoreCostCoinVipLaking reply closes the loading and shows the matching
        // dialog.
        theEventHandlerBtnLogic.OnClickHandler = (iValue) =>
        {
            DC.GetDialogController().ShowLoading(string.Empty);
            ExceCommand(typeof(RequestSpecialStoreCostCoinCommand).ToString());
        };

        // Wires one partner collider. Click passes the partner index, held in EnterValue, to
        // iEvent. Press-down calls SetToucgRange on the rotation script. The rotation component
        // itself is added at the end of this delegate, so it already exists by the time any press
        // happens.
        System.Action<GameObject, 
            Evnenia_Home_HomePage.eObjNamePartner,
            EventHandlerBtnLogic.delOnClick, 
            TeldatiaLayerGetSlideRotation.GetRotaion> theAddPartnerClickBtnBehavior = (iObject, 
                                                                                      iPartner, 
                                                                                      iEvent,
                                                                                      iRotationEvent) =>
        {
            EventHandlerBtnLogic theDelegateClick = AddComponent<EventHandlerBtnLogic>(iObject);
            if (theDelegateClick != null)
            {
                theDelegateClick.EnterValue = (int)iPartner;
                theDelegateClick.OnClickHandler = (iValue) => iEvent(iValue);
                theDelegateClick.OnClickHandlerDown = (iValue) =>
                {
                    TeldatiaLayerGetSlideRotation theScript = iObject.GetComponent<TeldatiaLayerGetSlideRotation>();

                    if (theScript != null)
		            {
			             theScript.SetToucgRange();
		            }
                };
            }

            TeldatiaLayerGetSlideRotation thePartnerRotation = 
                AddComponent<TeldatiaLayerGetSlideRotation>(iObject);
            thePartnerRotation.AddEvent(iRotationEvent);
        };

        // The middle collider drives partner 0 ("01front"), the left collider partner 1
        // ("02middle") and the right collider partner 2 ("03back").
        theAddPartnerClickBtnBehavior(mObjectList[(int) eObjName.middle_collider],
                                      eObjNamePartner.part1,
                                      OnPartnerClick,
                                      OnParter1Rotation);
        theAddPartnerClickBtnBehavior(mObjectList[(int) eObjName.left_collider],
                                      eObjNamePartner.part2,
                                      OnPartnerClick,
                                      OnParter2Rotation);
        theAddPartnerClickBtnBehavior(mObjectList[(int)eObjName.right_collider],
                                      eObjNamePartner.part3,
                                      OnPartnerClick,
                                      OnParter3Rotation);

        #region Patch A.3P 新增指引

        /// <summary>
        /// 搜尋並返回指定的物件。
        /// </summary>
        System.Func<GameObject, 
            string, 
            GameObject> theSearchSpecificTransform = 
                (iFindTarget, iName) =>
                {
                    // FindChild looks up a child by name or path relative to this transform. The
                    // delegate returns null when nothing is found, which UpdatePracticeState
                    // checks before using the result.
                    Transform theChild = iFindTarget.transform.FindChild(iName);

                    if (theChild != null)
                    {
                        return theChild.gameObject;
                    }

                    return null;
                };

        // Community 找一下「dark」元件
        mTrainingDark = theSearchSpecificTransform(mObjectList[(int) eObjName.practiceBtn],
                                                   "dark");

        // Community 找一下「tip」元件
        mTrainingTip = theSearchSpecificTransform(mObjectList[(int) eObjName.practiceBtn],
                                                  TIP);

        // Community 給 practiceBtn 的 GameObject 掛訓練DC給它，以便於其能驅動種種行為。
        mObjectList[(int) eObjName.practiceBtn].AddComponent<Evnenia_Global_Tutorial_Btn>();

        #endregion

        // Registered before the first setChickenBtnTipStatus call, which reads from the same
        // AnalysisPrefabsModuleRecord instance.
        AnalysisPrefabsModuleRecord.Instance.setClassAttribute("ActionPointBounsRecord", DC);
        // Sets the ChickenBtn badge at once. The timing module then calls the same method again
        // when its time arrives, until DoDestroy cancels it.
        setChickenBtnTipStatus();
        DC.ReckonTimingModule.setOnArriveTimeLogic(setChickenBtnTipStatus, 1);
    }

    /// <summary>
    /// 可以Getter資料的地方。
    /// </summary>
    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        // Partner models follow the background anchors only after the anchors exist. Before that,
        // mPartnerObjListTransform entries are still null.
        if (BackGroundIsLoadOver == true)
        {
            SetPartnerPosition();
        }

        DateTime nowTime = DateTime.Now;

        if ((nowTime - move_banner_time).TotalMilliseconds > replace_banner_time)
        {
            move_banner_time = nowTime;
        }

        // Example: with play_anim_time 8000, if 8.5 s have passed since the last partner
        // animation, a random partner 0, 1 or 2 plays (Random.Range excludes its upper bound).
        // OnPartnerClick then resets the timer.
        if ((nowTime - play_partnerAnim_time).TotalMilliseconds > play_anim_time)
        {
            int _Random = UnityEngine.Random.Range(0, 3);
            OnPartnerClick(_Random);
        }

        // Keeps mCurrentPage in step with the page the slide reports.
        var theCurrentPage = (int) mSlide.SendReviceObjectSlidePage();

        if (mCurrentPage != theCurrentPage)
        {
            mCurrentPage = theCurrentPage;
        }

        // Runs only while the trader button is showing. It keeps the VIP button hidden then and
        // watches for the trader closing.
        if (mObjectList[(int) eObjName.catmallBtn].activeInHierarchy)
        {
            mObjectList[(int) eObjName.catVipBtn].SetActive(false);
            // If the trader has closed, swap back to the VIP button when allowed and show the
            // partners again, since clicking the trader button had hidden them.
            if (!DC.catTraderService.IsOpening())
            {
                mObjectList[(int) eObjName.catmallBtn].SetActive(false);
                if (DC.functionStateService.isStoreExchangeCode)
                {
                    mObjectList[(int)eObjName.catVipBtn].SetActive(true);
                }
                ShowPartners(true);
            }
            else
            {
                // Countdown to closing. At exactly zero the button hides. From 30 s upward it
                // shows as plain minutes:seconds, for example 1 min 5 s gives "01" and "05". Below
                // 30 s the same text is wrapped in the red color format, for example "00" and
                // "25". Only the Minutes and Seconds parts are used.
                TimeSpan timespan = DC.catTraderService.GetCloseCountDown;
                if (timespan == TimeSpan.Zero)
                {
                    mObjectList[(int) eObjName.catmallBtn].SetActive(false);
                    ShowPartners(true);
                }
                else if (timespan.TotalSeconds >= 30)
                {
                    ChangeText(
                        DC.GetGameText(eGameText.TIME_FORMAT_MINUTE,
                                       timespan.Minutes.ToString("D2"),
                                       timespan.Seconds.ToString("D2")),
                        ref mObjectList[(int) eObjName.catExitTime],
                        false
                        );
                }
                else
                {
                    ChangeText(
                        DC.GetGameText(eGameText.COLOR_RED,
                                       DC.GetGameText(eGameText.TIME_FORMAT_MINUTE,
                                                      timespan.Minutes.ToString("D2"),
                                                      timespan.Seconds.ToString("D2"))),
                        ref mObjectList[(int) eObjName.catExitTime],
                        false
                        );
                }
            }
        }

        // One-shot flag from SafeManager. When it is present and true, the activity icon hides and
        // the flag is removed, so the check runs once per setting.
        if (SafeManager.Instance.ContainsKey("ProductsLeadActIsNull"))
        {
            if ((bool)SafeManager.Instance.Get("ProductsLeadActIsNull"))
            {
                mObjectList[(int)eObjName.L_Home_Activity].SetActive(false);
                SafeManager.Instance.Remove("ProductsLeadActIsNull");
            }
        }

        // Refreshes the practice button and its cooldown on every poll.
        UpdatePracticeState();
    }

	/// <summary>
	/// 會在一個「Layer」含此的Layer要結束時能呼叫的地方。
	/// </summary>
    public void DoDestroy()
    {
        // Stops any ease-back coroutine at its next step.
        Parter3DRotation = false;
        // Replaces each banner's texture handler set in SetBanner with null.
        foreach (IActivityBannerStruct iBanner in mBanners)
        {
            iBanner.SetBannerHandle(null);
        }
        DC.OnMessageHandle -= OnMessageHandle;
        if (!ChinaUSE.isHome3D_BG)
        {
            GameObject.Find("Main Camera").GetComponent<Camera>().clearFlags = CameraClearFlags.Depth;
        }
        // Cancels the callback registered at the end of DoStart.
        DC.ReckonTimingModule.cancelReckonTiming(setChickenBtnTipStatus);
        TeldatiaModuleManager.Instance.SendMessage(string.Empty, (int) eToolModuleMsg.SHOW_CONTACTS, new object[] {false});
    }
    #endregion

    #region ImplementIMessageHandle

    /// <summary>
    /// Handles message codes while the page is open. Some codes are replies to commands started in
    /// DoStart or from button clicks.
    /// </summary>
    public void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        switch ((eMsgCode) iMsgCode)
        {
            case eMsgCode.OnCloseGlobalActivity:
                // Below guide progress 3 the tutorial module is asked to show a guide step now.
                // SetNewGuideProgress runs as its callback and raises progress to 3.
                if (DC.guideService.progress < 3)
                {
                    TeldatiaModuleManager.Instance.SendMessage(typeof(GUITutorialsModule).ToString(),
                        (int) eGUITutorialsModuleAskID.ShowGuideNow,
                        new object[] {new sbyte[] {80}, new Action(SetNewGuideProgress)});
                }
                TeldatiaDebug.Log("教學：(聚魂)" + DC.CanUseSubFunction(eSubFunction.JyuHun) + DC.IsFunctionNew(eSubFunction.NormalDrawCard) + DC.IsFunctionNew(eSubFunction.SuperDrawCard));
                // The soul screen opens, with a SafeManager flag set first, only when JyuHun is
                // usable and at least one draw-card function is new.
                if (DC.CanUseSubFunction(eSubFunction.JyuHun) &&
                    (DC.IsFunctionNew(eSubFunction.NormalDrawCard) || DC.IsFunctionNew(eSubFunction.SuperDrawCard)))
                {
                    SafeManager.Instance.Set("UI_Soul_DrawCard", true);
                    TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_Soul).ToString(), true);
                }

                if (DC.CanUseSubFunction(eSubFunction.WuYing) && DC.IsFunctionNew(eSubFunction.WuYingChallenge))
                    TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_WuYing).ToString(), true);

                break;

            // Sent after a TInfo1 view opens (see eCheckNotification), so the badges are
            // recounted.
            case eMsgCode.UpdateHomePageMessageCount:
                UpdateTip();
                break;
            case eMsgCode.TeachingTips:
                break;

            case eMsgCode.ActivityBannerUpdate:
                break;

            case eMsgCode.ProductsLeadUpdate:
                UpdateProductsLeadIcon();
                break;

            case eMsgCode.SamsungFinished:
                DC.GetDialogController().CloseLoading();
                break;
            case eMsgCode.CatRefreshItemList:
                // The first payload item must be a byte error code. UpdateTraderState acts only on
                // 0.
                UpdateTraderState((byte)iObject[0]);
                break;

            case eMsgCode.CatCloseDialog:
                ShowPartners(true);
                break;

            case eMsgCode.CatMoveIn:
                ShowPartners(false);
                break;

            case eMsgCode.RequestSpecialStoreCostCoin:
                DC.GetDialogController().CloseLoading();
                // Compares the player's ecoin with the call cost. With enough coin, a confirm
                // dialog runs UI_SpecialStoreEcoinCallingCommand on confirm. Otherwise an
                // information dialog shows the cost.
                if (DC.ecoin >= DC.RequestCatCoinCost)
                {
                    DC.GetDialogController().ShowDialog(
                            DC.GetGameText(eGameText.PREROGATIVE),
                            DC.GetGameText(eGameText.CATTRADER_CALLING_REQUEST, DC.RequestCatCoinCost),
                            DC.GetGameText(eGameText.CANCEL),
                            string.Empty,
                            DC.GetGameText(eGameText.CONFIRM),
                            typeof(UI_SpecialStoreEcoinCallingCommand).ToString());
                }
                else
                {
                    DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.PREROGATIVE),
                                                        DC.GetGameText(eGameText.VIP_CATTRADER_ECION_ENOUGH,
                                                                       DC.RequestCatCoinCost),
                                                        DC.GetGameText(eGameText.CONFIRM));
                }
                break;

            case eMsgCode.RequestSpecialStoreCostCoinVipLaking:
                DC.GetDialogController().CloseLoading();
                // Shown when the VIP level is too low. The required level is read from the
                // HOME_CAT_VIP_CONST setting.
                DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.PREROGATIVE),
                                                    DC.GetGameText(eGameText.MSG_C_OPEN_WITH_VIP_LEVEL,
                                                                   DC.GetOtherSettings(eOtherSettings.HOME_CAT_VIP_CONST)),
                                                    DC.GetGameText(eGameText.CONFIRM));
                break;
        }
    }

    #endregion
    
    // Community 給指引用，用來顯示此時顯示人物的UI。
    public void ShowRole(bool _iShow)
    {
        // Hides or shows the 3D partners by toggling their cameras.
        ShowPartners(_iShow);
    }



    #region Commend Call も

    #region BackGround

    /// <summary>
    /// Does anything only with the 3D background. It scans every descendant of the 3D layer,
    /// including inactive ones, and remembers the "back" object. It stops at the first "backGround"
    /// object and loads the background texture into it. The callback reads ibackGroundObj, so
    /// "back" must come before "backGround" in the scan order.
    /// </summary>
    private void UpdateBackground()
    {
        if (!ChinaUSE.isHome3D_BG)
            return;
        Transform[] children = mObjectList[0].GetComponentsInChildren<Transform>(true);
        foreach(Transform t in children)
        {
            if (t.gameObject.name == BackgroundName)
            {
                TeldatiaThread.Start(ChangeIconList(new string[] { BackgroundID }, new GameObject[] { t.gameObject }, false, UpdateBackgroundIsOver, false));
                break;
            }
            else if (t.gameObject.name == "back")
            {
                ibackGroundObj = t.gameObject;
            }
        }        
    }

    /// <summary>
    /// Runs after the background texture has loaded. It records each partner anchor and its
    /// starting rotation under "back". Only finding "01front" marks loading as done; a missing
    /// "02middle" or "03back" leaves that slot's anchor null.
    /// </summary>
    private void UpdateBackgroundIsOver()
    {
        Transform[] _Trasform = ibackGroundObj.GetComponentsInChildren<Transform>();
        bool _IsLoadOver = false;
        foreach (Transform t in _Trasform)
        {
            if(t.gameObject.name == "01front")
            {
                _IsLoadOver = true;
                mPartnerObjListTransform[(int)eObjNamePartner.part1] = t;
                mPartnerObjListRotate[(int)eObjNamePartner.part1] = t.rotation;
            }
            else if(t.gameObject.name == "02middle")
            {
                mPartnerObjListTransform[(int)eObjNamePartner.part2] = t;
                mPartnerObjListRotate[(int)eObjNamePartner.part2] = t.rotation;
            }
            else if(t.gameObject.name == "03back")
            {
                mPartnerObjListTransform[(int)eObjNamePartner.part3] = t;
                mPartnerObjListRotate[(int)eObjNamePartner.part3] = t.rotation;
            }
        }
        if(_IsLoadOver)
        BackGroundIsLoadOver = true;
    }

    /// <summary>
    /// Copies each anchor's world position onto the partner model in the same slot. Slots without a
    /// model are skipped.
    /// </summary>
    private void SetPartnerPosition()
    {
        for (int i = 0; i < 3; i++)
        {
            if (mPartnerObjList[i] != null)
            {
                mPartnerObjList[i].transform.position = mPartnerObjListTransform[i].position;
            }
        }
    }

    #endregion

    /// <summary>
    /// The practice button starts hidden. The formation button shows only when that function can be
    /// used.
    /// </summary>
    private void UpdateBtnLock()
    {
        mObjectList[(int)eObjName.practiceBtn].SetActive(false);        
        mObjectList[(int)eObjName.formationBtn].SetActive(DC.CanUseSubFunction(eSubFunction.Formation));
    }

    /// <summary>
    /// Sets the badge for each icon. Each listed icon must have a "tip" child, because
    /// FindTransform's result is used without a null check.
    /// </summary>
    private void UpdateTip()
    {
        Action<eObjName, eSubFunction, bool, bool> _ShowTip =
            (iEObjName, iESubFunc, isDigitalTip, bMenuOPenCanShowTip) =>
            {
                // The badge shows when the count is above 0 and the gate flag allows it. Formation
                // ignores the gate and uses the free study amount, but only when the function can
                // be used.
                int count = DC.homePageService.GetFunctionExclamation(iESubFunc);
                bool bNormalExclamation = (count > 0) && bMenuOPenCanShowTip;
                switch (iESubFunc)
                {
                    case eSubFunction.Formation:
                        count = DC.formationService.GetFreeStudyAmount();
                        bNormalExclamation = DC.CanUseSubFunction(iESubFunc) && (count > 0) ? true : false;
                        break;
                    default:
                        break;
                }

                GameObject tipObject = mObjectList[(int) iEObjName].transform.FindTransform(TIP).gameObject;
                tipObject.SetActive(bNormalExclamation);

                // Only the bag passes true. Its count goes into the first TeldatiaUIText under the
                // tip, including inactive ones. Example: 4 items with the menu open shows the tip
                // with "4". With the menu closed the tip hides, but the text is still updated.
                if (isDigitalTip)
                {
                    var digitals = tipObject.GetComponentsInChildren<TeldatiaUIText>(true);

                    if (digitals != null
                        && digitals.Length > 0)
                    {
                        var tipDigital = digitals[0].gameObject;
                        ChangeText(count.ToString(), ref tipDigital, false);
                    }
                }
            };
        _ShowTip(eObjName.icon01Mail, eSubFunction.Mail, false, isMenuBtnOpen);
        _ShowTip(eObjName.icon02Bag, eSubFunction.Backpack, true, isMenuBtnOpen);
        _ShowTip(eObjName.icon04Bonus, eSubFunction.Achievement, false, isMenuBtnOpen);//成就/裝備
        // The menu badge uses the inverse gate. It shows while the menu is closed, and the option
        // badges show while it is open.
        _ShowTip(eObjName.icon00Menu, eSubFunction.Menu, false, !isMenuBtnOpen);
        _ShowTip(eObjName.formationBtn, eSubFunction.Formation, false, true);
    }

    private void UpdateTipLight(eSubFunction iESubFunc)
    {
        Action<eObjName> _ShowOneTipLight =
            (iEObjName) =>
            {
                bool _IsShow = DC.homePageService.isSubFunctionInPlayerPrefs(iESubFunc);
                mObjectList[(int)iEObjName].transform.FindTransform("tipLight").gameObject.SetActive(_IsShow);
            };

        switch (iESubFunc)
        {
            case eSubFunction.Achievement:
                _ShowOneTipLight(eObjName.icon04Bonus);
                break;
        }
    }

    /// <summary>
    /// Only error code 0 updates the trader button. It then shows exactly when the trader is open.
    /// </summary>
    private void UpdateTraderState(byte error_code)
    {
        if (error_code == 0)
        {
            mObjectList[(int) eObjName.catmallBtn].SetActive(DC.catTraderService.IsOpening());
        }
    }

    /// <summary>
    /// Loads partner models one at a time. Slot iIndex first takes the named anchor. An empty or
    /// id-0 battle slot moves straight on to the next index. Otherwise CreatePartner runs, and its
    /// callback stores the created model, attaches the soul effect, queues animIdle2, plays the
    /// revive sound and only then moves on. The chain ends when iIndex reaches 3.
    /// </summary>
    private void UpdatePartnerObjectNew(int iIndex)
    {
        if (!ChinaUSE.isHomePartner)
            return;
        
        if (iIndex < mPartnerObjList.Length)
        {
            mPartnerObjList[iIndex] = mObjectList[0].transform.FindTransform(GetNameFromPartnerEnum((eObjNamePartner)(0 + iIndex))).gameObject;
            
            Partner[] _partner = DC.battleArray();
            if (_partner[iIndex] == null || _partner[iIndex].partner_id <= 0)
            {
                UpdatePartnerObjectNew(iIndex + 1);
            }
            else
            {
                Equip _equip1 = DC.GetEquip(_partner[iIndex].pack_equip_id[0]);
                // equips[1] drives the texture key, and "-1" is passed when it is missing. A missing
                // _equip1 falls back to "-1" the same way.
                Equip _equip2 = _partner[iIndex].equips[1];

                // Texture key format: assetRoleTexture "tex" and partnerID 7 give "tex_7".
                string _partnerAssetModel = (_equip2 != null)
                                                ? string.Format("{0}_{1}", _equip2.detail.assetRoleTexture, _partner[iIndex].detail.partnerID)
                                                : "-1";

                TeldatiaThread.Start(CreatePartner(mPartnerObjList[iIndex],
                                           _partner[iIndex].detail.assetModel,
                                           _partner[iIndex].detail.dollSetting,
                                           (_equip1 != null) ? _equip1.detail.assetModel : "-1",
                                           (_equip1 != null) ? _equip1.detail.assetVFX : "-1",
                                           _partnerAssetModel,
                                           i =>
                                               {
                                                   // The loaded model replaces the anchor in the slot,
                                                   // so later rotation, clicks and positioning act on
                                                   // the model.
                                                   mPartnerObjList[iIndex] = i;
                                                   SoulAroundRootScript.Attach(mPartnerObjList[iIndex], _partner[iIndex], false);
                                                   mPartnerObjList[iIndex].animation.PlayQueued(
                                                       _partner[iIndex].detail.dollSetting.animIdle2);
                                                   PlaySE(_partner[iIndex].detail.dollSetting.sndRevive);
                                                   UpdatePartnerObjectNew(iIndex + 1);
                                               }
                                              ));
            }
        }
    }
    
    private void UpdatePartnerObject()
    {
        // Starts the load chain at slot 0.
        UpdatePartnerObjectNew(0);
    }

    private void UpdatePartnerObject(int iPart, Action iFinish = null)
    {
        Partner[] _partner = DC.battleArray();
        DollSettingData _dollSetting = _partner[iPart].detail.dollSetting;

        Equip _weapon = _partner[iPart].equips[0];
        Equip _equip2 = _partner[iPart].equips[1];
        mPartnerObjList[iPart].SetActive(false);

        //先做成一個字串再一口氣讀取吧。
        var isNecessaryToLoadedList = new List<string>();

        // 場合
        /*
         * 有武器
         *     武器
         *         特效
         *         角色
         * 無武器
         *     右手
         *     左手
         *         角色
         */


		// 有無武器
		/*
		 * 有
		 */
        if (_weapon != null)
        {
            isNecessaryToLoadedList.Add(_weapon.detail.assetModel);
        }
            /*
             * 無
             */
        else
        {
            if (IsValidAssetID(_dollSetting.dummyL))
            {
                isNecessaryToLoadedList.Add(_dollSetting.dummyL);
            }
            if (IsValidAssetID(_dollSetting.dummyR))
            {
                isNecessaryToLoadedList.Add(_dollSetting.dummyR);
            }
        }

        /*
         * 設定武器特效Key
         */
        var _weaponAssetVFX = (_weapon != null) && IsValidAssetID(_weapon.detail.assetVFX) 
                                  ? _weapon.detail.assetVFX 
                                  : string.Empty;

        /*
         * 大頭照
         */
        var _partnerTexture = (_equip2 != null) && IsValidAssetID(_equip2.detail.assetRoleTexture) 
                                  ? string.Format("{0}_{1}", _equip2.detail.assetRoleTexture, _partner[iPart].detail.partnerID) 
                                  : string.Empty;

        /*
         * 設置相關訊息Key給Loading。
         */
        if (_weaponAssetVFX != string.Empty)
        {
            isNecessaryToLoadedList.Add(_weaponAssetVFX);
        }

        if (_partnerTexture != string.Empty)
        {
            isNecessaryToLoadedList.Add(_partnerTexture);
        }

        /*
         * 武器環繞人型及武器附掛特效
         */

        #region 介面設置魂魄

        Action<GameObject, Partner> _SetUpSoul = (iHeroObject, iPartner) =>
                                             {
                                                 SoulAroundRootScript.Attach(iHeroObject, iPartner, false);
                                             };

        #endregion

        #region 介面設置特效

        Action<GameObject> _SetWeaponVFX = _iPartnerObjVfx =>
                                               {
                                                   if (_weaponAssetVFX != string.Empty)
                                                   {
                                                       foreach (var iTransform 
                                                           in _iPartnerObjVfx.GetComponentsInChildren<Transform>(true))
                                                       {
                                                           if (iTransform.gameObject.name == "weapon")
                                                           {
                                                               InstantiateWithParent(_weapon.detail.assetVFX, 
                                                                                     iTransform, 
                                                                                     false, 
                                                                                     null
                                                                   );
                                                               break;
                                                           }
                                                       }
                                                   }
                                               };

        #endregion

        #region 介面設置武器

        Action<string, string, GameObject> _SetWeapon = (iHandName, iDefaultWeaponAesstId, _iPartnerObj) =>
                                         {
                                             #region 如果ＲＥＳＯＵＲＣＥ有誤

                                             {
                                                 if (!IsValidAssetID(iDefaultWeaponAesstId))
                                                 {
                                                     return;
                                                 }
                                             }
                                             #endregion

                                             foreach (var iTransform 
                                                 in _iPartnerObj.GetComponentsInChildren<Transform>(true))
                                             {
                                                 #region 如果找到位置了

                                                 if (iTransform.gameObject.name == iHandName)
                                                 {
                                                     var iAssetKey = _weapon == null

                                                                         ? iDefaultWeaponAesstId
                                                                         : _weapon.detail.assetModel;

                                                     InstantiateWithParent(iAssetKey, iTransform, true, _iObj =>
                                                     {
                                                         _iObj.name = "weapon";
                                                         if (_SetWeaponVFX != null)
                                                             _SetWeaponVFX(_iPartnerObj);
                                                     }
                                                                 
                                                                 );
                                                     break;
                                                 }

                                                 #endregion
                                             }
                                         };

        #endregion

        #region 介面設置表情

        Action<GameObject> _SetTexture = _iPartnerObj =>
                                           {
                                               if (_partnerTexture != string.Empty)
                                               {
                                                   foreach (var iTransform 
                                                       in _iPartnerObj.GetComponentsInChildren<Transform>(true))
                                                   {
                                                       #region 如果找到位置了

                                                       if (iTransform.gameObject.name == "body")
                                                       {
                                                           var _body = iTransform.gameObject;

                                                           var _PartnerTexture 
                                                               = GetAsset(_partnerTexture) as Texture;
                                                           _body.renderer.material.mainTexture = _PartnerTexture;
                                                       }

                                                       #endregion
                                                   }
                                               }
                                           };

        #endregion

        #region 介面重新設定位置、設定SE

        Action<GameObject> _ResetPartnerPosAndPlaySE = _iPartnerObj =>
                                                                       {
                                                                           mPartnerObjList[iPart].SetActive(true);
                                                                           var _partnerObjAnimation
                                                                               = _iPartnerObj.GetComponent<Animation>();

                                                                           #region 如果動畫存在

                                                                           if (_partnerObjAnimation != null)
                                                                           {
                                                                               _partnerObjAnimation.PlayQueued(_dollSetting.animIdle);
                                                                               PlaySE(_dollSetting.sndRevive);
                                                                           }

                                                                           #endregion
                                                                       };

        #endregion

        #region 完成效果及必要效果

        Action<GameObject> _Finish = _iPartnerObj =>
                                   {
                                       _SetWeapon(
                                           "dummy_L",
                                           _dollSetting.dummyL,
                                           _iPartnerObj);
                                       _SetWeapon(
                                           "dummy_R",
                                           _dollSetting.dummyR,
                                           _iPartnerObj);

                                       _SetTexture(_iPartnerObj);
                                       _ResetPartnerPosAndPlaySE(_iPartnerObj);

                                       _SetUpSoul(_iPartnerObj, _partner[iPart]);

                                       if (iFinish != null)
                                           iFinish();
                                   };

        #endregion

        Action theSafeCreateObject = () =>
                                         {
                                             InstantiateWithParent(_partner[iPart].detail.assetModel,
                                                                   mPartnerObjList[iPart].transform, false, _Finish);
                                         };

        #region 載入資源

        LoadMany(theSafeCreateObject, isNecessaryToLoadedList);

        #endregion
    }

    /// <summary>
    /// Takes the service's banner list. A change in banner count sends the slide back to its start.
    /// An empty list stops after mBanners is stored. Otherwise the slide is sized and each extern
    /// object gets a banner. The loop indexes mBanners with the extern-object index, so the slide
    /// must not hold more objects than there are banners.
    /// </summary>
    private void UpdateBanner()
    {
        IActivityBannerStruct[] _ActivityBanners = DC.homePageService.ActivityBannerStructs;
        if (_ActivityBanners.Length != mBanners.Length)
        {
            mSlide.MovingToStart(true);
        }
        mBanners = _ActivityBanners;

        if (mBanners.Length == 0)
        {
            return;
        }

        mSlide.exampleExternObjectCount = mBanners.Length;
        mSlide.SetExternObjectPosition();

        for (int i = 0; i < mSlide.externObjects.Length; ++i)
        {
            SetBanner(mSlide.externObjects[i], mBanners[i]);
        }
    }

    /// <summary>
    /// Applies the banner texture now and registers the same setter as the banner's handler, so a
    /// texture that arrives later also reaches the "banner" renderer. A null texture leaves the
    /// material unchanged.
    /// </summary>
    private void SetBanner(GameObject iObj, IActivityBannerStruct iBanner)
    {
        var _bannerObj = iObj.transform.FindTransform("banner").gameObject;

        Action<Texture> _SetIconTexture = _iTexture =>
                                          {
                                              #region 如果Texture存在

                                              {
                                                  if (_iTexture != null)
                                                  {
                                                      _bannerObj.renderer.material.mainTexture = _iTexture;
                                                  }
                                              }
                                              #endregion
                                          };
        _SetIconTexture(iBanner.BannerTexture);
        iBanner.SetBannerHandle(_SetIconTexture);

        AddComponent<OnButtonUpDelegateBtnLogic>(iObj).OnButtonUpHandle
            = () =>
              {
                  // On button release the banner's link is stored under "Home_Web_URL" in
                  // SafeManager.
                  SafeManager.Instance.Set("Home_Web_URL", iBanner.LinkURL);
              };
    }

    /// <summary>
    /// Only the first entry is shown. With none, the icon stays as it is, which after DoStart means
    /// hidden.
    /// </summary>
    private void UpdateProductsLeadIcon()
    {
        IProductsLeadStruct[] _ds = DC.homePageService.ProductsLeadIconStructs;
        if (_ds.Length <= 0)
        {
            TeldatiaDebug.Log("現在沒有互導活動喔！");
            return;
        }

        TeldatiaDebug.Log("互導活動設定中.....！");
        SetProductsLeadIcon(mObjectList[(int)eObjName.L_Home_Activity], _ds[0]);
        mObjectList[(int)eObjName.L_Home_Activity].SetActive(true);
    }

    /// <summary>
    /// Sets the icon texture now and on later updates. The app-installed check then picks the click
    /// behavior. Components are added only when missing, so a repeated ProductsLeadUpdate reuses
    /// them and just reassigns the handler.
    /// </summary>
    private void SetProductsLeadIcon(GameObject iObj, IProductsLeadStruct iIcon)
    {
        var _IconObj = mObjectList[(int)eObjName.L_Home_Activity].transform.FindTransform("adTexture").gameObject;
        var _Done = mObjectList[(int)eObjName.L_Home_Activity].transform.FindTransform("completedText").gameObject;

        Action<Texture> _SetIconTexture = _iTexture =>
        {
            #region 如果Texture存在
            {
                if (_iTexture != null)
                {
                    _IconObj.renderer.material.mainTexture = _iTexture;
                }
            }
            #endregion
        };

        _SetIconTexture(iIcon.IconTexture);
        iIcon.SetIconHandle(_SetIconTexture);

        // Not installed: the completed text hides, and a button release opens the product's link
        // with Application.OpenURL.
        if (!UntilTool.instance.isApkExist(iIcon.PackageName))   //沒安裝該互導APP
        {
            _Done.SetActive(false);
            if (iObj.GetComponent<OnButtonUpDelegateBtnLogic>() == null)
            {
                AddComponent<OnButtonUpDelegateBtnLogic>(iObj);
            }

            iObj.GetComponent<OnButtonUpDelegateBtnLogic>().OnButtonUpHandle = () =>
            {
                TeldatiaDebug.Log("產品互導icon欲連結到的網址：" + iIcon.LinkURL);
                var url = iIcon.LinkURL;
                Application.OpenURL(url);
            };       

        }
        else    //安裝有該互導APP，需要顯示已上線，且領獎按鈕
        {
            TeldatiaDebug.Log("已安裝app，發送領獎command");
            // Installed: the completed text shows, and a click sends ProductsID through EnterValue
            // to RequestProductsLeadReward.
            _Done.SetActive(true);
            if (iObj.GetComponent<EventHandlerBtnLogic>() == null)
            {
                EventHandlerBtnLogic theEventHandlerBtnLogic;
                theEventHandlerBtnLogic = iObj.AddComponent<EventHandlerBtnLogic>();
                theEventHandlerBtnLogic.EnterValue = iIcon.ProductsID;
                theEventHandlerBtnLogic.OnClickHandler = RequestProductsLeadReward;
            }
            else
            {
                EventHandlerBtnLogic theEventHandlerBtnLogic;
                theEventHandlerBtnLogic = iObj.GetComponent<EventHandlerBtnLogic>();
                theEventHandlerBtnLogic.EnterValue = iIcon.ProductsID;
                theEventHandlerBtnLogic.OnClickHandler = RequestProductsLeadReward;
            }
        }
        TeldatiaDebug.Log("產品互導的序號：" + iIcon.ProductsID);
        TeldatiaDebug.Log("產品互導的pkg Name：" + iIcon.PackageName);
        TeldatiaDebug.Log("產品互導icon欲連結到的網址：" + iIcon.LinkURL);
        TeldatiaDebug.Log("產品互導的Texture：" + iIcon.IconTexture);
    }

    private void RequestProductsLeadReward(int iValue)
    {
        // The id is cast to byte, so only values 0..255 pass unchanged. For example, 300 would
        // become 44.
        var ProductsID = (byte)iValue;
        ExceCommand(typeof(UI_ProductsLead_Bonus).ToString(), ProductsID);
    }


    private void UpdateArrow()
    {
        if (mSlide.exampleExternObjectCount <= 1)
        {
            mObjectList[(int) eObjName.leftArrow].SetActive(false);
            mObjectList[(int) eObjName.rightArrow].SetActive(false);
            return;
        }
        if (mCurrentPage == 0)
        {
            mObjectList[(int) eObjName.leftArrow].SetActive(false);
            mObjectList[(int) eObjName.rightArrow].SetActive(true);
            return;
        }
        else if (mCurrentPage == mSlide.exampleExternObjectCount - 1)
        {
            mObjectList[(int) eObjName.leftArrow].SetActive(true);
            mObjectList[(int) eObjName.rightArrow].SetActive(false);
            return;
        }
        mObjectList[(int) eObjName.leftArrow].SetActive(true);
        mObjectList[(int) eObjName.rightArrow].SetActive(true);
    }

    /// <summary>
    /// Enables or disables every camera under the 3D layer, including inactive ones. This is how
    /// the partners are hidden and shown.
    /// </summary>
    public void ShowPartners(bool iShow)
    {
        var _MainCameras = mObjectList[0].GetComponentsInChildren<Camera>(true);
        foreach (Camera iCamera in _MainCameras)
        {
            iCamera.enabled = iShow;
        }
    }

    private void MoveBannerToNext()
    {
        if (mSlide == null)
        {
            return;
        }
        if (TeldatiaGUIManager.Instance.GetAnyTouch())
        {
            return;
        }

        if (roback == false)
        {
            if (mCurrentPage >= mSlide.exampleExternObjectCount-1)
            {
                roback = true;
            }
            else
            {
                ++mCurrentPage;
            }
        }
        else
        {
            if(mCurrentPage <= 0)
            {
                roback = false;
            }
            else
            {
                --mCurrentPage;
            }
        }
        mSlide.MovingToTargetPage(mCurrentPage);
    }

    private void OnSamsungClick(int iValue)
    {
        var _NpcChatData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 0);
        var _Context = _NpcChatData == null ? string.Empty : _NpcChatData.context;
        DC.GetDialogController().ShowLoading(_Context);
        AppRating_PORPG.instance.OpenAppRatingUI(
                                                 DC.GetGameText(eGameText.MSG_T_ASK_SAMSUNG_COMMIT),
                                                 DC.GetGameText(eGameText.MSG_C_ASK_SAMSUNG_COMMIT),
                                                 DC.GetGameText(eGameText.MSG_T_GET_SAMSUNG_COMMIT),
                                                 DC.GetGameText(eGameText.MSG_C_GET_SAMSUNG_COMMIT),
                                                 OnSamsungBack,
                                                 true);
    }

    /// <summary>
    /// A true result runs the evaluation reward command. Otherwise the loading dialog is closed
    /// here.
    /// </summary>
    public void OnSamsungBack(bool iResult)
    {
        if (iResult == true)
            ExceCommand(typeof(GetEvaluationRewardCommand).ToString());
        else
            DC.GetDialogController().CloseLoading();
    }

    /// <summary>
    /// 夥伴點擊效果
    /// </summary>
    public void OnPartnerClick(int iValue)
    {
        // Guards against a disabled partner feature, a slot with no object and an empty battle
        // slot. iValue comes from the collider's EnterValue or from the random pick, and should be
        // 0..2.
        if (!ChinaUSE.isHomePartner)
            return;        

        if (mPartnerObjList[iValue] == null)
        {
            return;
        }

        Partner[] _PartnerList = DC.battleArray();
        if (_PartnerList[iValue] == null)
        {
            return;
        }

        // Plays animIdle3 at once and queues animIdle2 after it. The timer reset delays the next
        // automatic idle animation by another 8 seconds.
        mPartnerObjList[iValue].animation.Play(_PartnerList[iValue].detail.dollSetting.animIdle3);
        mPartnerObjList[iValue].animation.PlayQueued(_PartnerList[iValue].detail.dollSetting.animIdle2);
        DateTime time = DateTime.Now;
        play_partnerAnim_time = time;
    }

    /// <summary>
    /// Fixed index adapters for the three collider rotation events.
    /// </summary>
    public void OnParter1Rotation(float distance,bool EndTouch)
    {
        OnPartnerRotation(distance, EndTouch, 0);
    }
    public void OnParter2Rotation(float distance, bool EndTouch)
    {
        OnPartnerRotation(distance, EndTouch, 1);
    }
    public void OnParter3Rotation(float distance, bool EndTouch)
    {
        OnPartnerRotation(distance, EndTouch, 2);
    }

    /// <summary>
    /// While dragging, the partner turns about the Y axis by -distance degrees for each event. When
    /// the touch ends, the flag clears and an ease-back coroutine starts. Nothing happens before
    /// the background anchors and rest rotations exist.
    /// </summary>
    public void OnPartnerRotation(float distance,
                                  bool EndTouch,
                                  int partnerNum)
    {
        if (!ChinaUSE.isHomePartner)
            return;
        if (!BackGroundIsLoadOver)
        {
            return;
        }
        if (EndTouch)
        {
            mPartnerTouchNow[partnerNum] = false;
            TeldatiaThread.Start(OnParterRotationEnd(partnerNum));
        }
        else
        {
            mPartnerTouchNow[partnerNum] = true;
            mPartnerObjList[partnerNum].transform.Rotate(new Vector3(0, -distance));
        }        
    }

    /// <summary>
    /// Eases the partner back to its stored rest rotation for at most 2 s of game time. It stops
    /// early on a new drag or when the page is destroyed. Each step slerps from the current
    /// rotation with t = deltaTime*10. For example, with a deltaTime of 0.02 (t = 0.2), each step
    /// closes about 20% of the remaining angle.
    /// </summary>
    private IEnumerator OnParterRotationEnd(int partnerNum)
    {
        Quaternion _nowQuaternion = mPartnerObjList[partnerNum].transform.rotation;
        Quaternion _from = mPartnerObjList[partnerNum].transform.rotation;
        Quaternion _to = mPartnerObjListRotate[partnerNum];
        float StartTime = Time.time;

        while ((Time.time - StartTime) < 2.0f && mPartnerTouchNow[partnerNum]==false)
        {
            if (!Parter3DRotation)
                break;
            mPartnerObjList[partnerNum].transform.rotation = Quaternion.Slerp(_nowQuaternion, _to, Time.deltaTime * 10f);
            _nowQuaternion = mPartnerObjList[partnerNum].transform.rotation;
            // Waits for the next fixed update between steps.
            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// Shows the practice button only when the function is usable, the module is found and both the
    /// tip and dark children exist. Otherwise it leaves the button as it was. A positive cooldown
    /// shows the hours, minutes and seconds and darkens the button; for example, 1 h 2 min 3 s
    /// gives "01", "02", "03". When the cooldown reaches zero, the time and dark objects hide and
    /// the tip shows.
    /// </summary>
    public void UpdatePracticeState()
    {
        if (!DC.CanUseSubFunction(eSubFunction.PartnerPractice))
        {
            return;
        }

        if (mTrainingModule == null)
        {
            mTrainingModule
                    = TeldatiaModuleManager.Instance.FindModule(typeof (TrainingCDRecoverModule).ToString())
                          as TrainingCDRecoverModule;
        }

        if (mTrainingModule == null)
        {
            return;
        }

        if (mTrainingTip == null
            || mTrainingDark == null)
        {
            return;
        }

        mObjectList[(int) eObjName.practiceBtn].SetActive(true);

        TimeSpan timespan = mTrainingModule.CDTimeSpan;
        if (timespan > TimeSpan.Zero)
        {
            ChangeText(
                DC.GetGameText(eGameText.TIME_FORMAT,
                               timespan.Hours.ToString("D2"),
                               timespan.Minutes.ToString("D2"),
                               timespan.Seconds.ToString("D2")),
                ref mObjectList[(int) eObjName.practiceTime],
                false
                );
            mObjectList[(int) eObjName.practiceTime].SetActive(true);
            mTrainingDark.SetActive(true);
            mTrainingTip.SetActive(false);
        }
        else
        {
            mObjectList[(int) eObjName.practiceTime].SetActive(false);
            mTrainingDark.SetActive(false);
            mTrainingTip.SetActive(true);
        }
    }

    #endregion

    /// <summary>
    /// Sets up the menu button toggle and gives each option button its command. Every option object
    /// must carry ButtonExternBase and, for the toggle, a BoxCollider.
    /// </summary>
    private void SetMenuCommand()
    {
        systemBtnAnimator = mObjectList[(int) eObjName.L_Home_Animation].GetComponent<Animator>();
        
        AddComponent<OnButtonUpDelegateBtnLogic>(mObjectList[(int) eObjName.icon00Menu]).OnButtonUpHandle
          = () => {
                      // Opening plays Home_open. Mail, bag, activity bonus, account and friend
                      // then show, with clickable colliders, only if their function is usable.
                      // Bonus, system and service are always clickable. The service icon's
                      // visibility follows isStoreExchangeCode, and the activity bonus icon's
                      // visibility follows isAllWeb_Switch, which overrides the earlier
                      // per-function setting.
                      isMenuBtnOpen = !isMenuBtnOpen;
                      if (isMenuBtnOpen)
                      {
                          systemBtnAnimator.Play("Home_open");
                          var _SetMenuOption = (Action<eObjName, eSubFunction>)(
                                                   (iEObjName, iESubFunc) => {
                                                                                 var _IsOpen = DC.CanUseSubFunction(iESubFunc);

                                                                                 mObjectList[(int)iEObjName].GetComponent<BoxCollider>().enabled = _IsOpen;
                                                                                 mObjectList[(int)iEObjName].SetActive(_IsOpen);
                                                                             });
                          _SetMenuOption(eObjName.icon01Mail, eSubFunction.Mail);
                          _SetMenuOption(eObjName.icon02Bag, eSubFunction.Backpack);
                          _SetMenuOption(eObjName.icon03ActivityBonus, eSubFunction.Achievement);
                          _SetMenuOption(eObjName.icon06Account, eSubFunction.AccountSet);
                          _SetMenuOption(eObjName.icon07Friend, eSubFunction.Friend);

                          mObjectList[(int) eObjName.icon04Bonus].GetComponent<BoxCollider>().enabled = true;
                          mObjectList[(int) eObjName.icon05System].GetComponent<BoxCollider>().enabled = true;
                          mObjectList[(int) eObjName.icon08Service].GetComponent<BoxCollider>().enabled = true;
                          mObjectList[(int) eObjName.icon08Service].SetActive(DC.functionStateService.isStoreExchangeCode);
                          mObjectList[(int)eObjName.icon03ActivityBonus].SetActive(DC.functionStateService.isAllWeb_Switch);
                      }
                      else
                      {
                          systemBtnAnimator.Play("Home_close");
                          // Closing plays Home_close and disables colliders on slots icon00Menu+1
                          // through +8, which are 16 (icon01Mail) to 23 (icon08Service). The
                          // objects themselves stay active.
                          for (int i = 1; i < 9; ++i)
                          {
                              mObjectList[(int) eObjName.icon00Menu + i].GetComponent<BoxCollider>().enabled = false;
                          }
                      }
                      // Recounts the badges, because their gate depends on the new menu state.
                      UpdateTip();
                  };

        var _SetOption = (Action<eObjName, string>)((iEObjName, iCommand) 
            => mObjectList[(int)iEObjName].GetComponent<ButtonExternBase>().SetCommand(iCommand));

        _SetOption(eObjName.icon01Mail, typeof(UI_Global_Option_Mail).ToString());
        _SetOption(eObjName.icon02Bag, typeof(UI_Global_Option_Item).ToString());
        _SetOption(eObjName.icon03ActivityBonus, typeof(UI_Global_Option_ActivityBonus).ToString());
        _SetOption(eObjName.icon04Bonus, typeof(UI_Global_Option_Bonus).ToString());//成就/裝備
        _SetOption(eObjName.icon05System, typeof(UI_Global_Option_Setting).ToString());
        _SetOption(eObjName.icon06Account, typeof(UI_Global_Option_AccountSet).ToString());
        _SetOption(eObjName.icon07Friend, typeof(UI_Global_Option_Friend).ToString());
        _SetOption(eObjName.icon08Service, typeof(UI_Global_Option_Service).ToString());
        _SetOption(eObjName.catmallBtn, typeof(UI_SpecialStore_Enter).ToString());
    }

    #region iChicken

    /// <summary>
    /// Asks the timing module which deadline blocks are current for the ChickenBouns IDs. It passes
    /// that with the record's status array to analysisPrefabsOf, and the result shows or hides the
    /// "tip" child of slot 12 (ChickenBtn). Transform.Find must find that child directly.
    /// </summary>
    private void setChickenBtnTipStatus()
    {
        AnalysisPrefabsModuleRecord theAnalysisPrefabsModuleRecord
            = AnalysisPrefabsModuleRecord.Instance;

        bool[] theStatus
            = DC.ReckonTimingModule.isNowTimeOnDeadlinesTimeBlock(Evnenia_ChickenBouns_MainDisplay.DeadLineIDs);

        bool isShowTipBlock
            = theAnalysisPrefabsModuleRecord.analysisPrefabsOf(
                                                               new AnalysisPrefabs.AnalysisPrefabsRecord(theAnalysisPrefabsModuleRecord.getAryOfactionPointBounsStatusRecord),
                                                               theStatus
                );

        mObjectList[12].transform.Find(TIP).gameObject.SetActive(isShowTipBlock);
    }

    #endregion
}
