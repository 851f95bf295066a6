/*
 * Builds the PvP result screen from battle data that the data center already holds. Awake caches
 * the result packet, the ranking data, one reward item and the NPC asset ID, and fires a daily-win
 * achievement command. LoadRes loads the reward icon and the NPC portrait. Start then fills in the
 * labels and shows or hides parts of the screen based on the packet's winLose value: 0 shows the
 * ranking change, and 1 shows the NPC helper and the strengthening shortcuts.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class Evnenia_Account_PVP : Evnenia_0
{
    RankingStruct newRankingStruct;
    WuYingRankingData rankingData;
    Item activeBoll;
    int oldRanking;
    WuYingPvPDataPacket wuYingPvPDataPacket;
    string npcAssetID;
    public override void Awake()
    {
        wuYingPvPDataPacket = dc.wuYingPvPDataPacket;
        var cmdSys = TeldatiaGUIManager.Instance.GetCommandSys();
        // The achievement command runs every time this view wakes, without checking winLose first.
        cmdSys.Execute(typeof(AchievementAboutBattleCommand).ToString(), eAchievementAction.WinPVPEveryday);
        newRankingStruct = dc.selfRankingStruct;
        rankingData = dc.wuYingRankingData;
        // Picks the first reward entry with id 500006. FirstOrDefault gives null when the packet
        // has no such entry, and Start reads its amount.
        activeBoll = wuYingPvPDataPacket.items_data.Where(x => x.id == 500006).FirstOrDefault();
        oldRanking = wuYingPvPDataPacket.selfOldRanking;

		npcAssetID = dc.npcService.GetNpcData(eNPC.WuYingHomePage).assetID;
    }

    protected override IEnumerator LoadRes()
    {
        var req = new List<string>();
        // Only asset IDs that the asset module reports as valid are requested, so an invalid icon
        // or NPC asset is left out of the load.
        if (TeldatiaAssetModule.IsValid("item_066_icon"))
        {
            req.Add("item_066_icon");
        }
        if (TeldatiaAssetModule.IsValid(npcAssetID))
        {
            req.Add(npcAssetID);
        }
        var waits = assets.LoadMany(req);
        // Waits one frame at a time until the wait list returned by LoadMany is empty, so
        // EndLoadRes runs only once every requested asset has loaded.
        while (waits.Count > 0)
        {
            yield return null;
        }

        EndLoadRes();
    }

    protected override void Start()
    {
        var root = transform;
        var up = root.Find("L_Account_BgUp");
        var title = up.Find("title");
        var titleBg = up.Find("titleBg");

        ChangeText(title, eGameText.WUYING);
        ChangeText(titleBg, eGameText.WUYING);

        var Msg = root.Find("L_Account_PVP");

        var banner = Msg.Find("banner");

        var confirmBtn = Msg.Find("confirmBtn");
        var confirmBtnTitle = confirmBtn.Find("btnTitle");
        ChangeText(confirmBtnTitle, eGameText.CONFIRM);
        var dialogBg2 = Msg.Find("Global_Background10");
        var level = banner.Find("level");
        var levelShadow = banner.Find("levelShadow");
        var getGoods = Msg.Find("getGoods");
        var getRank = Msg.Find("getRank");
        var amount = Msg.Find("amount");
        var rank = Msg.Find("rank");
        var icon = Msg.Find("icon");

        var helper = Msg.Find("helper");
        var helperMsg = helper.Find("helperMsg");
        var helperIcon = helper.Find("helperIcon");
		ChangeIcon(ref helperIcon, npcAssetID, true);

        ChangeIcon(ref icon, "item_066_icon", true);

        ChangeText(getGoods, eGameText.GET_ACTIVE_BOLL);
        ChangeText(amount, activeBoll.amount);
        ChangeText(getRank, eGameText.RANKING_UP);
        ChangeText(level, rankingData.assetName);
        ChangeText(levelShadow, rankingData.assetName);
        // The level banner appears only when the old ranking data ID is strictly greater than the
        // current one. Equal IDs keep it hidden.
        banner.gameObject.SetActive(dc.wuYingService.OldWuYingRankingData.wuYingRankingDataID > dc.wuYingService.wuYingRankingData.wuYingRankingDataID);
        // Formats the ranking line from the packet's old ranking and the new player ranking, for
        // example 12 and 9 into the VALUE_UPDATE text.
        ChangeText(rank, eGameText.VALUE_UPDATE, oldRanking, newRankingStruct.playerRanking);
        // Any winLose value other than 0 or 1 hides both the ranking group and the helper.
        rank.gameObject.SetActive(wuYingPvPDataPacket.winLose == 0);
        dialogBg2.gameObject.SetActive(wuYingPvPDataPacket.winLose == 0);
		getRank.gameObject.SetActive (wuYingPvPDataPacket.winLose == 0);

        var chat = dc.npcService.RandomNpcChatWithCondirion(eNPC.PVPResult);
		ChangeText(helperMsg, chat.context);
        helper.gameObject.SetActive(wuYingPvPDataPacket.winLose == 1);
        if (wuYingPvPDataPacket.winLose == 1)
        {
            var strength = root.Find("L_Account_StrengBtn");
            strength.gameObject.SetActive(true);
            var strengthBtn = strength.Find("strengText");
            var gocard = strength.Find("btn_gocard");
            var goequipment = strength.Find("btn_goequipment");
            var gocharactor = strength.Find("btn_gocharactor");

            ChangeText(strengthBtn, eGameText.GO_TO_ENCH);
            // Each shortcut button is bound to a command by the command type's full name string.
            gocharactor.GetComponent<ButtonExternBase>().SetCommand(typeof(GoToRoleGiftCommand).ToString());
            goequipment.GetComponent<ButtonExternBase>().SetCommand(typeof(GoToEquipmentCommand).ToString());
            gocard.GetComponent<ButtonExternBase>().SetCommand(typeof(GoToDrawSoulCommand).ToString());
        }
        var arenaGirlChat = helperIcon.Find("arenagirl_chat");
		// Turns on the helperIcon child whose name DataModule maps from the chat's face value.
		helperIcon.Find(DataModule.GetNPCFaceName(chat.face)).gameObject.SetActive(true);
    }
}
