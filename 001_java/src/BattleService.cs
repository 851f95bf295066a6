/*
 * Holds the current battle lineup and the rewards of the last finished battle, and applies those
 * rewards to the player's data. The section-based SetBattleResultData overload works out
 * experience, coin and energy, then calls the other overload, which stores the rewards and
 * predicts which lineup partners will level up. ApplyBattleResultData then hands the rewards to
 * the equip, item, soul card, player and partner services and runs any new-function events, once
 * per result. Setting battleArrayIDs also reorders the partner service's list so lineup partners
 * come first, while battle speed, manual and dialogue settings live in player preferences.
 */
using System.Collections.Generic;
using System.Linq;

public class BattleService : ServiceBase, IBattleService
{
    /// <summary>
    /// Preference keys for the three persisted battle settings further down.
    /// </summary>
    const string PRES_BATTLE_SPEED_UP = "PRES_BATTLE_SPEED_UP";
    const string PRES_BATTLE_MANUAL = "PRES_BATTLE_MANUAL";
    const string PRES_BATTLE_DIALOGUE_FOREVER = "PRES_BATTLE_DIALOGUE_FOREVER";

    private int[] BattleArrayIDs;

    public BattleService()
    {
    }

    #region EquipService
    
    public int[] battleArrayIDs
    {
        get
        {
            return BattleArrayIDs;
        }
        set
        {
            // A null assignment is ignored, keeping the previous lineup and partner order.
            if (value == null)
            {
                return;
            }
            BattleArrayIDs = value;
            SortPartnerArray(value);
        }
    }

    public Partner[] battleArray()
    {
        // Requires battleArrayIDs to have been set; each slot maps to a partner by ID, and slots
        // holding 0 or less are left null.
        int tBattleArrayLen = BattleArrayIDs.Length;

        Partner[] tBattleArray = new Partner[tBattleArrayLen];

        for (int i = 0; i < tBattleArrayLen; i++)
        {
            if (BattleArrayIDs[i] <= 0)
            {
                tBattleArray[i] = null;
            }
            else
            {
                tBattleArray[i] = this.partnerService.GetPartner(BattleArrayIDs[i]);
            }
        }

        return tBattleArray;
    }
    #endregion EquipService
    #region BattleFinishedLogic

    /// <summary>
    /// Set by SetBattleResultData and cleared at the end of ApplyBattleResultData, so each result
    /// is applied at most once.
    /// </summary>
    private bool hasNewBattleResult
    {
        get;
        set;
    }

    public int rewardEXP
    {
        get;
        set;
    }

    public int rewardMoney
    {
        get;
        set;
    }

    public Partner[] levelUpPartner
    {
        get;
        set;
    }

    public void SetBattleResultData(int iRewardEXP, Equip[] iRewardEquip, Item[] iRewardItem, SoulCard[] iRewardoulCard, NewFunctionEvent[] iNewFunctionEvent)
    {
        // rewardMoney and rewardSoulStone are not touched here, so they keep whatever was last
        // assigned.
        rewardEquip = iRewardEquip;
        rewardItem = iRewardItem;
        rewardEXP = iRewardEXP;
        rewardSoulCard = iRewardoulCard;
        this.dataModule.newFunctionEvent = iNewFunctionEvent;
        hasNewBattleResult = true;

        // After this method returns, levelUpPartner is never null, though it may be empty.
        levelUpPartner = null;

        List<Partner> tLevelUpList = new List<Partner>();

        foreach (Partner _Partner in this.partnerService.partners)
        {
            // Tests only partners in the battle array, since
            // ApplyBattleResultData only gives experience to partners in the array.
            if (_Partner.inBattleArray && _Partner.LevelTest(_Partner.exp + rewardEXP))
            {
                tLevelUpList.Add(_Partner);
            }
        }

        // The prediction adds the reward to the experience held before ApplyBattleResultData, so
        // this must run before that method.
        levelUpPartner = tLevelUpList.ToArray();
    }

    public void SetBattleResultData(int iSectionID, Equip[] iRewardEquip, Item[] iRewardItem, SoulCard[] iSoulCard, bool iWinOrLose, int iItemCount, NewFunctionEvent[] iNewFunctionEvent)
    {
        this.dataModule.challengeSectionID = iSectionID;
        this.winOrLose = iWinOrLose;

        SectionData _SectionData = this.dataModule.GetSectionData(iSectionID);

        IDataForLogic dataForLogic = (TeldatiaModuleManager.Instance.FindModule<GUIModule>() as GUIModule).dataCenter as IDataForLogic;

        // _num multiplies experience and energy cost for multi-force battles; coin is not
        // multiplied.
        int _num = 1;
        
        if (dataForLogic.CurrentPVEType == PVEType.MultiForce)
        {
            _num = Evnenia_Story_SectionList.StaticMultiForceNum_WillSendToServer;
        }
        else
        {
            _num = 1;
        }

        // A loss yields no coin or experience and costs no energy. For example, a win with
        // bonusExp 50, energyCost 6 and _num 3 gives 150 experience and AddEnergy(-18).
        int _BonusCoin = iWinOrLose ? _SectionData.bonusCoin : 0;

        int _BonusExp = iWinOrLose ? _SectionData.bonusExp * _num : 0;

        // The five-argument overload runs first, and rewardMoney is set only after it returns.
        this.SetBattleResultData(_BonusExp, iRewardEquip, iRewardItem, iSoulCard, iNewFunctionEvent);

        rewardMoney = _BonusCoin;

        if (iWinOrLose)
        {
            dataModule.AddEnergy(-_SectionData.energyCost * _num);
        }

        // Moves the latest-section marker one section forward when this section held it and the battle was won.
        if (iWinOrLose && _SectionData.isLaseSection && _SectionData.next != null)
        {
            _SectionData.isLaseSection = false;
            _SectionData.next.isLaseSection = true;
        }
    }

    private void FunctionEventProcess(NewFunctionEvent iEvent)
    {
        // Event types without a case pass through the switch with no effect.
        switch (iEvent.type)
        {
            case (int)eNewFunctionEventType.NewFunctionEvent:
                {
                    // Function IDs are appended without checking for duplicates, and each value is
                    // cast to byte.
                    List<byte> tList = new List<byte>(dataModule.gameFunctions);

                    foreach (var value in iEvent.values)
                    {
                        tList.Add((byte)value);
                    }

                    dataModule.gameFunctions = tList.ToArray();
                    
                    // Only this event type also rechecks the activity book; ResetChallengeCount
                    // does the same append without it.
                    this.dataModule.tianMingService.CheckCanShowActivityBook();

                    this.dataModule.BroadcastModuleMessage(171);

                    break;
                }
            case (int)eNewFunctionEventType.ResetChallengeCount:
                {
                    List<byte> tList = new List<byte>(dataModule.gameFunctions);

                    foreach (var value in iEvent.values)
                    {
                        tList.Add((byte)value);
                    }

                    dataModule.gameFunctions = tList.ToArray();

                    this.dataModule.BroadcastModuleMessage(171);

                    break;
                }
            case (int)eNewFunctionEventType.ObtainNewResource:
                {
                    this.equipService.AddEquips(iEvent.newEquips);

                    foreach (var value in iEvent.newSoulCards)
                    {
                        this.soulCardService.AddSoulCard(value);
                    }

                    foreach (var value in iEvent.newPartners)
                    {
                        this.partnerService.AddPartner(value);
                    }
                    break;
                }
            case (int)eNewFunctionEventType.ObtainSectionChapterOver:
                {
                    break;
                }
            case (int)eNewFunctionEventType.StoryNewOpen:
                {
                    this.dataModule.tianMingService.setStoryDataState(iEvent.values[0], eTianMingStateType.NewOpen);
                     
                    break;
                }
            case (int)eNewFunctionEventType.SectionNewOpen:
                {
                    // The section ID is read from values[1], unlike StoryNewOpen, which reads
                    // values[0].
                    int sectionID = iEvent.values[1];
                    SectionData sectionData = this.tianMingService.GetSectionData(sectionID);

                    // Opening a section resets its challenge count to 0.
                    sectionData.currentChallngeCount = 0;

                    bool isInEnableStoryID = false;
                    // The section's story is added with isHaveNew set to 1 only if no enabled
                    // story already has that story ID.
                    foreach (StoryDataStruct storyStruc in this.tianMingService.enabledStoryIDs)
                    {
                        if (storyStruc.storyID == sectionData.chapterID.storyID.storyID)
                        {
                            isInEnableStoryID = true;
                        }
                    }
                    if (isInEnableStoryID == false)
                    {
                        List<StoryDataStruct> tList = new List<StoryDataStruct>(this.tianMingService.enabledStoryIDs);

                        StoryDataStruct tS = new StoryDataStruct();
                        tS.storyID = sectionData.chapterID.storyID.storyID;
                        tS.isHaveNew = 1;
                        tList.Add(tS);

                        this.tianMingService.enabledStoryIDs = tList.ToArray();
                    }

                    break;
                }
            case (int)eNewFunctionEventType.ActivityPutOut:
                {
                    break;
                }
            case (int)eNewFunctionEventType.ChangeCatName:
                dataModule.catTraderService.CatSerialID = iEvent.values[0];
                break;
        }
    }

    public void ApplyBattleResultData()
    {
        //步骤:
        //加装备
        //加魔将
        //经验

        if(!hasNewBattleResult)
        {
            return;
        }

        // Rewards are added in this order: equips, items, soul cards, soul stones, then player and
        // lineup experience, then events; each null or empty reward array is skipped.
        if(rewardEquip != null && rewardEquip.Length > 0)
        {
            this.equipService.AddEquips(rewardEquip);
        }

        if(rewardItem != null && rewardItem.Length > 0)
        {
            this.itemService.AddItems(rewardItem);
        }

        if(rewardSoulCard != null && rewardSoulCard.Length > 0)
        {
            for (int i = 0; i < rewardSoulCard.Length; i++)
            {
                this.soulCardService.AddSoulCard(rewardSoulCard[i]);
            }
        }

        if(rewardSoulStone != null && rewardSoulStone.Length > 0)
        {
            this.itemService.AddItems(rewardSoulStone);
        }

        playerService.AddExp(rewardEXP);

        // Every partner in the lineup gets the full rewardEXP, the same amount SetBattleResultData
        // used for its level-up prediction.
        foreach (Partner _Partner in this.partnerService.partners)
        {
            if (_Partner.inBattleArray)
            {
                _Partner.AddExp(rewardEXP, false);
            }
        }

        // These are the events SetBattleResultData stored on the data module; they run only after
        // all rewards are added.
        if (this.dataModule.newFunctionEvent != null)
        {
            foreach (NewFunctionEvent _NewFunctionEvent in this.dataModule.newFunctionEvent)
            {
                FunctionEventProcess(_NewFunctionEvent);
            }
        }

        hasNewBattleResult = false;
    }

    #endregion BattleFinishedLogic

    public bool winOrLose { get; set; }

    /// <summary>
    /// 领兵奖励魂石数量
    /// </summary>
    public int rewardItemCount { get; set; }

    /// <summary>
    /// 领兵奖励装备数量
    /// </summary>
    public Equip[] rewardEquip { get; set;}

    /// <summary>
    /// 领兵奖励物品数量
    /// </summary>
    public Item[] rewardItem { get; set; }

    /// <summary>
    /// 领兵奖励魔将
    /// </summary>
    public SoulCard[] rewardSoulCard { get; set; }

    /// <summary>
    /// 领兵奖励魂石
    /// </summary>
    public Item[] rewardSoulStone { get; set; }

    /// <summary>
    /// 经经验条
    /// </summary>
    public ExpBarEffect[] expBarEffect { get; set; }

    public bool isSpeedUp {
        get
        {
            // Kept in player preferences, and false when never set; isManual and isDialogueForever
            // work the same way.
            return this.dataModule.PlayerPrefsModule.GetBool(PRES_BATTLE_SPEED_UP, false, true);
        }
        set
        {
            this.dataModule.PlayerPrefsModule.SetBool(PRES_BATTLE_SPEED_UP, value, true);
        }
    }

    public bool isManual
    {
        get
        {
            return this.dataModule.PlayerPrefsModule.GetBool(PRES_BATTLE_MANUAL, false, true);
        }
        set
        {
            this.dataModule.PlayerPrefsModule.SetBool(PRES_BATTLE_MANUAL, value, true);
        }
    }

    void SortPartnerArray(int[] iUsingPartnerID)
    {
        List<Partner> tUsingPartner = new List<Partner>();

        // Works on a linked-list copy so partners can be moved to the front, then writes the
        // result back to the partner service.
        LinkedList<Partner> tPartners = new LinkedList<Partner>(partnerService.partners);

        foreach (Partner _Partner in tPartners)
        {
            foreach (int _UsingID in iUsingPartnerID)
            {
                // Matches by pack_id; a partner is taken at most once, however many times its ID
                // appears.
                if (_Partner.pack_id == _UsingID)
                {
                    tUsingPartner.Add(_Partner);
                    break;
                }
            }
        }

        // Each lineup partner is moved to the front in turn, which reverses their relative order:
        // partners [A, B, C, D] with B and D in the lineup become [D, B, A, C]. The result follows
        // the partner list, not the order of the IDs passed in.
        foreach (Partner _Partner in tUsingPartner)
        {
            tPartners.Remove(_Partner);
            tPartners.AddFirst(_Partner);
        }

        partnerService.partners = tPartners.ToArray();
    }

    public bool isDialogueForever {
        get
        {
            return this.dataModule.PlayerPrefsModule.GetBool(PRES_BATTLE_DIALOGUE_FOREVER, false, true);
        }
        set
        {
            this.dataModule.PlayerPrefsModule.SetBool(PRES_BATTLE_DIALOGUE_FOREVER, value, true);
        }
    }
}
