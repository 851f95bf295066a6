/*
 * Runs the panel for an equipment upgrade attempt that succeeds at the equip's evo_chance
 * percentage. DoStart wires the buttons and digit displays, reads the selected pack slot and page
 * type from SafeManager, and subscribes OnDCMessageHandler to DC messages; DoDestroy removes that
 * subscription. The confirm and refresh buttons each show a loading dialog and send a command
 * through ExceCommand. The server's answer comes back as a DC message code that either redraws the
 * chance digits or starts the Show3DAnimation coroutine, which later calls ShowResult.
 * GodMakeResult and ReturnAmount carry the code-87 reply into that coroutine, so they are written
 * before it starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Evnenia_RoleEquipGodMake_GodMake : Evnenia_Base_Display, IDataCenterAdhesives
{
    /// <summary>
    /// PlaySE in Show3DAnimation plays one of these two clips, chosen by GodMakeResult.
    /// </summary>
    private const string Sound_GodMake_Success = "se_ui_evosuccess";
    private const string Sound_GodMake_Fail = "se_ui_evofail";

    private const float TimeFor3D = 8.8f;
    private const float TimeForResoultDialog = 1.5f;

    /// <summary>
    /// Values index m_objectList, and MAX sets its length. GetEnumFromString maps child object
    /// names to these values, and None (-1) marks a name that belongs to no slot.
    /// </summary>
    public enum eObjName
    {
        None = -1,
        detail,
        useMoneyText,
        moneyText,
        reNewText,
        reNewMoneyText,
        yesBtn,
        noBtn,
        value1,
        value2,
        value3,
        reNewBtn,
        free,
        reNewBtnText,
        reNewBtnTextShadow,
        qBtn,
        makeNeedIcon,
        MAX,
    }

    /// <summary>
    /// DoStart reads this from SafeManager. UpdateMakeMessage and UpdatePercentValue look the equip
    /// up by it first and keep an earlier Equip when DC returns null.
    /// </summary>
    protected int Pack_ID;
    protected Equip NowEquip;

    private eRolePageType ePage = eRolePageType.None;

    private EquipDetailValueSetting DetailSetting = null;

    /// <summary>
    /// These hold the hundreds, tens and ones digits of evo_chance. They are driven only when
    /// UpdatePercentValue runs with bRandom true; otherwise plain text is written to the same
    /// objects.
    /// </summary>
    RandomText PercentHundred;
    RandomText PercentTen;
    RandomText PercentNum;

    /// <summary>
    /// True only when the code-87 reply value is exactly 0. Positive values count as failure, and
    /// negative values never reach here.
    /// </summary>
    bool GodMakeResult = false;
    /// <summary>
    /// Taken from iObject[3] of the code-87 reply. The failure dialog subtracts it from evoItemCost
    /// to report how many items were lost.
    /// </summary>
    short ReturnAmount = 0;
    bool isServerReturn = false;
    /// <summary>
    /// Built by Show3DAnimation and cleared right after it runs once, so a later coroutine that
    /// finds it null skips showing the result again.
    /// </summary>
    Action ShowResultDialog = null;

    /// <summary>
    /// Only the ShowResultDialog closure increments this. Each coroutine snapshots it before
    /// waiting and shows the result only if the value is unchanged.
    /// </summary>
    int Result_Index = 0;

    private static Dictionary<string, int> aru;

    public Evnenia_RoleEquipGodMake_GodMake()
    {
    }

    // =============== Initial data

    protected GameObject[] m_objectList = new GameObject[(int)eObjName.MAX];

    /// <summary>
    /// DoStart must run before any DC message arrives, because the handler is subscribed here.
    /// NowEquip is loaded only when the page type is StrengthenEquip; on other pages it stays unset
    /// until a code-85 message calls UpdateMakeMessage.
    /// </summary>
    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        SetUpData(iDataCenter, iAttentionData, iTargetObject);
        FindGameObject(ref m_objectList, iTargetObject);
        // The AddComponent calls below use m_objectList entries, so FindGameObject has to fill the
        // list before this line runs.
        DetailSetting = m_objectList[(int)eObjName.detail].AddComponent<EquipDetailValueSetting>();

        // This unboxing cast throws if the stored value is not a boxed int.
        Pack_ID = (int)SafeManager.Instance.Get("Role_Equip_ItemSelected_PackID");

        EventHandlerBtnLogic logic = m_objectList[(int)eObjName.reNewBtn].AddComponent<EventHandlerBtnLogic>();
        logic.OnClickHandler = OnRePercentClick;

        logic = m_objectList[(int)eObjName.yesBtn].AddComponent<EventHandlerBtnLogic>();
        logic.OnClickHandler = OnGodMakeClick;

        // The question button is shown only when the switch is on, but its handler is attached
        // either way.
        m_objectList[(int)eObjName.qBtn].SetActive(DC.functionStateService.isAllWeb_Switch);
        logic = m_objectList[(int)eObjName.qBtn].AddComponent<EventHandlerBtnLogic>();
        logic.OnClickHandler = OnQuestClick;

        PercentHundred = m_objectList[(int)eObjName.value1].AddComponent<RandomText>();
        PercentTen = m_objectList[(int)eObjName.value2].AddComponent<RandomText>();
        PercentNum = m_objectList[(int)eObjName.value3].AddComponent<RandomText>();

        //=================

        ePage = (eRolePageType)((int)SafeManager.Instance.Get("Role_Page_Type"));
        if (ePage == eRolePageType.StrengthenEquip)
        {
            UpdateMakeMessage();
        }

        DC.OnMessageHandle += OnDCMessageHandler;

        // Item 500002's source data supplies the cost icon here. UpdatePercentValue names the
        // refresh cost with the same id.
        var itemData = DC.GetItemFormSoureData(500002);
        var uiResourceLoader = new GameObject[]
        {
            m_objectList[(int)eObjName.makeNeedIcon]
        };
        // The icon loads through TeldatiaThread, so the callback runs later. It copies
        // uiResourceLoader[0] back into the slot so that later SetActive calls act on whatever
        // object the loader left there, then hides the icon while free refreshes remain.
        TeldatiaThread.Start(ChangeIconList(new string[]
        {
            itemData.assetLittleIcon
        }, uiResourceLoader, true, () =>
        {
            m_objectList[(int)eObjName.makeNeedIcon] = uiResourceLoader[0];
            if (DC.evolvChanceForFree > 0)
            {
                m_objectList[(int)eObjName.makeNeedIcon].SetActive(false);
            }
            else
            {
                m_objectList[(int)eObjName.makeNeedIcon].SetActive(true);
            }
        }, false));
        //=================
    }

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
    }

    public void DoDestroy()
    {
        // Sets a flag asking the equipment list to refresh. Unsubscribing keeps DC from calling
        // back into a panel that is being torn down.
        SafeManager.Instance.Set("Role_EquipList_Update", true);
        DC.OnMessageHandle -= OnDCMessageHandler;
    }

    //=================

    public void UpdateMakeMessage()
    {
        // Prefers the live equip for Pack_ID and falls back to the cached "Role_Selected_Equip"
        // object.
        NowEquip = DC.GetEquip(Pack_ID);
        if (NowEquip == null)
        {
            NowEquip = (Equip)SafeManager.Instance.Get("Role_Selected_Equip");
        }

        SetupMakeDetailData();

        Item evoItem = DC.GetItem(NowEquip.evoData.evoItemID.itemID);
        if (evoItem == null)
        {
            evoItem = new Item();
            evoItem.id = NowEquip.evoData.evoItemID.itemID;
        }
        // Owning at least evoItemCost shows yesBtn; otherwise noBtn replaces it and the owned
        // count is drawn red. For example, cost 3 and owned 2 gives noBtn and a red "2".
        if (NowEquip.evoData.evoItemCost <= evoItem.amount)
        {
            m_objectList[(int)eObjName.yesBtn].SetActive(true);
            m_objectList[(int)eObjName.noBtn].SetActive(false);
            ChangeText(DC.GetGameText(eGameText.ITEM_AMOUNT,
                evoItem.detail.name,
                evoItem.amount.ToString()),
                ref m_objectList[(int)eObjName.moneyText]);
        }
        else
        {
            m_objectList[(int)eObjName.noBtn].SetActive(true);
            m_objectList[(int)eObjName.yesBtn].SetActive(false);
            ChangeText(DC.GetGameText(eGameText.ITEM_AMOUNT,
                evoItem.detail.name,
                DC.GetGameText(eGameText.COLOR_RED, evoItem.amount.ToString())),
                ref m_objectList[(int)eObjName.moneyText]);
        }
        ChangeText(DC.GetGameText(eGameText.EVO_WITH_ANCIENT_FLINT,
            NowEquip.evoData.evoItemCost.ToString(),
            evoItem.detail.name), ref m_objectList[(int)eObjName.useMoneyText]);

        ChangeText(DC.GetGameText(eGameText.QUESTION_MARK), ref m_objectList[(int)eObjName.qBtn]);

        UpdatePercentValue();
    }

    public void SetupMakeDetailData()
    {
        // A chance of 100 or more needs no refresh, so the refresh button is hidden.
        if (NowEquip.evo_chance >= 100)
        {
            m_objectList[(int)eObjName.reNewBtn].SetActive(false);
        }
        else
        {
            m_objectList[(int)eObjName.reNewBtn].SetActive(true);
        }
    }

    /// <summary>
    /// Splits evo_chance into three digits. For example, 57 gives 0, 5 and 7, and 100 gives 1, 0
    /// and 0. The digits come from the equip held on entry; the re-fetch at 207 only affects the
    /// cost lines after it.
    /// </summary>
    private void UpdatePercentValue(bool bRandom = false)
    {
        int all = NowEquip.evo_chance;
        int tmpHundred = all / 100;
        int tmpTen = (all - tmpHundred * 100) / 10;
        int tmpNum = all % 10;

        if (bRandom)
        {
            PercentHundred.SetRandomNumber(tmpHundred.ToString());
            PercentTen.SetRandomNumber(tmpTen.ToString());
            PercentNum.SetRandomNumber(tmpNum.ToString());
        }
        else
        {
            ChangeText(tmpHundred.ToString(), ref m_objectList[(int)eObjName.value1]);
            ChangeText(tmpTen.ToString(), ref m_objectList[(int)eObjName.value2]);
            ChangeText(tmpNum.ToString(), ref m_objectList[(int)eObjName.value3]);
        }

        NowEquip = DC.GetEquip(Pack_ID) ?? NowEquip;
        ItemData evoCostItem = DC.GetItemFormSoureData(500002);

        // With free refreshes left, the cost icon is hidden and the remaining count is shown.
        if (DC.evolvChanceForFree > 0)
        {
            // When only one free refresh is left, this flag is stored. The first call after the
            // count reaches zero sees the flag, removes it and shows the run-out notice, so the
            // notice appears once each time the free count runs out.
            if (DC.evolvChanceForFree == 1)
            {
                SafeManager.Instance.Set("GodMake_Information", 1);
            }
            ChangeText(DC.GetGameText(eGameText.GOD_MAKE_REFRESH_COUNT,
                DC.evolvChanceForFree), ref m_objectList[(int)eObjName.reNewText]);
            m_objectList[(int)eObjName.makeNeedIcon].SetActive(false);
        }
        else
        {
                // The paid refresh price comes from RefreshPersentEcoin, using this equip's parts
                // and rank with a third argument of 1.
                ChangeText(DC.GetGameText(eGameText.REFRESH_WITH_ECOIN,
                    DC.enchService.RefreshPersentEcoin(NowEquip.equip_parts,
                    NowEquip.detail.rank, 1).ToString(),
                    evoCostItem.name), ref m_objectList[(int)eObjName.reNewText]);
                m_objectList[(int)eObjName.makeNeedIcon].SetActive(true);
            if (SafeManager.Instance.ContainsKey("GodMake_Information"))
            {
                SafeManager.Instance.Remove("GodMake_Information");
                DC.GetDialogController().ShowDialog(string.Empty,
                "免費神造機率刷新次數已使用完畢，#將使用<color=#ff0000>神石</color>來繼續刷新神造機率！",
                DC.GetGameText(eGameText.CONFIRM), string.Empty,
                string.Empty, string.Empty, string.Empty,
                0, false, string.Empty, string.Empty, string.Empty);
            }
        }
        // The ecoin balance is drawn red only when no free refresh is left and the balance is
        // below the price. With a free refresh available it stays uncoloured even if the balance
        // is low.
        if (DC.ecoin < DC.enchService.RefreshPersentEcoin(NowEquip.equip_parts,
            NowEquip.detail.rank, 1) && DC.evolvChanceForFree <= 0)
        {
            ChangeText(DC.GetGameText(eGameText.ITEM_AMOUNT, evoCostItem.name,
                DC.GetGameText(eGameText.COLOR_RED, DC.ecoin.ToString())),
                ref m_objectList[(int)eObjName.reNewMoneyText]);
        }
        else
        {
            ChangeText(DC.GetGameText(eGameText.ITEM_AMOUNT, evoCostItem.name, DC.ecoin.ToString()),
                ref m_objectList[(int)eObjName.reNewMoneyText]);
        }

        if (DC.evolvChanceForFree > 0)
        {
            m_objectList[(int)eObjName.free].SetActive(false);
            m_objectList[(int)eObjName.makeNeedIcon].SetActive(false);
        }
        else
        {
            m_objectList[(int)eObjName.free].SetActive(false);
            m_objectList[(int)eObjName.makeNeedIcon].SetActive(true);
        }


        // Repeats the 100-or-more rule from SetupMakeDetailData and also resets the button labels
        // when the button stays visible.
        if (all >= 100)
        {
            m_objectList[(int)eObjName.reNewBtn].SetActive(false);
        }
        else
        {
            ChangeText(DC.GetGameText(eGameText.REPERCEN), ref m_objectList[(int)eObjName.reNewBtnText]);
            ChangeText(DC.GetGameText(eGameText.REPERCEN), ref m_objectList[(int)eObjName.reNewBtnTextShadow]);
            m_objectList[(int)eObjName.reNewBtn].SetActive(true);
        }
    }

    //===================

    /// <summary>
    /// 比較是否升級
    /// </summary>
    protected string CompareGoodOrBad(int oldValue, int compareValue)
    {
        // A positive compareValue picks the good-format text and a negative one the bad-format
        // text. Zero returns just the old value as plain digits.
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

    //================

    public void OnRePercentClick(int iValue)
    {
        // The price is charged only when no free refreshes remain. In that case, a balance below
        // the price opens a shortage dialog whose second button points to
        // "UI_Global_Option_Store", and no command is sent.
        var evoCost = DC.enchService.RefreshPersentEcoin(NowEquip.equip_parts,
            NowEquip.detail.rank, 1);
        if (DC.evolvChanceForFree <= 0 && DC.ecoin < evoCost)
        {
            DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.ECOIN_SHORT),
                DC.GetGameText(eGameText.MSG_C_GO_TO_BILLING_PAGE),
                DC.GetGameText(eGameText.CLOSE),
                string.Empty,
                DC.GetGameText(eGameText.MSG_C_GO_TO_BILLING),
                "UI_Global_Option_Store", string.Empty, 0);
            return;
        }
        else
        {
            NpcChatData npcChat = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 8);
            string context = npcChat == null ? string.Empty : npcChat.context;
            DC.GetDialogController().ShowLoading(context);
            // The reply arrives as message 88 or 89 in OnDCMessageHandler, and both of them close
            // the loading dialog.
            ExceCommand(typeof(GUIStrengthens_EvoRepercent).ToString(), new object[0]);
        }
    }

    void OnQuestClick(int iValue)
    {
        DC.GetDialogController().ShowDialog(string.Empty,
            DC.GetGameText(eGameText.MSG_C_EQUIP_REPERCENT_TIPS),
            DC.GetGameText(eGameText.CONFIRM));
    }

    void OnGodMakeClick(int iValue)
    {
        // Input is blocked here (SetTouchStatus false and the empty collider shown) before the
        // command is sent. The code-87 handler turns touch back on, and either the error branch or
        // the coroutine hides the collider again.
        isServerReturn = false;
        NpcChatData npcChat = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 8);
        string context = npcChat == null ? string.Empty : npcChat.context;
        DC.GetDialogController().ShowLoading(context);

        Evnenia_RoleEquipStrengthen_Detail _evnenia_detail = (Evnenia_RoleEquipStrengthen_Detail)SafeManager.Instance.Get("Role_Strengthen_Evnenia_Detail");
        _evnenia_detail.ShowEmptyCollider();
        TeldatiaGUIManager.Instance.SetTouchStatus(false);
        ExceCommand(typeof(GUIStrengthens_EvoEquip).ToString(), new object[0]);
    }

    void OnDCMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
        // Reply layout: iObject[0] is an sbyte, where negative means error, 0 means success and
        // positive means failure, and iObject[3] is a short. The unboxing casts need those exact
        // boxed types.
        if (iMsgCode == 87)   // 神造
        {
            DC.GetDialogController().CloseLoading();
            TeldatiaGUIManager.Instance.SetTouchStatus(true);
            isServerReturn = true;
            sbyte ret = (sbyte)iObject[0];
            // On an error no animation runs, so the collider is hidden here instead.
            if (ret < 0)
            {
                DC.GetDialogController().ShowDialog(string.Empty,
                    DC.GetGameText(eGameText.MSG_C_ERROR_CODE, ret),
                    DC.GetGameText(eGameText.CONFIRM));
                ((Evnenia_RoleEquipStrengthen_Detail)SafeManager.Instance.Get("Role_Strengthen_Evnenia_Detail")).HideEmptyCollider();
            }
            else
            {
                GodMakeResult = ret == 0 ? true : false;
                ReturnAmount = (short)iObject[3];
                TeldatiaThread.Start(Show3DAnimation());
            }
        }
        else if (iMsgCode == 88)   // 神造提示刷新機率
        {
            DC.GetDialogController().CloseLoading();
            TeldatiaGUIManager.Instance.SetTouchStatus(true);
            // A true value ends the handling with no digit redraw; the loading dialog and touch
            // have already been restored above.
            bool ret = (bool)iObject[0];
            if (ret)
            {
                return;
            }
            UpdatePercentValue(true);
        }
        else if (iMsgCode == 85)
        {
            // Code 85 triggers a full redraw of the cost, buttons and digits.
            UpdateMakeMessage();
        }
        else if (iMsgCode == 184)
        {
            // Type 7 reopens the loading dialog; other types are ignored.
            byte type = (byte)iObject[0];
            if (type == 7)
            {
                NpcChatData npcChat = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 8);
                string context = npcChat == null ? string.Empty : npcChat.context;
                DC.GetDialogController().ShowLoading(context);
            }
        }
        else if (iMsgCode == 89)
        {
            // Unlike code 88, this redraws the digits as plain text and closes loading afterwards.
            UpdatePercentValue();
            DC.GetDialogController().CloseLoading();
        }
    }

    IEnumerator Show3DAnimation()
    {
        // Snapshot taken before the wait; the check after the wait compares against it.
        int index = Result_Index;

        if (GodMakeResult)
        {
            PlaySE(Sound_GodMake_Success);
        }
        else
        {
            PlaySE(Sound_GodMake_Fail);
        }

        Evnenia_RoleEquipStrengthen_Detail _evnenia_detail = (Evnenia_RoleEquipStrengthen_Detail)SafeManager.Instance.Get("Role_Strengthen_Evnenia_Detail");
        _evnenia_detail.ShowMakeAnim(GodMakeResult);
        _evnenia_detail.HideMakePart();
        // The 2D camera stays off while the animation plays, and the closure switches it back on.
        TeldatiaGUIManager.Instance.Set2DCamera(false);
        ShowResultDialog = () =>
        {
            Result_Index++;
            TeldatiaGUIManager.Instance.Set2DCamera(true);
            ShowResult();
            _evnenia_detail.HideMakeAnim();
        };
        // The result dialog appears 7.3 seconds after the animation starts.
        yield return new WaitForSeconds(7.3f);
        if (ShowResultDialog != null
            && index == Result_Index)
        {
            ShowResultDialog();
            ShowResultDialog = null;
            // The collider is hidden one second after the dialog opens.
            yield return new WaitForSeconds(1f);
            _evnenia_detail.HideEmptyCollider();
        }
    }

    void ShowResult()
    {
        // On success, the rank and main stat lines are joined with "#", the same separator the
        // run-out notice text uses.
        if (GodMakeResult)
        {
            if (NowEquip != null)
            {
                string strType = GetMainTypeString((eItemType)NowEquip.equip_parts);
                DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.EVO_SUCCESS),
                    DC.GetGameText(eGameText.TIME_FORMAT_MINUTE,
                    DC.GetGameText(eGameText.EVO_LEVEL),
                    NowEquip.detail.rank) + "#" +
                    DC.GetGameText(eGameText.TIME_FORMAT_MINUTE, strType, NowEquip.equipValue),
                    DC.GetGameText(eGameText.CONFIRM));

                Evnenia_RoleEquipStrengthen_Detail _evnenia_detail =
                    (Evnenia_RoleEquipStrengthen_Detail)SafeManager.Instance.Get("Role_Strengthen_Evnenia_Detail");
                // Storing NowEquip back lets SetupEquipDetailData on the detail panel show the
                // upgraded equip. The strengthen part opens only if the equip allows it.
                SafeManager.Instance.Set("Role_Selected_Equip", NowEquip);
                _evnenia_detail.SetupEquipDetailData();

                if (NowEquip.canEnch)
                {
                    _evnenia_detail.ShowStrengthenPart();
                }
            }
        }
        else
        {
            // On failure, the owned count and buttons are redrawn with the same rules as
            // UpdateMakeMessage. A missing item shows a red "0" and noBtn.
            ItemData evoCostItem = NowEquip.evoData.evoItemID;
            Item evoItem = DC.GetItem(evoCostItem.itemID);
            if (evoItem == null)
            {
                ChangeText(DC.GetGameText(eGameText.ITEM_AMOUNT,
                    evoCostItem.name,
                    DC.GetGameText(eGameText.COLOR_RED, "0")),
                    ref m_objectList[(int)eObjName.moneyText]);
            }
            else if (NowEquip.evoData.evoItemCost <= evoItem.amount)
            {
                ChangeText(DC.GetGameText(eGameText.ITEM_AMOUNT,
                    evoCostItem.name,
                    evoItem.amount.ToString()),
                    ref m_objectList[(int)eObjName.moneyText]);
            }
            else
            {
                ChangeText(DC.GetGameText(eGameText.ITEM_AMOUNT,
                    evoCostItem.name,
                    DC.GetGameText(eGameText.COLOR_RED, evoItem.amount.ToString())),
                    ref m_objectList[(int)eObjName.moneyText]);
            }
            if (evoItem != null
                && NowEquip.evoData.evoItemCost <= evoItem.amount)
            {
                m_objectList[(int)eObjName.yesBtn].SetActive(true);
                m_objectList[(int)eObjName.noBtn].SetActive(false);
            }
            else
            {
                m_objectList[(int)eObjName.noBtn].SetActive(true);
                m_objectList[(int)eObjName.yesBtn].SetActive(false);
            }

            // Reports the net loss. For example, a cost of 5 with ReturnAmount 2 reports 3 items
            // lost.
            DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.EVO_FAIL),
                DC.GetGameText(eGameText.LOSS_ITEM, NowEquip.evoData.evoItemCost - ReturnAmount, evoCostItem.name),
                DC.GetGameText(eGameText.CONFIRM));

            Evnenia_RoleEquipStrengthen_Detail _evnenia_detail =
                    (Evnenia_RoleEquipStrengthen_Detail)SafeManager.Instance.Get("Role_Strengthen_Evnenia_Detail");
            _evnenia_detail.ShowMakePart();

            // The chance digits are rolled again after a failure so the display shows the equip's
            // current chance.
            UpdatePercentValue(true);
        }
    }

    string GetMainTypeString(eItemType eType)
    {
        string strName = string.Empty;

        // Only Weapon, Armor and BloodJade have a stat label; any other part yields an empty
        // string.
        switch (eType)
        {
            case eItemType.Weapon:
                strName = DC.GetGameText(eGameText.ATK);
                break;
            case eItemType.Armor:
                strName = DC.GetGameText(eGameText.DEF);
                break;
            case eItemType.BloodJade:
                strName = DC.GetGameText(eGameText.HP);
                break;
            default:
                break;
        }

        return strName;
    }

    // =================

    protected override int GetEnumFromString(string inStr)
    {
        // Maps child object names to slots. "L_Role_MakeData" fills detail and "econIcon" fills
        // makeNeedIcon; any other name returns None.
        switch (inStr)
        {
            case "L_Role_MakeData": return (int)eObjName.detail;
            case "useMoneyText": return (int)eObjName.useMoneyText;
            case "moneyText": return (int)eObjName.moneyText;
            case "reNewText": return (int)eObjName.reNewText;
            case "reNewMoneyText": return (int)eObjName.reNewMoneyText;
            case "yesBtn": return (int)eObjName.yesBtn;
            case "noBtn": return (int)eObjName.noBtn;
            case "value1": return (int)eObjName.value1;
            case "value2": return (int)eObjName.value2;
            case "value3": return (int)eObjName.value3;
            case "reNewBtn": return (int)eObjName.reNewBtn;
            case "free": return (int)eObjName.free;
            case "reNewBtnText": return (int)eObjName.reNewBtnText;
            case "reNewBtnTextShadow": return (int)eObjName.reNewBtnTextShadow;
            case "qBtn": return (int)eObjName.qBtn;
            case "econIcon": return (int)eObjName.makeNeedIcon;
        }
        return (int)eObjName.None;
    }
}
