/*
 * Applies server responses to the shared dataCenter state and then notifies DataModule through
 * ModuleMessage. OnMessageHandle switches on the response packet type and calls one handler. Each
 * handler casts the original request and the response to their concrete types, checks an error
 * code or result where there is one, and updates inventory, currency, equipment, ranking or story
 * data before posting a GAME_LOGIC_MESSAGE. A WuYing challenge spans two responses:
 * OnWuYingChallenge runs the WuYingRankingList command and leaves a callback in
 * mOnWuYinkRankingListFinish, and a later ranking or top list response runs that callback instead
 * of posting its own message.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class PacketResponseModule : ResponseBaseModule
{
    /// <summary>
    /// One-shot continuation set by OnWuYingChallenge. When it is non-null, OnWuYingRankingList and
    /// OnWuYingTopList invoke it in place of their usual DataModule message, and the callback sets
    /// this field back to null itself.
    /// </summary>
    private System.Action mOnWuYinkRankingListFinish = null;

    public PacketResponseModule()
    {
    }
    private void OnSellItem(GamePacket iPacket, GamePacket iResPacket)
    {
        // On a nonzero error code the handler only logs and returns, so neither SELL_ITEM nor a
        // player info update is posted.
        if ((iResPacket as SellItemResPacket).error_code != 0)
        {
            TeldatiaDebug.LogWarning("SellItem Field");
            return;
        }
        SellItemPacket _SellItemSend = iPacket as SellItemPacket;
        // packitem_id, type and count are parallel arrays read at the same index i, so type and
        // count must be at least as long as packitem_id.
        if (_SellItemSend.packitem_id != null)
        {
            for (int i = 0; i < _SellItemSend.packitem_id.Length; i++)
            {

                switch (_SellItemSend.type[i])
                {

                    // Weapon, armor and accessory entries change no local data in this handler.
                    case (int)ePackType.WEAPON:
                        break;
                    case (int)ePackType.ARMOR:
                        break;
                    case (int)ePackType.ACCESSORY:
                        break;
                    case (int)ePackType.SOUL:
                        SoulCard _SoulCard = dataCenter.GetSoulCard(_SellItemSend.packitem_id[i]);
                        // The sell price is read while the card can still be looked up, before
                        // RemoveSoulCard runs.
                        int _SoulSellPrice = _SoulCard.detail.sellPrice;
                        if (!dataCenter.RemoveSoulCard(_SellItemSend.packitem_id[i]))
                        {
                            TeldatiaDebug.LogWarning(
                                string.Format("the SoulCard pack id {0} can not removed",
                                    _SellItemSend.packitem_id[i]));
                        }
                        // Stones are credited even when the removal above reports failure and only
                        // logs a warning.
                        dataCenter.AddSoulStone(_SoulSellPrice);
                        break;

                    case (int)ePackType.ITEM:
                        Item _Item = dataCenter.GetItem(_SellItemSend.packitem_id[i]);
                        // Money gained is the unit sell price times the sold count, e.g. sell 50
                        // with count 3 adds 150.
                        int _ItemSellPrice = _Item.detail.sell * _SellItemSend.count[i];
                        dataCenter.AddMoney(_ItemSellPrice);

                        // The item's stack shrinks by the sold count; with amount 5 and count 3 it
                        // becomes 2.
                        _Item.amount -= _SellItemSend.count[i];
                        break;
                }
            }
        }

        // Posted only after every entry has been applied, so DataModule sees the final inventory
        // and money.
        ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.SELL_ITEM, (iResPacket as SellItemResPacket).error_code);
        dataCenter.SendUpdatePlayerInfoMessage();
    }

    /// <summary>
    /// Applies an equipment or soul card change that the server accepted. type 0 swaps equipment
    /// and type 1 swaps soul cards, with part used as the index into the partner's slot array. A
    /// failed response still posts CHANGE_EQUIP with its error code, so the caller gets an answer
    /// either way.
    /// </summary>
    private void OnChangeEquip(GamePacket iSendPacket, GamePacket iResPacket)
    {
        // The ScreenTouchSwitch command runs before the error check, so it runs for failed
        // responses too.
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(ScreenTouchSwitch).ToString(), true);

        ChangeEquipResPacket _Res = iResPacket as ChangeEquipResPacket;
        if (_Res.error_code != 0)
        {
            TeldatiaDebug.LogError("ChangeEquip Field");
            ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.CHANGE_EQUIP, _Res.error_code);
            return;
        }
        ChangeEquipPacket _Send = iSendPacket as ChangeEquipPacket;

        Partner _Partner = dataCenter.GetPartner(_Send.packpartner_id);

        if (_Send.type == 0)
        {//裝備
            Equip _Equip = dataCenter.GetEquip(_Send.target_packid);
            if(_Equip != null && _Equip.user != null)
            {//代表這個裝備有被裝備到隊員上，沒有的話說明是被卸下來
                // The incoming piece leaves its current wearer, whose same slot receives
                // original_packid, so two partners trade pieces instead of sharing one.
                _Equip.user.pack_equip_id[(int)_Send.part] = _Send.original_packid;
            }
            // A target_packid of -1 stores -1 in the slot, which empties it.
            if (_Send.target_packid == -1)
            {
                _Partner.pack_equip_id[(int)_Send.part] = -1;
            }
            else
            {
                _Partner.pack_equip_id[(int)_Send.part] = _Send.target_packid;
            }

            ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.CHANGE_EQUIP, _Res.error_code);
        }
        else if (_Send.part == (int)ePackType.SOUL && _Send.type == 1)
        {
            // 如果是兩個不同隊伍的神將互相交換的話
            for(int i = 0; i < 3; i++)
            {
                // When part equals the SOUL pack type, this partner's first three card slots are
                // all cleared to ePack.NONE instead of one slot being updated, which assumes
                // pack_card_id has at least three entries.
                _Partner.pack_card_id[i] = (int)ePack.NONE;
            }
            ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.CHANGE_EQUIP, _Res.error_code);
        }
        else if (_Send.type == 1)
        {//神將
            // A target_packid of -1 empties the card slot.
            if (_Send.target_packid == -1)
            {
                _Partner.pack_card_id[(int)_Send.part] = -1;
            }
            else
            {

                SoulCard _SoulCard = dataCenter.GetSoulCard(_Send.target_packid);
                // If another partner wears the target card, each index of that partner's array
                // holding it is replaced with original_packid, completing the swap.
                if(_SoulCard.user != null)
                {
                    int[] _UserCards = _SoulCard.user.pack_card_id;
                    for(int i = 0; i < _UserCards.Length; i++)
                    {
                        if(_Send.target_packid == _UserCards[i])
                        {
                            _UserCards[i] = _Send.original_packid;
                        }
                    }
                }
                // The active combo skill is read before the slot changes, so DataModule receives
                // the combo that was active before this swap.
                ComboSkillData _ComboSkillData = _Partner.GetActiveComboSkill();
                _Partner.pack_card_id[(int)_Send.part] = _Send.target_packid;
                ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.CHANGE_EQUIP, _Res.error_code, _ComboSkillData);
            }
        }
        else
        {
            // Any other type value changes nothing locally and only echoes the error code.
            ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.CHANGE_EQUIP, _Res.error_code);
        }

    }

    /// <summary>
    /// Applies an enhancement result. A negative add_value, a missing equip, an equip already at
    /// detail.maxLV, or a maxLV of 0 each post ENCH_EQUIP_FAIL with add_value. In all of these
    /// cases no money is charged.
    /// </summary>
    private void OnEnchEquip(GamePacket iSendPacket, GamePacket iResPacket)
    {
        EnchEquipPacket _Send = iSendPacket as EnchEquipPacket;
        EnchEquipResPacket _Res = iResPacket as EnchEquipResPacket;
        if (_Res.add_value < 0)
        {
            ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.ENCH_EQUIP_FAIL, _Res.add_value);
            return;
        }

        Equip _Equip = dataCenter.GetEquip(_Send.equip_pack_id);
        if (_Equip == null)
        {
            ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.ENCH_EQUIP_FAIL, _Res.add_value);
            return;
        }
        
        if (_Equip.equip_lv == _Equip.detail.maxLV || _Equip.detail.maxLV == 0)
        {
            ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.ENCH_EQUIP_FAIL, _Res.add_value);
            return;
        }

        // The cost is charged before the level changes, so enchCost is read while the equip is
        // still at its old level.
        dataCenter.AddMoney(-_Equip.enchCost);

        // Snapshot of the old id and level, sent together with the updated equip so DataModule can
        // show the before and after states.
        Equip _BefEnchEquip = new Equip();
        _BefEnchEquip.equip_lv = _Equip.equip_lv;
        _BefEnchEquip.id = _Equip.id;

        _Equip.equip_lv += (short)_Res.add_value;
        // The new level is clamped to the range 1 to maxLV; e.g. level 8 with add_value 5 and
        // maxLV 10 gives 13, which is clamped to 10.
        _Equip.equip_lv = (short)Mathf.Min(_Equip.detail.maxLV, Mathf.Max(_Equip.equip_lv, 1));

        // The first flag is true only for a gain above 1: add_value 1 sends false, and 2 or more
        // sends true.
        ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.ENCH_EQUIP, _Res.add_value > 1, _BefEnchEquip, _Equip, _Res.add_value);
        dataCenter.SendUpdatePlayerInfoMessage();
    }

    /// <summary>
    /// Applies an evolution attempt on an equip at max level. It returns with no message if the
    /// equip is missing, is not at maxLV, or the cost item named by the EvolvData for its part and
    /// rank is not held. Success turns the equip into detail.nextID at level 0, while failure
    /// refunds recycle and may raise evo_chance.
    /// </summary>
    private void OnEvoEquip(GamePacket iSendPacket, GamePacket iResPacket)
    {
        EvoEquipPacket _Send = iSendPacket as EvoEquipPacket;
        EvoEquipResPacket _Res = iResPacket as EvoEquipResPacket;

        Equip _Equip = dataCenter.GetEquip(_Send.equip_pack_id);
        if (_Equip == null) return;
        if (_Equip.equip_lv != _Equip.detail.maxLV) return;
        EvolvData _EvolvData = dataCenter.GetEvolvData(_Equip.equip_parts, _Equip.detail.rank);
        Item _CostItem = dataCenter.GetItem(_EvolvData.evoItemID.itemID);
        if (_CostItem == null)
        {
            TeldatiaDebug.LogError("CostItem can not be null id is:" + _EvolvData.evoItemID.itemID);
            return;
        }

        Equip _AfterEvoSuccessEquip = null;
        // On success the old id and level are copied into _AfterEvoSuccessEquip before the equip
        // is changed in place; for any other result that variable stays null.
        if (_Res.result == (int)eEvolveResut.SUCCESS)
        {
            _AfterEvoSuccessEquip = new Equip();
            _AfterEvoSuccessEquip.id = _Equip.id;
            _AfterEvoSuccessEquip.equip_lv = _Equip.equip_lv;

            _Equip.id = _Equip.detail.nextID.equipID;
            _Equip.equip_lv = 0;
            _Equip.evo_chance = _Res.evo_chance;
            dataCenter.equips = dataCenter.equips;
        }
        else if(_Res.result == (int)eEvolveResut.FAIL)
        {
            // The refund is added before the full cost is removed below, so the net loss on
            // failure is evoItemCost minus recycle; e.g. a cost of 5 with recycle 2 leaves 3 items
            // spent.
            _CostItem.amount += _Res.recycle;
            // The stored chance only ever rises; a lower or non-positive value from the server is
            // ignored.
            if (_Res.evo_chance > 0 && _Res.evo_chance > _Equip.evo_chance)
            {
                _Equip.evo_chance = _Res.evo_chance;
            }
        }

        // The cost is removed for every result that reaches this point, including success and
        // failure.
        dataCenter.RemoveItemByItemID(_CostItem.id, _EvolvData.evoItemCost);

        ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.EVO_EQUIP, _Res.result, _AfterEvoSuccessEquip, _Equip, _Res.recycle);
        dataCenter.SendUpdatePlayerInfoMessage();
    }

    /// <summary>
    /// Applies a re-roll of an equip's evolution chance. A missing equip, a negative percent, a
    /// chance already at 100 or more, or an equip below maxLV counts as an error. An error skips
    /// every change but still posts EVO_REPERCENT with the error flag set.
    /// </summary>
    private void OnEvoRepercent(GamePacket iSendPacket, GamePacket iResPacket)
    {
        EvoRepercentPacket _Send = iSendPacket as EvoRepercentPacket;
        EvoRepercentResPacket _Res = iResPacket as EvoRepercentResPacket;
        Equip _Equip = dataCenter.GetEquip(_Send.equip_pack_id);
        bool _IsError = false;
        _IsError |= _Equip == null;
        _IsError |= _Res.percent < 0;
        // The null check keeps this third test from dereferencing a missing equip that the first
        // test already flagged.
        _IsError |= _Equip != null && (_Equip.evo_chance >= 100 || _Equip.equip_lv != _Equip.detail.maxLV);
        if (_IsError == false)
        {
            // Free re-rolls are used first and are counted by incrementing freeEvolvChanceUsed;
            // otherwise the re-roll is paid in ECoin.
            if(dataCenter.enchService.evolvChanceForFree > 0)
            {
                dataCenter.enchService.freeEvolvChanceUsed++;
            }
            else
            {
                // RefreshPersentEcoin is called twice with the same arguments: once negated to
                // deduct the ECoin, and once to report the amount to BISDK.
                int _CostECoin = -1 * dataCenter.enchService.RefreshPersentEcoin(_Equip.equip_parts, _Equip.detail.rank, 1);
                dataCenter.AddECoin(_CostECoin, false);

                int _BouglhtECoin = dataCenter.enchService.RefreshPersentEcoin(_Equip.equip_parts, _Equip.detail.rank, 1);
                BISDK.instance.OnECoinBuyGameItem_SendEvent(_Equip.detail.name, 1, _BouglhtECoin);
            }
            // The daily refresh count rises for both free and paid re-rolls.
            dataCenter.enchService.RefreshAmountToday++;
            _Equip.evo_chance = (byte)_Res.percent;
        }
        ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.EVO_REPERCENT, _IsError);
        dataCenter.SendUpdatePlayerInfoMessage();
    }

    /// <summary>
    /// Stores the player's own rank and the ranking list, then either runs the pending challenge
    /// callback or posts WUYING_RANKING_LIST.
    /// </summary>
    private void OnWuYingRankingList(GamePacket iSendPacket, GamePacket iResPacket)
    {
        WuYingRankingListResPacket _WuYingRankingListResPacket = iResPacket as WuYingRankingListResPacket;

        dataCenter.selfRanking = _WuYingRankingListResPacket.selfRanking;
        // The list is stored in the reverse of the order the server sent it.
        dataCenter.allWuYingRankingStruct = _WuYingRankingListResPacket.rankingStruct.Reverse().ToArray();
        if (mOnWuYinkRankingListFinish != null)
        {
            mOnWuYinkRankingListFinish();
        }
        else
        {
            ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.WUYING_RANKING_LIST);
        }
    }

    /// <summary>
    /// Stores the player's own rank and the revenge list as received, then posts
    /// WUYING_REVENGE_LIST.
    /// </summary>
    private void OnWuYingRevengeList(GamePacket iSendPacket, GamePacket iResPacket)
    {
        WuYingRevengeListResPacket _WuYingRevengeListResPacket = iResPacket as WuYingRevengeListResPacket;

        dataCenter.selfRanking = _WuYingRevengeListResPacket.selfRanking;
        dataCenter.allWuYingRevengeStruct = _WuYingRevengeListResPacket.rankingStruct;
        ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.WUYING_REVENGE_LIST);
    }

    /// <summary>
    /// Writes the same allWuYingRankingStruct as the ranking list handler but keeps the server's
    /// order and leaves selfRanking untouched. Whichever of the two responses is handled last
    /// decides the stored list.
    /// </summary>
    private void OnWuYingTopList(GamePacket iSendPacket, GamePacket iResPacket)
    {
        WuYingTopListResPacket _WuYingTopListResPacket = iResPacket as WuYingTopListResPacket;
        dataCenter.allWuYingRankingStruct = _WuYingTopListResPacket.rankingStruct;
        if (mOnWuYinkRankingListFinish != null)
        {
            mOnWuYinkRankingListFinish();
        }
        else
        {
            ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.WUYING_TOP_LIST);
        }
    }

    /// <summary>
    /// Builds the other player's formation from the response's formation id, partner data and
    /// lineup through formationService. It then caches the whole response under the playerID from
    /// the request.
    /// </summary>
    private void OnWuYingPlayerDeital(GamePacket iSendPacket, GamePacket iResPacket)
    {
        WuYingPlayerDeitalPacket _WuYingPlayerDeitalPacket = iSendPacket as WuYingPlayerDeitalPacket;
        WuYingPlayerDeitalResPacket _WuYingPlayerDeitalResPacket = iResPacket as WuYingPlayerDeitalResPacket;

        FormationData _FormationData = dataCenter.formationService.GetFormationData(_WuYingPlayerDeitalResPacket.formationID);
        WuYingPartnerData[] _WuYingPartnerData = _WuYingPlayerDeitalResPacket.wuYingPartnerData;
        int[] _PartnerLineup = _WuYingPlayerDeitalResPacket.partnerLineup;

        dataCenter.formationService.GetPlayerDeitalFormationData(_WuYingPartnerData,
                                                                    _FormationData,
                                                                    _PartnerLineup);

        dataCenter.AddOtherPlayerInCache(_WuYingPlayerDeitalPacket.playerID, _WuYingPlayerDeitalResPacket);

        ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.WUYING_PLAYER_DEITAL);
    }

    /// <summary>
    /// Handles the battle data returned for a challenge or revenge request, which are told apart by
    /// the request's packetType. Ranking data is saved first, so the callback at the end can
    /// compare the pre-battle ranking with the refreshed one.
    /// </summary>
    private void OnWuYingChallenge(GamePacket iSendPacket, GamePacket iResPacket)
    {
        WuYingPvPDataPacket _WuYingPvPDataPacket = iResPacket as WuYingPvPDataPacket;

        //如果為-1~-5代表請求的名次錯誤

        dataCenter.wuYingService.SaveWuYingRankingData();

        Partner[] _OtherPartners = _WuYingPvPDataPacket.partners_data;
        // Records the rank held before the WuYingRankingList refresh below overwrites
        // dataCenter.selfRanking.
        _WuYingPvPDataPacket.selfOldRanking = dataCenter.selfRanking;
        int _ChallengeFormationID = _WuYingPvPDataPacket.formationID;
        // The opponent formation is built before the error check, so it is set up even for a
        // rejected challenge.
        dataCenter.formationService.ChallengeGetFormationData(_OtherPartners, _ChallengeFormationID);
        // For these error codes the requested rank is stored in SafeManager under
        // ColosseumChallengeCommand and touch input is re-enabled. No attempt is spent and no
        // ranking refresh is run.
        if (_WuYingPvPDataPacket.battleNumber == -1 ||
            _WuYingPvPDataPacket.battleNumber == -2 ||
            _WuYingPvPDataPacket.battleNumber == -3 ||
            _WuYingPvPDataPacket.battleNumber == -4 ||
            _WuYingPvPDataPacket.battleNumber == -5)
        {
            WuYingChallengePacket _WuYingChallengePacket = iSendPacket as WuYingChallengePacket;
            SafeManager.Instance.Set("ColosseumChallengeCommand", _WuYingChallengePacket.targetRanking);

            TeldatiaDebug.Log("------_Send.targetRanking-----"+_WuYingChallengePacket.targetRanking);

            ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.WUYING_CHALLENGE, _WuYingPvPDataPacket.battleNumber);
            TeldatiaGUIManager.Instance.SetTouchStatus(true);
            return;
        }
        // A revenge uses a free revenge first, then a regular challenge; a normal challenge uses
        // only the challenge count. Neither counter goes below zero.
        if(iSendPacket.packetType == PacketType.WuYingRevengePacket)
        {
            if(dataCenter.wuYingFreeRevengeAmount > 0)
            {
                dataCenter.wuYingFreeRevengeAmount--;
            }
            else if(dataCenter.wuYingChallengeAmount > 0)
            {
                dataCenter.wuYingChallengeAmount -= 1;
            }
        }
        else if(iSendPacket.packetType == PacketType.WuYingChallengePacket)
        {
            if(dataCenter.wuYingChallengeAmount > 0)
            {
                dataCenter.wuYingChallengeAmount -= 1;
            }
        }
        // Kept on dataCenter for later use after this handler returns.
        dataCenter.wuYingPvPDataPacket = _WuYingPvPDataPacket;
        //重新取得自己最新的榜單
        commandSystem.Execute("WuYingRankingList");
        // The callback is assigned after the command is executed, so only a ranking or top list
        // response handled after this point runs it. It posts WUYING_CHALLENGE_SUCCESS with true
        // when the saved ranking data is not == the refreshed data, then clears itself so later
        // ranking responses post their normal message.
        mOnWuYinkRankingListFinish = () =>
        {
            ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.WUYING_CHALLENGE_SUCCESS, !(dataCenter.wuYingService.OldWuYingRankingData == dataCenter.wuYingRankingData));
            mOnWuYinkRankingListFinish = null;
            return;
        };
    }

    /// <summary>
    /// type 0 adds a normal report and type 1 adds a fast report. Any other type stores nothing,
    /// but WUYING_REPORT is still posted.
    /// </summary>
    private void OnWuYingReport(GamePacket iSendPacket, GamePacket iResPacket)
    {
        WuYingReportResPacket _WuYingReportResPacket = iResPacket as WuYingReportResPacket;
        if(_WuYingReportResPacket.type == 0)
        {
            dataCenter.AddNewReport(_WuYingReportResPacket.wuYingReport);
        }
        else if(_WuYingReportResPacket.type == 1)
        {
            dataCenter.AddNewFastReport(_WuYingReportResPacket.wuYingReport);
        }
        ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.WUYING_REPORT);
    }

    private void OnWuYingStatePacket(GamePacket iSendPacket, GamePacket iResPacket)
    {
        WuYingStatePacket _WuYingStatePacket = iResPacket as WuYingStatePacket;
        // A positive ECoin cost is reported to BISDK under the WUYING game text; zero or negative
        // costs are not reported.
        if(_WuYingStatePacket.costeCoin > 0)
        {
            BISDK.instance.OnECoinBuyGameItem_SendEvent(dataCenter.GetGameText(eGameText.WUYING), 1, _WuYingStatePacket.costeCoin);
        }
        ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.WUYING_PACKET, _WuYingStatePacket);
        // A second message follows every state update so guide counters refresh as well.
        ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.NEW_GUIDE_REDCOUNT_UPDATE);
    }

    /// <summary>
    /// Caches the chapter progress response under the storyID from the request, then posts that
    /// storyID so listeners can look the progress up.
    /// </summary>
    private void OnTianMingChapterProgress(GamePacket iSendPacket, GamePacket iResPacket)
    {
        GetChapterProgressByStoryIDPacket _Send = iSendPacket as GetChapterProgressByStoryIDPacket;
        GetChapterProgressByStoryIDResPacket _Res = iResPacket as GetChapterProgressByStoryIDResPacket;

        dataCenter.AddTianMingChapterProgress(_Send.storyID, _Res);
        ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.GET_TIANMING_CHAPTER_PROGRESS, _Send.storyID);
    }

    /// <summary>
    /// Caches the section progress response under the chapterID from the request, then posts that
    /// chapterID.
    /// </summary>
    private void OnTianMingSectionProgress(GamePacket iSendPacket, GamePacket iResPacket)
    {
        GetSectionProgressByChapterIDPacket _Send = iSendPacket as GetSectionProgressByChapterIDPacket;
        GetSectionProgressByChapterIDResPacket _Res = iResPacket as GetSectionProgressByChapterIDResPacket;

        dataCenter.AddTianMingSectionProgress(_Send.chapterID, _Res);
        ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.GET_TIANMING_SECTION_PROGRESS, _Send.chapterID);
    }

    /// <summary>
    /// Forwards the response unchanged to DataModule; no local state is updated.
    /// </summary>
    private void ChapterLimitListRequest(GamePacket iSendPacket, GamePacket iResPacket)
    {
        ChapterLimitListRequestResPacket _Res = iResPacket as ChapterLimitListRequestResPacket;
        ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.CHAPTER_LIMIT_LIST_REQUEST, _Res);
    }

    private void HomePageVersionRequest(GamePacket iSendPacket, GamePacket iResPacket)
    {
        CheckHomePageBannerVersionResPacket _Res = iResPacket as CheckHomePageBannerVersionResPacket;

        // Banners are replaced and the message posted only when the version differs; a matching
        // version produces no message at all.
        if(dataCenter.homePageService.BannerVersion != _Res.bannerVersion)
        {
            dataCenter.homePageService.BannerVersion = _Res.bannerVersion;
            dataCenter.homePageService.SetActivityBanners(_Res.bannerVersion, _Res.bannerLinkedURL, _Res.bannerImageURL);

            ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.HOME_PAGE_VERSION_REQUEST, _Res);
        }
    }

    /// <summary>
    /// Passes only the response's error code on to homePageService.
    /// </summary>
    private void GetEvaluationRewardRequest(GamePacket iSendPacket, GamePacket iResPacket)
    {
        GetEvaluationRewardResPacket _Res = iResPacket as GetEvaluationRewardResPacket;

        dataCenter.homePageService.SendSamsungFinish(_Res.error_code);
    }

    /// <summary>
    /// Both special store handlers delegate to catTraderService with the request and response
    /// already cast.
    /// </summary>
    private void OnRequestSpecialStore(GamePacket iSendPacket, GamePacket iResPacket)
    {
        dataCenter.catTraderService.OnRequestSpecialStore(
            iSendPacket as RequestSpecialStorePacket, 
            iResPacket as RequestSpecialStoreResPacket);
    }
    private void OnBuySpecialStoreProduct(GamePacket iSendPacket, GamePacket iResPacket)
    {
        dataCenter.catTraderService.OnBuySpecialStoreProduct(
            iSendPacket as BuySpecialStoreProductPacket,
            iResPacket as BuySpecialStoreProductResPacket);
    }

    /// <summary>
    /// Rebuilds enabledStoryIDs from the parallel storyIDs and isHaveNew arrays, so isHaveNew must
    /// be at least as long as storyIDs. Each flag is narrowed to sbyte. No DataModule message is
    /// posted.
    /// </summary>
    private void OntianMingLvUpdateProgress(GamePacket iSendPacket, GamePacket iResPacket)
    {
        TianMingInitPacket _Res = iResPacket as TianMingInitPacket;

        List<StoryDataStruct> _storyDataStruct = new List<StoryDataStruct>();

        for (int i = 0; i < _Res.storyIDs.Length; i++)
        {
            StoryDataStruct _Data = new StoryDataStruct();
            _Data.storyID = _Res.storyIDs[i];
            _Data.isHaveNew = (sbyte)_Res.isHaveNew[i];
            _storyDataStruct.Add(_Data);
        }
        dataCenter.enabledStoryIDs = _storyDataStruct.ToArray();
    }

    private void OnTimingGetAction(TimingGetActionPointPacket _SendPacket, TimingGetActionPointResPacket _ResPacket)
    {
        // Energy is granted only when the request's state is discription and the server reports no
        // error. The message below is posted in every case.
        if (_SendPacket.state == (int)TimeingGetActionEnum.discription && _ResPacket.error_code == 0)
        {
            // The bonus amount is read from the OtherSettingsData entry at
            // Index.OfActionPointBouns.
            int _ActionNumber = dataCenter.LoadSourceData<OtherSettingsData>()[(int)Index.OfActionPointBouns].value;
            _ActionNumber = dataCenter.AddEnergy(_ActionNumber);
        }
        ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.TIMING_GET_ACTION, _ResPacket);
    }

    private void OnRequestSpecialStoreAction(RequestSpecialStoreCostCoinPacket _SendPacket, RequestSpecialStoreCostCoinResPacket _ResPacket)
    {
        // A positive cost is stored and posted. -1 posts CATCOIN_IS_NULL_FUNCCANTU, and 0 or any
        // other negative value posts nothing.
        if (_ResPacket.specialStoreCostEcoin > 0)
        {
            dataCenter.RequestCatCoinCost = _ResPacket.specialStoreCostEcoin;
            ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.REQUEST_SPECIALSTORE_COST_ECOIN, _ResPacket);
        }

        if (_ResPacket.specialStoreCostEcoin == -1)
        {
            ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.CATCOIN_IS_NULL_FUNCCANTU, _ResPacket);
        }
    }

    private void OnLineShowOffMessage(LineShowOffPacket sendPacket, LineShowOffResPacket resPacket)
    {
        // The ECoin bonus from OtherSettingsData is added only when errorCode is 0. The error code
        // is posted either way.
        if (resPacket.errorCode == 0)
        {
            int _Bonus = dataCenter.LoadSourceData<OtherSettingsData>()[(int)Index.OfShowOffEcoin].value;
            dataCenter.AddECoin(_Bonus, false);
        }
        ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.LINE_SHOWOFF, resPacket.errorCode);
    }

    private void OnProductsLeadProgress(GamePacket iSendPacket, GamePacket iResPacket)
    {
        ProductsLeadResPacket _Res = iResPacket as ProductsLeadResPacket;

        TeldatiaDebug.Log("--------------------UpdateProductsLeadActivity---------------------");
        ProductsLead[] _productsLead = _Res.productsLeadList;
        foreach (ProductsLead _product in _productsLead)
        {
            Debug.Log("產品互導活動：[活動序列號]" + _product.ProductsLeadID + "  /[要檢測的com.packetName]" + _product.PackageName + "  /[icon的URL]" + _product.TextureURL + "  /[要連結的下載點]" + _product.LinkedURL);
        }
        TeldatiaDebug.Log("產品互導的列表長度為：" + _productsLead.Length);

        // An empty list sets the ProductsLeadActIsNull flag in SafeManager; the list is still
        // passed to homePageService and the message is still posted.
        if (_productsLead.Length == 0)
        {
            SafeManager.Instance.Set("ProductsLeadActIsNull", true);
        }
        
        dataCenter.homePageService.SetProductsLead(_productsLead);

        ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.PRODUCTS_LEAD_REQUEST, iResPacket);
    }

    /// <summary>
    /// Routes each response type to its handler. Types not listed here are ignored.
    /// </summary>
    protected override void OnMessageHandle(PacketType iPacketType, GamePacket iSendPacket, GamePacket iResPacket)
    {
        switch (iPacketType)
        {
            case PacketType.ChangeEquipResPacket:
                OnChangeEquip(iSendPacket, iResPacket);
                break;
            case PacketType.SellItemResPacket:
                OnSellItem(iSendPacket, iResPacket);
                break;
            case PacketType.EnchEquipResPacket:
                OnEnchEquip(iSendPacket, iResPacket);
                break;
            case PacketType.EvoEquipResPacket:
                OnEvoEquip(iSendPacket, iResPacket);
                break;
            case PacketType.EvoRepercentResPacket:
                OnEvoRepercent(iSendPacket, iResPacket);
                break;
            case PacketType.WuYingRankingListResPacket:
                OnWuYingRankingList(iSendPacket, iResPacket);
                break;
            case PacketType.WuYingRevengeListResPacket:
                OnWuYingRevengeList(iSendPacket, iResPacket);
                break;
            case PacketType.WuYingTopListResPacket:
                OnWuYingTopList(iSendPacket, iResPacket);
                break;
            case PacketType.WuYingPlayerDeitalResPacket:
                OnWuYingPlayerDeital(iSendPacket, iResPacket);
                break;
            case PacketType.WuYingPvPDataPacket:
                OnWuYingChallenge(iSendPacket, iResPacket);
                break;
            case PacketType.WuYingReportResPacket:
                OnWuYingReport(iSendPacket, iResPacket);
                break;
            case PacketType.WuYingStatePacket:
                OnWuYingStatePacket(iSendPacket, iResPacket);
                break;
            case PacketType.GetChapterProgressByStoryIDResPacket:
                OnTianMingChapterProgress(iSendPacket, iResPacket);
                break;
            case PacketType.GetSectionProgressByChapterIDResPacket:
                OnTianMingSectionProgress(iSendPacket, iResPacket);
                break;
            case PacketType.ChapterLimitListRequestResPacket:
                ChapterLimitListRequest(iSendPacket, iResPacket);
                break;
            case PacketType.CheckHomePageBannerVersionResPacket:
                HomePageVersionRequest(iSendPacket, iResPacket);
                break;
            case PacketType.GetEvaluationRewardResPacket:
                GetEvaluationRewardRequest(iSendPacket, iResPacket);
                break;
            case PacketType.RequestSpecialStoreResPacket:
                OnRequestSpecialStore(iSendPacket, iResPacket);
                break;
            case PacketType.BuySpecialStoreProductResPacket:
                OnBuySpecialStoreProduct(iSendPacket, iResPacket);
                break;
            case PacketType.TianMingInitPacket:
                OntianMingLvUpdateProgress(iSendPacket, iResPacket);
                break;
            case PacketType.TimingGetActionPointResPacket:
                // These last four handlers take typed parameters, so the cast happens at the call;
                // a packet of another type arrives as null.
                OnTimingGetAction(iSendPacket as TimingGetActionPointPacket, iResPacket as TimingGetActionPointResPacket);
                break;
            case PacketType.RequestSpecialStoreCostCoinResPacket:
                OnRequestSpecialStoreAction(iSendPacket as RequestSpecialStoreCostCoinPacket, iResPacket as RequestSpecialStoreCostCoinResPacket);
                break;
            case PacketType.LineShowOffResPacket:
                OnLineShowOffMessage(iSendPacket as LineShowOffPacket, iResPacket as LineShowOffResPacket);
                break;
            case PacketType.ProductsLeadResPacket:
                OnProductsLeadProgress(iSendPacket as ProductsLeadPacket, iResPacket as ProductsLeadResPacket);
                break;
        }
    }
}
