/*
 * Immediate-mode GUI module for partner and equipment data. Start looks up NetworkModule,
 * MessageHandle turns drawing on at INIT_FINISH and sizes one expand flag per partner, and Update
 * rebuilds those flags when the partner count changes. OnGUI draws a number field and a button
 * that executes DrawSoulCardCommand. The partner, equip, soul-card, gift and TianMing drawers
 * share the selection fields below, send requests through commandSystem.Execute, and register a
 * handler with networkModule for each matching response packet.
 */
using System;
using UnityEngine;

/// <summary>
/// 當作UI模組來使用，目前功能有點混亂
/// </summary>
public class TextGUIModule : GUIBaseModule
{
    /// <summary>
    /// Stays false until INIT_FINISH arrives; Update returns early while it is false.
    /// </summary>
    private bool showGUI = false;
    /// <summary>
    /// One expand flag per partner, indexed like dataCenter.partners; null until InitPartnerUI
    /// runs.
    /// </summary>
    private bool[] showPartner;
    /// <summary>
    /// Selected slot: 0 to 2 are equip slots, 3 to 5 soul-card slots, -1 before any click.
    /// </summary>
    private int selectFunction = -1;
    /// <summary>
    /// Index into dataCenter.partners of the partner whose slot is selected, or -1 for none.
    /// </summary>
    private int showEquipPartner = -1;
    /// <summary>
    /// Index into whichever warehouse list PackEquipUI or PackSoluCardUI is drawing; both lists
    /// share it, so each checks it against its own length first.
    /// </summary>
    private int showPackEquip = -1;
    private INetworkModule networkModule;
    /// <summary>
    /// Cleared when a gift or change-equip request is sent and set back to true by that request's
    /// response handler.
    /// </summary>
    private bool enableGUI = true;
    /// <summary>
    /// Value edited in OnGUI's text field and sent as the first byte of DrawSoulCardCommand.
    /// </summary>
    private int index;
    private ChapterData _SelectionChapter;
    private int funcIndex = 6;
    private int mSelectionStroyID = -1;
    /// <summary>
    /// Index of the open TianMing mode; clicking the same mode again resets it to -1.
    /// </summary>
    private int mTianMingModeSelection = -1;
    /* ========================================================
    * 提供Module一個起始點，當Module被AuerModuleManager建立之後，會呼叫這個
    * 函式
    * ======================================================**/
	private void Start ()
    {
        // The lookup is by the name string; the as-cast leaves networkModule null if the found
        // module is not an INetworkModule.
        networkModule = TeldatiaModuleManager.Instance.FindModule("NetworkModule") as INetworkModule;
	}

    /*
     *  此函式負責整個Module的Message處理， 所以一開始會先判斷訊息的種類，
     *  然後做出相對應的動作
     */
    public override void MessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        // Only INIT_FINISH is handled; every other code is ignored.
        switch (iMsgCode)
        {
            /*  舉例來說，當iMsgCode為0時，代表這個訊息是LoginModule所送出來的初始化的訊息 
             *  並且將showGUI設定為true，也就是告訴系統，當所有模組都準備好時，請揭牆   **/
            case (int)eMsgCode.INIT_FINISH:
                showGUI = true;
                Debug.Log("INIT FINISH");
                // dataCenter.partners must already be set here, since InitPartnerUI reads its
                // Length.
                InitPartnerUI();
                break;
        }
    }
    /*  此Module的幀數函式，Unity將會自動間隔一小段時間呼叫此函式
     *  這段時間一般來說是0.033秒
     */


    private void Update()
    {
        //如果遊戲繪揭牆時，直接返回相關
        if (!showGUI)
        {
            return;
        }

        // Both null checks keep this from running before partners are loaded or before INIT_FINISH
        // built the flags; going from 4 to 5 partners, for example, rebuilds the array.
        if (dataCenter.partners != null && showPartner != null)
        {
            if (dataCenter.partners.Length != showPartner.Length)
            {
                InitPartnerUI();
            }
        }
    }

    /*  初始化boolean陣列
     * **/

    private void InitPartnerUI()
    {
        // Rebuilding drops every expand flag, so any change in partner count collapses all
        // entries.
        showPartner = new bool[dataCenter.partners.Length];
        for (int i = 0; i < showPartner.Length; ++i)
        {
            showPartner[i] = false;
        }
    }
    /* ======================================================================
     *  GUI揭牆函式，通常繼承MonoBehavior的Class中都會有一個OnGUI的函式
     *  這個函式會自動以Frame為間隔來呼叫實現的內容
     *  ====================================================================**/
    private void OnGUI()
    {
        /* GL為Unity中，自動地UI排版類別，一般情況下在不做任何設定的狀態，
         * 所建立的GUI的Component會自動地重上到下，自動地排版也方便了許多股
         * 看成是台灣檢字法。   */

        string show_index = GUILayout.TextField(index.ToString());
        int parsedIndex;
        // Only text that parses as an int replaces index; typing "12a" leaves index unchanged, and
        // the field shows the old number again next frame.
        if (int.TryParse(show_index, out parsedIndex))
            index = parsedIndex;
        if (GUILayout.Button("send"))
        {
            // index is cast to byte, which in an unchecked context wraps values above 255, so 300
            // is sent as 44; the other two arguments are always 0.
            commandSystem.Execute("DrawSoulCardCommand", (byte)index, (byte)0, (byte)0);
        }
    }
    
   
    private void HomePageGUI()
    {
    }
    
    private void GameFunctionGUI()
    {
    }
    /* 這是「尋訪天命」的頁面
     */
    private void TianMingGUI()
    {
        TianMingModeData[] datas = dataCenter.allTianMingModeData;
        GUILayout.BeginHorizontal();
        for (int i = 0; i < datas.Length; i++)
        {
            // A mode whose enable is not 1 gets a disabled button; GUI.enabled is set back to true
            // after each button so later controls stay clickable.
            GUI.enabled = datas[i].enable == 1;
            if (GUILayout.Button(datas[i].name))
            {
                if (mTianMingModeSelection == i)
                {
                    mTianMingModeSelection = -1;
                }
                else
                {
                    mTianMingModeSelection = i;
                }
            }
            GUI.enabled = true;
        }
        GUILayout.EndHorizontal();
        // Only modes 0 and 1 draw a sub-page; any other selection shows just the mode buttons.
        switch (mTianMingModeSelection)
        {
            case 0:
                TianMingStoryGUI();
                break;
            case 1:
                TianMingElite();
                break;
        }
    }

    private void TianMingStoryGUI()
    {
    }

    private void TianMingElite()
    {

    }

    /* 這是「夥伴」的頁面
     */

    private void PartnerGUI()
    {
        // 顯示所有目前擁有的夥伴
        for (int i = 0; i < dataCenter.partners.Length; ++i)
        {
            // Each click toggles this partner's flag; showPartner must be at least as long as
            // partners, which InitPartnerUI and Update keep in step.
            if (GUILayout.Button(dataCenter.partners[i].detail.name,
                GUILayout.Width(100), GUILayout.Height(50)))
            {
                showPartner[i] = !showPartner[i];
            }
            if (showPartner[i])
            {

                GUILayout.BeginHorizontal();
                GUILayout.Label("LV: " + dataCenter.partners[i].lv);
                GUILayout.Label(String.Format("EXP: {0} ({1}%)", dataCenter.partners[i].exp, dataCenter.partners[i].expPercen));
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                GUILayout.Label("功: " + dataCenter.partners[i].attack);
                GUILayout.Label("防: " + dataCenter.partners[i].defense);
                GUILayout.Label("血: " + dataCenter.partners[i].hp);
                GUILayout.Label("命: " + dataCenter.partners[i].hit);
                GUILayout.Label("爆: " + dataCenter.partners[i].crit);
                GUILayout.Label("閃: " + dataCenter.partners[i].dodge);
                GUILayout.Label("格: " + dataCenter.partners[i].block);
                GUILayout.EndHorizontal();

                // 顯示所有目前配戴的裝備

                EquipUI(i);

                // 顯示魂卡

                SoluCardUI(i);

                // 顯示技能
                GUILayout.BeginHorizontal();
                // Only the first skill is shown, so baseSkill[0] and partnerSkill[0] must exist
                // for every expanded partner.
                GUILayout.Label("技: " + dataCenter.partners[i].baseSkill[0].name);
                GUILayout.Label(dataCenter.partners[i].baseSkill[0].levelName);
                float maxExp = dataCenter.partners[i].baseSkill[0].maxEXP;
                float curExp = dataCenter.partners[i].partnerSkill[0].skill_exp;
                // The percentage comes from the two values, e.g. 30 of 120 experience gives
                // RoundToInt(25) = 25%.
                GUILayout.Label(String.Format("EXP: {0} ({1}%)", curExp, Mathf.RoundToInt((curExp / maxExp) * 100)));
                GUILayout.EndHorizontal();

                GUILayout.Label(dataCenter.partners[i].baseSkill[0].description);

                // 顯示選定的裝備資訊

                if (showEquipPartner == i && selectFunction < 3)
                {
                    // Only the equip slots 0–2 have details here; soul-card slots 3–5 show none.
                    Equip ee = dataCenter.partners[i].equips[selectFunction];
                    // An empty slot shows only the no-equipment label and no action buttons.
                    if (ee == null)
                    {
                        GUILayout.Label("無裝備");
                    }
                    else
                    {
                        GUILayout.BeginHorizontal();
                        GUILayout.Label("等級: " + ee.equip_lv);
                        GUILayout.Label("神造機率: " + ee.evo_chance);
                        GUILayout.Label("品: " + ee.detail.quality.type);
                        GUILayout.Label("名: " + ee.detail.name);
                        GUILayout.Label("類: " + ee.detail.type.type);
                        GUILayout.EndHorizontal();

                        GUILayout.BeginHorizontal();
                        GUILayout.Label("攻: " + ee.equipValue);
                        GUILayout.Label("強: 尚未實裝");
                        PartnerTagData data = ee.detail.tfxTagID;
                        GUILayout.Label("特: " + (data == null ? "無" : data.name));
                        // The enhance button is disabled when canEnch is false.
                        GUI.enabled = ee.canEnch;
                        if (GUILayout.Button("強化"))
                        {
                            // The command goes out first, then a handler for EnchEquipResPacket is
                            // registered that logs the added value from the response.
                            commandSystem.Execute("EnchEquip", ee.pack_id);
                            networkModule.AddPacketHandler(
                                (PacketType)(short)PacketType.EnchEquipResPacket,
                                delegate(GamePacket iPacket)
                                {
                                    EnchEquipResPacket eepacket = iPacket as EnchEquipResPacket;
                                    Debug.Log("RES: " + eepacket.add_value);
                                }, 1
                            );
                        }
                        // GUI.enabled is not reset until after the refresh button, so canEvo also
                        // disables the refresh-chance button below.
                        GUI.enabled = ee.canEvo;
                        if (GUILayout.Button("神造"))
                        {
                            commandSystem.Execute("EvoEquip", ee.pack_id);
                            networkModule.AddPacketHandler(
                                (PacketType)(short)PacketType.EvoEquipResPacket,
                                delegate(GamePacket iPacket)
                                {
                                    EvoEquipResPacket eepacket = iPacket as EvoEquipResPacket;
                                    Debug.Log("RES: " + eepacket.result + ":" + eepacket.recycle);
                                }, 1
                            );
                        }
                        // Sends EvoRepercent for this equip and logs the percent carried by
                        // EvoRepercentResPacket.
                        if (GUILayout.Button("刷新神造機率"))
                        {
                            commandSystem.Execute("EvoRepercent", ee.pack_id);
                            networkModule.AddPacketHandler(
                                (PacketType)(short)PacketType.EvoRepercentResPacket,
                                delegate(GamePacket iPacket)
                                {
                                    EvoRepercentResPacket eepacket = iPacket as EvoRepercentResPacket;
                                    Debug.Log("RES: " + eepacket.percent);
                                }, 1
                            );
                        }
                        GUI.enabled = true;
                        GUILayout.EndHorizontal();
                    }

                }

                // 顯示贈禮按鈕
                GUILayout.BeginHorizontal();
                // Indices 0 to 2 are item gifts drawn by GiftUI; the ingot button below sends
                // index 3, which SendPartnerGift treats as an ecoin gift.
                GiftUI(i, 0);
                GiftUI(i, 1);
                GiftUI(i, 2);
                if (GUILayout.Button("元寶"))
                {
                    SendPartnerGift(dataCenter.partners[i], 3);
                }
                GUILayout.EndHorizontal();

            }

            // Fixed spacing between partners, drawn whether or not the partner is expanded.
            GUILayout.Space(50);
        }
    }

    /// <summary>
    /// Draws equip slots 0 to 2 for one partner; the selected slot of the selected partner is
    /// tinted green, and GUI.color goes back to white after each button so only that one is tinted.
    /// </summary>
    private void EquipUI(int iPartnerIndex)
    {
        GUILayout.BeginHorizontal();
        for (int e = 0; e < 3; ++e)
        {
            Equip ee = dataCenter.partners[iPartnerIndex].equips[e];
            string name = "未裝備";
            if (ee != null) name = ee.detail.name;
            if (selectFunction == e && showEquipPartner == iPartnerIndex)
                GUI.color = Color.green;
            if (GUILayout.Button("裝備" + e + ":" + name))
            {
                // Clicking the already selected slot clears only showEquipPartner, leaving
                // selectFunction as it was; clicking any other slot selects it for this partner.
                if (selectFunction == e && showEquipPartner == iPartnerIndex)
                    showEquipPartner = -1;
                else
                {
                    selectFunction = e;
                    showEquipPartner = iPartnerIndex;
                }

            }
            GUI.color = Color.white;
        }
        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// Draws soul-card slots numbered 3 to 5, reading soulCard[e - 3], so slot 4 shows soulCard[1];
    /// selection works as in EquipUI.
    /// </summary>
    private void SoluCardUI(int iPartnerIndex)
    {
        GUILayout.BeginHorizontal();
        for (int e = 3; e < 6; ++e)
        {
            SoulCard ee = dataCenter.partners[iPartnerIndex].soulCard[e-3];
            string name = "未裝備";
            if (ee != null)
                name = ee.detail.name;
            if (selectFunction == e && showEquipPartner == iPartnerIndex)
                GUI.color = Color.green;
            if (GUILayout.Button("裝備" + e + ":" + name))
            {
                if (selectFunction == e && showEquipPartner == iPartnerIndex)
                    showEquipPartner = -1;
                else
                {
                    selectFunction = e;
                    showEquipPartner = iPartnerIndex;
                }

            }
            GUI.color = Color.white;
        }
        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// Picks gift1, gift2 or gift3 for index 0, 1 or 2 and labels the button with the gift name
    /// plus the CROSS game text holding the owned amount, or 0 when the item is not held.
    /// </summary>
    private void GiftUI(int iPartnerIndex, int iGiftIndex)
    {
        ItemData iData = null;
        if (0 == iGiftIndex)
            iData = dataCenter.partners[iPartnerIndex].detail.gift1;
        else if (1 == iGiftIndex)
            iData = dataCenter.partners[iPartnerIndex].detail.gift2;
        else if (2 == iGiftIndex)
            iData = dataCenter.partners[iPartnerIndex].detail.gift3;

        Item item = dataCenter.GetItem(iData.itemID);
        string name = iData.name;
        if (item != null)
            name += dataCenter.GetGameText(eGameText.CROSS, item.amount);
        else
            name += dataCenter.GetGameText(eGameText.CROSS, 0);
        if (GUILayout.Button(name))
        {
            // The gift index is sent as a byte, matching SendPartnerGift's parameter.
            SendPartnerGift(dataCenter.partners[iPartnerIndex], (byte)iGiftIndex);
        }
    }

    private void PackEquipUI()
    {
        // Soul-card slots are handled by PackSoluCardUI, so this list draws only for equip slots.
        if (selectFunction >= 3) return;
        if (GUILayout.Button("卸下裝備"))
        {
            if (showEquipPartner >= 0)
            {
                int packPartnerID = dataCenter.partners[showEquipPartner].pack_id;
                Equip e = dataCenter.partners[showEquipPartner].equips[selectFunction];
                if (e != null)
                {
                    int originalPID = e == null ? 0 : e.pack_id; ;
                    // Type 0 marks an equip, and a target of -1 takes the current equip off.
                    SendChangeEquip(packPartnerID, 0, (byte)selectFunction, originalPID, -1);
                }
            }
        }
        // Shift binds tighter than OR, so the slot becomes one bit (slot 2 gives 4) that is OR-ed
        // with the WAREHOUSE and INITIALIZE flags.
        Equip[] eq = dataCenter.GetEquips
        (
            (eDataTypeFlags)(1 << selectFunction | (int)eDataTypeFlags.WAREHOUSE | (int)eDataTypeFlags.INITIALIZE),
            null
        );
        // The bounds check matters because showPackEquip is shared with the soul-card list and the
        // list can shrink between frames.
        if (showPackEquip >= 0 && showPackEquip < eq.Length)
        {
            Equip e = eq[showPackEquip];
            GUILayout.Label("品: " + e.detail.quality.type);
            GUILayout.Label("名: " + e.detail.name);
            GUILayout.Label("類: " + e.detail.type.type);
            GUILayout.Label("攻: " + e.equipValue);
            GUILayout.Label("強: 尚未實裝");
            // GUILayout.Button is the left operand, so the button is drawn every frame even when
            // no partner is chosen.
            if (GUILayout.Button("裝備") && showEquipPartner >= 0)
            {
                // Equipping uses the partner chosen through EquipUI, indexing partners with
                // showEquipPartner; with none chosen the button does nothing.
                int packPartnerID = dataCenter.partners[showEquipPartner].pack_id;
                Equip originalEquip = dataCenter.partners[showEquipPartner].equips[selectFunction];
                // An empty slot reports 0 as its original pack_id, matching SendChangeEquip's
                // parameter rules.
                int originalPID = originalEquip == null ? 0 : originalEquip.pack_id;
                SendChangeEquip(packPartnerID, 0, (byte)selectFunction, originalPID, e.pack_id); 
            }
            GUILayout.Space(30);
        }
        for (int i = 0; i < eq.Length; ++i)
        {
            // The chosen warehouse entry is tinted green; clicking an entry only selects it for
            // the detail view above.
            if (showPackEquip == i) GUI.color = Color.green;
            if (GUILayout.Button(eq[i].detail.name))
            {
                showPackEquip = i;
            }
            GUI.color = Color.white;
        }
    }

    private void PackSoluCardUI()
    {
        if (selectFunction < 3) return;
        // Soul-card slots 3 to 5 map to soulCard indices 0 to 2, e.g. selectFunction 5 gives index
        // 2.
        int SoluCardIndex = selectFunction - 3;
        if (GUILayout.Button("卸下魂卡"))
        {
            if (showEquipPartner >= 0)
            {
                int packPartnerID = dataCenter.partners[showEquipPartner].pack_id;
                SoulCard originalCard = dataCenter.partners[showEquipPartner].soulCard[SoluCardIndex];
                if (originalCard != null)
                {
                    int originalPID = originalCard == null ? 0 : originalCard.pack_id;
                    // Type 1 means soul card; a target of -1 takes it off, as for equips.
                    SendChangeEquip(packPartnerID, 1, (byte)SoluCardIndex, originalPID, -1);
                }
            }
        }
        // Same single-bit scheme as for equips, e.g. index 1 gives 2, but combined only with
        // WAREHOUSE.
        SoulCard[] sc = dataCenter.GetSoulCards((eSoulCardDataTypeFlags)(1 << SoluCardIndex | (int)eSoulCardDataTypeFlags.WAREHOUSE),
            null);
        if (showPackEquip >= 0 && showPackEquip < sc.Length)
        {
            SoulCard s = sc[showPackEquip];
            GUILayout.Label("名: " + s.detail.name);
            if (GUILayout.Button("裝備魂卡") && showEquipPartner >= 0)
            {
                int packPartnerID = dataCenter.partners[showEquipPartner].pack_id;
                SoulCard originalSoulCard = dataCenter.partners[showEquipPartner].soulCard[SoluCardIndex];
                int originalPID = originalSoulCard == null? 0 : originalSoulCard.pack_id;
                // Type 1 marks a soul card; the partner's current card, or 0, is sent as the
                // original.
                SendChangeEquip(packPartnerID, 1, (byte)SoluCardIndex, originalPID, s.pack_id);
            }
            GUILayout.Space(30);
        }
        for (int i = 0; i < sc.Length; ++i)
        {
            if (showPackEquip == i) GUI.color = Color.green;
            if (GUILayout.Button(sc[i].detail.name))
            {
                showPackEquip = i;
            }
            GUI.color = Color.white;
        }
    }

    private void SendPartnerGift(Partner iPartner, byte iIndex)
    {
        // Index 3 is the ecoin gift: it is skipped when the player's ecoin is below
        // GIFT_ECOINS_COST, while an equal amount is enough.
        if (iIndex == 3)
        {
            // 元寶部分
            if (dataCenter.ecoin < dataCenter.GetOtherSettings(eOtherSettings.GIFT_ECOINS_COST))
                return;
        }
        else
        {
            // 一般贈禮部分
            ItemData iData = null;
            if (0 == iIndex)
                iData = iPartner.detail.gift1;
            else if (1 == iIndex)
                iData = iPartner.detail.gift2;
            else if (2 == iIndex)
                iData = iPartner.detail.gift3;
            // An item gift is sent only when the player holds at least one of that item.
            Item item = dataCenter.GetItem(iData.itemID);
            if (item == null || item.amount <= 0)
                return;
        }

        // After the checks pass, the request goes out, enableGUI is cleared, and the
        // PartnerGiftResPacket handler sets it back to true.
        commandSystem.Execute("PartnerGift", iPartner.pack_id, (byte)iIndex);
        enableGUI = false;
        networkModule.AddPacketHandler(PacketType.PartnerGiftResPacket,
            delegate(GamePacket iPacket)
            {
                enableGUI = true;
            }, 1
        );
    }

    /// <param name="iPackPartnerID">欲變動夥伴的pack_id</param>
    /// <param name="iType">變動類別：0為裝備，1為魂卡</param>
    /// <param name="iPart">欲變動的欄位index</param>
    /// <param name="iOriginalPID">目前那個欄位的裝備/魂卡的pack_id，若無，則為0</param>
    /// <param name="iTargetPID">欲裝備的道具pack_id，若欲卸下，則為-1</param>
    private void SendChangeEquip(int iPackPartnerID, byte iType, byte iPart, int iOriginalPID, int iTargetPID)
    {
        // Arguments reach the ChangeEquip command in the documented order; enableGUI stays false
        // until ChangeEquipResPacket arrives.
        commandSystem.Execute("ChangeEquip", iPackPartnerID, iType, iPart, iOriginalPID, iTargetPID);
        enableGUI = false;
        networkModule.AddPacketHandler(PacketType.ChangeEquipResPacket,
            delegate(GamePacket iPacket)
            {
                enableGUI = true;
            }, 1
        );
    }
}
