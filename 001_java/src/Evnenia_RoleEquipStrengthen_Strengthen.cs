/*
 * Runs the strengthen panel for one selected piece of equipment: it shows the level bar, the cost
 * and money lines, and the buttons, sends strengthen requests, and shows the results. DoStart
 * fills m_objectList with child objects, wires the buttons and subscribes OnDCMessageHandler to DC
 * messages. A click goes through OnStrengthenClick to DoStrengthen, which raises the loading
 * dialog and runs the enchant command. The outcome comes back as a DC message: on success,
 * SetStrengthenResult waits for the 3D animation and then shows the result, and in auto mode it
 * calls DoStrengthen again, so the requests loop until isContinueStrenthening is cleared.
 * DoDestroy removes the subscription.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Evnenia_RoleEquipStrengthen_Strengthen : Evnenia_Base_Display, IDataCenterAdhesives
{
    /// <summary>
    /// Indexed by eObjName and sized to MAX; FindGameObject fills it, using GetEnumFromString to
    /// turn child names into indices.
    /// </summary>
    protected GameObject[] m_objectList = new GameObject[(int)eObjName.MAX];
	private const string Sound_Strengthen_Critical = "se_ui_superforge";
	private const string Sound_Strengthen_Normal = "se_ui_forge";
	private UnityEngine.Object Strengthen3DNormal = null;
	private UnityEngine.Object Strengthen3DCritical = null;
    /// <summary>
    /// Starts at 3 seconds. Each success message replaces it with the value returned by
    /// ShowStrengthenAnim, and SetStrengthenResult waits this long before showing the result.
    /// </summary>
    private float TimeFor3D = 3f;

    /// <summary>
    /// Read once in DoStart. UpdateStrengthenMessage passes it to DC.GetEquip, so NowEquip is
    /// reloaded on every refresh.
    /// </summary>
    protected int Pack_ID;

    protected Equip NowEquip;
    EquipDetailValueSetting DetailSetting;

    /// <summary>
    /// Holds the pending result closure. Result_Index is incremented each time a closure runs, and
    /// a coroutine shows its dialog only if the index is the same as when it started waiting.
    /// </summary>
    Action ShowResultDialog = null;
    int Result_Index = 0;
    
    eRolePageType ePage = eRolePageType.None;
    TeldatiaLayerDefaultBar ExpBar;
    /// <summary>
    /// True from the moment DoStrengthen sends a request until a success or failure message
    /// arrives; while it is set, OnStrengthenClick does nothing.
    /// </summary>
    bool isStrenthening = false;
    private bool _isContinueStrenthening = false;
    /// <summary>
    /// Marks a strengthen loop as running. Level limit, failure, the stop button, reaching max
    /// level, and an unaffordable or full refresh each set it to false.
    /// </summary>
    bool isContinueStrenthening { get { return _isContinueStrenthening; } set { _isContinueStrenthening = value; } }
    /// <summary>
    /// The auto toggle chosen by the user, stored in player prefs under
    /// "Role_Continue_Strengthens".
    /// </summary>
    bool isUseContinueStrenthening = false;
    /// <summary>
    /// Decides which branch UpdateAutoStrengthen takes: an active auto toggle, or a darkened one
    /// that cannot be clicked.
    /// </summary>
    bool canContinueStrenthening = true;

    /// <summary>
    /// Each value except None and MAX is a slot in m_objectList. A new entry must go before MAX and
    /// needs its own case in GetEnumFromString.
    /// </summary>
    public enum eObjName : int
    {
        None = -1,
        
        detail = 0,
        useMoneyText,
        moneyText,

        yesBtn,
        noBtn,

        result,
        resultText,
        contentText1,
        contentText2,
        contentText3,

        strengFlow,
        makeFlow,

        expBar,
        barText,
        levelText,

        makeBtn,
        makeBtnText,
        makeBtnTextShadow,

        btn_StrN,
        btn_Str,
        strOff,
        strON,
        Strdark,
        strdarkBg,
        strlockIcon,
        btnStrText,
        btnStrTextShadow,
        selected,
        strengStopBtn,
        questBtn,

        MAX
    }

    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
	{   
        // SetUpData and FindGameObject must run before any m_objectList lookup, and Pack_ID must
        // be set before UpdateStrengthenMessage uses it.
        SetUpData(iDataCenter, iAttentionData, iTargetObject);
		
        FindGameObject(ref m_objectList, iTargetObject);
        ExpBar = m_objectList[(int)eObjName.expBar].GetComponent<TeldatiaLayerDefaultBar>();
        DetailSetting = m_objectList[(int)eObjName.detail].AddComponent<EquipDetailValueSetting>();

		Pack_ID = (int)SafeManager.Instance.Get("Role_Equip_ItemSelected_PackID");

        //三角型按鈕 與 鍛造材料的 事件
        EventHandlerBtnLogic tmpBtnEvent = m_objectList[(int)eObjName.yesBtn].AddComponent<EventHandlerBtnLogic>();
        tmpBtnEvent.OnClickHandler = OnStrengthenClick;

        tmpBtnEvent = m_objectList[(int)eObjName.makeBtn].AddComponent<EventHandlerBtnLogic>();
        tmpBtnEvent.OnClickHandler = OnMakeClick;

        // Ignored while a loop is running, so the mode cannot change in the middle of one;
        // otherwise it flips the toggle, saves it and redraws it.
        m_objectList[(int)eObjName.btn_Str].AddComponent<OnButtonUpDelegateBtnLogic>().OnButtonUpHandle = ()=>
            {
                if (!isContinueStrenthening)
                {
                    isUseContinueStrenthening = !isUseContinueStrenthening;
                    DC.PlayerPrefsModule.SetBool("Role_Continue_Strengthens", isUseContinueStrenthening, true);
                    AutoStrengthenBtn(isUseContinueStrenthening);
                }
            };

        // Only clears the loop flag. A request already sent still finishes, but the result closure
        // then does not queue another one.
        m_objectList[(int)eObjName.strengStopBtn].AddComponent<OnButtonUpDelegateBtnLogic>().OnButtonUpHandle = () =>
            {
                isContinueStrenthening = false;
                IsStrengthenSet(isContinueStrenthening);
            };

        ePage = (eRolePageType)(int)SafeManager.Instance.Get("Role_Page_Type");
        // The first refresh runs only when the role page is the strengthen page.
        if (ePage == eRolePageType.StrengthenEquip)
        {
            UpdateStrengthenMessage();
        }

        m_objectList[(int)eObjName.result].transform.FindChild("Global_Background05").gameObject.SetActive(false);

        ChangeText(DC.GetGameText(eGameText.EQIP_RETURN), ref m_objectList[(int)eObjName.contentText1]);        
        ChangeText(DC.GetGameText(eGameText.GOD_MADE_SUCCESS_MONEY), ref m_objectList[(int)eObjName.contentText2]);

        m_objectList[(int)eObjName.questBtn].SetActive(DC.functionStateService.isAllWeb_Switch);
        // Paired with the removal in DoDestroy; without that removal the handler would go on
        // receiving DC messages.
        DC.OnMessageHandle += OnDCMessageHandler;
    }

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
	{
		
	}

    public void DoDestroy()
	{ 
        SafeManager.Instance.Set("Role_EquipList_Update", true);
        DC.OnMessageHandle -= OnDCMessageHandler;
    }

    /// <summary>
    /// The collider switch between btn_Str and btn_StrN decides which button receives presses. In
    /// the disabled branch, the saved toggle is forced to false and the toggle is drawn as off.
    /// </summary>
    public void UpdateAutoStrengthen() 
    {
        isUseContinueStrenthening = DC.PlayerPrefsModule.GetBool("Role_Continue_Strengthens", false, true);

        ChangeText(DC.GetGameText(eGameText.AUTO_STRENGTHEN), ref m_objectList[(int)eObjName.btnStrText]);
        ChangeText(DC.GetGameText(eGameText.AUTO_STRENGTHEN), ref m_objectList[(int)eObjName.btnStrTextShadow]);

        if (canContinueStrenthening)
        {
            isUseContinueStrenthening = DC.PlayerPrefsModule.GetBool("Role_Continue_Strengthens", false, true);
            m_objectList[(int)eObjName.btn_StrN].GetComponent<Collider>().enabled = false;
            m_objectList[(int)eObjName.btn_Str].GetComponent<Collider>().enabled = true;
            m_objectList[(int)eObjName.Strdark].SetActive(false);
            AutoStrengthenBtn(isUseContinueStrenthening);
        }
        else 
        {
            DC.PlayerPrefsModule.SetBool("Role_Continue_Strengthens", false, true);
            m_objectList[(int)eObjName.btn_StrN].GetComponent<Collider>().enabled = true;
            m_objectList[(int)eObjName.btn_Str].GetComponent<Collider>().enabled = false;
            m_objectList[(int)eObjName.Strdark].SetActive(true);
            AutoStrengthenBtn(false);
        }
    }

    /// <summary>
    /// The off graphic is shown only when the status is false; the on graphic and the selection
    /// marker are shown only when it is true.
    /// </summary>
    public void AutoStrengthenBtn(bool autoStatus) 
    {
        m_objectList[(int)eObjName.strOff].SetActive(!autoStatus);
        m_objectList[(int)eObjName.strON].SetActive(autoStatus);
        m_objectList[(int)eObjName.selected].SetActive(autoStatus);
    }
    /// <summary>
    /// Uses a strict comparison for money: a cost of 500 with 500 money counts as unaffordable.
    /// When the equip is affordable and below max level, a running loop shows the stop and no
    /// buttons and an idle one shows the yes button; in every other case only the no button is
    /// visible.
    /// </summary>
    public void IsStrengthenSet(bool isStrengthen)
    {
        if (NowEquip.enchCost < DC.money && NowEquip.equip_lv < NowEquip.detail.maxLV)
        {
            m_objectList[(int)eObjName.strengStopBtn].SetActive(isStrengthen);
            m_objectList[(int)eObjName.yesBtn].SetActive(!isStrengthen);
            m_objectList[(int)eObjName.noBtn].SetActive(isStrengthen);
        }
        else 
        {
            m_objectList[(int)eObjName.strengStopBtn].SetActive(false);
            m_objectList[(int)eObjName.yesBtn].SetActive(false);
            m_objectList[(int)eObjName.noBtn].SetActive(true);
        }
    }

    public void UpdateStrengthenMessage()
    {
        NowEquip = DC.GetEquip(Pack_ID);
        // The bar shows level divided by max level, for example 3 / 10 = 0.3. A max level of 0 or
        // below fills the bar, which avoids a division by zero.
        if (NowEquip.detail.maxLV > 0)
        {
            ExpBar.barThumb = (float)NowEquip.equip_lv / (float)NowEquip.detail.maxLV;
        }
        else
        {
            ExpBar.barThumb = 1.0f;
        }
        string tmpRank = string.Empty;
        // Ranks 0 to 9 each have their own text; any other rank falls back to the ZERO text.
        switch (NowEquip.detail.rank) 
        {
            case 0: tmpRank = DC.GetGameText(eGameText.ZERO);
                break;
            case 1: tmpRank = DC.GetGameText(eGameText.ONE_BIG);
                break;
            case 2: tmpRank = DC.GetGameText(eGameText.TWO_BIG);
                break;
            case 3: tmpRank = DC.GetGameText(eGameText.THREE_BIG);
                break;
            case 4: tmpRank = DC.GetGameText(eGameText.FOUR_BIG);
                break;
            case 5: tmpRank = DC.GetGameText(eGameText.FIVE_BIG);
                break;
            case 6: tmpRank = DC.GetGameText(eGameText.SIX_BIG);
                break;
            case 7: tmpRank = DC.GetGameText(eGameText.SEVEN_BIG);
                break;
            case 8: tmpRank = DC.GetGameText(eGameText.EIGHT_BIG);
                break;
            case 9: tmpRank = DC.GetGameText(eGameText.NINE_BIG);
                break;
            default: tmpRank = DC.GetGameText(eGameText.ZERO);
                break;
        }
        ChangeText(DC.GetGameText(eGameText.TIME_FORMAT_MINUTE, DC.GetGameText(eGameText.EVO_LEVEL), tmpRank), ref m_objectList[(int)eObjName.barText]);
        ChangeText(DC.GetGameText(eGameText.DIVIDE, NowEquip.equip_lv, NowEquip.detail.maxLV), ref m_objectList[(int)eObjName.levelText]);

        // An evolvable or fully levelled equip shows no cost or money lines, and the buttons are
        // left as they are.
        if (NowEquip.canEvo || NowEquip.equip_lv == NowEquip.detail.maxLV)
        {
            ChangeText(string.Empty, ref m_objectList[(int)eObjName.moneyText]);
            ChangeText(string.Empty, ref m_objectList[(int)eObjName.useMoneyText]);
        }
        else
        {
            // The name of this item is used as the label on the money line.
            ItemData tmpData = DC.GetItemFormSoureData(500001);
            if (NowEquip.enchCost < DC.money && NowEquip.equip_lv < NowEquip.detail.maxLV)
            {
                IsStrengthenSet(isContinueStrenthening);
                // Hides the no button again after IsStrengthenSet, which shows it while a loop
                // runs, so in the affordable case it always stays hidden.
                m_objectList[(int)eObjName.noBtn].gameObject.SetActive(false);
                ChangeText(DC.GetGameText(eGameText.ITEM_AMOUNT, tmpData.name, DC.money.ToString()), ref m_objectList[(int)eObjName.moneyText]);
            }
            else 
            {
                // Cost not below money, or level at max: the loop stops and the money amount is
                // drawn in red.
                Debug.Log("GG");
                isContinueStrenthening = false;
                IsStrengthenSet(isContinueStrenthening);
                ChangeText(DC.GetGameText(eGameText.ITEM_AMOUNT, tmpData.name, DC.GetGameText(eGameText.COLOR_RED, DC.money.ToString())), ref m_objectList[(int)eObjName.moneyText]);
            }
            ChangeText(DC.GetGameText(eGameText.ENCH_WITH_MONEY, NowEquip.enchCost.ToString()), ref m_objectList[(int)eObjName.useMoneyText]);
        }
        // The auto toggle is redrawn at the end of every refresh, and its saved value is read
        // again each time.
        UpdateAutoStrengthen();
    }

    public void SetupStrengthenDetailData()
    {
        // Does nothing if no detail panel is registered under this key.
        Evnenia_RoleEquipStrengthen_Detail tmpDetail = (Evnenia_RoleEquipStrengthen_Detail)SafeManager.Instance.Get("Role_Strengthen_Evnenia_Detail");
        if (tmpDetail != null)
        { 
            tmpDetail.SetupStrengthenDetailData();
        }
    }

    /// <summary>
    /// Closes the loading dialog, then waits 0.1 seconds plus TimeFor3D, which is 3.1 seconds with
    /// the default value, before running the closure built here.
    /// </summary>
    IEnumerator SetStrengthenResult(Equip oldEquip, Equip newEquip)
    {
        ShowResultDialog = ()=>
            {
                Result_Index++;
                TeldatiaGUIManager.Instance.Set2DCamera(true);
                if (m_objectList[(int)eObjName.result] != null)
                    m_objectList[(int)eObjName.result].SetActive(true);
                else
                    return ;

                // At max level the loop always stops. The make flow with the evolve button appears
                // only when the new equip can evolve; otherwise the strengthen flow stays and the
                // third line is cleared.
                if (newEquip.equip_lv >= newEquip.detail.maxLV)
                {
                    isContinueStrenthening = false;
                    IsStrengthenSet(isContinueStrenthening);
                    ChangeText(DC.GetGameText(eGameText.ENCH_LEVEL_FULL), ref m_objectList[(int)eObjName.resultText]);
                    if (newEquip.canEvo)
                    {
                        m_objectList[(int)eObjName.makeFlow].SetActive(true);
                        m_objectList[(int)eObjName.strengFlow].SetActive(false);
                        ChangeText(DC.GetGameText(eGameText.CAN_EVO_EQUIP), ref m_objectList[(int)eObjName.contentText3]);
                        ChangeText(DC.GetGameText(eGameText.GO_TO_EVO), ref m_objectList[(int)eObjName.makeBtnText]);
                        ChangeText(DC.GetGameText(eGameText.GO_TO_EVO), ref m_objectList[(int)eObjName.makeBtnTextShadow]);
                    }
                    else 
                    {
                        m_objectList[(int)eObjName.strengFlow].SetActive(true);
                        m_objectList[(int)eObjName.makeFlow].SetActive(false);
                        ChangeText(string.Empty, ref m_objectList[(int)eObjName.contentText3]);
                    }
                }
                else
                {
                    ChangeText(DC.GetGameText(eGameText.ENCH_RESULT), ref m_objectList[(int)eObjName.resultText]);
                    ChangeText(string.Empty, ref m_objectList[(int)eObjName.contentText3]);
                    // The next request is sent before the refresh below. This works because the
                    // success handler has already cleared isStrenthening.
                    if (isContinueStrenthening)
                    {
                        DoStrengthen();
                    }
                }

                ChangeText(DC.GetGameText(eGameText.ENCH_PROPERTY_RESULT, DC.GetGameText(eGameText.ENCH_LEVEL), oldEquip.equip_lv.ToString(), newEquip.equip_lv.ToString()), ref m_objectList[(int)eObjName.contentText1]);
                // The stat label comes from the part of NowEquip, which is still the equip loaded
                // before the refresh below.
                string tmpString = GetMainTypeString((eItemType)NowEquip.equip_parts);
                ChangeText(DC.GetGameText(eGameText.ENCH_PROPERTY_RESULT, tmpString, oldEquip.equipValue, newEquip.equipValue), ref m_objectList[(int)eObjName.contentText2]);

                UpdateStrengthenMessage();
                SetupStrengthenDetailData();

                Evnenia_RoleEquipStrengthen_Detail tmpDetail = (Evnenia_RoleEquipStrengthen_Detail)SafeManager.Instance.Get("Role_Strengthen_Evnenia_Detail");
                // Undoes the ShowEmptyCollider call made in DoStrengthen.
                if (tmpDetail != null)
                    tmpDetail.HideEmptyCollider();
            };

        int tmpIndex = Result_Index;

        DC.GetDialogController().CloseLoading();

        yield return new WaitForSeconds(0.1f);
        yield return new WaitForSeconds(TimeFor3D);

        // A newer result that has already shown its dialog changes Result_Index, so this stale
        // wait shows nothing. Nulling the field afterwards keeps the closure from running twice.
        if (ShowResultDialog != null && tmpIndex == Result_Index)
        {
            ShowResultDialog();
            ShowResultDialog = null;
        }
    }

    /// <summary>
    /// The sign of compareValue picks the format: a positive value such as (10, 5) uses the good
    /// text, zero returns only the old value, and a negative value uses the bad text.
    /// </summary>
    protected string CompareGoodOrBad(int oldValue, int compareValue)
    {
        if (compareValue > 0)
        {
            return DC.GetGameText(eGameText.COMPARE_EQUIP_GOOD, oldValue, compareValue);
        }
        else if (compareValue == 0)
        {
            return oldValue.ToString();
        }
        else 
        {
            return DC.GetGameText(eGameText.COMPARE_EQUIP_BAD, oldValue, compareValue);
        }
    }
	
    /// <summary>
    /// Copies the toggle into the loop flag, so a single click with auto turned on keeps sending
    /// requests. A second click during a loop does nothing.
    /// </summary>
    public void OnStrengthenClick(int iValue)
    {
        if (isStrenthening)
        {
            return;
        }

        if (!isContinueStrenthening)
        {
            isContinueStrenthening = isUseContinueStrenthening;
            DoStrengthen();
        }
    }

    public void DoStrengthen()
    {
        // A player level below the required level shows a dialog, stops the loop and returns
        // before anything is sent.
        if (NowEquip.enchData.roleLevelLimit > DC.playerLevel)
        {
            DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.MSG_T_EQUIPSTRENGTH), DC.GetGameText(eGameText.MSG_C_EQUIPSTRENGTH), DC.GetGameText(eGameText.CONFIRM));
            isContinueStrenthening = false;
            IsStrengthenSet(isContinueStrenthening);
            return ;
        }

        var tmpRoleEquipPage = (Evnenia_RoleEquipStrengthen_Detail)SafeManager.Instance.Get("Role_Strengthen_Evnenia_Detail");
        // With no detail panel the request is dropped, and isStrenthening stays false.
        if (tmpRoleEquipPage == null)
            return;

        
        // Set before the command is sent, so repeated clicks cannot send a second request until a
        // reply message arrives.
        isStrenthening = true;

        // The empty collider stays up until the result closure or the failure branch hides it
        // again.
        tmpRoleEquipPage.ShowEmptyCollider();
        var aaa = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 8);
        string hintString = aaa == null ? string.Empty : aaa.context;
        DC.GetDialogController().ShowLoading(hintString);
        // The command is named by the full type name of GUIStrengthens_EnchEquip.
        ExceCommand(typeof(GUIStrengthens_EnchEquip).ToString());
    }

    void OnMakeClick(int iValue)
    {
        // Swaps the detail page from its strengthen part to its make part.
        Evnenia_RoleEquipStrengthen_Detail tmpRoleEquip = (Evnenia_RoleEquipStrengthen_Detail)SafeManager.Instance.Get("Role_Strengthen_Evnenia_Detail");
        tmpRoleEquip.HideStrengthenPart();
        tmpRoleEquip.ShowMakePart();
    }

    void OnDCMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
        if (iMsgCode == ((int)eMsgType.MsgEquipStrengthen_Success))
        {
            // The success payload is [0] critical flag, [1] old equip, [2] new equip and [3] an
            // sbyte passed to the animation.
            bool iCritical = (bool)iObject[0];
            if (iCritical)
            {
                PlaySE(Sound_Strengthen_Critical);
            }
            else
            {
                PlaySE(Sound_Strengthen_Normal);
            }
            Evnenia_RoleEquipStrengthen_Detail tmpDetail = (Evnenia_RoleEquipStrengthen_Detail)SafeManager.Instance.Get("Role_Strengthen_Evnenia_Detail");
            TimeFor3D = tmpDetail.ShowStrengthenAnim(iCritical, (sbyte)iObject[3]);
            Equip obj1 = (Equip)iObject[1];
            Equip obj2 = (Equip)iObject[2];
            TeldatiaThread.Start(SetStrengthenResult(obj1, obj2));
			// Cleared as soon as the message arrives, before the delayed result runs, so the
			// loop's next DoStrengthen is accepted.
			isStrenthening = false;
        }
        else if (iMsgCode == ((int)eMsgType.MsgEquipStrengthen_Failed))
        {
            // On failure the panel is refreshed, the empty collider is hidden and any loop is
            // stopped.
            DC.GetDialogController().CloseLoading();
            UpdateStrengthenMessage();
            SetupStrengthenDetailData();

            Evnenia_RoleEquipStrengthen_Detail tmptmp = (Evnenia_RoleEquipStrengthen_Detail)SafeManager.Instance.Get("Role_Strengthen_Evnenia_Detail");
            if (tmptmp == null)
                return;
            
            tmptmp.HideEmptyCollider();

            isStrenthening = false;
            isContinueStrenthening = false;
            IsStrengthenSet(isContinueStrenthening);
        }
        else if (iMsgCode == ((int)eMsgType.MsgEquipStrengthen_MakeSuccess))
        {
            // After a successful make the strengthen flow returns, the result panel closes and its
            // text lines are cleared.
            m_objectList[(int)eObjName.strengFlow].SetActive(true);
            m_objectList[(int)eObjName.makeFlow].SetActive(false);
            m_objectList[(int)eObjName.result].SetActive(false);

            ChangeText(string.Empty, ref m_objectList[(int)eObjName.contentText1]);
            ChangeText(string.Empty, ref m_objectList[(int)eObjName.contentText2]);
            ChangeText(string.Empty, ref m_objectList[(int)eObjName.contentText3]);
            UpdateStrengthenMessage();
        }
    }        

    /// <summary>
    /// Only weapon, armor and blood jade have a stat label; any other part gives an empty string.
    /// </summary>
    string GetMainTypeString(eItemType iPart)
    {
        string tmpString = string.Empty;

        switch (iPart)
        {
            case eItemType.Weapon: tmpString = DC.GetGameText(eGameText.ATK); 
                break;
            case eItemType.Armor: tmpString = DC.GetGameText(eGameText.DEF);
                break;
            case eItemType.BloodJade: tmpString = DC.GetGameText(eGameText.HP);
                break;
            default: break;
        }

        return tmpString;
    }

    /// <summary>
    /// Several child names differ from their enum names: "L_Role_StrengData" maps to detail, the
    /// "streng" buttons to yesBtn and noBtn, and "Global_QBtn" to questBtn. Any unknown name
    /// returns None.
    /// </summary>
    protected override int GetEnumFromString(string inStr)
    {
        switch (inStr)
        {
            case "L_Role_StrengData": return (int)eObjName.detail;
            case "useMoneyText": return (int)eObjName.useMoneyText;        
            case "moneyText": return (int)eObjName.moneyText;
            case "strengYesBtn": return (int)eObjName.yesBtn;
            case "strengNoBtn": return (int)eObjName.noBtn;
            case "result": return (int)eObjName.result;
            case "resultText": return (int)eObjName.resultText;
            case "contentText1": return (int)eObjName.contentText1;
            case "contentText2": return (int)eObjName.contentText2;
            case "contentText3": return (int)eObjName.contentText3;
            case "strengFlow": return (int)eObjName.strengFlow;
            case "makeFlow": return (int)eObjName.makeFlow;
            case "expBar": return (int)eObjName.expBar;
            case "barText": return (int)eObjName.barText;
            case "levelText": return (int)eObjName.levelText;
            case "makeBtn": return (int)eObjName.makeBtn;
            case "makeBtnText": return (int)eObjName.makeBtnText;
            case "makeBtnTextShadow": return (int)eObjName.makeBtnTextShadow;
            case "btn_StrN": return (int)eObjName.btn_StrN;
            case "btn_Str": return (int)eObjName.btn_Str;
            case "strOff": return (int)eObjName.strOff;
            case "strON": return (int)eObjName.strON;
            case "Strdark": return (int)eObjName.Strdark;
            case "strdarkBg": return (int)eObjName.strdarkBg;
            case "strlockIcon": return (int)eObjName.strlockIcon;
            case "btnStrText": return (int)eObjName.btnStrText;
            case "btnStrTextShadow": return (int)eObjName.btnStrTextShadow;
            case "selected": return (int)eObjName.selected;
            case "strengStopBtn": return (int)eObjName.strengStopBtn;
            case "Global_QBtn": return (int)eObjName.questBtn;
                
            default:
                return (int)eObjName.None;
        }
    }
}
