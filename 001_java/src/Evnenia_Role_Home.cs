/*
 * Drives the partner home screen, which offers five sub-function buttons: equipment, skill,
 * line-up, equipment strengthening and partner view. Each has a second "N" button whose collider
 * is on only while that function is locked. DoStart finds the child objects, lets SetBtnLock
 * choose which button of each pair takes clicks, and gives every button a command and a click
 * handler. It then sets the training, strengthen and new-partner tips. A click on an unlocked
 * button stores the page type in SafeManager and clears that function's tip light through
 * RemoveTipLight, which depends on the list SetBtnLock fills. Between DoStart's subscription and
 * DoDestroy's removal, DC data messages re-run the tip checks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Evnenia_Role_Home : Evnenia_Base_Display, IDataCenterAdhesives
{
    /// <summary>
    /// Slots of m_objectList: MAX gives an array of 12, and None (-1) lies outside it. Each
    /// function has a plain button and an N button; SetBtnLock enables the collider of exactly one
    /// of the two.
    /// </summary>
    public enum eObjName
    {
        None = -1

        , title
        , titleShadow

        , btn_EquipN
        , btn_Equip

        , btn_GiftN
        , btn_Gift

        , btn_MakeN
        , btn_Make

        , btn_StrengthensN
        , btn_Strengthens

        , btn_ViewN
        , btn_View

        , MAX,
    }

    //部件物件
    private GameObject[] m_objectList = new GameObject[(int)eObjName.MAX];
    //需要加新功能按鍵光效的子功能清單
    private ArrayList m_tipLight_func = new ArrayList();
    /// <summary>
    /// Child names looked up under the buttons: the dark overlay shown while a function is locked,
    /// the tip light shown while the function is still in homePageService's PlayerPrefs list, and
    /// the tag searched under btn_View in CheckNewPartnerTag.
    /// </summary>
    private const string DarkObjectName = "dark";
    private const string tipLightName = "tipLight";
    private const string tipNew = "new";

    //訓練師訓練提示
    private GameObject m_train_tip;
    //裝備強化提示
    private GameObject m_Strengthens_tip;

    //延慎技能
    private int DEFAULT_SKILL_INDEX = 0;

    private bool isLockTiping = false;

    #region 進入顯示
    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        //基本初始資料設定
        SetUpData(iDataCenter, string.Empty, null);
        // Every m_objectList index used below assumes FindGameObject found that child under
        // iTargetObject.
        FindGameObject(ref m_objectList, iTargetObject);

        //功能名稱
        UnlockFunctionData functionData = DC.GetSubFunctionData(eSubFunction.Partner);
        // The title and its shadow both show the Partner sub-function name.
        ChangeText(functionData.name, ref m_objectList[(int)eObjName.titleShadow], false);
        ChangeText(functionData.name, ref m_objectList[(int)eObjName.title], false);

        //取得功能解鎖資訊
        SetBtnLock();
        
        //設定子功能指令
        m_objectList[(int)eObjName.btn_Equip].GetComponent<ButtonExternBase>().SetCommand(typeof(UI_Global_Role_Equip).ToString());
        // Each unlocked button gets a GUI command type name as its command; btn_Make is bound to
        // the line-up option command, not to a role command.
        m_objectList[(int)eObjName.btn_Gift].GetComponent<ButtonExternBase>().SetCommand(typeof(UI_Global_Role_Gift).ToString());
        m_objectList[(int)eObjName.btn_Make].GetComponent<ButtonExternBase>().SetCommand(typeof(UI_Global_Option_LineUp).ToString());
        m_objectList[(int)eObjName.btn_Strengthens].GetComponent<ButtonExternBase>().SetCommand(typeof(UI_Global_Role_Strengthens).ToString());
        m_objectList[(int)eObjName.btn_View].GetComponent<ButtonExternBase>().SetCommand(typeof(UI_Global_Role_View).ToString());

        //設定進入子功能時的執行身份
        EventHandlerBtnLogic eventBtn_Equip = m_objectList[(int)eObjName.btn_Equip].AddComponent<EventHandlerBtnLogic>();
        // Handlers are attached as newly added EventHandlerBtnLogic components, so DoStart must
        // run only once per button object; a second run would add a second component.
        eventBtn_Equip.OnClickHandler = new EventHandlerBtnLogic.delOnClick(OnEquipClick);

        EventHandlerBtnLogic eventBtn_Gift = m_objectList[(int)eObjName.btn_Gift].AddComponent<EventHandlerBtnLogic>();
        eventBtn_Gift.OnClickHandler = new EventHandlerBtnLogic.delOnClick(OnGiftClick);

        EventHandlerBtnLogic eventBtn_Make = m_objectList[(int)eObjName.btn_Make].AddComponent<EventHandlerBtnLogic>();
        eventBtn_Make.OnClickHandler = new EventHandlerBtnLogic.delOnClick(OnEquipMake);

        EventHandlerBtnLogic eventBtn_Strengthens = m_objectList[(int)eObjName.btn_Strengthens].AddComponent<EventHandlerBtnLogic>();
        eventBtn_Strengthens.OnClickHandler = new EventHandlerBtnLogic.delOnClick(OnEquipStrengthens);

        EventHandlerBtnLogic eventBtn_View = m_objectList[(int)eObjName.btn_View].AddComponent<EventHandlerBtnLogic>();
        eventBtn_View.OnClickHandler = new EventHandlerBtnLogic.delOnClick(OnRoleView);

        //設定進入子功能(未解鎖)時的執行
        EventHandlerBtnLogic eventBtnN_Equip = m_objectList[(int)eObjName.btn_EquipN].AddComponent<EventHandlerBtnLogic>();
        // The N buttons get their own handlers, which run instead of the sub-function entry while
        // the function is locked.
        eventBtnN_Equip.OnClickHandler = new EventHandlerBtnLogic.delOnClick(OnEquipClickN);

        EventHandlerBtnLogic eventBtnN_Gift = m_objectList[(int)eObjName.btn_GiftN].AddComponent<EventHandlerBtnLogic>();
        eventBtnN_Gift.OnClickHandler = new EventHandlerBtnLogic.delOnClick(OnGiftClickN);

        EventHandlerBtnLogic eventBtnN_Make = m_objectList[(int)eObjName.btn_MakeN].AddComponent<EventHandlerBtnLogic>();
        eventBtnN_Make.OnClickHandler = new EventHandlerBtnLogic.delOnClick(OnEquipMakeN);

        EventHandlerBtnLogic eventBtnN_Strengthens = m_objectList[(int)eObjName.btn_StrengthensN].AddComponent<EventHandlerBtnLogic>();
        eventBtnN_Strengthens.OnClickHandler = new EventHandlerBtnLogic.delOnClick(OnEquipStrengthensN);

        EventHandlerBtnLogic eventBtnN_View = m_objectList[(int)eObjName.btn_ViewN].AddComponent<EventHandlerBtnLogic>();
        eventBtnN_View.OnClickHandler = new EventHandlerBtnLogic.delOnClick(OnRoleViewN);

        //教學設定
        this.AddComponent<Evnenia_Global_Tutorial_Btn>(m_objectList[(int)eObjName.btn_Equip]);
        this.AddComponent<Evnenia_Global_Tutorial_Btn>(m_objectList[(int)eObjName.btn_Gift]);
        this.AddComponent<Evnenia_Global_Tutorial_Btn>(m_objectList[(int)eObjName.btn_Make]);
        this.AddComponent<Evnenia_Global_Tutorial_Btn>(m_objectList[(int)eObjName.btn_Strengthens]);
        this.AddComponent<Evnenia_Global_Tutorial_Btn>(m_objectList[(int)eObjName.btn_View]);

        // Shows the player info bar and the global buttons; OnEquipStrengthens sends the same two
        // commands with false before the strengthen page opens.
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_OpenOrClosePlayerInfo).ToString(), new object[] { true });
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_OpenOrCloseGlobalButton).ToString(), new object[] { true });
        
        //紀錄左上道具顯示
        SafeManager.Instance.Set("Global_Order_Type", enumOrderType.Equip);

        // Tutorial Tut_030 starts only when PartnerExpTutorial is still flagged new and PartnerExp
        // is already usable; the two nulls fill the remaining message arguments.
        if (DC.IsFunctionNew(eSubFunction.PartnerExpTutorial) && DC.CanUseSubFunction(eSubFunction.PartnerExp))
        {
            //教學-進入訓練師
            TeldatiaModuleManager.Instance.SendMessage(typeof(GUITutorialsModule).ToString(), (int)GUITutorialsMessage.Start, new object[] { new Tutorials[] { Tutorials.Tut_030 }, null, null });
        }

        // Each tip is a child named "tip" under its button. Both must be found before the checks
        // below and before the DC subscription, because the message handler calls the same checks.
        m_train_tip = m_objectList[(int)eObjName.btn_Gift].transform.FindChild("tip").gameObject;
        m_Strengthens_tip = m_objectList[(int)eObjName.btn_Strengthens].transform.FindChild("tip").gameObject;
        CheckShowTrainTip();
        CheckShowStrengthensTip();
        CheckNewPartnerTag();

        // May switch straight to a list view if a battle-loss flag was left set in SafeManager.
        CheckFightLoseTutorial();

        // Subscribed last, so handler calls always find the tip objects assigned. DoDestroy
        // removes it; the two must stay paired, or later DC messages would still reach this
        // display.
        DC.OnMessageHandle += OnDCMessageHandler;
    }
    #endregion

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
    }

    public void DoDestroy()
    {
        DC.OnMessageHandle -= OnDCMessageHandler;
    }
    #region 進入子功能
    /// <summary>
    /// Each entry handler records which role page to open in "Role_Page_Type"; Evnenia_Role_Tutorial
    /// reads this key later to choose its title and URL.
    /// </summary>
    private void OnEquipClick(int iValue)
    {
        SafeManager.Instance.Set("Role_Page_Type", eRolePageType.Equip);
        // Clears the equipment tip light on the first click in this display; see RemoveTipLight.
        RemoveTipLight(eSubFunction.PartnerEquip, (int)eObjName.btn_Equip);
    }
    private void OnEquipClickN(int iValue)
    {
        // Builds the unlock hint from UNLOCK_TIP_INFO with two game-text arguments; each locked
        // handler passes its own pair in its own order. The player info module shows the text
        // through SHOW_TIP.
        string tempStr = DC.GetGameText(eGameText.UNLOCK_TIP_INFO,
            new object[] { DC.GetGameText(eGameText.ONE), DC.GetGameText(eGameText.TWO) });

        TeldatiaModuleManager.Instance.SendMessage(typeof(Evnenia_Global_PlayerInfo).ToString(), (int)eDataPlanePlayerInfo.SHOW_TIP, new object[] { tempStr });
    }

    private void OnGiftClick(int iValue)
    {
        SafeManager.Instance.Set("Role_Page_Type", eRolePageType.Skill);
        RemoveTipLight(eSubFunction.PartnerSkill, (int)eObjName.btn_Gift);
    }
    private void OnGiftClickN(int iValue)
    {
        string tempStr = DC.GetGameText(eGameText.UNLOCK_TIP_INFO,
            new object[] { DC.GetGameText(eGameText.TWO), DC.GetGameText(eGameText.ONE) });

        TeldatiaModuleManager.Instance.SendMessage(typeof(Evnenia_Global_PlayerInfo).ToString(), (int)eDataPlanePlayerInfo.SHOW_TIP, new object[] { tempStr });
    }

    private void OnEquipMake(int iValue)
    {
        SafeManager.Instance.Set("Role_Page_Type", eRolePageType.BattleArray);
        RemoveTipLight(eSubFunction.BattleArray, (int)eObjName.btn_Make);
    }
    private void OnEquipMakeN(int iValue)
    {

    }

    private void CheckFightLoseTutorial()
    { 
        // ContainsKey is checked first so an absent flag is never read and cast to bool. Each flag
        // is reset to false after its view change, so each branch runs once per set flag. If both
        // flags are set, both ChangeView calls run and the equipment one comes last.
        if(SafeManager.Instance.ContainsKey("UI_Role_Gift") && (bool)SafeManager.Instance.Get("UI_Role_Gift"))
        {//戰敗分支教學
            TeldatiaGUIManager.Instance.ChangeView("TListView", string.Empty, string.Empty, "Role", "V_Role_List_TListView", false, false);
            SafeManager.Instance.Set("UI_Role_Gift", false);
        }
        
        if(SafeManager.Instance.ContainsKey("UI_Role_EquipMent") && (bool)SafeManager.Instance.Get("UI_Role_EquipMent"))
        {
            TeldatiaGUIManager.Instance.ChangeView("TChooseView", string.Empty, string.Empty, "Role", "V_Role_List_TChooseView", false, false);
            SafeManager.Instance.Set("UI_Role_EquipMent", false);
        }
    }
    
    private void OnEquipStrengthens(int iValue)
    {
        SafeManager.Instance.Set("Role_Page_Type", eRolePageType.StrengthenEquip);

        // Hides the player info bar and global buttons that DoStart showed.
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_OpenOrClosePlayerInfo).ToString(), new object[] { false });
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_OpenOrCloseGlobalButton).ToString(), new object[] { false });

        // Drops any item selection stored under this key before the strengthen page opens.
        SafeManager.Instance.Remove("Role_Equip_ItemSelected_PackID");

        RemoveTipLight(eSubFunction.EquipEnch, (int)eObjName.btn_Strengthens);
    }
    private void OnEquipStrengthensN(int iValue)
    {
        string tempStr = DC.GetGameText(eGameText.UNLOCK_TIP_INFO,
            new object[] { DC.GetGameText(eGameText.TWO), DC.GetGameText(eGameText.FOUR) });

        TeldatiaModuleManager.Instance.SendMessage(typeof(Evnenia_Global_PlayerInfo).ToString(), (int)eDataPlanePlayerInfo.SHOW_TIP, new object[] { tempStr });
    }

    private void OnRoleView(int iValue)
    {
        SafeManager.Instance.Set("Role_Page_Type", eRolePageType.Review);
        RemoveTipLight(eSubFunction.PartnerDisplay, (int)eObjName.btn_View);
    }
    private void OnRoleViewN(int iValue)
    {

    }
    #endregion

    #region 功能函式

    /// <summary>
    /// Acts only while eFunc is still in m_tipLight_func: it removes the function from
    /// homePageService's PlayerPrefs list and from m_tipLight_func, then hides the button's tip
    /// light. SetBtnLock adds all five functions whether or not their light is on. So the first
    /// click on each unlocked button does this even when the light was already off, and later
    /// clicks in the same display do nothing.
    /// </summary>
    private void RemoveTipLight(eSubFunction eFunc, int iObjIndex)
    {
        if (m_tipLight_func.Contains(eFunc))
        {//將此功能移出未讀取的功能清單中
            DC.homePageService.removeSubFunctionListInPlayerPrefs(eFunc);
            m_tipLight_func.Remove(eFunc);
            m_objectList[iObjIndex].transform.Find(tipLightName).gameObject.SetActive(false);
        }
    }

    private void SetBtnLock()
    {
        // Handles one button pair. When the function is usable, the dark overlay hides, the plain
        // button's collider turns on and the N button's turns off; when locked it is the reverse.
        // The tip light shows only if the function is usable and still in the PlayerPrefs list.
        // Example: with PartnerSkill locked, the overlay is on, btn_Gift's collider is off,
        // btn_GiftN's collider is on and the light is off.
        System.Action<eObjName, eSubFunction, eObjName> action = (eObjName iEObjName, eSubFunction iESubFunc, eObjName iNoObjName) =>
        {
            bool b = DC.CanUseSubFunction(iESubFunc);
            m_objectList[(int)iEObjName].transform.Find(DarkObjectName).gameObject.SetActive(!b);
            m_objectList[(int)iEObjName].GetComponent<BoxCollider>().enabled = b;
            m_objectList[(int)iNoObjName].GetComponent<BoxCollider>().enabled = !b;
            m_objectList[(int)iEObjName].transform.Find(tipLightName).gameObject.SetActive(b && DC.homePageService.isSubFunctionInPlayerPrefs(iESubFunc));
            m_tipLight_func.Add(iESubFunc);
            return;
        };

        action(eObjName.btn_Equip, eSubFunction.PartnerEquip, eObjName.btn_EquipN);
        action(eObjName.btn_Gift, eSubFunction.PartnerSkill, eObjName.btn_GiftN);
        action(eObjName.btn_Strengthens, eSubFunction.EquipEnch, eObjName.btn_StrengthensN);
        action(eObjName.btn_View, eSubFunction.PartnerDisplay, eObjName.btn_ViewN);
        action(eObjName.btn_Make, eSubFunction.BattleArray, eObjName.btn_MakeN);
    }

    /// <summary>
    /// Shows the training tip when at least one partner with an id above zero has not filled its
    /// first skill's experience and holds at least one of any of its three gift items. Example: a
    /// partner at 40 of 100 exp holding 2 of its gift2 item shows the tip, and the loop stops
    /// there. A partner at 100 of 100 is skipped whatever it holds. While PartnerSkill is locked,
    /// the tip is hidden.
    /// </summary>
    private void CheckShowTrainTip()
    {
        if (DC.CanUseSubFunction(eSubFunction.PartnerSkill))
        {//解鎖該功能，方可顯示
            bool isShow = false;
            foreach (Partner i_p in DC.partners)
            {
                if (0 >= i_p.partner_id) continue;
                //有道具可供提昇時
                if (i_p.partnerSkill[DEFAULT_SKILL_INDEX].skill_exp >= i_p.baseSkill[DEFAULT_SKILL_INDEX].maxEXP) continue;//等於上限

                Item item = DC.GetItem(i_p.detail.gift1.itemID);
                if (null != item && item.amount > 0)
                {
                    isShow = true;
                    break;
                }

                item = DC.GetItem(i_p.detail.gift2.itemID);
                if (null != item && item.amount > 0)
                {
                    isShow = true;
                    break;
                }

                item = DC.GetItem(i_p.detail.gift3.itemID);
                if (null != item && item.amount > 0)
                {
                    isShow = true;
                    break;
                }
            }
            m_train_tip.SetActive(isShow);
        }
        else
        {
            m_train_tip.SetActive(false);
        }
    }

    private void CheckShowStrengthensTip()
    {
        if (DC.CanUseSubFunction(eSubFunction.EquipEnch))
        {
            // Equipment is fetched with the four flags combined into one mask. The tip shows if
            // any piece's enchant role level limit is at or below the player level: at player
            // level 20, limits 25 and 18 show it through the 18. An empty result leaves the tip
            // hidden. While EquipEnch is locked, this method leaves the tip as it was.
            Equip[] equips = DC.GetEquips((eDataTypeFlags.EquipNotInBAIgnoreList | eDataTypeFlags.EquipNotMasterPartnerEquip |
                                       eDataTypeFlags.EquipNotInBA | eDataTypeFlags.EquipInBag), null);
            int iPlayerLevel = DC.playerLevel;
            bool isShow = false;
            for (int i = 0; i < equips.Length; i++)
            {
                if (equips[i].enchData.roleLevelLimit <= iPlayerLevel)
                {
                    isShow = true;
                    break;
                }
            }
            m_Strengthens_tip.SetActive(isShow);
        }
    }

    private void CheckNewPartnerTag()
    {
        // The true argument includes inactive children, so the tag is found even while hidden;
        // only the first child with that name is set.
        TeldatiaPlane[] planes = m_objectList[(int)eObjName.btn_View].GetComponentsInChildren<TeldatiaPlane>(true);
        for (int i = 0; i < planes.Length; i++)
        {
            if (planes[i].gameObject.name == tipNew) { planes[i].gameObject.SetActive(DC.partnerService.HasNewPartner()); break; }
        }

        //main page tip
        int iState = DC.partnerService.HasNewPartner() ? 1 : 0;
        // Passes 1 when a new partner exists and 0 otherwise, so the home page mark for
        // PartnerDisplay follows the same check as the tag above.
        DC.homePageService.SetFunctionExclamation(eSubFunction.PartnerDisplay, iState);
    }

    private void OnDCMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
        // Three data messages refresh this screen: master points re-check the training tip,
        // partner list changes re-check the new tag, and strengthening re-checks the strengthen
        // tip. Any other code is ignored.
        switch ((eDataMessage)iMsgCode)
        {
            case eDataMessage.OnMasterPoint:
                CheckShowTrainTip();
                break;
            case eDataMessage.OnPartnerList:
                CheckNewPartnerTag();
                break;
            case eDataMessage.OnStrengthen:
                CheckShowStrengthensTip();
                break;
        }
    }
    #endregion

    /// <summary>
    /// Maps each child name to the eObjName slot of the same name; any other name returns None
    /// (-1), which has no slot in m_objectList.
    /// </summary>
    protected override int GetEnumFromString(string inStr)
    {
        switch (inStr)
        {
            case "title":
                return (int)eObjName.title;

            case "titleShadow":
                return (int)eObjName.titleShadow;

            case "btn_Equip":
                return (int)eObjName.btn_Equip;

            case "btn_Gift":
                return (int)eObjName.btn_Gift;

            case "btn_Make":
                return (int)eObjName.btn_Make;

            case "btn_Strengthens":
                return (int)eObjName.btn_Strengthens;

            case "btn_View":
                return (int)eObjName.btn_View;

            case "btn_EquipN":
                return (int)eObjName.btn_EquipN;

            case "btn_GiftN":
                return (int)eObjName.btn_GiftN;

            case "btn_MakeN":
                return (int)eObjName.btn_MakeN;

            case "btn_StrengthensN":
                return (int)eObjName.btn_StrengthensN;

            case "btn_ViewN":
                return (int)eObjName.btn_ViewN;
        }
        return (int)eObjName.None;
    }
}
