/*
 * Builds the soul home menu: DoStart finds the named child objects, then gives five function
 * buttons a command, a saved page index, a tutorial hook and a shared click handler. It then sets
 * lock state, tip lights and a draw-count badge from the data center. Each click handler gets one
 * packed int: the low byte is the sub-function and the next byte is the button's slot in
 * m_objectList. CheckLockState fills m_tipLight_func and OnSoulBtnClick drains it. DoStart
 * subscribes to data center messages so that draw updates refresh the badge, and DoDestroy removes
 * that subscription.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Evnenia_Soul_Home : Evnenia_Base_Display, IDataCenterAdhesives
{
    /// <summary>
    /// Slot indexes into m_objectList, which MAX sizes; GetEnumFromString maps child object names
    /// to them. A button's ordinal is also packed into the second byte of its EnterValue, so
    /// reordering members changes which slot OnSoulBtnClick reads. Each N member is the locked
    /// counterpart of the matching button.
    /// </summary>
    public enum eObjName
    {
        None = -1,
        helperIcon,
        helper_top,
        tittle,
        tittleShadow,

        btn_Card,
        btn_Equip,
        btn_StartWake,
        btn_ComboSkill,

        btn_CardN,
        btn_EquipN,
        btn_StartWakeN,
        btn_ComboSkillN,

        btn_CardCollect,
        btn_CardCollectN,

        MAX
    };

    /// <summary>
    /// Child names looked up under each button: the overlay shown while the function is locked, and
    /// the highlight shown while the function is still flagged in player prefs.
    /// </summary>
    private const string DarkName = "dark";
    private const string tipLight = "tipLight";
    protected GameObject[] m_objectList = new GameObject[(int)eObjName.MAX];
    /// <summary>
    /// Draw-count badge, the "tip" child of btn_Card, found lazily and cached by UpdateNewState.
    /// </summary>
    private GameObject tipStoneAmount;
    /// <summary>
    /// Compared with the current draw count in UpdateNewState, which skips its refresh when the two
    /// match.
    /// </summary>
    private int stoneAmount = -1;


    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        setPlayInfoAndGlobalButtonOpenOrClose(Switch.Open);
        // iDataCenter must implement IDataForGUI; otherwise dc is null and the GetSubFunctionData
        // call below throws.
        var dc = iDataCenter as IDataForGUI;
        SetUpData(iDataCenter, iAttentionData, iTargetObject);
        // Recreating the array drops object references left from an earlier DoStart before
        // FindGameObject fills the slots again.
        m_objectList = new GameObject[(int)eObjName.MAX];
        FindGameObject(ref m_objectList, iTargetObject);

        CheckFightLoseTutorial();

        // Stores the Soul order type under the shared SafeManager key "Global_Order_Type".
        SafeManager.Instance.Set("Global_Order_Type", enumOrderType.Soul);
        var lockdata = dc.GetSubFunctionData(eSubFunction.JyuHun);
        ChangeText(lockdata.name, ref m_objectList[(int)eObjName.tittle]);
        ChangeText(lockdata.name, ref m_objectList[(int)eObjName.tittleShadow]);

        //btn
        m_objectList[(int)eObjName.btn_Card].GetComponent<ButtonExternBase>().SetCommand(typeof(UI_Global_Soul_Draw).ToString());
        m_objectList[(int)eObjName.btn_Equip].GetComponent<ButtonExternBase>().SetCommand(typeof(UI_Global_Soul_Equip).ToString());
        m_objectList[(int)eObjName.btn_StartWake].GetComponent<ButtonExternBase>().SetCommand(typeof (UI_Global_Soul_WakeUp).ToString());
        m_objectList[(int)eObjName.btn_ComboSkill].GetComponent<ButtonExternBase>().SetCommand(typeof(UI_Global_Soul_Combo).ToString());
        m_objectList[(int)eObjName.btn_CardCollect].GetComponent<ButtonExternBase>().SetCommand(typeof(UI_Global_Soul_Collect).ToString());
        //Icon Load
        GameObject[] iconList = new GameObject[] {m_objectList[(int) eObjName.helperIcon] };
        var npc_data = DC.LoadSourceData<NpcData>();
        // ChangeIconList runs as a coroutine. When it finishes, its callback writes the loaded
        // icon back into the helperIcon slot, so code that reads that slot earlier still sees the
        // original object.
        TeldatiaThread.Start(ChangeIconList(new string[] { npc_data[4].assetID }, iconList, true, () =>
                                                                                             {
                                                                                                 m_objectList[(int)eObjName.helperIcon] = iconList[0];
                                                                                             }));

        // Page indexes saved under "Soul_Page_Type" are 0 for card, 1 for equip, 2 for wake and 4
        // for combo; the collect button gets no saved index.
        SaveDataBtnLogic com = m_objectList[(int)eObjName.btn_Card].AddComponent<SaveDataBtnLogic>();
        com.saveType = "Soul_Page_Type";
        com.saveInt = 0;
        com = m_objectList[(int)eObjName.btn_Equip].AddComponent<SaveDataBtnLogic>();
        com.saveType = "Soul_Page_Type";
        com.saveInt = 1;
        com = m_objectList[(int)eObjName.btn_StartWake].AddComponent<SaveDataBtnLogic>();
        com.saveType = "Soul_Page_Type";
        com.saveInt = 2;
        com = m_objectList[(int)eObjName.btn_ComboSkill].AddComponent<SaveDataBtnLogic>();
        com.saveType = "Soul_Page_Type";
        com.saveInt = 4;

        // Reuses an EventHandlerBtnLogic already on the object instead of adding a second one.
        var getIDFunc = new System.Func<GameObject, EventHandlerBtnLogic>((GameObject iObj) =>
                                                                          {
                                                                              var sdb = iObj.GetComponent<EventHandlerBtnLogic>();
                                                                              return sdb != null ? sdb : iObj.AddComponent<EventHandlerBtnLogic>();
                                                                          });

        AddComponent<Evnenia_Global_Tutorial_Btn>(m_objectList[(int)eObjName.btn_Card]);
        AddComponent<Evnenia_Global_Tutorial_Btn>(m_objectList[(int)eObjName.btn_Equip]);
        AddComponent<Evnenia_Global_Tutorial_Btn>(m_objectList[(int)eObjName.btn_StartWake]);
        AddComponent<Evnenia_Global_Tutorial_Btn>(m_objectList[(int)eObjName.btn_ComboSkill]);
        AddComponent<Evnenia_Global_Tutorial_Btn>(m_objectList[(int)eObjName.btn_CardCollect]);

        //Click
        var evth = getIDFunc(m_objectList[(int) eObjName.btn_Card]);
        evth.OnClickHandler = OnSoulBtnClick;
        // Packs sub-function and slot together. btn_Card has ordinal 4, so EnterValue is DrawCard
        // + 1024; for btn_CardCollect, ordinal 12, it is CardCollect + 3072. Decoding with & 0xFF
        // works only while each eSubFunction value fits in 0 to 255.
        evth.EnterValue = (int)eSubFunction.DrawCard + ((int)eObjName.btn_Card << 8);
        evth = getIDFunc(m_objectList[(int)eObjName.btn_Equip]);
        evth.OnClickHandler = OnSoulBtnClick;
        evth.EnterValue = (int)eSubFunction.CardEquip + ((int)eObjName.btn_Equip << 8);
        evth = getIDFunc(m_objectList[(int)eObjName.btn_StartWake]);
        evth.OnClickHandler = OnSoulBtnClick;
        evth.EnterValue = (int)eSubFunction.CardActive + ((int)eObjName.btn_StartWake << 8);
        evth = getIDFunc(m_objectList[(int)eObjName.btn_ComboSkill]);
        evth.OnClickHandler = OnSoulBtnClick;
        evth.EnterValue = (int)eSubFunction.ComboSkill + ((int)eObjName.btn_ComboSkill << 8);
        evth = getIDFunc(m_objectList[(int)eObjName.btn_CardCollect]);
        evth.OnClickHandler = OnSoulBtnClick;
        evth.EnterValue = (int)eSubFunction.CardCollect + ((int)eObjName.btn_CardCollect << 8);

        // The locked wake button always gets a new handler, and that handler shows the unlock
        // hint.
        var ecom = m_objectList[(int)eObjName.btn_StartWakeN].AddComponent<EventHandlerBtnLogic>();
        ecom.OnClickHandler = OnStartWakeNClick;

        //Dialog
        var npc_chat = DC.npcService.RandomNpcChatWithCondirion(eNPC.JyHumHomePage, -1);
        // When no chat is found, the helper text is left untouched and only a warning is logged.
        if (npc_chat != null)
        {
            var autoText = m_objectList[(int)eObjName.helper_top].GetComponent<global::AutoTypeText>();
            autoText.SetUIText();
            autoText.SetTextContent(string.Empty, npc_chat.context);
            autoText.StartAutoContent();
        }
        else
        {
            TeldatiaDebug.LogWarning("JyHumHomePage Npc Chat Message is zero.");
        }

        // Runs after every button is found and wired, because it reads those slots and fills the
        // tip-light list that the click handler uses.
        UpdateLockState();
        UpdateNewState();

        // Requests the next free draw time in the background only while no such response packet is
        // stored yet.
        if (DC.BackgroundResponseModule.IsNullOfPacketAtDictionStorage(PacketType.NextFreeDrawTimeResPacket))

        {
           DC.BackgroundResponseModule.StartBackgroundExecuteCmd(PacketType.NextFreeDrawTimeResPacket, typeof(NextFreeDrawTimeRequestCMD).ToString());

        }
          

        // DoDestroy removes this handler. A second DoStart without a DoDestroy in between would
        // add it twice.
        DC.OnMessageHandle += OnDCMessageHandler;
        // Shows the first-equip guide only when both draw functions are no longer marked new but
        // equipping still is.
        if (!DC.IsFunctionNew(eSubFunction.NormalDrawCard) && !DC.IsFunctionNew(eSubFunction.SuperDrawCard) &&
            DC.IsFunctionNew(eSubFunction.CardEquip))
        {
            TeldatiaModuleManager.Instance.SendMessage(typeof(GUITutorialsModule).ToString(), (int)ModuleCommand.GUITutorials_Global_ShowGuide, new object[]
                                                                                                                                              {
                                                                                                                                                  new sbyte[] { (sbyte)eGuideSet.Soul_FirstEquip},
                                                                                                                                                  null, null
                                                                                                                                              });
        }
        // Shows the first-wake guide once wake is usable and its tutorial flag is still new.
        if (DC.CanUseSubFunction(eSubFunction.CardActive) && DC.IsFunctionNew(eSubFunction.CardActiveTutorial))
        {
            TeldatiaModuleManager.Instance.SendMessage(typeof(GUITutorialsModule).ToString(), (int)ModuleCommand.GUITutorials_Global_ShowGuide, new object[]
                                                                                                                                              {
                                                                                                                                                  new sbyte[] { (sbyte)eGuideSet.FirstActiveSoulGuide},
                                                                                                                                                  null, null
                                                                                                                                              });
        }
    }

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
    }

    public void DoDestroy()
    {
        // Detaches from the data center so that draw updates no longer call into this screen.
        DC.OnMessageHandle -= OnDCMessageHandler;
    }

    /// <summary>
    /// Reuses or adds a ButtonChangeView on obj, sets its target tag, xml and view, and turns
    /// tutorials off.
    /// </summary>
    private void SetupChangeView(GameObject obj, string tag, string xml, string view)
    {
        var change = obj.GetComponent<ButtonChangeView>();
        if (change == null)
        {
            change = obj.AddComponent<ButtonChangeView>();
        }
        change.tagName = tag;
        change.changingXml = xml;
        change.changingView = view;

        TeldatiaGUIManager.Instance.SetTutorials(false);
    }
	// private
    private void UpdateLockState()
    {
        // Each function has a normal and a locked button; CheckLockState decides which one of each
        // pair takes touches.
        CheckLockState(m_objectList[(int)eObjName.btn_Card], m_objectList[(int)eObjName.btn_CardN], DC.CanUseSubFunction(eSubFunction.DrawCard), eSubFunction.DrawCard);
        CheckLockState(m_objectList[(int)eObjName.btn_Equip], m_objectList[(int)eObjName.btn_EquipN], DC.CanUseSubFunction(eSubFunction.CardEquip), eSubFunction.CardEquip);
        CheckLockState(m_objectList[(int)eObjName.btn_StartWake], m_objectList[(int)eObjName.btn_StartWakeN], DC.CanUseSubFunction(eSubFunction.CardActive), eSubFunction.CardActive);
        CheckLockState(m_objectList[(int)eObjName.btn_ComboSkill], m_objectList[(int)eObjName.btn_ComboSkillN], DC.CanUseSubFunction(eSubFunction.ComboSkill), eSubFunction.ComboSkill);
        CheckLockState(m_objectList[(int)eObjName.btn_CardCollect], m_objectList[(int)eObjName.btn_CardCollectN], DC.CanUseSubFunction(eSubFunction.CardCollect), eSubFunction.CardCollect);
    }

    /// <summary>
    /// Only one of the pair keeps an enabled collider: the normal button when usable, the N button
    /// otherwise. The dark overlay shows while locked. The tip light shows only when the function
    /// is usable and still flagged in player prefs, and that function is recorded for
    /// OnSoulBtnClick. Each button needs "dark" and "tipLight" children, because FindChild
    /// returning null makes the .gameObject access throw.
    /// </summary>
    private void CheckLockState(GameObject iBtn, GameObject iBtnN, bool iCanUse, eSubFunction iFunc)
    {
        iBtn.GetComponent<BoxCollider>().enabled = iCanUse;
        iBtnN.GetComponent<BoxCollider>().enabled = !iCanUse;

        iBtn.transform.FindChild(DarkName).gameObject.SetActive(!iCanUse);

        if (iCanUse && DC.homePageService.isSubFunctionInPlayerPrefs(iFunc))
        {
            m_tipLight_func.Add(iFunc);
            iBtn.transform.FindChild(tipLight).gameObject.SetActive(true);
        }
        else
        {
            iBtn.transform.FindChild(tipLight).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Holds boxed eSubFunction values; Contains and Remove compare them by value.
    /// </summary>
    private ArrayList m_tipLight_func = new ArrayList();
    /// <summary>
    /// Example: a click on btn_Equip sends CardEquip + (5 &lt;&lt; 8). ef becomes CardEquip, and if
    /// that function is lit, it is removed from prefs and from the list, and the tipLight on
    /// m_objectList[5] is switched off. Clicks on unlit buttons do nothing here.
    /// </summary>
    private void OnSoulBtnClick(int iValue)
    {
        eSubFunction ef = (eSubFunction)(iValue & 0xFF);

        if (m_tipLight_func.Contains(ef))
        {
            DC.homePageService.removeSubFunctionListInPlayerPrefs(ef);
            m_tipLight_func.Remove(ef);
            int t = (iValue >> 8) & 0xFF;
            m_objectList[t].transform.FindChild(tipLight).gameObject.SetActive(false);
        }
    }

    private void UpdateNewState()
    {
        {
            // The "new" child is optional; its badge follows HasNewCombo.
            var t = m_objectList[(int)eObjName.btn_ComboSkill].transform.FindChild("new");
            if (t != null)
            {
                t.gameObject.SetActive(DC.soulCardService.HasNewCombo);
            }
        }
        // Looks up the badge only once; later calls use the cached object.
        if (tipStoneAmount == null)
        {
            var t = m_objectList[(int)eObjName.btn_Card].transform.FindChild("tip");
            if (t != null)
            {
                tipStoneAmount = t.gameObject;
            }
        }
        // Without a "tip" child under btn_Card there is no draw badge to update.
        if (tipStoneAmount == null)
        {
            return;
        }
        // When the count matches stoneAmount, the badge is left as it is.
        int amount = DC.soulCardService.GetDrawCount();
        if (stoneAmount == amount)
        {
            return;
        }
        if (amount > 0)
        {
            tipStoneAmount.SetActive(true);
            // Passing true includes inactive labels. Only the first label named "text" receives
            // the count.
            var labels = tipStoneAmount.GetComponentsInChildren<TeldatiaUIText>(true);
            if (labels != null)
            {
                foreach (var label in labels)
                {
                    if (label.name == "text")
                    {
                        var obj = label.gameObject;
                        ChangeText(amount.ToString(), ref obj);
                        break;
                    }
                }
            }
        }
        else
        {
            // A count of zero or less hides the badge.
            tipStoneAmount.SetActive(false);
        }
    }
    private void OnStartWakeNClick(int iValue)
    {
        // Fills UNLOCK_TIP_INFO with the THREE and SIX game texts and sends the result to the
        // player-info module's level-3 guide; iValue is ignored.
        var str = DC.GetGameText(
            eGameText.UNLOCK_TIP_INFO, 
            DC.GetGameText(eGameText.THREE), 
            DC.GetGameText(eGameText.SIX));
        TeldatiaModuleManager.Instance.SendMessage(typeof(Evnenia_Global_PlayerInfo).ToString(), (int)ModuleCommand.Global_PlayerInfo_GuideToLv3, new object[] { str });
    }

    private void CheckFightLoseTutorial()
    {
        // ContainsKey is checked before the bool cast. The flag is cleared after opening the draw
        // card view, so the jump happens once for each time the flag is set.
        if (SafeManager.Instance.ContainsKey("UI_Soul_DrawCard") && (bool)SafeManager.Instance.Get("UI_Soul_DrawCard"))
        {
            TeldatiaGUIManager.Instance.ChangeView("TView", string.Empty, string.Empty, 
                "Soul", "V_Soul_Card_TView", false, false);
            SafeManager.Instance.Set("UI_Soul_DrawCard", false);
        }
    }
    private void OnDCMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
        // Only draw updates are handled; every other message code is ignored.
        if (iMsgCode == (int)ModuleCommand.DataCenter_DrawUpdate)
        {
            UpdateNewState();
        }
    }
    protected override int GetEnumFromString(string inStr)
    {
        switch (inStr)
        {
            case "helperIcon": return (int)eObjName.helperIcon;
            // Scene names do not always match the enum: "L_Soul_Helper" maps to helper_top and
            // "title" to tittle. Any name not listed returns None.
            case "L_Soul_Helper": return (int)eObjName.helper_top;
            case "title": return (int)eObjName.tittle;
            case "titleShadow": return (int)eObjName.tittleShadow;

            case "btn_Card": return (int)eObjName.btn_Card;
            case "btn_Equip": return (int)eObjName.btn_Equip;
            case "btn_StartWake": return (int)eObjName.btn_StartWake;
            case "btn_ComboSkill": return (int)eObjName.btn_ComboSkill;

            case "btn_CardN": return (int)eObjName.btn_CardN;
            case "btn_EquipN": return (int)eObjName.btn_EquipN;
            case "btn_StartWakeN": return (int)eObjName.btn_StartWakeN;
            case "btn_ComboSkillN": return (int)eObjName.btn_ComboSkillN;

            case "btn_CardCollect": return (int)eObjName.btn_CardCollect;
            case "btn_CardCollectN": return (int)eObjName.btn_CardCollectN;

            default: return (int)eObjName.None;
        }
    }
}
