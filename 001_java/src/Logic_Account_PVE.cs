/*
 * Builds the story-battle (PVE) result screen and a follow-up level-up summary.
 * Evnenia_Account_PVE reads the result packet in Awake, sorts the rewards into a display list, and
 * sets up ExpBarEffect animations for the player and the battle partners around the call that
 * applies the result. Start fills the screen for a win or a loss and wires the level-up callbacks.
 * Update then drives the player's bar each frame. When the bar finishes and a level-up was shown,
 * the view switches to Evnenia_Account_PVE_TBox, which lists what the new player level unlocks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Evnenia_Account_PVE : Evnenia_0
{

    public StoryResultRequestResPacket packet;

    /// <summary>
    /// One entry in the reward grid. An amount of -1 marks entries whose amount label is left
    /// unset, and an empty quality means no quality frame.
    /// </summary>
    class Goods
    {
        public int GoodID;
        public string name;
        public string icon;
        public string quality;
        public int amount;
    }

    private SectionData sectionData;
    private Item soulStone;
    private Item coin;

    /// <summary>
    /// Holds the player bar's transforms and its animation. Start and Update both use it.
    /// </summary>
    class Data
    {
        public Transform lv;
        public Transform expBar;
        public Transform nextNeedExp;
        public ExpBarEffect expBarEffect = new ExpBarEffect();
    }

    Data playerData;

    LoopingSound loopingSound;

    private List<Goods> goodsList = new List<Goods>();
    private Item item = new Item();
    bool winOrLose;
    string npcAssetID;
    /// <summary>
    /// Set in Awake when any won soul card has pack_id 0. Start reads it to show a notice about the
    /// conversion.
    /// </summary>
    bool DuplicateSoulcardFlag;
    Item tempItem;

    public override void Awake()
    {
        packet = dc.storyResultRequestResPacket;
        winOrLose = dc.battleService.winOrLose;
        sectionData = dc.GetSectionData(packet.sectionID);
        // Items with ids 500003 and 500001 are kept apart from the other items here and excluded
        // from the reward grid. Either one is null if the packet lacks it.
        soulStone = packet.items_data.Where(x => x.id == 500003).FirstOrDefault();
        coin = packet.items_data.Where(x => x.id == 500001).FirstOrDefault();
        var equips = packet.equips_data;
        var items = packet.items_data.Where(x => !(x.id == 500003) && !(x.id == 500001)).ToArray();
        var soulCards = packet.soulCards_data;
        List<Item> tmpitems = new List<Item>(items);
        List<SoulCard> tmpsoulCards = new List<SoulCard>(soulCards);
        foreach (SoulCard soulCard in tmpsoulCards)
        {
            // Each soul card with pack_id 0 is replaced by a new item with id 500024 whose amount
            // is the card's sellPrice. The cards themselves are then dropped below.
            if (soulCard.pack_id == 0)
            {
                tempItem = new Item()
                {
                    id = 500024,
                    amount = soulCard.detail.sellPrice
                };
                tmpitems.Add(tempItem);
                DuplicateSoulcardFlag = true;
            }
        }
        tmpsoulCards.RemoveAll(x => x.pack_id == 0);
        // The grid order is fixed: equipment first, then items (including converted cards), then
        // the remaining soul cards. AddItems relies on this list order by index.
        for (int i = 0; i < equips.Length; i++)
        {
            var g = new Goods();
            g.GoodID = equips[i].detail.equipID;
            g.name = equips[i].detail.name;
            g.icon = equips[i].detail.assetLittleIcon;
            g.quality = equips[i].detail.quality.assetQualityBack;
            g.amount = -1;
            goodsList.Add(g);
        }
        foreach (var i in tmpitems)
        {
            var g = new Goods();
            g.GoodID = i.detail.itemID;
            g.name = i.detail.name;
            g.icon = i.detail.assetLittleIcon;
            g.quality = string.Empty;
            g.amount = i.amount;
            goodsList.Add(g);
        }
        foreach (var i in tmpsoulCards)
        {
            TeldatiaDebug.Log("要加入Goods()中的魂卡：" + i.detail.name + " [" + i.pack_id + "]");
            var g = new Goods();
            g.GoodID = i.detail.soulCardID;
            g.name = i.detail.name;
            g.icon = i.detail.assetLittleIcon;
            g.quality = i.detail.quality.assetQualitySoulBack;
            g.amount = -1;
            goodsList.Add(g);
        }
        IDataForLogic dataForLogic = ((GUIModule)TeldatiaModuleManager.Instance.FindModule<GUIModule>()).dataCenter;

        var haha = 1;
        // Multiplier for the experience figures. In MultiForce it is the static count sent to the
        // server, otherwise 1.
        if (dataForLogic.CurrentPVEType == PVEType.MultiForce)
        {
            haha = Evnenia_Story_SectionList.StaticMultiForceNum_WillSendToServer;
        }
        else
        {
            haha = 1;
        }
        Partner[] partners = dc.battleArray();
        // One slot per battle-array position. A null partner leaves its slot null. Only the before
        // values and the velocity are set on partner bars here.
        dc.battleService.expBarEffect = new ExpBarEffect[partners.Length];
        playerData = new Data();
        playerData.expBarEffect.SetBefore(dc.playerLevel, dc.playerExp);
        // The speed is half the shown reward per second. For example, bonusExp 200 with a
        // multiplier of 3 fills 300 per second.
        playerData.expBarEffect.SetVelocity(sectionData.bonusExp * haha / 2f);
        for (int p = 0; p < partners.Length; p++)
        {
            var partner = partners[p];
            if (partner == null)
            {
                continue;
            }
            dc.battleService.expBarEffect[p] = new ExpBarEffect();
            dc.battleService.expBarEffect[p].SetBefore(partner.lv, partner.exp);
            dc.battleService.expBarEffect[p].SetVelocity(sectionData.bonusExp * haha / 2f);
        }
        // The before values must be captured above this call and the after values below it.
        // Reversing the order would make before and after equal and remove any animation.
        dc.ApplyBattleResultData();
        playerData.expBarEffect.SetAfter(dc.playerLevel, dc.playerExp);
        // GetExpFunc must be assigned before Initialize, which calls it for every level in the
        // range.
        playerData.expBarEffect.GetExpFunc = x => dc.playerService.GetLevelMaxExp(x);
        playerData.expBarEffect.Initialize();
		loopingSound = gameObject.AddComponent<LoopingSound>();
        loopingSound.assetID = "se_ui_expup";

		npcAssetID = dc.npcService.GetNpcData(eNPC.TianMingHomePage).assetID;
    }

    protected override IEnumerator LoadRes()
    {
        var req = new List<string>();
        if (TeldatiaAssetModule.IsValid("item_065_icon"))
        {
            req.Add("item_065_icon");
        }
        if (TeldatiaAssetModule.IsValid("item_066_icon"))
        {
            req.Add("item_066_icon");
        }
        if (TeldatiaAssetModule.IsValid(npcAssetID)) {
			req.Add (npcAssetID);
		}
        // Queues the quality frame and icon of every reward entry that the asset module accepts.
        // Items have an empty quality and contribute only their icon.
        foreach (var g in goodsList)
        {
            if (TeldatiaAssetModule.IsValid(g.quality))
            {
                req.Add(g.quality);
            }
            if (TeldatiaAssetModule.IsValid(g.icon))
            {
                req.Add(g.icon);
            }
        }

        var waits = assets.LoadMany(req);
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
        var titleShadow = up.Find("titleShadow");

        IDataForLogic dataForLogic = ((GUIModule)TeldatiaModuleManager.Instance.FindModule<GUIModule>()).dataCenter;
        var allEmemyStr = string.Empty;
        // In MultiForce the title is prefixed with the CLEAR_ALL_ENEMYS text for the count,
        // followed by a dash.
        if (dataForLogic.CurrentPVEType == PVEType.MultiForce)
        {
            allEmemyStr = DC.GetGameText(eGameText.CLEAR_ALL_ENEMYS, new object[] { Evnenia_Story_SectionList.StaticMultiForceNum_WillSendToServer }) + "-"; 
        }
        
        ChangeText(title, allEmemyStr + sectionData.chapterID.name);
        ChangeText(titleShadow, allEmemyStr + sectionData.chapterID.name);

        var Msg = root.Find("L_Account_PVE");

        // A loss uses the first confirm button. A win uses the second one, inside the goods panel
        // set up below.
        if (!winOrLose)
        {
            var confirmBtn = Msg.Find("confirmBtn1");
            var confirmBtnTitle = confirmBtn.Find("btnTitle1");
            var confirmBtnTitleShadow = confirmBtn.Find("btnTitle1Shadow");
            ChangeText(confirmBtnTitle, eGameText.CONFIRM);
            ChangeText(confirmBtnTitleShadow, eGameText.CONFIRM);
        }

        var exp = Msg.Find("exp");
        var expBar = Msg.Find("expBar");
        var getExp = Msg.Find("getExp");
        var getMoney = Msg.Find("getMoney");
        var getSoulStone = Msg.Find("getSoulStone");
        var money = Msg.Find("money");
        var moneyicon = Msg.Find("moneyicon");
        var nextNeedExp = Msg.Find("nextNeedExp");

        var section = Msg.Find("section");
        var soulicon = Msg.Find("soulicon");
        var soulStoneTransform = Msg.Find("soulStone");

        var levelUp = Msg.Find("levelUp");
        ChangeText(section, sectionData.sectionName);
        ChangeText(getMoney, eGameText.GOT_MONEY);
        ChangeText(money, coin == null ? 0 : coin.amount);
        ChangeText(getSoulStone, eGameText.GOT_EXP);
        dataForLogic = ((GUIModule)TeldatiaModuleManager.Instance.FindModule<GUIModule>()).dataCenter;

        var haha = 1;
        if (dataForLogic.CurrentPVEType == PVEType.MultiForce)
        {
            haha = Evnenia_Story_SectionList.StaticMultiForceNum_WillSendToServer;
        }
        else
        {
            haha = 1;
        }
        // Shows bonusExp times the multiplier on a win and 0 on a loss, for example 120 × 2 = 240.
        ChangeText(soulStoneTransform, winOrLose ? sectionData.bonusExp * haha
            : 0);
        ChangeIcon(ref moneyicon, "item_065_icon", true);
        // Runs each time the bar moves on to another level. Rewinding before Play restarts the
        // intro animation even if it is still playing.
        playerData.expBarEffect.onLevelUpEvent = () =>
        {
            if (!levelUp.gameObject.activeSelf)
            {
                levelUp.gameObject.SetActive(true);
            }
            var leveupAnime = levelUp.Find("leveup").animation;
            leveupAnime.Rewind("leveup_into_anime");
            leveupAnime.Play("leveup_into_anime");

        };
        // levelUp is active only if onLevelUpEvent ran at least once, so the summary view opens
        // only after a real level-up. The looping sound is stopped either way.
        playerData.expBarEffect.onCompletedLevelUpEvent = () =>
        {
            if (levelUp.gameObject.activeSelf)
            {
                levelUp.Find("leveup").animation.PlayQueued("leveup_out_anime");
                TeldatiaGUIManager.Instance.ChangeView("TBox", string.Empty, string.Empty, "Account", "V_Account_PVE_TBox", false, false);
            }
			loopingSound.Stop ();
        };
        playerData.expBar = expBar;
        playerData.nextNeedExp = nextNeedExp;

        if (winOrLose)
        {
            var goods = root.Find("V_Account_Goods");
            var bg = goods.Find("V_Account_GoodsList");

            var confirm = goods.Find("L_Account_BgBottom");
            var getGoods = confirm.Find("getGoods");

            var confirmBtn = confirm.Find("confirmBtn2");
            var confirmBtnTitle = confirmBtn.Find("btnTitle2");
            var confirmBtnTitleShadow = confirmBtn.Find("btnTitle2Shadow");
            ChangeText(confirmBtnTitle, eGameText.CONFIRM);
            ChangeText(confirmBtnTitleShadow, eGameText.CONFIRM);
            goods.gameObject.SetActive(true);
            AddItems(bg);
            // The level-up sound loops only when the battle granted experience. It is started only
            // on a win.
            if (dc.battleService.rewardEXP > 0)
            {
                loopingSound.Play();
            }
            if (DuplicateSoulcardFlag)
            {
                dc.GetDialogController().ShowDialog(dc.GetGameText(eGameText.CARD_REPEAT_HAVE), dc.GetGameText(eGameText.CHANGE_TO_PIECE2), dc.GetGameText(eGameText.CONFIRM));
            }
            ChangeText(getGoods, eGameText.GOT_GOODS);
        }
        else
        {
            var fail = Msg.Find("helper");
            var failMessage = fail.Find("helperMsg");
            var failIcon = fail.Find("helperIcon");
            fail.gameObject.SetActive(true);

            var strength = root.Find("L_Account_StrengBtn");
            strength.gameObject.SetActive(true);
            var strengthBtn = strength.Find("strengText");
            var gocard = strength.Find("btn_gocard");
            var goequipment = strength.Find("btn_goequipment");
            var gocharactor = strength.Find("btn_gocharactor");

            ChangeText(strengthBtn, eGameText.GO_TO_ENCH);
            gocharactor.GetComponent<ButtonExternBase>().SetCommand(typeof(GoToRoleGiftCommand).ToString());
            goequipment.GetComponent<ButtonExternBase>().SetCommand(typeof(GoToEquipmentCommand).ToString());
            gocard.GetComponent<ButtonExternBase>().SetCommand(typeof(GoToDrawSoulCommand).ToString());
			ChangeIcon (ref failIcon, npcAssetID, false);
            var chat = dc.npcService.RandomNpcChatWithCondirion(eNPC.PVEResult);
            ChangeText(failMessage, chat.context);
            failIcon.Find(DataModule.GetNPCFaceName(chat.face)).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Advances the player bar by the frame time and then redraws it from the current segment.
    /// </summary>
    protected override void Update()
    {
        var dt = Time.deltaTime;
        playerData.expBarEffect.Update(dt);
        // Multiplying by 1f forces float division, so value 30 of total 120 gives 0.25 instead of
        // 0.
        ChangeBar(playerData.expBar, playerData.expBarEffect.value / (playerData.expBarEffect.total * 1f));
        // Shows the experience still missing for the current segment. A total of -1 is shown as 0.
        ChangeText(playerData.nextNeedExp, eGameText.NEXT_LEVEL_NEED_EXP, playerData.expBarEffect.total == -1 ? 0 : playerData.expBarEffect.total - playerData.expBarEffect.value);
    }

    /// <summary>
    /// Builds one grid cell per reward entry and fills in its review button, icons, name and
    /// amount. Cells are matched to goodsList by index, so the component must create exactly
    /// goodsList.Count objects.
    /// </summary>
    private void AddItems(Transform t)
    {
        var llist = t.GetComponent<TeldatiaLayerSlideAndExtern>();
        llist.exampleExternObjectCount = goodsList.Count;
        llist.ExternObject();
        for (int i = 0; i < llist.externObjects.Length; i++)
        {
            var g = llist.externObjects[i].transform;
            g.gameObject.AddComponent<ButtonExternBase>();
            g.gameObject.AddComponent<BoxCollider>();

            var openBtn = g.gameObject.AddComponent<OpenReviewBtnLogic>();
            openBtn.Target = OpenReviewBtnLogic.eTarget.GoToGoodsReview;
            // Tapping a cell opens the goods review for that entry's GoodID.
            openBtn.SetObjects(goodsList[i].GoodID);

            var goods = g.Find("goods");
            var qualityFrame = g.Find("qualityFrame");
            var name = g.Find("name");
            var amount = g.Find("amount");
            foreach (var kk in goodsList)
            {
                TeldatiaDebug.Log("取得物品ID：[" + kk.GoodID + "]");
            }
            if (!string.IsNullOrEmpty(goodsList[i].quality))
            {
                ChangeIcon(ref qualityFrame, goodsList[i].quality, false);
            }
            ChangeIcon(ref goods, goodsList[i].icon, false);
            ChangeText(name, goodsList[i].name);
            // Entries marked -1 (equipment and soul cards) keep the cell's existing amount text.
            // Others are formatted by the item service through the shared item field, which is
            // overwritten for each cell.
            if (goodsList[i].amount >= 0)
            {
                item.id = goodsList[i].GoodID;
                item.amount = goodsList[i].amount;
                var str = dc.itemService.TextOfItemAmount(item);
                ChangeText(amount, str);
            }
        }
    }
}


/// <summary>
/// Level-up summary opened after the PVE result. Awake builds up to five lines of text about what
/// the new player level raises, and Start writes them into five fixed labels.
/// </summary>
public class Evnenia_Account_PVE_TBox : Evnenia_0
{

    int energy;
    int spritePower;

    EnchData enchData;


    public override void Awake()
    {
        // Uses the last data row for the current level and the last for the previous one. The
        // energy and spirit-power gains are the differences between the two rows.
        var level = dc.LoadSourceData<PlayerLevelData>().Where(x => x.playerLevel == dc.playerLevel).LastOrDefault();
        var prvLevel = dc.LoadSourceData<PlayerLevelData>().Where(x => x.playerLevel == dc.playerLevel - 1).LastOrDefault();
        // Looks for the enchant row whose role level limit is one above the current level. Null
        // means no equipment line is added.
        enchData = dc.LoadSourceData<EnchData>().Where(x => x.roleLevelLimit == dc.playerLevel + 1).FirstOrDefault();
        var currentEnergy = dc.GetGameText(eGameText.CURRENT_ENERGY_UPGRADE, dc.LevelUpRecoverEnergy);
        energy = ( level.maxEnergy - prvLevel.maxEnergy);
        spritePower = (level.maxSpiritPower - prvLevel.maxSpiritPower);

        // Line order: current energy, energy gain if above 0, spirit-power gain if above 0,
        // partner level, and the enchant line if found. For example, gains 0 and 5 with no enchant
        // row give three lines.
        textList.Add(currentEnergy);
        if (energy > 0)
        {
            textList.Add(dc.GetGameText(eGameText.ENERGY_UPGRADE, energy));
        }
        if (spritePower > 0)
        {
            textList.Add(dc.GetGameText(eGameText.SPRITEPOWER_UPGRADE, spritePower));
        }
        textList.Add(dc.GetGameText(eGameText.PARTNER_LEVEL_UPGRADE, dc.maxPartnerLevel));
        if (enchData != null)
        {
            textList.Add(dc.GetGameText(eGameText.EQUIP_LEVEL_UPGRADE, enchData.equipRank, enchData.enchLevel));
        }
    }

    /// <summary>
    /// Created by its field initializer when the object is constructed, so it exists before Awake
    /// adds to it.
    /// </summary>
    private List<string> textList = new List<string>();

    protected override IEnumerator LoadRes()
    {
        var req = new List<string>();

        // The request list is empty, but the view still goes through the loading step and
        // EndLoadRes.
        var waits = assets.LoadMany(req);
        while (waits.Count > 0)
        {
            yield return null;
        }

        EndLoadRes();
    }

    protected override void Start()
    {
        var root = transform;

        var Msg = root.Find("L_Account_PVE_Message");
        var titlebg_root = Msg.Find("titlebg_root");
        var peopleup = titlebg_root.Find("peopleup");
                var dialogbg = peopleup.Find("Global_Background01");
        var text2 = peopleup.Find("text2");
        var text3 = peopleup.Find("text3");
        var text4 = peopleup.Find("text4");
        var text5 = peopleup.Find("text5");
        var text1 = peopleup.Find("text1");
        var titleBg = peopleup.Find("titleBg");

        var yesBtn = peopleup.Find("yesBtn");
        var yesBtnBg = yesBtn.Find("Global_BtnBg08");
        var yesBtnText = yesBtn.Find("yesBtnText");
        var yesBtnTextShadow = yesBtn.Find("yesBtnTextShadow");
        ChangeText(yesBtnText, eGameText.CONFIRM);
        ChangeText(yesBtnTextShadow, eGameText.CONFIRM);

        var textArray = new Transform[] { text1, text2, text3, text4, text5 };
        for (int i = 0; i < textArray.Length; i++)
        {
            // Labels beyond the number of lines get an empty string, so a three-line list leaves
            // text4 and text5 blank.
            string message = i < textList.Count ? textList[i] : string.Empty;
            ChangeText(textArray[i], message);
        }
    }

    protected override void Update()
    {
    }

}
