/*
 * Applies the server's responses to soul-card requests to the client's local data. Responses
 * include drawing, activating and waking cards, selling, the shard reward, and changing a
 * partner's equipped cards. OnMessageHandle routes each response type, with the request packet
 * that produced it, to one handler. Each handler reads the request to learn what was asked and the
 * response to learn the outcome. It then changes the shared dataCenter state (currency, items,
 * cards, partners) and tells DataModule through ModuleMessage. Most handlers finish with
 * SendUpdatePlayerInfoMessage, so listeners only ever see state that has already been updated.
 */
using System;

//============================================================
// SoulResponseModule();
//============================================================
public class SoulResponseModule : ResponseBaseModule
{
	/// <summary>
	/// 建構子
	/// </summary>
    public SoulResponseModule ()
    {
    }
		
	/// <summary>
	/// 抽魂卡的時候執行
	/// </summary>
	/// <param name="iSendPacket">要送給server 端的封包</param>
    /// <param name="iResPacket">要送回client端的封包</param>
    private void OnDrawSoulCard (GamePacket iSendPacket, GamePacket iResPacket)
    {
        // _Res.type is both status and result kind: a negative value is a failure, 1 is a single
        // soul-card draw, 2 is an item-only result, and any other non-negative value is handled as
        // a multi-card draw that also grants items.
        DrawSoulCardResPacket _Res = iResPacket as DrawSoulCardResPacket;
        TeldatiaDebug.Log (_Res);
        sbyte _ResPacketType = _Res.type;

        // On failure the response is still forwarded to DataModule so the UI can react, but
        // nothing is charged or granted.
        if (_ResPacketType < 0)
        {
            TeldatiaDebug.LogError (string.Format ("抽卡異常 錯誤代碼 {0}", _Res.type));
            ModuleMessage (typeof (DataModule), (int)eDataModule.DrawSummonerCard, _Res);
            return;
        }

        // The reward step: a status of 1 in a slot marks that card as a duplicate, so the card is
        // flagged sold and its detail.sellPrice is added as fragments instead of the card itself.
        // For example, status {0,1} adds card 0 and turns card 1 into fragments.
        System.Action _CallBack2 = () =>
        {
            SoulCard[] _SoulCards2 = (_Res as DrawSoulCardResPacket).soulCards;
            Item[] _Items2 = (_Res as DrawSoulCardResPacket).Items;
            byte[] _Status2 = _Res.status;

            if (_ResPacketType == 1)
            {
                // A single draw only reads slot 0 of the status and card arrays.
                byte _x = 0;
                if (_Status2[_x] == 1)
                { //重複 -> 賣掉變魂魄
                    _SoulCards2[_x].isSell = Switch.Open;
                    dataCenter.AddSoulCardFragment (_SoulCards2[_x].detail.sellPrice);
                }
                else
                    dataCenter.soulCardService.AddSoulCard (_SoulCards2[_x]);
            }
            else if (_ResPacketType == 2)
                dataCenter.AddItems (_Items2);
            else
            {
                // The loop count comes from the status array, so soulCards must have at least as
                // many entries as status.
                byte _j2 = (byte)_Status2.Length;
                for (byte _k = 0; _k < _j2; _k++)
                {

                    if (_Status2[_k] == 1)
                    { //重複 -> 賣掉變魂魄
                        _SoulCards2[_k].isSell = Switch.Open;
                        dataCenter.AddSoulCardFragment (_SoulCards2[_k].detail.sellPrice);
                    }
                    else
                        dataCenter.soulCardService.AddSoulCard (_SoulCards2[_k]);
                }
                dataCenter.AddItems (_Items2);
            }
        };

        // The cost step: the request packet decides how the draw was paid for, and the pool index
        // in the request selects the SummonerData row whose prices are charged.
        System.Action _CallBack1 = () =>
        {
            SummonerData[] _SummonerDatas = dataCenter.LoadSourceData<SummonerData> ();

            if (iSendPacket.packetType == PacketType.DrawSoulCardPacket)
            {
                DrawSoulCardPacket _Send = iSendPacket as DrawSoulCardPacket;
                SummonerData _SummonerData = _SummonerDatas[_Send.index];

                // With useECoin set to 1, costeCoin is charged and reported to BISDK. For example,
                // costeCoin 300 gives AddECoin(-300). Otherwise costSoulStone is taken through
                // AddMoney.
                if (_Send.useECoin == 1)
                {
                    dataCenter.AddECoin (-1 * _SummonerData.costeCoin, false);
                    BISDK.instance.OnECoinBuyGameItem_SendEvent ("抽卡", 1, _SummonerData.costeCoin);
                }
                else
                    dataCenter.AddMoney (-1 * _SummonerData.costSoulStone);
            }
            else if (iSendPacket.packetType == PacketType.DrawSoulCardWithItemPacket)
            {
                DrawSoulCardWithItemPacket _Send = iSendPacket as DrawSoulCardWithItemPacket;
                SummonerData _SummonerData = _SummonerDatas[_Send.index];

                // Type 0 uses up one summon stone of the pool's item id. If the player has none,
                // the exception stops the handler before any reward, message or player-info
                // update.
                if (_Send.type == 0) //使用魂晶
                {
                    int _ItemID = _SummonerData.summonStone.itemID; //魂珠 itemID
                    if (!dataCenter.RemoveItemByItemID (_ItemID, 1))
                        throw new Exception ("Can't get specific ItemOfSummonerDrawStone from DataModule");
                }
                else //喚靈次數
                {
                    // A free draw edits the NextFreeDrawTimeResPacket cached by the background
                    // response module in place, so the free-draw countdown uses the server's new
                    // next time without another request. Only pool 0 also decrements its remaining
                    // free count.
                    NextFreeDrawTimeResPacket _GetData =
                        dataCenter.BackgroundResponseModule.getStorageOfGamePacketAtBackground (PacketType.NextFreeDrawTimeResPacket) as NextFreeDrawTimeResPacket;

                    if (_Send.index == 0) //標準卡池
                    {
                        _GetData.normalFreeDrawRemainCount--;
                        _GetData.normalFreeDrawNextTime = _Res.nextTimeOfFreedDraw;

                    }
                    else //異界卡池
                    {
                        _GetData.ultimateFreeDrawNextTime = _Res.nextTimeOfFreedDraw;
                    }
                }
            }
        };

        // Chaining the delegates runs the cost step first and the reward step second in one call,
        // so a throw in the cost step also skips the rewards.
        _CallBack1 += _CallBack2;
        _CallBack1 ();
        _CallBack1 = null;

        // The notification is sent only after both steps have changed local data, so DataModule
        // listeners read the post-draw state.
        ModuleMessage (typeof (DataModule), (int)eDataModule.DrawSummonerCard, iResPacket);
        dataCenter.SendUpdatePlayerInfoMessage ();
    }
	
	/// <summary>
	/// 使用真言卡開啟魂卡潛力判定會執行到的方法
	/// </summary>
	/// <param name="iSendPacket">要送給server 端的封包</param>
    /// <param name="iResPacket">要送回client端的封包</param>
    private void OnActivateSoulCard (GamePacket iSendPacket, GamePacket iResPacket)
    {
        // Touch is re-enabled before the failure check, so input comes back on both the error path
        // and the success path.
        TeldatiaGUIManager.Instance.GetCommandSys ().
            Execute (typeof (ScreenTouchSwitch).ToString (), true);
        ActivateSoulCardResPacket _Res = iResPacket as ActivateSoulCardResPacket;
        // A -1 in any stat means the activation failed. The UI gets 2 for each stat, the same code
        // used below for "unchanged", and nothing is charged.
        if (_Res.newHP == -1 || _Res.newATK == -1 || _Res.newDEF == -1)
        {
            TeldatiaDebug.LogError (string.Format ("ActivateSoulCard Field. " 
                + "_Res.newHP = {0}, _Res.newATK = {1}, _Res.newDEF = {2}.", 
                    _Res.newHP, _Res.newATK, _Res.newDEF));
            ModuleMessage (typeof (DataModule), (int)eDataModule.ActivateSoulCard, (byte)2, (byte)2, (byte)2);
            return;
        }
        ActivateSoulCardPacket _Send = iSendPacket as ActivateSoulCardPacket;
		SoulCard _SoulCard = dataCenter.GetSoulCard (_Send.cardPackID);

        // Free activations are used up before any item or ECoin cost applies.
        if (dataCenter.FreeActivateAmount > 0)
        {
            dataCenter.FreeActivateAmount--;
        }
        else
        {
            ActivateSoulCardData _ActivateSoulCard = _SoulCard.detail.activateSoulCard;

            // The sum of the three lock flags picks the price tier. For example, locking HP and
            // DEF gives 2, which selects costLock2 or eCoinCost2. Any sum other than 0, 1 or 2
            // leaves _Cost at 0.
            int _nLvock = _Send.lockHP + _Send.lockATK + _Send.lockDEF;

            short _Cost = 0;
            if (_Send.useECoin == 0)
            {
                if (_nLvock == 0)
                    _Cost = _ActivateSoulCard.cost;
                else if (_nLvock == 1)
                    _Cost = _ActivateSoulCard.costLock1;
                else if (_nLvock == 2)
                    _Cost = _ActivateSoulCard.costLock2;
                // The item cost is a count of the card's costItemID item, not currency.
                dataCenter.RemoveItemByItemID (_ActivateSoulCard.costItemID.itemID, _Cost);
            }
            else
            {

                if (_nLvock == 0)
                    _Cost = _ActivateSoulCard.eCoinCost;
                else if (_nLvock == 1)
                    _Cost = _ActivateSoulCard.eCoinCost1;
                else if (_nLvock == 2)
                    _Cost = _ActivateSoulCard.eCoinCost2;

                dataCenter.AddECoin (-_Cost, false);
                BISDK.instance.OnECoinBuyGameItem_SendEvent (dataCenter.GetGameText (eGameText.GO_TO_ACTIVITY_CARD) + _Send.cardPackID.ToString (), 1, _Cost);
            }
        }
		// 改變魂卡潛力判定所出來的數值
		byte _nNewHP = _Res.newHP < _SoulCard.HP ? (byte)0 : 
			(_Res.newHP > _SoulCard.HP ? (byte)1 : (byte)2);
		byte _nNewATK  = _Res.newATK < _SoulCard.ATK ? (byte)0 : 
			(_Res.newATK > _SoulCard.ATK ? (byte)1 : (byte)2);
		byte _nNewDEF  = _Res.newDEF < _SoulCard.DEF ? (byte)0 : 
			(_Res.newDEF > _SoulCard.DEF ? (byte)1 : (byte)2);

        // The three comparison codes above must be computed before these assignments overwrite the
        // old stats. 0 means lower, 1 higher and 2 equal, so old ATK 50 and new ATK 60 gives 1.
        _SoulCard.HP = _Res.newHP;
		_SoulCard.ATK = _Res.newATK;
		_SoulCard.DEF = _Res.newDEF;

        ModuleMessage (typeof (DataModule), (int)eDataModule.ActivateSoulCard, 
			_nNewHP, _nNewATK, _nNewDEF);
        dataCenter.SendUpdatePlayerInfoMessage ();
    }

	/// <summary>
	/// 使用覺醒開啟魂卡潛力判定會執行到的方法
	/// </summary>
	/// <param name="iSendPacket">要送給server 端的封包</param>
    /// <param name="iResPacket">要送回client端的封包</param>
    private void OnWakeupSoulCard (GamePacket iSendPacket, GamePacket iResPacket)
    {
        TeldatiaGUIManager.Instance.GetCommandSys ().
            Execute (typeof (ScreenTouchSwitch).ToString (), true);
        WakeupSoulCardResPacket _Res = iResPacket as WakeupSoulCardResPacket;
        // Error 3 also forwards needEcoin so the UI can show how much is required. Other errors
        // are logged, and on every error path nothing is charged.
        if (_Res.error_code != 0)
        {
            if (_Res.error_code == 3)
                ModuleMessage (typeof (DataModule), (int)eDataModule.WakeupSoulCard, _Res.error_code, _Res.needEcoin);
            else
            {
                TeldatiaDebug.LogError ("WakeupSoulCard Field");
                ModuleMessage (typeof (DataModule), (int)eDataModule.WakeupSoulCard, _Res.error_code);
            }
            return;
        }
        WakeupSoulCardPacket _Send = iSendPacket as WakeupSoulCardPacket;
        SoulCard _OldSoulCard = dataCenter.GetSoulCard (_Send.cardPackID);
        // Every wake-up takes the card's detail.activePrice from the AddActiveBoll balance.
        dataCenter.AddActiveBoll (-1 * _OldSoulCard.detail.activePrice);

        // Wake-up type 2 also spends the ECoin amount reported by the server and records it with
        // BISDK.
        if (_Send.wakeUpType == 2) //魔晶石
        {
            dataCenter.AddECoin (-1 * _Res.needEcoin, false);
            BISDK.instance.OnECoinBuyGameItem_SendEvent (dataCenter.GetGameText (eGameText.GO_TO_WAKE_UP) + _Send.cardPackID.ToString (), 1, _Res.needEcoin);
        }

        // The same SoulCard object is changed in place: it gets the woken card's id and the
        // server's stats, then goes to AddWakeUpSoulCard.
        _OldSoulCard.id = _Res.cardID;
        _OldSoulCard.HP = _Res.newHP;
        _OldSoulCard.ATK = _Res.newATK;
        _OldSoulCard.DEF = _Res.newDEF;

        dataCenter.soulCardService.AddWakeUpSoulCard (_OldSoulCard);

        ModuleMessage (typeof (DataModule), (int)eDataModule.WakeupSoulCard, _Res.error_code);
        dataCenter.SendUpdatePlayerInfoMessage ();
    }

    private void OnSellSoulCard (GamePacket iSendPacket, GamePacket iResPacket)
    {
        SellItemResPacket _Res = iResPacket as SellItemResPacket;
        // On failure no card is removed and no item is added. The final SellItem message below is
        // still sent either way.
        if (_Res.error_code != 0)
        {
            TeldatiaDebug.LogError ("SellSoulCardR Field");
            ModuleMessage (typeof (DataModule), (int)eDataModule.SellItem, _Res.error_code, 0);
        }
        else
        {
            SellItemPacket _Send = iSendPacket as SellItemPacket;

            int[] _SoulCardLocationIDs = _Send.packitem_id;
            // A pack id that cannot be removed only logs a warning. The loop continues, and the
            // server's returned items are still added.
            foreach (int l_oneSoulCardLocationID in _SoulCardLocationIDs)
            {
                if (!dataCenter.RemoveSoulCard (l_oneSoulCardLocationID))
                {
                    TeldatiaDebug.LogWarning (string.Format ("The SoulCard pack id {0}" 
                		+ " can not be removed.", l_oneSoulCardLocationID));
                }
            }
            dataCenter.AddItems (_Res.item);
        }
        ModuleMessage (typeof (DataModule), (int)eDataModule.SellItem, _Res.error_code, _Res);
        dataCenter.SendUpdatePlayerInfoMessage ();
    }

    private void OnSoulCardShardReward (GamePacket iSendPacket, GamePacket iResPacket)
    {
        SoulCardShardRewardResPacket _Res = iResPacket as SoulCardShardRewardResPacket;
        dataCenter.GetDialogController ().CloseLoading ();
        string _Msg = string.Empty;

        // A leftTimes of zero or more means the reward was granted. A negative value means the
        // reward count is already used up, and only the message changes.
        if (_Res.leftTimes >= 0)
        {
            dataCenter.AddItems (new Item[] { _Res.rewardItem });
            _Msg = dataCenter.GetGameText (eGameText.MSG_C_FB_POST_GET_SOULBALL, 
                _Res.rewardItem.amount, _Res.rewardItem.detail.name);
        }
        else
        {
            _Msg = dataCenter.GetGameText (eGameText.MSG_C_FB_POST_REWARDCOUNT_FILL);
        }

        TeldatiaGUIManager.Instance.SetTouchStatus (true);

        dataCenter.GetDialogController ().ShowDialog (string.Empty, _Msg,
            dataCenter.GetGameText (eGameText.CONFIRM));

        ModuleMessage (typeof (DataModule), (int)eDataModule.ReceiveSoulShardBonus);
    }

    private void OnRequestComboSkill (ChangeSoulCardRequestPacket iSendPacket, ChangeSoulCardRequestResPacket iResPacket)
    {
        int[] _NotExistPackIDs = iResPacket.packPartnerID;
        byte _ErrorCode = iResPacket.errorCode;
        // The partner's equipment is applied locally only when there is no error and no pack id is
        // reported missing. The error code and the missing ids always reach DataModule.
        if (_ErrorCode == 0 && _NotExistPackIDs.Length == 0)
        {
            changeEquipment (iResPacket.RequestPartner);
        }
        ModuleMessage (typeof (DataModule), (int)eDataModule.RequestComboSkill, _ErrorCode, _NotExistPackIDs);
    }

    private void OnEquiptComboSkill (ChangeSoulCardPacket iSendPacket, ChangeSoulCardResPacket iResPacket)
    {
        byte _ErrorCode = iResPacket.errorCode;
        if (_ErrorCode == 0)
        {
            Partner[] _Partners = iResPacket.partners;
			int _nNowPlayerPartnerPackID = iSendPacket.packPartnerID;

            // Each partner returned by the server is synced through changeEquipment.
            foreach (Partner l_partner in _Partners)
            {
                changeEquipment (l_partner);
            }
        }
        ModuleMessage (typeof (DataModule).ToString (), (int)eDataModule.EquipComboSkill, _ErrorCode);
    }

    /// <summary>
    /// Copies the server's HP, ATK and DEF onto each locally held card matched by pack_id, skipping
    /// null entries. It then rewrites the partner's slot array in place, so later reads of
    /// pack_card_id see the new layout.
    /// </summary>
    private void changeEquipment(Partner partner)
    {
        SoulCard[] _EquipmentSoulCard = partner.otherPlayerSoulCards;

        foreach (SoulCard l_SoulCard in _EquipmentSoulCard)
        {
            if (l_SoulCard == null)
                continue;

            // Each non-null entry must resolve through GetSoulCard by pack_id, because the stats
            // are written through the returned card.
            dataCenter.GetSoulCard (l_SoulCard.pack_id).HP = l_SoulCard.HP;
            dataCenter.GetSoulCard (l_SoulCard.pack_id).ATK = l_SoulCard.ATK;
            dataCenter.GetSoulCard (l_SoulCard.pack_id).DEF = l_SoulCard.DEF;
        }

        //換卡
        int[] idx = dataCenter.GetPartner (partner.pack_id).pack_card_id;
        // The loop runs over the local slot count, so otherPlayerSoulCards needs at least that
        // many entries. A null entry is stored as -1, an empty slot.
        for (int i = 0; i < idx.Length; i++)
        {
            idx[i] = _EquipmentSoulCard[i] == null ? -1 : _EquipmentSoulCard[i].pack_id;
        }
    }

    private void OnActivitCommitResPacket (
		ActivateNumericalValueSavePacket sendPacket, ActivateNumericalValueSaveResPacket resPacket)
    {
        ModuleMessage (typeof (DataModule).ToString (), 
			(int)eDataModule.CommitActivtyNumericalValue, resPacket);
    }

    #region Message
    /// <summary>
    /// 此 Module 現在能處理哪些訊息
    /// </summary>
    /// <param name="iPacketType">封包類型</param>
    /// <param name="iSendPacket">要送給server 端的封包</param>
    /// <param name="iResPacket">被server端回應回來要給client端的封包</param>
    protected override void OnMessageHandle(PacketType iPacketType, GamePacket iSendPacket, GamePacket iResPacket)
    {
        // SellSoulCardResPacket and SellItemResPacket share OnSellSoulCard, which reads the
        // response as SellItemResPacket.
        switch (iPacketType)
        {
            case PacketType.DrawSoulCardResPacket:
                OnDrawSoulCard(iSendPacket, iResPacket);
                break;
            case PacketType.ActivateSoulCardResPacket:
                OnActivateSoulCard(iSendPacket, iResPacket);
                break;
            case PacketType.WakeupSoulCardResPacket:
                OnWakeupSoulCard(iSendPacket, iResPacket);
                break;
            case PacketType.ChangeComboSkillResPacket:
                break;
            case PacketType.SellSoulCardResPacket:
                OnSellSoulCard(iSendPacket, iResPacket);
                break;
            case PacketType.SellItemResPacket:
                OnSellSoulCard(iSendPacket, iResPacket);
                break;
            case PacketType.SoulCardShardRewardResPacket:
                OnSoulCardShardReward(iSendPacket, iResPacket);
                break;
            case PacketType.ChangeSoulCardRequestResPacket:
                // For the typed handlers, each packet is cast here with as, so a mismatched packet
                // arrives as null.
                OnRequestComboSkill(
                    iSendPacket as ChangeSoulCardRequestPacket,
                    iResPacket as ChangeSoulCardRequestResPacket);
                break;
            case PacketType.ChangeSoulCardResPacket:
                OnEquiptComboSkill(
                    iSendPacket as ChangeSoulCardPacket,
                    iResPacket as ChangeSoulCardResPacket);
                break;
            case PacketType.ActivateNumericalValueSaveResPacket:
                OnActivitCommitResPacket(
                    iSendPacket as ActivateNumericalValueSavePacket,
                    iResPacket as ActivateNumericalValueSaveResPacket);
                break;
            default:
                break;
        }
    }
    #endregion
}
