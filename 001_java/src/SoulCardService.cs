/*
 * Keeps the player's soul cards in memory, records which card IDs and combo skill IDs have ever
 * been collected, and answers sorted and filtered queries over cards and combo skills. The
 * collection records live in per-account log files, and the "new combo" list is kept in player
 * prefs. InitService subscribes to data-module messages: the all-data message loads those stores,
 * and later messages refresh the free-activate amount and the draw-card badge. Combo skill queries
 * read a two-row cache of active and passive skill data that must be filled by
 * SetComboSkillDataToClassMember before use. Full-size card textures are downloaded on request and
 * kept in a one-entry cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SoulCardService :
    ServiceBase,
    ISoulCardService {
    //--------------------------------------------------
    class ComparerSoulCard : IComparer<SoulCard> {
        //--------------------------------------------------
        List<Func<SoulCard, int>> mCompareBy;
        private bool mIsAscending;

        public ComparerSoulCard(List<Func<SoulCard, int>> iComparer, bool iIsAscending = false) {
            mCompareBy = iComparer;
            mIsAscending = iIsAscending;
        }

        /// <summary>
        /// In descending mode the operands are swapped, so a card with key 9 sorts before one with
        /// key 4. If every key is equal the result is 0.
        /// </summary>
        public int Compare(SoulCard iSoulCard1, SoulCard iSoulCard2) {
            int _Result = 0;
            for(int i = 0; i < mCompareBy.Count; ++i) {
                if(mIsAscending) {
                    _Result = mCompareBy[i](iSoulCard1).CompareTo(mCompareBy[i](iSoulCard2));
                } else {
                    _Result = mCompareBy[i](iSoulCard2).CompareTo(mCompareBy[i](iSoulCard1));
                }
                if(_Result != 0) {
                    break;
                }
            }
            return _Result;
        }
    }
    //--------------------------------------------------
    private const string DRAW_CARD_AUTO_SELL = "DRAW_CARD_AUTO_SELL";

    private const string SOUL_CARD_FILE_NAME = "SoulCardCollections.log";
    private const string COMBO_SKILL_FILE_NAME = "ComboSkillCollections.log";
    private const string NEW_COMBO_SKILL_LIST = "New_Combo_Skill_List";
    private List<int> mSoulCardCollectionsIDs = new List<int>();
    private List<int> mComboSkillCollectionsIDs = new List<int>();
    private TeldatiaLogger mSoulCardCollections;
    private TeldatiaLogger mComboSkillCollections;
    public List<int> mNewComboList = new List<int>();

    //--------------------------------------------------
    ArrayList SoulCards = new ArrayList();
    #region Pick And Sort
    LinkedList<ComboSkillData> result = new LinkedList<ComboSkillData>();
    ComboSkillData[][] ary2dOfComboDatas;
    ComboSkillData[] skillByPick;
    #endregion
    #region Cache Full Size Card
    private const int CACHE_FULL_SIZE_CARD_COUNT = 1;
    private Dictionary<int, Texture> mFullSizeCard = new Dictionary<int, Texture>();
    #endregion
    //--------------------------------------------------

    public override void InitService() {
        // The handler runs for every module message, so each case does only its own work. DATA_all
        // must load the collection logs before any card is added, because the write paths use the
        // loggers it creates.
        this.dataModule.OnMessageHandle += (iMsgCode, iSender, iObject) => {
            switch(iMsgCode) {
                case (int) eMsgCode.DATA_all:
                    LoadCollectionData();
                    LoadNewComboSkillList();
                    // The draw-card badge is set here only when stones are held. The level-up case
                    // below also counts free draws.
                    int stoneAmount = GetSummonStoneAmount();
                    if(stoneAmount > 0) {
                        homePageService.SetFunctionExclamation(eSubFunction.DrawCard, stoneAmount);
                    }
                    break;
                case (int) eMsgCode.DATA_server_normalInfo:
                    byte _state = (byte) iObject[0];
                    // At the midnight reset the free-activate allowance is reloaded from the
                    // player's VIP tier, and listeners are told that soul card info changed.
                    if(_state == (byte) ServerNormalInfoResPacket.ServerNormalStateType.DAY_MIDNIGHT) {
                        FreeActivateAmount = (byte) dataModule.GetVIPData(dataModule.vip).freeActiveSoulCardAmount;
                        dataModule.BroadcastModuleMessage((int) eMsgCode.Event_SoulCardInfoChanged);
                    }
                    break;
                case (int) eMsgCode.POP_SOUL_CARD_LVL_UP:
                    int count = GetDrawCount();
                    this.dataModule.homePageService.SetFunctionExclamation(eSubFunction.DrawCard, count);
                    break;
            }
        };

        // Fills the combo skill cache at start-up so the combo getters below have data to index.
        SetComboSkillDataToClassMember();
    }

    public void LoadCollectionData() {
        // Each logger is created only once. A second DATA_all leaves the loaded IDs as they are,
        // so nothing is added twice.
        if(mSoulCardCollections == null) {
            // The file name joins the server address, the account and a fixed suffix, so each
            // account on each server keeps its own record.
            mSoulCardCollections = new TeldatiaLogger(LogicModule.ip + this.dataModule.account + SOUL_CARD_FILE_NAME);
            var logs = mSoulCardCollections.GetLogs();
            int value = -1;
            foreach(string s in logs) {
                // Lines that are not integers are skipped, so a blank or damaged line does not
                // stop the load.
                if(int.TryParse(s, out value)) {
                    mSoulCardCollectionsIDs.Add(value);
                }
            }
        }
        if(mComboSkillCollections == null) {
            mComboSkillCollections = new TeldatiaLogger(LogicModule.ip + this.dataModule.account + COMBO_SKILL_FILE_NAME);
            var logs = mComboSkillCollections.GetLogs();
            int value = -1;
            foreach(string s in logs) {
                if(int.TryParse(s, out value)) {
                    mComboSkillCollectionsIDs.Add(value);
                }
            }
        }
    }

    public void LoadNewComboSkillList() {
        if(mNewComboList != null) {
            mNewComboList.Clear();
        }
        // Replaces the list with the persisted array, so any new combos added only in memory since
        // the last save are dropped.
        mNewComboList = new List<int>();
        int[] _numbers = this.dataModule.PlayerPrefsModule.GetIntArray(NEW_COMBO_SKILL_LIST);
        foreach(int _number in _numbers) {
            mNewComboList.Add(_number);
        }
    }

    /// <summary>
    /// Overwrites one whole record with a given list: the in-memory IDs are cleared and a fresh log
    /// file is written. bSoulCard picks the soul card record, otherwise the combo skill record. The
    /// logger must already exist, which LoadCollectionData ensures.
    /// </summary>
    public void SetCollectionData(int[] iIDList, bool bSoulCard) {
        if(bSoulCard) {
            mSoulCardCollectionsIDs.Clear();
            mSoulCardCollections.Close();
            mSoulCardCollections.CreateNew(LogicModule.ip + this.dataModule.account + SOUL_CARD_FILE_NAME);
            foreach(int iID in iIDList) {
                mSoulCardCollections.Write(iID.ToString());
                mSoulCardCollectionsIDs.Add(iID);
            }
        } else {
            mComboSkillCollectionsIDs.Clear();
            mComboSkillCollections.Close();
            mComboSkillCollections.CreateNew(LogicModule.ip + this.dataModule.account + COMBO_SKILL_FILE_NAME);
            foreach(int iID in iIDList) {
                mComboSkillCollections.Write(iID.ToString());
                mComboSkillCollectionsIDs.Add(iID);
            }
        }
    }

    /// <summary>
    /// Compares only the counts of recorded IDs, not the IDs themselves. For example, 12 soul cards
    /// and 5 combo skills against expected amounts of 12 and 6 gives false.
    /// </summary>
    public bool IsCollectionOK(int iSoulCardCollectionAmount, int iComboSkillCollectAmount) {
        if(this.mSoulCardCollectionsIDs.Count != iSoulCardCollectionAmount ||
            this.mComboSkillCollectionsIDs.Count != iComboSkillCollectAmount) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The null checks cover the case where the service is destroyed before DATA_all ever created
    /// the loggers.
    /// </summary>
    public override void Destroy() {
        if(mSoulCardCollections != null) {
            mSoulCardCollections.Close();
        }
        if(mComboSkillCollections != null) {
            mComboSkillCollections.Close();
        }
    }

    /// <summary>
    /// Scans the soul card space source data and returns the first entry with that ID, or the
    /// default value when none matches.
    /// </summary>
    public SoulCardSpaceData GetSoulCardSpaceData(int iIndex) {
        var _SoulCardSpaces = dataModule.LoadSourceData<SoulCardSpaceData>();
        var _ResultData =
            from _Data in _SoulCardSpaces
            where _Data.soulCardSpaceID == iIndex
            select _Data;

        return _ResultData.FirstOrDefault();
    }

    /// <summary>
    /// Each read copies the untyped list into a new typed array, so callers can change the array
    /// without touching the stored cards. A null assignment is ignored rather than clearing the
    /// list.
    /// </summary>
    public SoulCard[] soulCards {
        get { return SoulCards.ToArray(typeof(SoulCard)) as SoulCard[]; }
        set {
            if(value == null) {
                return;
            }
            SoulCards.Clear();
            SoulCards.AddRange(value);
        }
    }

    /// <summary>
    /// Adding a card also updates the collection records, which may broadcast new-card and
    /// new-combo events.
    /// </summary>
    public void AddSoulCard(SoulCard iCard) {
        if(iCard == null) { return; }

        TeldatiaDebug.Log("Add SoulCard " + iCard.id);
        SoulCards.Add(iCard);

        CheckCollectNewCardAndSkill(iCard);
    }

    /// <summary>
    /// Records the card in the collection log without broadcasting and without checking its combo
    /// skills. An ID already recorded is not written again.
    /// </summary>
    public void AddWakeUpSoulCard(SoulCard iCard) {
        if(!mSoulCardCollectionsIDs.Contains(iCard.id)) {
            mSoulCardCollections.Write(iCard.id.ToString());
            mSoulCardCollectionsIDs.Add(iCard.id);
        }
    }

    /// <summary>
    /// A card ID not yet recorded is broadcast as a new card and logged. Then each active and
    /// passive combo skill of the card that is not yet recorded and passes CanUsed is treated as
    /// new.
    /// </summary>
    private void CheckCollectNewCardAndSkill(SoulCard iCard) {
        var _ComboSkills = new List<ComboSkillData>();
        _ComboSkills.AddRange(iCard.detail.GetActiveSkill());
        _ComboSkills.AddRange(iCard.detail.GetPassiveSkill());
        var _RemoveComboSkills = new List<ComboSkillData>();

        if(!mSoulCardCollectionsIDs.Contains(iCard.id)) {
            TeldatiaDebug.Log("New Card Record. " + iCard.detail.name);
            dataModule.BroadcastModuleMessage((int) eMsgCode.Event_CollectNewCard, iCard);
            mSoulCardCollections.Write(iCard.id.ToString());
            mSoulCardCollectionsIDs.Add(iCard.id);
        }

        foreach(var _ComboSkill in _ComboSkills) {
            var _FindSkill = false;
            foreach(var _Skill in mComboSkillCollectionsIDs) {
                if(_Skill == _ComboSkill.comboSkillID) {
                    _FindSkill = true;
                    break;
                }
            }
            // Skills already collected, or that CanUsed rejects, are gathered first and removed
            // afterwards, because the list being enumerated cannot be changed inside its own
            // foreach.
            if(_FindSkill || !_ComboSkill.CanUsed()) {
                _RemoveComboSkills.Add(_ComboSkill);
            }
        }
        foreach(var _ComboSkill in _RemoveComboSkills) {
            _ComboSkills.Remove(_ComboSkill);
        }
        _RemoveComboSkills.Clear();

        if(_ComboSkills.Count > 0) {
            // All new skills of this card go out in one event, together with the card ID, before
            // they are written to the records.
            dataModule.BroadcastModuleMessage((int) eMsgCode.Event_CollectNewComboSkill,
                _ComboSkills.ToArray(), iCard.id);
            foreach(var _ComboSkill in _ComboSkills) {
                mComboSkillCollections.Write(_ComboSkill.comboSkillID.ToString());
                mComboSkillCollectionsIDs.Add(_ComboSkill.comboSkillID);
                mNewComboList.Add(_ComboSkill.comboSkillID);
                // The whole new-combo list is copied and saved again after each skill is added.
                // With two new skills the prefs array is written twice, the second time with both
                // IDs.
                int[] _number = new int[mNewComboList.Count];
                for(int _SelfAdd = 0; _SelfAdd < mNewComboList.Count; _SelfAdd++) {
                    _number[_SelfAdd] = mNewComboList[_SelfAdd];
                }
                dataModule.PlayerPrefsModule.SetIntArray(NEW_COMBO_SKILL_LIST, true, _number);
                TeldatiaDebug.Log("New Combo Skill Record. " + _ComboSkill.comboSkillID);
            }
        }
    }

    public SoulCard[] GetPartnerSoulCards(int iPartner) {
        var _Partner = dataModule.GetPartner(iPartner);
        return _Partner.soulCard.ToArray();
    }

    /// <summary>
    /// Filters then sorts cards according to the bits in iFlag. When iSoulCard is null, the held
    /// cards are used. Quality bits filter by grade, Useing and Unused filter by whether the card
    /// has a user, Quality adds a first sort key, one stat or ID flag picks the second key,
    /// Ascending flips the order, and NotRepeat keeps one card per card ID.
    /// </summary>
    public SoulCard[] GetSoulCards(eSoulCardDataTypeFlags iFlag, SoulCard[] iSoulCard = null) {
        var _CardItems = iSoulCard == null ? soulCards : iSoulCard;
        //--------------------------------------------------
        Predicate<SoulCard> _DifferQualityPredicate = (SoulCard _iSoulCard) => { return true; };
        Predicate<SoulCard> _DifferStatePredicate = (SoulCard _iSoulCard) => { return true; };
        Func<SoulCard, int> _FirstWay = (SoulCard _iSoulCard) => { return 0; };
        Func<SoulCard, int> _SecondWay = (SoulCard _iSoulCard) => { return _iSoulCard.pack_id; };
        // A flag counts as set only when all of its bits are present in iFlag, so a combined flag
        // value must match in full.
        Predicate<eSoulCardDataTypeFlags> _CheckType = (eSoulCardDataTypeFlags _iFlag) => { return (iFlag&  _iFlag) == _iFlag; };
        //--------------------------------------------------
        if(_CheckType(eSoulCardDataTypeFlags.S) ||
           _CheckType(eSoulCardDataTypeFlags.A) ||
           _CheckType(eSoulCardDataTypeFlags.B) ||
           _CheckType(eSoulCardDataTypeFlags.C) ||
           _CheckType(eSoulCardDataTypeFlags.D) ||
           _CheckType(eSoulCardDataTypeFlags.E)) {
            _DifferQualityPredicate = (SoulCard _iSoulCard) => {
                // A card passes when iFlag has the bit at the card's qualityTypeID position. For
                // example, qualityTypeID 3 tests bit value 8.
                return ((1 << _iSoulCard.detail.quality.qualityTypeID) & (int) iFlag) != 0;
            };
        }
        // When Useing and Unused are both set, or neither is, the state filter keeps its
        // accept-all default.
        if(_CheckType(eSoulCardDataTypeFlags.Useing) && !_CheckType(eSoulCardDataTypeFlags.Unused)) {
            _DifferStatePredicate = (SoulCard _iSoulCard) => { return _iSoulCard.user != null; };
        } else if(!_CheckType(eSoulCardDataTypeFlags.Useing) && _CheckType(eSoulCardDataTypeFlags.Unused)) {
            _DifferStatePredicate = (SoulCard _iSoulCard) => { return _iSoulCard.user == null; };
        }

        if(_CheckType(eSoulCardDataTypeFlags.Quality)) {
            _FirstWay = (SoulCard _iSoulCard) => {
                // The quality is negated, so in the default descending order lower qualityTypeID
                // values come first; with Ascending, higher ones come first. Without Quality this
                // key is 0 for every card and only the second key decides.
                return -_iSoulCard.detail.quality.qualityTypeID;
            };
        }

        //--------------------------------------------------
        if(_CheckType(eSoulCardDataTypeFlags.SoulCardID)) {
            _SecondWay = (SoulCard _iSoulCard) => {
                return _iSoulCard.id;
            };
        } else if(_CheckType(eSoulCardDataTypeFlags.CreateTime)) {
            _SecondWay = (SoulCard _iSoulCard) => {
                return _iSoulCard.pack_id;
            };
        } else if(_CheckType(eSoulCardDataTypeFlags.ATK)) {
            _SecondWay = (SoulCard _iSoulCard) => {
                return _iSoulCard.ATK;
            };
        } else if(_CheckType(eSoulCardDataTypeFlags.DEF)) {
            _SecondWay = (SoulCard _iSoulCard) => {
                return _iSoulCard.DEF;
            };
        } else if(_CheckType(eSoulCardDataTypeFlags.HP)) {
            _SecondWay = (SoulCard _iSoulCard) => {
                return _iSoulCard.HP;
            };
        } else if(_CheckType(eSoulCardDataTypeFlags.MaxATK)) {
            _SecondWay = (SoulCard _iSoulCard) => {
                return _iSoulCard.detail.maxATK;
            };
        } else if(_CheckType(eSoulCardDataTypeFlags.MaxDEF)) {
            _SecondWay = (SoulCard _iSoulCard) => {
                return _iSoulCard.detail.maxDEF;
            };
        } else if(_CheckType(eSoulCardDataTypeFlags.MaxHP)) {
            _SecondWay = (SoulCard _iSoulCard) => {
                return _iSoulCard.detail.maxHP;
            };
        }
        //--------------------------------------------------
        var _CanUsingCards = new LinkedList<SoulCard>();
        for(int i = 0; i < _CardItems.Length; ++i) {
            var _Card = _CardItems[i];
            if(_DifferQualityPredicate(_Card) && _DifferStatePredicate(_Card)) {
                _CanUsingCards.AddLast(_Card);
            }
        }
        var _Compare = new List<SoulCard>(_CanUsingCards.ToArray());
        _CanUsingCards.Clear();
        //--------------------------------------------------
        var _ListBy = new List<Func<SoulCard, int>>();
        _ListBy.Add(_FirstWay);
        _ListBy.Add(_SecondWay);
        // List.Sort is not stable, so cards with equal keys may come back in any relative order.
        _Compare.Sort(new ComparerSoulCard(_ListBy, _CheckType(eSoulCardDataTypeFlags.Ascending)));
        var _ResultData = _Compare.ToArray();
        // After sorting, the first card seen for each card ID is kept. This is the best-ranked
        // copy under the chosen order.
        if(_CheckType(eSoulCardDataTypeFlags.NotRepeat)) {
            var _CheckRepeat = new Hashtable();
            for(int i = 0; i < _Compare.Count(); ++i) {
                if(!_CheckRepeat.ContainsKey(_Compare[i].id)) {
                    _CheckRepeat.Add(_Compare[i].id, null);
                    _CanUsingCards.AddLast(_Compare[i]);
                }
            }
            _ResultData = _CanUsingCards.ToArray();
        }
        return _ResultData;
    }

    /// <summary>
    /// pack_id identifies a single owned card, so the first match is returned, or null when no card
    /// has it.
    /// </summary>
    public SoulCard GetSoulCard(int iPackID) {
        var _ResultData =
            from _Card in soulCards
            where _Card.pack_id == iPackID
            select _Card;

        return _ResultData.FirstOrDefault();
    }

    /// <summary>
    /// Several owned cards can share a card ID, so every card with that ID is returned, possibly
    /// none.
    /// </summary>
    public SoulCard[] GetSoulCardWithCardID(int iCardID) {
        var _ResultData =
            from _Card in soulCards
            where _Card.id == iCardID
            select _Card;

        return _ResultData.ToArray();
    }

    /// <summary>
    /// The card is found by pack_id and removed by reference from the stored list. The return value
    /// is false when no card matches.
    /// </summary>
    public bool RemoveSoulCard(int iPackID) {
        var _ResultData =
            from _Card in soulCards
            where _Card.pack_id == iPackID
            select _Card;

        var _FoundCard = _ResultData.FirstOrDefault();
        if(_FoundCard == null) {
            return false;
        }
        SoulCards.Remove(_FoundCard);
        return true;
    }

    public int drawCardWithCoin { get; set; }
    public SoulCard preDrawCard { get; set; }

    /// <summary>
    /// Stored in player prefs, so the auto-sell choice survives restarts and is shared by every
    /// account on the device.
    /// </summary>
    public bool isAutoSellCard {
        get {
            return this.dataModule.PlayerPrefsModule.GetBool(DRAW_CARD_AUTO_SELL);
        }
        set {
            this.dataModule.PlayerPrefsModule.SetBool(DRAW_CARD_AUTO_SELL, value, true);
        }
    }

    public SummonerData GetSummonerData(int iIndex) {
        var _ArySummoner = dataModule.LoadSourceData<SummonerData>();

        var _ResultSummoner =
            from _Summoner in _ArySummoner
            where _Summoner.summonerID == iIndex
            select _Summoner;

        return _ResultSummoner.FirstOrDefault();
    }

    public byte FreeActivateAmount { get; set; }
    public byte FreeDrawCardAmount { get; set; }

    #region Store Of ComboData Methods
    /// <summary>
    /// Builds a two-row array: row 0 holds the active combo skills and row 1 the passive ones,
    /// taken from the shared static storage. A kind missing from the storage gives an empty row,
    /// not null.
    /// </summary>
    private ComboSkillData[][] GetAllComboSkillData() {
        var _ArrayActiveSkillData = new ComboSkillData[] { };
        var _ArrayPassiveSkillData = new ComboSkillData[] { };
        if(SoulCardDataExtensions.storageOfComboSkill.ContainsKey((byte) ComboSkillData.eActivePassive.Active)) {
            _ArrayActiveSkillData = SoulCardDataExtensions.storageOfComboSkill[(byte) ComboSkillData.eActivePassive.Active].ToArray();
        }
        if(SoulCardDataExtensions.storageOfComboSkill.ContainsKey((byte) ComboSkillData.eActivePassive.Passive)) {
            _ArrayPassiveSkillData = SoulCardDataExtensions.storageOfComboSkill[(byte) ComboSkillData.eActivePassive.Passive].ToArray();
        }
        return new ComboSkillData[2][]{
                _ArrayActiveSkillData,
                _ArrayPassiveSkillData
            };
    }

    public ComboSkillData[] GetAllActiveComboSkillData() {
        return GetComboSkillData((int) ComboSkillData.eActivePassive.Active);
    }

    public ComboSkillData[] GetAllPassiveComboSkillData() {
        return GetComboSkillData((int) ComboSkillData.eActivePassive.Passive);
    }

    public ComboSkillData[] GetAllActiveComboSkillDataOrderByQuality() {
        return GetComboSkillDataOrderByQuality((int) ComboSkillData.eActivePassive.Active);
    }

    public ComboSkillData[] GetAllPassiveComboSkillDataOrderByQuality() {
        return GetComboSkillDataOrderByQuality((int) ComboSkillData.eActivePassive.Passive);
    }

    public ComboSkillData[] GetActiveComboSkillDataCanEquip() {
        return GetComboSkillDataCanEquip((int) ComboSkillData.eActivePassive.Active);
    }

    public ComboSkillData[] GetPassiveComboSkillDataCanEquip() {
        return GetComboSkillDataCanEquip((int) ComboSkillData.eActivePassive.Passive);
    }

    public void SetComboSkillDataToClassMember() {
        this.ary2dOfComboDatas = GetAllComboSkillData();
    }

    /// <summary>
    /// After this call the combo getters have no data until SetComboSkillDataToClassMember runs
    /// again.
    /// </summary>
    public void RemoveComboSkillDataFromClassMember() {
        this.ary2dOfComboDatas = null;
    }

    /// <summary>
    /// Returns one kind of combo skill, ordered so that new skills come first, then fully collected
    /// ones, then the rest by how many of their cards are held. OrderByDescending keeps the storage
    /// order among equal keys.
    /// </summary>
    private ComboSkillData[] GetComboSkillData(int iType) {
        var _DifferATypeSkills =
            from _Data in ary2dOfComboDatas[iType]
            where _Data.activePassive == iType
            select _Data;
        var _SortByAssemble = new Func<ComboSkillData, int>((ComboSkillData iComboSkillData) => {

            int _TargetCollectionCount = iComboSkillData.GetCollectionCount(dataModule.soulCards);
            if(iComboSkillData.IsNew(mNewComboList)) {
                // The values Int32.MaxValue and Int32.MaxValue - 1 sit above any real card count,
                // so they place new and then complete skills at the top.
                _TargetCollectionCount = Int32.MaxValue;
            } else {
                _TargetCollectionCount = iComboSkillData.GetRequestCardCount() == _TargetCollectionCount ? Int32.MaxValue - 1 : _TargetCollectionCount;
            }
            return _TargetCollectionCount;
        });

        return _DifferATypeSkills.ToArray().OrderByDescending(_SortByAssemble).ToArray();
    }

    /// <summary>
    /// Orders one kind of combo skill in four bands: new, complete, partly collected, and not
    /// started. The shared result list is used as scratch and cleared, and skillByPick holds the
    /// snapshot being ordered.
    /// </summary>
    private ComboSkillData[] GetComboSkillDataOrderByQuality(int iType) {
        int _CollectCount, _qualityTypeID;
        byte requestCount, shortCount;
        bool isAssemble;
        int length = ary2dOfComboDatas[iType].Length;
        int baseValue = -(1 << 30);

        for(var i = 0; i < length; ++i) {
            if(ary2dOfComboDatas[iType][i].activePassive == iType) {
                result.AddLast(ary2dOfComboDatas[iType][i]);
            }
        }

        skillByPick = result.ToArray();
        result.Clear();

        // Key examples: a complete skill of quality 4 scores 4. A partial skill of quality 3 that
        // needs 4 cards and has 2 scores -2^30 + 2*(3-10) + 2 = -2^30 - 12. With 3 of 4 held it
        // scores -2^30 - 1, so skills missing fewer cards rank higher. A skill with no cards held
        // scores near Int32.MinValue, ordered by quality and then by cards required.
        var _SkillMapping = new Func<ComboSkillData, int>((ComboSkillData iComboSkillData) => {
            _CollectCount = iComboSkillData.GetCollectionCount(this.soulCards);
            _qualityTypeID = iComboSkillData.quality.qualityTypeID;
            requestCount = (byte) iComboSkillData.GetRequestCardCount();
            shortCount = (byte) (requestCount - _CollectCount);
            isAssemble = iComboSkillData.GetRequestCardCount() == _CollectCount;

            if(iComboSkillData.IsNew(mNewComboList)) {
                _CollectCount = Int32.MaxValue;
            } else if(isAssemble) {
                _CollectCount = _qualityTypeID;
            } else if(_CollectCount > 0) {
                _CollectCount = baseValue + 2 * (_qualityTypeID - shortCount * 5) + _CollectCount;
            } else {
                _CollectCount = Int32.MinValue + _qualityTypeID * 2 + requestCount;
            }
            return _CollectCount;
        });

        return skillByPick.OrderByDescending(_SkillMapping).ToArray();
    }

    // content combo skills that can equip
    private ComboSkillData[] GetComboSkillDataCanEquip(int iType) {
        int _CollectCount, _qualityTypeID;

        for(var i = 0; i < ary2dOfComboDatas[iType].Length; ++i) {
            var component_info = ary2dOfComboDatas[iType][i];

            if(component_info.activePassive != iType || component_info.GetCollectionCount(this.soulCards) != component_info.GetRequestCardCount()) {
                continue;
            }

            result.AddLast(ary2dOfComboDatas[iType][i]);
        }

        skillByPick = result.ToArray();
        result.Clear();

        var _SkillMapping4Assemble = new Func<ComboSkillData, int>((ComboSkillData iComboSkillData) => {
            _CollectCount = 0;
            _qualityTypeID = iComboSkillData.quality.qualityTypeID;
            if(iComboSkillData.IsNew(mNewComboList)) {
                _CollectCount = Int32.MaxValue;
            } else {
                _CollectCount = _qualityTypeID;
            }
            return _CollectCount;
        });

        return skillByPick.OrderByDescending(_SkillMapping4Assemble).ToArray();
    }
    #endregion

    #region Cache Full Size Card
    /// <summary>
    /// The cache holds at most CACHE_FULL_SIZE_CARD_COUNT textures. When a new key arrives at that
    /// size, every entry is dropped first, so with a limit of 1 only the latest card is kept. Null
    /// textures are never cached.
    /// </summary>
    private void CacheFullSizeCard(int iIcon, Texture iTexture) {
        if(iTexture == null) {
            return;
        }

        if(mFullSizeCard.ContainsKey(iIcon)) {
            mFullSizeCard[iIcon] = iTexture;
        } else {
            if(mFullSizeCard.Count >= CACHE_FULL_SIZE_CARD_COUNT) {
                mFullSizeCard.Clear();
            }
            mFullSizeCard.Add(iIcon, iTexture);
        }
    }

    public Texture GetFullSizeCard(int iCardID) {
        if(mFullSizeCard.ContainsKey(iCardID)) {
            return mFullSizeCard[iCardID];
        }
        return null;
    }

    /// <summary>
    /// A null callback makes the call do nothing. A cached texture is handed back at once.
    /// Otherwise the full-picture asset name is put into the URL text template and downloaded.
    /// </summary>
    public void RequestFullSizeCard(int iCardID, Action<Texture> iGetTexture) {
        if(iGetTexture == null) {
            return;
        }

        var _Texture = GetFullSizeCard(iCardID);
        if(_Texture != null) {
            iGetTexture(_Texture);
            return;
        }

        var _RequestModule = dataModule.RequestWWWModule;
        var _SoulCard = dataModule.GetSoulCardFormSoureData(iCardID);
        var _AssetName = _SoulCard.assetFullPic;

        // The wrapper caches the texture before passing it on. A null download result is not
        // cached, but it is still passed to the caller.
        var _CallBack = new Action<Texture>((_iTexture) => {
            CacheFullSizeCard(iCardID, _iTexture);
            iGetTexture(_iTexture);
        });

        var _URL = dataModule.GetGameText(
            eGameText.FULL_SIZE_CARD_URL,
            _AssetName
            );

        _RequestModule.RequestTexture(
            _URL,
            _CallBack
            );
    }
    #endregion

    /// <summary>
    /// Sorts the stored ID list itself, so later appends go after an already sorted list. The
    /// returned array is a copy.
    /// </summary>
    public int[] GetSoulCardRecord() {
        mSoulCardCollectionsIDs.Sort();
        return mSoulCardCollectionsIDs.ToArray();
    }

    /// <summary>
    /// Returns a copy in the order the combo skills were recorded, without sorting.
    /// </summary>
    public int[] GetComboSkillRecord() {
        var _Result = new int[mComboSkillCollectionsIDs.Count];
        int i = 0;
        foreach(var _CollectionId in mComboSkillCollectionsIDs) {
            _Result[i++] = _CollectionId;
        }
        return _Result;
    }

    /// <summary>
    /// Clears both the in-memory list and its saved copy, so the new markers stay gone after a
    /// restart.
    /// </summary>
    public void RemoveNewComboSkillList() {
        mNewComboList.Clear();
        dataModule.PlayerPrefsModule.SetIntArray(NEW_COMBO_SKILL_LIST, true, new int[] { });
    }

    #region helper
    public bool IsNewCombo(ComboSkillData iComboData) {
        return iComboData.IsNew(mNewComboList);
    }

    public bool HasNewCombo {
        get {
            if(mNewComboList == null) {
                return false;
            }
            if(mNewComboList.Count <= 0) {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Adds up the held amount of each summoner's summon stone item. Items not held, or held at
    /// zero, add nothing.
    /// </summary>
    private int GetSummonStoneAmount() {
        var _SummonerData = dataModule.LoadSourceData<SummonerData>();
        var _ret = 0;
        foreach(var _Data in _SummonerData) {
            var _Item = dataModule.GetItem(_Data.summonStone.itemID);
            if(_Item != null && _Item.amount > 0) {
                _ret += _Item.amount;
            }
        }
        return _ret;
    }

    /// <summary>
    /// Gives the badge count shown on the draw-card function: summon stones plus free draws
    /// available now.
    /// </summary>
    public int GetDrawCount() {
        return GetSummonStoneAmount() + CheckFreeDrawState();
    }

    /// <summary>
    /// Reads the last next-free-draw packet kept by the background response module, and returns 0
    /// when there is none.
    /// </summary>
    private byte CheckFreeDrawState() {
        byte _FreeDrawCount = 0;
        var _NextFreeDrawTimeResPacket = dataModule.BackgroundResponseModule.getStorageOfGamePacketAtBackground(PacketType.NextFreeDrawTimeResPacket) as NextFreeDrawTimeResPacket;
        if(_NextFreeDrawTimeResPacket != null) {
            // The difference is now minus the next free time. It is positive once that time has
            // passed, and within one second either side also counts, so the ultimate free draw
            // adds 1 when it is due.
            TimeSpan _UltimateFreeDrawNextTime = dataModule.Now - dataModule.ConvertLongToDateTime(_NextFreeDrawTimeResPacket.ultimateFreeDrawNextTime);
            if(Math.Abs(_UltimateFreeDrawNextTime.TotalSeconds) < 1 || _UltimateFreeDrawNextTime.Ticks > 0) {
                _FreeDrawCount++;
            }

            // Normal free draws count only when some remain and their next time has been reached.
            // In that case the whole remaining count is added: 3 remaining plus a due ultimate
            // draw gives 4.
            if(_NextFreeDrawTimeResPacket.normalFreeDrawRemainCount > 0) {
                TimeSpan _NormalFreeDrawNextTime = dataModule.Now - dataModule.ConvertLongToDateTime(_NextFreeDrawTimeResPacket.normalFreeDrawNextTime);
                if(Math.Abs(_NormalFreeDrawNextTime.TotalSeconds) < 1 || _NormalFreeDrawNextTime.Ticks > 0) {
                    _FreeDrawCount += _NextFreeDrawTimeResPacket.normalFreeDrawRemainCount;
                }
            }
        }
        return _FreeDrawCount;
    }
    #endregion
}
