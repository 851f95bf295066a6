/*
 * Drives the soul-card strengthen and wake-up screen: it finds its scene objects by name, shows a
 * card's HP, ATK and DEF against their ranges, and sends activate or wake-up commands. DoStart
 * must run first; it binds the objects, subscribes OnDCMessageHandler to the data center and loads
 * the card whose pack ID is stored under Soul_SelectCard_PackID. Server replies arrive through
 * OnDCMessageHandler, which starts an animation coroutine. When the coroutine ends,
 * AnimationFinished calls UpdateSoulCardData, which redraws values and arrows and then calls
 * UpdateStartNeedItem to work out the cost and the lock state, and to decide whether an automatic
 * run sends the next activation. The lock flags in isLockList and the useECoin choice are shared
 * by all of these steps and go out with each activation.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Evnenia_Soul_Strengthen : Evnenia_Base_Display, IDataCenterAdhesives
{
    /// <summary>
    /// Key under which ShowDialog stores the card's pack ID in SafeManager before it offers an
    /// ecoin wake-up.
    /// </summary>
    public const string SoulCardPackId = "SoulCardPackId";
    /// <summary>
    /// Key for the wake-up type stored beside SoulCardPackId; ShowDialog writes
    /// eSoulWakeUpType.UseEcoin under it.
    /// </summary>
    public const string WakeUpType = "WakeUpType";
    /// <summary>
    /// DoStart searches the Animation components under card_active for a GameObject with exactly
    /// this name. The two clip names below are played on it: the first while waiting for the
    /// server, the second after the reply.
    /// </summary>
    private const string Strength_Anim_ObjName = "card_active";
    private const string Strength_Anim_Name1   = "card_active_anime_01";
    private const string Strength_Anim_Name2   = "card_active_anime_02";
    /// <summary>
    /// Same lookup under card_active_awake for the wake-up effect; ShowWakeupAnim plays both of its
    /// clips.
    /// </summary>
    private const string Wakeup_Anim_ObjName   = "card_active_awake";
    private const string Wakeup_Anim_Name1     = "card_active_awake_anime_01";
    private const string Wakeup_Anim_Name2     = "card_active_awake_anime_02";
    /// <summary>
    /// Child name looked up under btn_Start and btn_Wake for the overlay that marks each button as
    /// unusable.
    /// </summary>
    private const string Dark_Name             = "dark";

	#region Enum And Const
    /// <summary>
    /// Slot names for m_objectList. MAX gives the array length, and GetEnumFromString maps scene
    /// child names onto these values.
    /// </summary>
    public enum eObjName
    {
		None = -1,
		close ,
		soulCard ,
		card ,
		value_hp ,
		value_atk ,
		value_def ,
		hpText ,
		hp ,
		hp2 ,
		atkText ,
		atk ,
		atk2 ,
		defText ,
		def ,
		def2 ,
		lockBtnLayer ,
		btn_HpLock ,
		btn_AtkLock ,
		btn_DefLock ,
        msgStartText ,
        msgWakeText ,
        msgWakeText2 ,
        wakePic ,
        btn_Start ,
        dark ,
        btn_Wake ,
        card_active,
        card_active_awake,
        emptyCollider,
        anim_active,
        anim_wake,
        activeBollText,
        godStoneText,
        ballIcon,
        moneyIcon,
		fragmentsIcon ,
		fragmentsText ,
        strengthNeedIcon,
        btn_ActN,
        btn_Act,
        actOff,
        actON,
        actdark,
        actdarkBg,
        actlockIcon,
        btnActText,
        btnActTextShadow,
        selected,
        btn_Stop,
		questBtn,
		MAX ,
    }

    /// <summary>
    /// Children found under each of the value_hp, value_atk and value_def rows. The arrows show the
    /// change since the last refresh, and lockIcon shows the lock.
    /// </summary>
    private enum eLockArrow
    {
        None = -1,
        upArrow = 0,
        downArrow ,
        lockIcon ,
        MAX ,
    }

    /// <summary>
    /// Children of each lock button. None is 0 here, not -1 as in the other enums, so the named
    /// parts use slots 1 to 4 of a five-slot array.
    /// </summary>
    private enum eLockButton
    {
        None = 0 ,
        offBg = 1 ,
        onBg ,
        btnText ,
        btnTextShadow ,
        MAX ,
    }
    
    /// <summary>
    /// Indexes into isLockList. They are also the values SetLockState switches on and the order of
    /// the three lock bytes sent by DoActiveSoulCard.
    /// </summary>
    private const int HP_Index = 0;
    private const int ATK_Index = 1;
    private const int DEF_Index = 2;
    #endregion

	/// <summary>
	/// Pack ID of the card shown. It is read from SafeManager in DoStart and used for every DC
	/// lookup and server command.
	/// </summary>
	private int SoulCard_PackID = -1;
    /// <summary>
    /// Asset name of the card picture last requested; UpdateSoulCardData reloads the picture only
    /// when cardDetail.assetPic differs from it.
    /// </summary>
    private string iconId = "-1";

    protected GameObject[] m_objectList = new GameObject[(int)eObjName.MAX];
    protected GameObject[] m_lockArrow_Hp = new GameObject[(int)eLockArrow.MAX];
    protected GameObject[] m_lockArrow_Atk = new GameObject[(int)eLockArrow.MAX];
    protected GameObject[] m_lockArrow_Def = new GameObject[(int)eLockArrow.MAX];
    protected GameObject[] m_lockButton_Hp = new GameObject[(int)eLockButton.MAX];
    protected GameObject[] m_lockButton_Atk = new GameObject[(int)eLockButton.MAX];
    protected GameObject[] m_lockButton_Def = new GameObject[(int)eLockButton.MAX];

    private GameObject Strength_Anim_Obj;
    private GameObject Wakeup_Anim_Obj;
    private GameObject Strength_Dark;
    private GameObject Wakeup_Dark;
    private SoulCard activateSoulCard;
    /// <summary>
    /// Lock flag per stat, indexed by HP_Index, ATK_Index and DEF_Index; the number of set flags
    /// picks the cost tier in NeedItemLockCost.
    /// </summary>
    private bool[] isLockList = new bool[3];
    private SoulCardData cardDetail;

    /// <summary>
    /// Notice text shown when an automatic run first has to pay with ecoin instead of the item.
    /// </summary>
    private string changeCostOfItemToEcoinForActivate;
    /// <summary>
    /// Set by ShowWakeupAnim once the wake-up effect has played, so the next refresh shows the
    /// awakened layout.
    /// </summary>
    private bool isWakeUp = false;
    /// <summary>
    /// Stat values from the previous refresh; UpdateSoulCardData compares against them to choose up
    /// or down arrows.
    /// </summary>
    private int oldHp;
    private int oldAtk;
    private int oldDef;
    /// <summary>
    /// Copy of useECoin from the previous UpdateStartNeedItem call.
    /// </summary>
    private byte recordUseEcoinDigital = 1;
    /// <summary>
    /// 1 when the next activation is paid with ecoin, otherwise 0. UpdateStartNeedItem sets it and
    /// DoActiveSoulCard sends it as is.
    /// </summary>
    private byte useECoin = 0;
    /// <summary>
    /// Counter that lets only one animation coroutine per value trigger a refresh; see
    /// AnimationFinished.
    /// </summary>
    private int Animation_Index = 0;

    /// <summary>
    /// The player's choice for automatic strengthening, kept in player prefs under
    /// Soul_Card_Continue_Strengthen.
    /// </summary>
    private bool isUseAutoStrengthen = false;
    /// <summary>
    /// True while an automatic run is in progress; UpdateStartNeedItem sends the next activation
    /// only while it holds.
    /// </summary>
    private bool isContinueSoulStrengthen = false;
    /// <summary>
    /// Becomes true once an ecoin price has been shown to the player, so later automatic rounds may
    /// spend ecoin without stopping again.
    /// </summary>
    private bool isUseEcoin = false;

    /// <summary>
    /// Set in DoStart when the player's VIP level reaches the level the VIP service gives for
    /// automatic strengthening.
    /// </summary>
    private bool canUseAutoStrengthens = false;
    /// <summary>
    /// Guards the wake button so a second request is not sent while one is pending; it is reset
    /// only on a failed reply.
    /// </summary>
    private bool isWeakBeClick = false;

    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        // SetUpData has to run before anything that reads DC. FindGameObject fills m_objectList
        // through GetEnumFromString, so every later index into that array depends on this order.
        SetUpData(iDataCenter, iAttentionData, iTargetObject);
        FindGameObject(ref m_objectList, iTargetObject);
        // Removed again in DoDestroy; without that the handler would keep receiving messages after
        // the screen is gone.
        DC.OnMessageHandle += OnDCMessageHandler;

        // Example: with vip 5 and an auto level of 5 the automatic toggle works; with vip 4 it
        // stays dimmed.
        if(DC.vip >= DC.vipService.GetAutoSoulStrengthenLevel())
        {
            canUseAutoStrengthens = true;
        }
        else
        {
            canUseAutoStrengthens = false;
        }

        // The wake button starts hidden; UpdateSoulCardData shows it only when the card can wake
        // up.
        m_objectList[(int)eObjName.btn_Wake].SetActive(false);
        

        // Each stat row and each lock button has its own child array, filled through the smaller
        // enums' name maps.
        FindGameObject(ref m_lockArrow_Hp , m_objectList[(int)eObjName.value_hp] , GetLockArrowFromString);
        FindGameObject(ref m_lockArrow_Atk , m_objectList[(int)eObjName.value_atk] , GetLockArrowFromString);
        FindGameObject(ref m_lockArrow_Def , m_objectList[(int)eObjName.value_def] , GetLockArrowFromString);

        FindGameObject(ref m_lockButton_Hp , m_objectList[(int)eObjName.btn_HpLock] , GetLockButtonFromString);
        FindGameObject(ref m_lockButton_Atk , m_objectList[(int)eObjName.btn_AtkLock] , GetLockButtonFromString);
        FindGameObject(ref m_lockButton_Def , m_objectList[(int)eObjName.btn_DefLock] , GetLockButtonFromString);

        Animation[] aAnimationList;
        GameObject objTemp;

        // Passing true includes inactive children. If several objects match the name, the last one
        // found is kept.
        aAnimationList = m_objectList[(int)eObjName.card_active].GetComponentsInChildren<Animation>(true);
        for(int i = 0; i< aAnimationList.Length; ++i)
        {
            objTemp = aAnimationList[i].gameObject;
            if (objTemp.name == Strength_Anim_ObjName )
            {
                Strength_Anim_Obj = objTemp;
            }
        }

        aAnimationList = m_objectList[(int)eObjName.card_active_awake].GetComponentsInChildren<Animation>(true);
        for (int i = 0; i < aAnimationList.Length; ++i)
        {
            objTemp = aAnimationList[i].gameObject;
            if (objTemp.name == Wakeup_Anim_ObjName)
            {
                Wakeup_Anim_Obj = objTemp;
            }
        }        

        // The dark overlays are looked up by child name; a missing child leaves the field null.
        var findDarkResult = m_objectList[(int)eObjName.btn_Start].transform.FindChild(Dark_Name);
        if (findDarkResult != null)
        {
            Strength_Dark = findDarkResult.gameObject;
        }
        findDarkResult = m_objectList[(int)eObjName.btn_Wake].transform.FindChild(Dark_Name);
        if (findDarkResult != null)
        {
            Wakeup_Dark = findDarkResult.gameObject;
        }
        findDarkResult = null;
        
        // The stored value is unboxed to int, so it must have been set as an int. The card and its
        // static detail are fetched here and fetched again after a successful wake-up.
        SoulCard_PackID = (int)SafeManager.Instance.Get("Soul_SelectCard_PackID");
        activateSoulCard = DC.GetSoulCard(SoulCard_PackID);
        cardDetail = activateSoulCard.detail;

        // Starts the icon loads whose callback makes the first UpdateSoulCardData call.
        SetupStaticData();
    }

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
    }

    public void DoDestroy()
    {
        DC.OnMessageHandle -= OnDCMessageHandler;
    }

    /// <summary>
    /// Each message carries its values in iObject by position. The casts unbox them, so each
    /// element must have exactly the type it is cast to.
    /// </summary>
    private void OnDCMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
        if (iMsgCode == DataCenterStateCode.ACTIVE_SOUL_CARD)
        {
            // A reply whose first three bytes are all 2 takes the error path: input is released,
            // the strength clip stops and any automatic run ends. The strength animation is still
            // played afterwards.
            byte sc_type = (byte)iObject[0];

            byte lock_hp = (byte)iObject[1];
            byte lock_atk = (byte)iObject[2];
            if (sc_type == 2 && lock_hp == 2 &&lock_atk == 2)
            {
                m_objectList[(int)eObjName.emptyCollider].SetActive(false);
                Strength_Anim_Obj.animation.Stop();
                TeldatiaDebug.LogWarning("Active Soul Card Error.");
                isContinueSoulStrengthen = false;
                SetAutoStrengthensBtn(isContinueSoulStrengthen);
                TeldatiaThread.Start(ShowStrengthAnim());
            }
            else
            {
                // Normal reply: the strength animation plays, and its end refreshes the card from
                // DC.
                TeldatiaThread.Start(ShowStrengthAnim());
            }
        }
        else if (iMsgCode == DataCenterStateCode.WAKEUP_SOUL_CARD)
        {
            // Closes the loading dialog opened by OnWakeClick, on success and failure alike.
            DC.GetDialogController().CloseLoading();

            byte error_code = (byte)iObject[0];
            if (error_code != (byte)EC_ObligateType.Success)
            {
                // Reopens the wake button for another try.
                isWeakBeClick = Switch.Close;
                
                m_objectList[(int)eObjName.emptyCollider].SetActive(false);
                // For this result iObject[1] holds the ecoin amount the server asks for, which
                // ShowDialog compares with the player's ecoin.
                if(error_code == (byte)WakeupResult.E_RESOURCE_NOT_ENOUGH)
                {
                    int serverReturnEcoin=(int)iObject[1];
                    ShowDialog(serverReturnEcoin);
                }
                TeldatiaDebug.LogWarning("Wake Soul Card Error. " + (byte)iObject[0]);
            }
            else
            {
                // The card is fetched again so that canWakeUp and detail reflect the wake-up
                // before the animation's refresh.
                activateSoulCard = DC.GetSoulCard(SoulCard_PackID);
                cardDetail = activateSoulCard.detail;

                TeldatiaThread.Start(ShowWakeupAnim());
            }
        }
        else if(iMsgCode == DataCenterStateCode.WAITING_SOCKET)
        {
			byte type = (byte)iObject[0];
			// Only waits for the soul resource request show the loading dialog;
			// UPDATE_MY_RESOURCE_CHANGE closes it.
			if (type == (byte)WaitSocketType.Soul_AllResource)
			{
                DC.GetDialogController().ShowLoading();
			}
        }
		else if (iMsgCode == DataCenterStateCode.UPDATE_MY_RESOURCE_CHANGE)
		{
			// Resource totals changed, so the cost, the ecoin choice and the start button's dark
			// state are worked out again.
			UpdateStartNeedItem();
            DC.GetDialogController().CloseLoading();
		}
        else if(iMsgCode == DataCenterStateCode.UPDATE_ITEM)
        {
            // Only the two resource totals are redrawn for this message.
            ChangeText(DC.GetGameText(eGameText.CROSS , DC.activeBoll) , ref m_objectList[(int)eObjName.activeBollText]);
            ChangeText(DC.GetGameText(eGameText.CROSS , DC.ecoin) , ref m_objectList[(int)eObjName.godStoneText]);
            Item itemCheck = DC.GetItem(500024);
        }
    }

    /// <summary>
    /// Sets up the automatic-strengthen toggle. With _autoStatus true the toggle button takes
    /// clicks; otherwise the other button takes them and the dark overlay is shown.
    /// </summary>
    private void SetupStaticData_AutoStrengthens(bool _autoStatus)
    {      
        ChangeText(DC.GetGameText(eGameText.AUTO_SOUL_STRENGTHEN) , ref m_objectList[(int)eObjName.btnActText]);
        ChangeText(DC.GetGameText(eGameText.AUTO_SOUL_STRENGTHEN) , ref m_objectList[(int)eObjName.btnActTextShadow]);
        if(_autoStatus)
        {
            m_objectList[(int)eObjName.btn_ActN].GetComponent<Collider>().enabled = false;
            m_objectList[(int)eObjName.btn_Act].GetComponent<Collider>().enabled = true;
            m_objectList[(int)eObjName.actdark].SetActive(false);
            // Clicks on the toggle are ignored while a run is active, so the choice can only
            // change between runs. Each change is saved and redrawn.
            m_objectList[(int)eObjName.btn_Act].AddComponent<OnButtonUpDelegateBtnLogic>().OnButtonUpHandle = ()=>{
                if(isContinueSoulStrengthen)
                {
                    return;
                }
                isUseAutoStrengthen = !isUseAutoStrengthen;
                DC.PlayerPrefsModule.SetBool("Soul_Card_Continue_Strengthen" , isUseAutoStrengthen);
                SetAutoStrengthensUI(isUseAutoStrengthen);
            };
            // Stop only clears the flag. The activation already sent still finishes, and
            // UpdateStartNeedItem then sends no further one.
            m_objectList[(int)eObjName.btn_Stop].AddComponent<OnButtonUpDelegateBtnLogic>().OnButtonUpHandle = ()=>
            {
                isContinueSoulStrengthen = false;
            };
            // Restores the saved choice, defaulting to off.
            isUseAutoStrengthen = DC.PlayerPrefsModule.GetBool("Soul_Card_Continue_Strengthen" , false);
            SetAutoStrengthensUI(isUseAutoStrengthen);
        }
        else
        {
            m_objectList[(int)eObjName.btn_ActN].GetComponent<Collider>().enabled = true;
            m_objectList[(int)eObjName.btn_Act].GetComponent<Collider>().enabled = false;
            m_objectList[(int)eObjName.actdark].SetActive(true);
            m_objectList[(int)eObjName.actOff].SetActive(true);
            m_objectList[(int)eObjName.actON].SetActive(true);
        }
        // Visible only when the function state service reports isAllWeb_Switch.
        m_objectList[(int)eObjName.questBtn].SetActive(DC.functionStateService.isAllWeb_Switch);
    }

    /// <summary>
    /// actON and selected show the on state; actOff shows the off state.
    /// </summary>
    private void SetAutoStrengthensUI(bool useAuto)
    {
        m_objectList[(int)eObjName.actON].SetActive(useAuto);
        m_objectList[(int)eObjName.selected].SetActive(useAuto);
        m_objectList[(int)eObjName.actOff].SetActive(!useAuto);
    }

    /// <summary>
    /// Start and Stop are shown one at a time: Stop during an automatic run, Start otherwise.
    /// </summary>
    private void SetAutoStrengthensBtn(bool isAutoNow)
    {
        m_objectList[(int)eObjName.btn_Start].SetActive(!isAutoNow);
        m_objectList[(int)eObjName.btn_Stop].SetActive(isAutoNow);
    }

	/// <summary>
	/// Fills the fixed texts, loads the icons and wires every button; the first data refresh waits
	/// until the icon loads finish.
	/// </summary>
	private void SetupStaticData()
	{
        SetupStaticData_AutoStrengthens(canUseAutoStrengthens);
        // change 魔石
        changeCostOfItemToEcoinForActivate = DC.GetGameText(eGameText.MSG_C_AUTO_SOUL_STRENGTHEN_NEED_ECOIN);
        m_objectList[(int)eObjName.btn_Stop].SetActive(false);
        ChangeText(DC.GetGameText(eGameText.HP) , ref m_objectList[(int)eObjName.hpText]);
        ChangeText(DC.GetGameText(eGameText.ATK) , ref m_objectList[(int)eObjName.atkText]);
        ChangeText(DC.GetGameText(eGameText.DEF) , ref m_objectList[(int)eObjName.defText]);

        ChangeText(DC.GetGameText(eGameText.LOCK) , ref m_lockButton_Hp[(int)eLockButton.btnText]);
        ChangeText(DC.GetGameText(eGameText.LOCK) , ref m_lockButton_Hp[(int)eLockButton.btnTextShadow]);
        ChangeText(DC.GetGameText(eGameText.LOCK) , ref m_lockButton_Atk[(int)eLockButton.btnText]);
        ChangeText(DC.GetGameText(eGameText.LOCK) , ref m_lockButton_Atk[(int)eLockButton.btnTextShadow]);
        ChangeText(DC.GetGameText(eGameText.LOCK) , ref m_lockButton_Def[(int)eLockButton.btnText]);
        ChangeText(DC.GetGameText(eGameText.LOCK) , ref m_lockButton_Def[(int)eLockButton.btnTextShadow]);

        ChangeText(DC.GetGameText(eGameText.WAKE_UP_CONDITIONS_FULFILLED) , ref m_objectList[(int)eObjName.msgWakeText]);


        ChangeText(DC.GetGameText(eGameText.GET_INFO_ACTIVATE_ITEM) , ref m_objectList[(int)eObjName.msgWakeText2]);
        // change 魔石 icon
        ItemData itemBall = DC.GetItemFormSoureData(500006);
        ItemData itemEcoin = DC.GetItemFormSoureData(500002);
        GameObject[] iconList = new GameObject[] { m_objectList[(int)eObjName.ballIcon] , m_objectList[(int)eObjName.moneyIcon], m_objectList[(int)eObjName.strengthNeedIcon]};
        // ChangeIconList runs as a coroutine, and its callback copies the array entries back into
        // m_objectList. UpdateSoulCardData with isDefault true runs only then, so the first old
        // values and lock icons are set after the icons exist.
        TeldatiaThread.Start(ChangeIconList(new string[]{
            itemBall.assetLittleIcon,
            itemEcoin.assetLittleIcon,
            itemEcoin.assetLittleIcon
        } , iconList , true , ()=>{
            m_objectList[(int)eObjName.ballIcon] = iconList[0];
            m_objectList[(int)eObjName.moneyIcon] = iconList[1];
            m_objectList[(int)eObjName.strengthNeedIcon] = iconList[2];
            m_objectList[(int)eObjName.strengthNeedIcon].SetActive(useECoin == 1? true:false);
            UpdateSoulCardData(SoulCard_PackID , true);
        }));
		EventHandlerBtnLogic oBtnLogic;
        // SetLockState uses EnterValue both as an index into isLockList and as its switch case.
        // These three enum values must therefore match HP_Index, ATK_Index and DEF_Index.
        oBtnLogic = m_objectList[(int)eObjName.btn_HpLock].AddComponent<EventHandlerBtnLogic>();
        oBtnLogic.EnterValue = (int)EventHandlerBtnLogic.EnumType.Lock_Hp;
        oBtnLogic.OnClickHandler = OnLockClick;
        oBtnLogic = m_objectList[(int)eObjName.btn_AtkLock].AddComponent<EventHandlerBtnLogic>();
        oBtnLogic.EnterValue = (int)EventHandlerBtnLogic.EnumType.Lock_Atk;
        oBtnLogic.OnClickHandler = OnLockClick;
        oBtnLogic = m_objectList[(int)eObjName.btn_DefLock].AddComponent<EventHandlerBtnLogic>();
        oBtnLogic.EnterValue = (int)EventHandlerBtnLogic.EnumType.Lock_Def; 
        oBtnLogic.OnClickHandler = OnLockClick;
        oBtnLogic = m_objectList[(int)eObjName.btn_Start].AddComponent<EventHandlerBtnLogic>();
        oBtnLogic.OnClickHandler = OnStartClick;
        oBtnLogic = m_objectList[(int)eObjName.btn_Wake].AddComponent<EventHandlerBtnLogic>();
        oBtnLogic.OnClickHandler = OnWakeClick;    
        oBtnLogic = m_objectList[(int)eObjName.close].AddComponent<EventHandlerBtnLogic>();
        oBtnLogic.OnClickHandler = OnCloseClick;
        // emptyCollider covers the screen while a request or animation runs. Its click handler
        // does nothing, so it only swallows input.
        oBtnLogic = m_objectList[(int)eObjName.emptyCollider].AddComponent<EventHandlerBtnLogic>();
        oBtnLogic.OnClickHandler = OnFullScreenClick;
    }

    /// <summary>
    /// Redraws the card. With isDefault true it only records the current stats as the old values.
    /// With false it shows arrows for the change, may announce that all stats are at maximum, and
    /// then locks stats that reached their maximum. The three state parameters are not read here.
    /// </summary>
    private void UpdateSoulCardData(int iPackID, bool isDefault, byte hpState = (byte)ActivateType.NotWork, byte atkState = (byte)ActivateType.NotWork, byte defState = (byte)ActivateType.NotWork)
    {
        // The card picture is reloaded only when its asset changes; the load finishes later
        // through the callback.
        if(iconId != cardDetail.assetPic)
        {
            iconId = cardDetail.assetPic;
            GameObject[] cardIconList = new GameObject[]{m_objectList[(int)eObjName.card]};
            TeldatiaThread.Start(ChangeIconList(new string[]{cardDetail.assetPic} , cardIconList , true ,()=>{
                m_objectList[(int)eObjName.card] = cardIconList[0];
            }));
        }

        // Once the card can wake up or has woken up, automatic runs end and the lock buttons and
        // the Start and Stop buttons are hidden.
        if (activateSoulCard.canWakeUp == true || isWakeUp == true)
        {
            isContinueSoulStrengthen = false;

            if (isWakeUp == true)
            {
                Debug.Log("isWakeUp");
                m_objectList[(int)eObjName.btn_Wake].SetActive(false);
                m_objectList[(int)eObjName.msgWakeText].SetActive(false);
                m_objectList[(int)eObjName.msgWakeText2].SetActive(false);
                m_objectList[(int)eObjName.wakePic].SetActive(true);

                m_objectList[(int)eObjName.btn_Stop].SetActive(false);
                m_objectList[(int)eObjName.btn_Start].SetActive(false);   
            }
            else
            {
                Debug.Log("canWakeUp");
                m_objectList[(int)eObjName.btn_Wake].SetActive(true);
                m_objectList[(int)eObjName.msgWakeText].SetActive(true);
                m_objectList[(int)eObjName.msgWakeText2].SetActive(true);
                m_objectList[(int)eObjName.wakePic].SetActive(false);

                m_objectList[(int)eObjName.btn_Stop].SetActive(false);
                m_objectList[(int)eObjName.btn_Start].SetActive(false);                
            }

            m_objectList[(int)eObjName.lockBtnLayer].SetActive(false);

            if (isWakeUp == true)
            {
                m_objectList[(int)eObjName.msgStartText].SetActive(false);
                m_objectList[(int)eObjName.msgWakeText2].SetActive(false);
            }
            else 
            {
                m_objectList[(int)eObjName.msgStartText].SetActive(true);
                m_objectList[(int)eObjName.msgWakeText2].SetActive(true);
                m_objectList[(int)eObjName.btn_ActN].SetActive(false);

                // Shows in red the card's activePrice as the soul chips needed for waking.
                ChangeText(DC.GetGameText(eGameText.COLOR_RED , DC.GetGameText(eGameText.ACTIVE_NEED_SOUL_CHIP , cardDetail.activePrice)) , ref m_objectList[(int)eObjName.msgStartText]);
                Wakeup_Dark.SetActive(false);
            }
        }
        else
        {
            // Normal strengthening layout: whether Start or Stop shows follows the automatic-run
            // flag.
            m_objectList[(int)eObjName.btn_Wake].SetActive(false);

            SetAutoStrengthensBtn(isContinueSoulStrengthen);
            m_objectList[(int)eObjName.lockBtnLayer].SetActive(true);
            m_objectList[(int)eObjName.msgWakeText].SetActive(false);
            m_objectList[(int)eObjName.msgStartText].SetActive(true);
            m_objectList[(int)eObjName.msgWakeText2].SetActive(true);
            m_objectList[(int)eObjName.wakePic].SetActive(false);
        }

        // Each value is coloured by how close it is to its maximum (see GetValueColor), and the
        // range text shows the minimum and maximum.
        string showValueStr = GetValueColor(activateSoulCard.HP , cardDetail.maxHP);
        ChangeText(showValueStr , ref m_objectList[(int)eObjName.hp]);
        showValueStr = GetValueColor(activateSoulCard.ATK , cardDetail.maxATK);
        ChangeText(showValueStr , ref m_objectList[(int)eObjName.atk]);
        showValueStr = GetValueColor(activateSoulCard.DEF , cardDetail.maxDEF);
        ChangeText(showValueStr , ref m_objectList[(int)eObjName.def]);

        ChangeText(DC.GetGameText(eGameText.CARD_VALUE_RANGE , cardDetail.minHP , cardDetail.maxHP) , ref m_objectList[(int)eObjName.hp2]);
        ChangeText(DC.GetGameText(eGameText.CARD_VALUE_RANGE , cardDetail.minATK , cardDetail.maxATK) , ref m_objectList[(int)eObjName.atk2]);
        ChangeText(DC.GetGameText(eGameText.CARD_VALUE_RANGE , cardDetail.minDEF , cardDetail.maxDEF) , ref m_objectList[(int)eObjName.def2]);

        if(isDefault)
        {
            oldHp = activateSoulCard.HP;
            oldAtk = activateSoulCard.ATK;
            oldDef = activateSoulCard.DEF;
            m_lockArrow_Hp[(int)eLockArrow.lockIcon].SetActive(isLockList[HP_Index]);
            m_lockArrow_Atk[(int)eLockArrow.lockIcon].SetActive(isLockList[ATK_Index]);
            m_lockArrow_Def[(int)eLockArrow.lockIcon].SetActive(isLockList[DEF_Index]);
        }
        else
        {
            // Shows or hides an arrow together with all of its direct children.
            Action<GameObject, bool> showArrow = ( _obj , _show ) =>
            {
                _obj.SetActive(_show);
                for( int i = 0 ; i < _obj.transform.childCount ; i++ )
                {
                    _obj.transform.GetChild( i ).gameObject.SetActive( _show );
                }
            };
            // Example: oldHp 40 and HP 55 show the HP up arrow and hide the down arrow; equal
            // values hide both.
            showArrow( m_lockArrow_Hp[(int)eLockArrow.upArrow] , oldHp < activateSoulCard.HP );
            showArrow( m_lockArrow_Hp[(int)eLockArrow.downArrow] , oldHp > activateSoulCard.HP );
            showArrow( m_lockArrow_Atk[(int)eLockArrow.upArrow] , oldAtk < activateSoulCard.ATK );
            showArrow( m_lockArrow_Atk[(int)eLockArrow.downArrow] , oldAtk > activateSoulCard.ATK );
            showArrow( m_lockArrow_Def[(int)eLockArrow.upArrow] , oldDef < activateSoulCard.DEF );
            showArrow( m_lockArrow_Def[(int)eLockArrow.downArrow] , oldDef > activateSoulCard.DEF );

            // The new values become the base for the next comparison.
            oldHp = activateSoulCard.HP;
            oldAtk = activateSoulCard.ATK;
            oldDef = activateSoulCard.DEF;

            // When all three stats are at maximum, a Legend card gets the full-and-wake-up
            // message. A Supreme card gets no dialog, and any other quality gets the full message.
            // Each dialog also ends an automatic run.
            if (activateSoulCard.HP == cardDetail.maxHP && activateSoulCard.ATK == cardDetail.maxATK && activateSoulCard.DEF == cardDetail.maxDEF)
            {
                if (cardDetail.quality.qualityTypeID == (byte)SoulCardQuality.Legend)
                {
                    DC.GetDialogController().ShowDialog(
                        string.Empty,
                        DC.GetGameText(eGameText.MSG_C_SOUL_CARD_ACTIVE_FULL_AND_WAKE_UP),
                        DC.GetGameText(eGameText.CONFIRM),
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        (int)ForceClientActionType.NONE
                    );

                    isContinueSoulStrengthen = false;
                }
                else if (cardDetail.quality.qualityTypeID != (byte)SoulCardQuality.Supreme)
                {
                    DC.GetDialogController().ShowDialog(
                        string.Empty,
                        DC.GetGameText(eGameText.MSG_C_SOUL_CARD_ACTIVE_FULL),
                        DC.GetGameText(eGameText.CONFIRM),
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        (int)ForceClientActionType.NONE
                    );

                    isContinueSoulStrengthen = false;
                }
            }
        }

        // A stat that reached its maximum while unlocked is locked with bLock true. That skips the
        // rule in SetLockState which keeps one stat unlocked, so all three can end up locked here.
        if (isDifferenceWithLastTime(activateSoulCard) == true)
        {
            // Such a change also ends an automatic run unless the card can now wake up.
            if (activateSoulCard.canWakeUp == false)
            {
                isContinueSoulStrengthen = false;
                SetAutoStrengthensBtn(isContinueSoulStrengthen);
            }

            if (activateSoulCard.HP == cardDetail.maxHP)
            {
                SetLockState(HP_Index, true);
            }
            if (activateSoulCard.ATK == cardDetail.maxATK)
            {
                SetLockState(ATK_Index, true);
            }
            if (activateSoulCard.DEF == cardDetail.maxDEF)
            {
                SetLockState(DEF_Index, true);
            }
        }
        // Runs last so that the cost and the start state use the lock flags just set.
        UpdateStartNeedItem();
    }

    /// <summary>
    /// Returns true when at least one stat is at its maximum while its lock flag is off. Example:
    /// HP equal to maxHP with isLockList[HP_Index] false gives true; once that stat is locked, the
    /// same HP gives false.
    /// </summary>
    public bool isDifferenceWithLastTime(SoulCard _sc)
    {
        int countLock = 0;
        foreach (var item in isLockList)
        {
            if (item)
            {
                countLock++;
            }
        }

        bool isNeedSwitchSelecting = false;
        // The test (at max) != locked, combined with locked being false, reduces to: at max and
        // not locked.
        if (((_sc.HP == cardDetail.maxHP) != isLockList[HP_Index]) && isLockList[HP_Index] == false)
        {
            isNeedSwitchSelecting = true;
        }
        if (((_sc.ATK == cardDetail.maxATK) != isLockList[ATK_Index]) && isLockList[ATK_Index] == false)
        {
            isNeedSwitchSelecting = true;
        }
        if (((_sc.DEF == cardDetail.maxDEF) != isLockList[DEF_Index]) && isLockList[DEF_Index] == false)
        {
            isNeedSwitchSelecting = true;
        }

        return isNeedSwitchSelecting;
    }

    /// <summary>
    /// Works out what the next activation costs and whether it can run, and updates the start text,
    /// the ecoin icon and the dark overlay. It also redraws the lock controls, and during an
    /// automatic run it decides whether to send the next activation.
    /// </summary>
    private void UpdateStartNeedItem()
    {
        ChangeText(DC.GetGameText(eGameText.CROSS , DC.activeBoll) , ref m_objectList[(int)eObjName.activeBollText]);
        ChangeText(DC.GetGameText(eGameText.CROSS , DC.ecoin) , ref m_objectList[(int)eObjName.godStoneText]);
		
        SoulCard currentSoulCard = DC.GetSoulCard(SoulCard_PackID);

        int lockCount = 0;
        foreach (var item in isLockList)
        {
            if( item == true)
            {
                lockCount++;
            }
        }

        bool isEmpty = false;
        bool needEcoin = false;    

        // Free activations take precedence: the cost branch runs only when none remain.
        if( DC.soulCardService.FreeActivateAmount <= 0 )
        {
            ActivateSoulCardData need = cardDetail.activateSoulCard;
            Item haveItem = DC.GetItem( need.costItemID.itemID );
            // The cost tier follows the number of locked stats; see NeedItemLockCost.
            short[] needNumber = NeedItemLockCost( need, lockCount );
            short costNeedItem = needNumber[0];
            short costNeedEcoin = needNumber[1];
            
            string needItemName = DC.GetItemFormSoureData(need.costItemID.itemID).name;
            string activityNeedString = DC.GetGameText(eGameText.ACTIVITY_NEED , costNeedItem , needItemName);

            useECoin = 0;
            // Ecoin is needed when the cost item is missing or short, unless all three stats are
            // locked.
            needEcoin = ( haveItem == null || haveItem.amount < costNeedItem ) && ( lockCount != 3 ) ;
            // Example: the cost is 5 items or 20 ecoin, and the player holds 3 items and 25 ecoin.
            // needEcoin is true and 25 >= 20, so the text shows the ecoin price and useECoin
            // becomes 1. With 15 ecoin the next branch marks the start as empty instead.
            if (needEcoin && DC.ecoin >= costNeedEcoin )
            {
                needItemName = DC.GetItemFormSoureData(500002).name;
                activityNeedString = DC.GetGameText(eGameText.ACTIVITY_NEED, costNeedEcoin, needItemName);
                useECoin = 1;
            }
            else if( needEcoin && DC.ecoin <= costNeedEcoin )
            {
                isEmpty = true;
            }

            if (activateSoulCard.canWakeUp == false)
            {
                ChangeText(
                    DC.GetGameText(eGameText.COLOR_YELLOW , activityNeedString ),
                    ref m_objectList[(int)eObjName.msgStartText]
                );

                // The ecoin icon beside the price shows only when paying with ecoin and the card
                // can still be activated.
                m_objectList[(int)eObjName.strengthNeedIcon].SetActive( 
                    (activateSoulCard.canActivity && useECoin == 1) ? true : false
                );
            }
            else
            {
                m_objectList[(int)eObjName.strengthNeedIcon].SetActive( false );
            }
        }
        else
        {
            if (activateSoulCard.canWakeUp == false)
            {
                ChangeText(
                    DC.GetGameText(eGameText.COLOR_YELLOW , DC.GetGameText(eGameText.ACTIVE_SOUL_FREE_COUNT , DC.soulCardService.FreeActivateAmount)),
                    ref m_objectList[(int)eObjName.msgStartText]
                );
            }
            m_objectList[(int)eObjName.strengthNeedIcon].SetActive( false );
        }

        // A card that can neither wake up nor be activated also counts as empty.
        if( activateSoulCard.canWakeUp == false && activateSoulCard.canActivity == false )
        {
            isEmpty = true;
        }

        // The dark overlay makes OnStartClick return early, so Start does nothing when the cost
        // cannot be paid or all stats are locked.
        Strength_Dark.SetActive( isEmpty || lockCount == 3 );


        // Redraws each stat's lock icon, label and lock button background from isLockList.
        for( int i = 0 ; i < 3 ; ++i )
        {
            switch( i )
            {
            case 0 :
            {
                m_lockArrow_Hp[(int)eLockArrow.lockIcon].SetActive( isLockList[i] );
                m_objectList[(int)eObjName.hpText].SetActive( !isLockList[i] );
                m_lockButton_Hp[(int)eLockButton.onBg].SetActive( isLockList[i] );
                m_lockButton_Hp[(int)eLockButton.offBg].SetActive( !isLockList[i] );
            }
            break ;
            case 1 :
            {
                m_lockArrow_Atk[(int)eLockArrow.lockIcon].SetActive( isLockList[i] );
                m_objectList[(int)eObjName.atkText].SetActive( !isLockList[i] );
                m_lockButton_Atk[(int)eLockButton.onBg].SetActive( isLockList[i] );
                m_lockButton_Atk[(int)eLockButton.offBg].SetActive( !isLockList[i] );
            }
            break ;
            case 2 :
            {
                m_lockArrow_Def[(int)eLockArrow.lockIcon].SetActive( isLockList[i] );
                m_objectList[(int)eObjName.defText].SetActive( !isLockList[i] );
                m_lockButton_Def[(int)eLockButton.onBg].SetActive( isLockList[i] );
                m_lockButton_Def[(int)eLockButton.offBg].SetActive( !isLockList[i] );
            }
            break ;
            }
        }

        // Automatic run: the first time ecoin would be spent, the run stops, a notice is shown and
        // isUseEcoin is set, so the player's next Start may spend ecoin. After that the run
        // continues only while ecoin is the payment, and it stops once items pay again.
        if (isContinueSoulStrengthen == true)
        {
            if (isUseEcoin == false)
            {
                if (useECoin > 0)
                {
                    isContinueSoulStrengthen = false;
                    SetAutoStrengthensBtn(isContinueSoulStrengthen);
                    isUseEcoin = true;

                    DC.GetDialogController().ShowDialog(
                        string.Empty,
                        changeCostOfItemToEcoinForActivate,
                        DC.GetGameText(eGameText.CONFIRM),
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        (int)ForceClientActionType.NONE
                    );
                }
                else
                {
                    DoActiveSoulCard();
                }
            }
            else
            {
                if (useECoin > 0)
                {
                    DoActiveSoulCard();
                }
                else
                {
                    isContinueSoulStrengthen = false;
                    SetAutoStrengthensBtn(isContinueSoulStrengthen); 
                }
            }
        }
        else if (isUseEcoin == false && useECoin > 0)
        {
            isUseEcoin = true;
        }

        bool isDara01 = recordUseEcoinDigital != useECoin;
        bool isDara02 = needEcoin && isDara01;
        // Keeps this call's payment choice for the next call.
        recordUseEcoinDigital = useECoin;
    }

    /// <summary>
    /// Returns {item count, ecoin count} for the lock tier. Example: one locked stat gives
    /// {costLock1, eCoinCost1}, while three locked, or any other count, gives {0, 0}.
    /// </summary>
    private short[] NeedItemLockCost( ActivateSoulCardData _need, int _lockCount )
    {
        switch( _lockCount )
        {
        default : return new short[2] {0,0};
        case 0 : return new short[2] {_need.cost, _need.eCoinCost};
        case 1 : return new short[2] {_need.costLock1, _need.eCoinCost1};
        case 2 : return new short[2] {_need.costLock2, _need.eCoinCost2};
        }
    }

    /// <summary>
    /// Plays the strength effect after the server's reply. It refreshes the card when the clip ends
    /// and frees input half a second later.
    /// </summary>
    private IEnumerator ShowStrengthAnim()
    {
        // Turning the object off and on again restarts the effect from its start.
        m_objectList[(int)eObjName.card_active].SetActive(false);
        // The index is taken before waiting so that AnimationFinished can tell whether another
        // coroutine has already refreshed.
        int index = Animation_Index;
        

        m_objectList[(int)eObjName.card_active].SetActive(true);
        Strength_Anim_Obj.animation.Play(Strength_Anim_Name2);
        // The wait uses the length of the animation's default clip.
        float time = Strength_Anim_Obj.animation.clip.length ;

        m_objectList[(int)eObjName.anim_active].SendMessage(EffectStatus.ButtonOver.ToString());
        yield return new WaitForSeconds(time);
        AnimationFinished(index);
        yield return new WaitForSeconds(0.5f);
        // Releases the full-screen blocker that was set when the request was sent.
        m_objectList[(int)eObjName.emptyCollider].SetActive(false);        
    }

    /// <summary>
    /// Plays the wake-up effect and flags the card list for a refresh. It sets isWakeUp before the
    /// refresh so the awakened layout shows, then frees input and sends a UI_LineShowOffMessage
    /// command with the card.
    /// </summary>
    private IEnumerator ShowWakeupAnim()
    {
        Wakeup_Anim_Obj.SetActive(true);
        Wakeup_Anim_Obj.animation.Play( Wakeup_Anim_Name1 );
        m_objectList[(int)eObjName.card_active_awake].SetActive(false);        
        int index = Animation_Index;

        m_objectList[(int)eObjName.card_active_awake].SetActive(true);
        Wakeup_Anim_Obj.animation.Play( Wakeup_Anim_Name2 );
        // The refresh starts 0.3 seconds before the clip ends.
        float time = Wakeup_Anim_Obj.animation.clip.length - 0.3f; 		
        EffectPlayAudio audio = m_objectList[(int)eObjName.anim_wake].GetComponent<EffectPlayAudio>();
        // The sound message is sent only when the effect has an EffectPlayAudio component with a
        // non-empty asset ID.
        if( audio != null && audio.assetID != string.Empty )
        {
            m_objectList[(int)eObjName.anim_wake].SendMessage(EffectStatus.ButtonOver.ToString());
        }
        // Sets the Soul_SoulCardList_Update flag in SafeManager; OnCloseClick sets the same flag.
        SafeManager.Instance.Set("Soul_SoulCardList_Update" , true);

        yield return new WaitForSeconds(time);
        isWakeUp = true;
        AnimationFinished(index);
        yield return new WaitForSeconds(0.5f);
        m_objectList[(int)eObjName.emptyCollider].SetActive(false);
        
		ExceCommand(typeof(UI_LineShowOffMessage).ToString() , activateSoulCard);
    }

    /// <summary>
    /// Only the coroutine whose captured index still matches does the refresh. It advances the
    /// counter, so a second coroutine started with the same value returns without refreshing again.
    /// </summary>
    private void AnimationFinished(int index)
    {
        if (index != Animation_Index)
        {
            return;
        }
        Animation_Index++;

        UpdateSoulCardData(SoulCard_PackID, false);
    }

	/// <summary>
	/// Colours a stat by its share of the maximum. Example with max 100: 30 is below 33 and gets
	/// GREEN2, 50 is below 66 and gets BULE, 100 equals the max and gets YELLOW, and 80 gets
	/// PURPLE2. With max 0 and value 0, the first two tests fail and YELLOW is chosen.
	/// </summary>
	private string GetValueColor(int iValue, int iMaxValue)
	{
		if (iValue < iMaxValue*0.33f)
		{
			return DC.GetGameText( eGameText.COLOR_GREEN2 , iValue);
		}
		else if (iValue < iMaxValue*0.66f)
		{
			return DC.GetGameText( eGameText.COLOR_BULE , iValue);
		}
		else if (iValue == iMaxValue)
		{
			return DC.GetGameText( eGameText.COLOR_YELLOW , iValue);
		}
		else
		{
			return DC.GetGameText( eGameText.COLOR_PURPLE2 , iValue);
		}
	}

	public void OnLockClick(int iValue)
	{
        SetLockState(iValue);
	}

    /// <summary>
    /// With bLock true the stat is locked unconditionally. Otherwise the flag toggles, and a toggle
    /// that would lock all three is undone and returns before any redraw. Example: with HP and ATK
    /// locked, clicking DEF sets its flag, finds all three set, clears it again and returns.
    /// </summary>
    public void SetLockState(int iValue, bool bLock = false)
    {
        if (bLock == true)
        {
            isLockList[iValue] = true;
        }
        else
        {
            isLockList[iValue] = ! isLockList[iValue];

            if (isLockList[HP_Index] && isLockList[ATK_Index] && isLockList[DEF_Index])
            {
                isLockList[iValue] = ! isLockList[iValue];                
                return;
            }
        }

        switch( iValue )
        {
        case 0 :
        {
            m_lockArrow_Hp[(int)eLockArrow.lockIcon].SetActive( isLockList[iValue] );
            m_objectList[(int)eObjName.hpText].SetActive( !isLockList[iValue] );
            m_lockButton_Hp[(int)eLockButton.onBg].SetActive( isLockList[iValue] );
            m_lockButton_Hp[(int)eLockButton.offBg].SetActive( !isLockList[iValue] );
        }
        break ;
        case 1 :
        {
            m_lockArrow_Atk[(int)eLockArrow.lockIcon].SetActive( isLockList[iValue] );
            m_objectList[(int)eObjName.atkText].SetActive( !isLockList[iValue] );
            m_lockButton_Atk[(int)eLockButton.onBg].SetActive( isLockList[iValue] );
            m_lockButton_Atk[(int)eLockButton.offBg].SetActive( !isLockList[iValue] );
        }
        break ;
        case 2 :
        {
            m_lockArrow_Def[(int)eLockArrow.lockIcon].SetActive( isLockList[iValue] );
            m_objectList[(int)eObjName.defText].SetActive( !isLockList[iValue] );
            m_lockButton_Def[(int)eLockButton.onBg].SetActive( isLockList[iValue] );
            m_lockButton_Def[(int)eLockButton.offBg].SetActive( !isLockList[iValue] );
        }
        break ;
        }

        // A lock change alters the cost tier, so the price and the start state are recalculated.
        UpdateStartNeedItem();
    }

	/// <summary>
	/// Sets the Soul_SoulCardList_Update flag in SafeManager.
	/// </summary>
	public void OnCloseClick(int iValue)
	{
		SafeManager.Instance.Set("Soul_SoulCardList_Update" , true);
	}

	/// <summary>
	/// Ignored while the start button is darkened. A request is sent only if the card can be
	/// activated, at least one stat is unlocked and no automatic run is active; the run flag then
	/// takes the saved automatic choice.
	/// </summary>
	public void OnStartClick(int iValue)
	{
        if (Strength_Dark.activeInHierarchy == true)
        {
            return;
        }

        

        SoulCard currentSoulCard = DC.GetSoulCard(SoulCard_PackID);
        if (activateSoulCard.canActivity == true)
        {            
            if (isLockList[HP_Index] == false || isLockList[ATK_Index] == false || isLockList[DEF_Index] == false)
            {
                if (isContinueSoulStrengthen == false)
                {
                    isContinueSoulStrengthen = isUseAutoStrengthen;
                    SetAutoStrengthensBtn(isContinueSoulStrengthen);
                    DoActiveSoulCard();
                }
            }
        }
    }

    /// <summary>
    /// Blocks input and sends the activation with the pack ID, the ecoin flag and the HP, ATK and
    /// DEF lock bytes (1 locked, 0 not). It then plays the first strength clip while the reply is
    /// pending; the reply reaches OnDCMessageHandler as ACTIVE_SOUL_CARD.
    /// </summary>
    public void DoActiveSoulCard()
    {
        m_objectList[(int)eObjName.emptyCollider].SetActive(true);
        ExceCommand(typeof(ActivateSoulCommand).ToString(), 
            SoulCard_PackID, 
            useECoin, 
            isLockList[0] ? (byte)1 : (byte)0,
            isLockList[1] ? (byte)1 : (byte)0,
            isLockList[2] ? (byte)1 : (byte)0
        );
        Strength_Anim_Obj.SetActive(true);
        Strength_Anim_Obj.animation.Play( Strength_Anim_Name1 );
    }

	/// <summary>
	/// Sends one wake-up request at a time: the guard is set here and reset only when the reply
	/// reports an error.
	/// </summary>
	public void OnWakeClick(int iValue)
	{
        if (isWeakBeClick)
        {
            return;
        }
        
        if (activateSoulCard.canWakeUp == false)
        {
            return;
        }

        isWeakBeClick = Switch.Open;
        m_objectList[(int)eObjName.emptyCollider].SetActive(true);
        DC.GetDialogController().ShowLoading();

        // The wake request always passes 1 for the ecoin flag.
        byte forceUseEcoin = 1;

        ExceCommand(typeof(WakeupSoulCardCommand).ToString(), SoulCard_PackID, forceUseEcoin);
	}

	protected void OnFullScreenClick(int iValue)
	{
	}

	/// <summary>
	/// Builds the payment dialog after a resource shortfall. If the player's ecoin covers the
	/// server's amount, the pack ID and wake-up type go into SafeManager and the pay button issues
	/// WakeupSoulCardCommand. Otherwise the pay button issues the store command.
	/// </summary>
	private void ShowDialog(int serverReturnEcoin)
	{
        int nowBoll=DC.activeBoll;
        int haveBollItemID=DC.GetItemFormSoureData(500006).itemID;
        int nowEcoin=DC.ecoin;
        int gapBetweenNowBollAndNeedItem=0;
        string myString=DC.GetGameText(eGameText.MSG_T_EXCHANGE_FAIL_RESOURCE_NOT_ENOUGH);
        string myString2=string.Empty;
        string payButtonString=string.Empty;
        string exceCommand=string.Empty;

        if (nowEcoin >= serverReturnEcoin)
        {            
            //good , use Ecoin wakeup
            byte WakeUpType = (byte) eSoulWakeUpType.UseEcoin;
            SafeManager.Instance.Set(SoulCardPackId, activateSoulCard.pack_id);
            SafeManager.Instance.Set(Evnenia_Soul_Strengthen.WakeUpType, WakeUpType);
            exceCommand= typeof(WakeupSoulCardCommand).ToString();
            myString2=DC.GetGameText(eGameText.MAG_C_CAT_RESOURCE_NOT_ENOUGHT);
            payButtonString=DC.GetGameText(eGameText.MSG_C_A_USE_ECOIN_EXCHANGE_ACTIVE);
        }
        else
        {
            exceCommand=typeof(GUI_EcoinNotEnough_GoToStore).ToString();
            myString2=DC.GetGameText(eGameText.MSG_C_WAGER_ECOIN_NOT_ENOUGH_STORE_TO_BUY);
            payButtonString=DC.GetGameText(eGameText.MSG_C_GO_TO_BILLING);
        }

        // Example: an activePrice of 30 with 12 held gives a gap of 18. The gap is negative when
        // the player holds more than the price.
        gapBetweenNowBollAndNeedItem=cardDetail.activePrice-nowBoll;
        DC.GetDialogController().ShowExchangePaymentDialog(
            myString,
            myString2,
            haveBollItemID,
            gapBetweenNowBollAndNeedItem,
            serverReturnEcoin,
            payButtonString,
            exceCommand,
            string.Empty
        );
	}

    /// <summary>
    /// Maps a child name under a stat row to its eLockArrow slot; unknown names give None (-1).
    /// </summary>
    protected int GetLockArrowFromString(string inStr)
    {
        switch( inStr )
        {
	    case "upArrow" : return (int)eLockArrow.upArrow;
	    case "downArrow" : return (int)eLockArrow.downArrow;
	    case "lockIcon" : return (int)eLockArrow.lockIcon;
        default : return (int)eLockArrow.None;
        }
    }

    /// <summary>
    /// Maps lock-button child names to eLockButton slots; unknown names give None, which is 0 here.
    /// </summary>
    protected int GetLockButtonFromString(string inStr)
    {
        switch( inStr )
        {
        default : return (int)eLockButton.None;
	    case "offBg" : return (int)eLockButton.offBg;
	    case "onBg" : return (int)eLockButton.onBg;
	    case "btnText" : return (int)eLockButton.btnText;
	    case "btnTextShadow" : return (int)eLockButton.btnTextShadow;
        }
    }

	/// <summary>
	/// Maps scene child names to m_objectList slots; unknown names give -1. Some scene names differ
	/// from the slot names: msgStartText02 fills msgWakeText2, econIcon fills strengthNeedIcon and
	/// Global_QBtn fills questBtn.
	/// </summary>
	protected override int GetEnumFromString(string inStr)
	{
		switch( inStr )
		{
	    case "close" : return (int)eObjName.close;
	    case "soulCard" : return (int)eObjName.soulCard;
	    case "card" : return (int)eObjName.card;
	    case "value_hp" : return (int)eObjName.value_hp;
	    case "value_atk" : return (int)eObjName.value_atk;
	    case "value_def" : return (int)eObjName.value_def;
	    case "hpText" : return (int)eObjName.hpText;
	    case "hp" : return (int)eObjName.hp;
	    case "hp2" : return (int)eObjName.hp2;
	    case "atkText" : return (int)eObjName.atkText;
	    case "atk" : return (int)eObjName.atk;
	    case "atk2" : return (int)eObjName.atk2;
	    case "defText" : return (int)eObjName.defText;
	    case "def" : return (int)eObjName.def;
	    case "def2" : return (int)eObjName.def2;
	    case "lockBtnLayer" : return (int)eObjName.lockBtnLayer;
	    case "btn_HpLock" : return (int)eObjName.btn_HpLock;
	    case "btn_AtkLock" : return (int)eObjName.btn_AtkLock;
	    case "btn_DefLock" : return (int)eObjName.btn_DefLock;
        case "msgStartText" : return (int)eObjName.msgStartText;
        case "msgWakeText" : return (int)eObjName.msgWakeText;
        case "msgStartText02" : return (int)eObjName.msgWakeText2;
        case "wakePic" : return (int)eObjName.wakePic;    
        case "btn_Start" : return (int)eObjName.btn_Start;
        case "dark" : return (int)eObjName.dark;
        case "btn_Wake" : return (int)eObjName.btn_Wake;
        case "card_active" : return (int)eObjName.card_active;
        case "card_active_awake" : return (int)eObjName.card_active_awake;
        case "emptyCollider" : return (int)eObjName.emptyCollider;
        case "anim_active" : return (int)eObjName.anim_active;
        case "anim_wake" : return (int)eObjName.anim_wake;
        case "activeBollText" : return (int)eObjName.activeBollText;
        case "godStoneText" : return (int)eObjName.godStoneText;
        case "ballIcon" : return (int)eObjName.ballIcon;
        case "moneyIcon" : return (int)eObjName.moneyIcon;
	    case "fragmentsIcon" : return (int)eObjName.fragmentsIcon;
	    case "fragmentsText" : return (int)eObjName.fragmentsText;
        case "econIcon" : return (int)eObjName.strengthNeedIcon;
        case "btn_ActN" : return (int)eObjName.btn_ActN;
        case "btn_Act" : return (int)eObjName.btn_Act;
        case "actOff" : return (int)eObjName.actOff;
        case "actON" : return (int)eObjName.actON;
        case "actdark" : return (int)eObjName.actdark;
        case "actdarkBg" : return (int)eObjName.actdarkBg;
        case "actlockIcon" : return (int)eObjName.actlockIcon;
        case "btnActText" : return (int)eObjName.btnActText;
        case "btnActTextShadow" : return (int)eObjName.btnActTextShadow;
        case "selected" : return (int)eObjName.selected;
        case "btn_Stop" : return (int)eObjName.btn_Stop;
		case "Global_QBtn" : return (int)eObjName.questBtn;
        default:
                break;
		}
		return -1;
	}
}
