/*
 * Handles server responses for the FuYing features: the player's own battle list, reward claims,
 * challenge applications, the wager list, wager actions and battle replays. OnMessageHandle routes
 * each response by packet type into dataCenter updates, dialogs and DataModule messages. A replay
 * takes two steps: a FuYingReplayResPacket that asks to see the replay starts a coroutine, while
 * FightingReplay packets arrive as numbered chunks that OnFightingReplay buffers and, on the last
 * chunk, joins and parses into _rp. The coroutine checks once a second until packetMax shows the
 * parse is done, then passes the replay on, or it gives up after DelayTime seconds. These methods
 * share the chunk buffers and replay fields, which CancelHandle and the coroutine reset.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

internal class FuYingResponseModule : ResponseBaseModule
{
    /// <summary>
    /// Number of seconds the replay coroutine waits for all FightingReplay chunks before it
    /// disconnects and leaves, measured against Time.time.
    /// </summary>
    private const float DelayTime = 10f;

    /// <summary>
    /// Start time of the current replay wait, or 0 when no wait is running; a coroutine that finds
    /// it already set reuses it instead of starting a fresh window.
    /// </summary>
    private float now_time;
    /// <summary>
    /// Set by OnFightingReplay once the last chunk is parsed into _rp; the coroutine checks it each
    /// second and clears it afterwards.
    /// </summary>
    private bool packetMax = false;
    /// <summary>
    /// All chunks joined in order, sized to arraycount; these are the bytes parsed into _rp.
    /// </summary>
    public byte[] messages;
    public FightingReplayForWuYingAndFuYing _rp = null;
    /// <summary>
    /// Chunk payloads in arrival order; the entry at list index i is copied to offset bytecount[i].
    /// </summary>
    public List<byte[]> _bytearrayList = new List<byte[]>();
    /// <summary>
    /// Running total of chunk bytes, used as the length of messages.
    /// </summary>
    public long arraycount = 0;
    /// <summary>
    /// End offsets: bytecount[k] is the byte count of chunks 1 to k, with bytecount[0] = 0. The
    /// first chunk sizes it to maxContent + 1, and it is null when no transfer is running.
    /// </summary>
    public int[] bytecount;

    /// <summary>
    /// 伏魔自己資訊
    /// </summary>
    private void OnFuYingSelfList(GamePacket iSendPacket, GamePacket iResPacket)
    {
        FuYingSelfListResPacket resPacket = iResPacket as FuYingSelfListResPacket;

        // Replaces the self battle list in dataCenter from the packet's parallel fields, then asks
        // DataModule to refresh the FuYing view.
        dataCenter.SetBattleDataList(resPacket.fuYingBattleSerialID, resPacket.battlePlayerID, resPacket.battlePlayerName, resPacket.battlePlayerIcon,
                                                resPacket.state, resPacket.iGotReward, resPacket.battlePlayerLevel);

        ModuleMessage(typeof(DataModule), DataModule.REFRESH_FUYING_DATA);
    }

    /// <summary>
    /// 接受伏魔獎勵
    /// </summary>
    private void OnFuYingReward(GamePacket iSendPacket, GamePacket iResPacket)
    {
        FuYingRewardResPacket resPacket = iResPacket as FuYingRewardResPacket;
        FuYingRewardPacket sendPacket = iSendPacket as FuYingRewardPacket;

        // Looked up by the serial ID from the request packet; on success its mIsGotReward flag is
        // set to 1, so the record must exist by then.
        FuYingBattleData data = dataCenter.fuYingService.GetBattleData(sendPacket.fuYingBattleSerialID);

        dataCenter.GetDialogController().CloseLoading();

        string titleString = dataCenter.GetGameText(eGameText.FUMO_GOT_REWARD);
        string ContentString = string.Empty;

        switch (resPacket.errorCode)
        {
            case (int)FuYingRewardResPacket.eErrorCode.SUCCESS:

                // Items are added only when the list is non-empty, but the six-frame box below is
                // still opened with rewardItem as it is.
                if (resPacket.rewardItem != null && resPacket.rewardItem.Length > 0)
                {
                    dataCenter.AddItems(resPacket.rewardItem);
                }
                data.mIsGotReward = 1;
                TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(GUI_Global_SixFrameBox).ToString(), new object[] { resPacket.rewardItem, null, null });
                break;

            // Error codes not listed here show no dialog, yet DataModule is still notified below.
            case (int)FuYingRewardResPacket.eErrorCode.CONDITIONS_NO_COMPLETE:
                dataCenter.GetDialogController().ShowDialog(titleString, dataCenter.GetGameText(eGameText.MSG_C_CONDITION_NONE), 
                                                            dataCenter.GetGameText(eGameText.CONFIRM),
                                                            string.Empty, string.Empty, string.Empty, string.Empty,
                                                            (int)RenderCenter.eDepth.SYSTEM_MESSAGE,
                                                            false);
                break;

            case (int)FuYingRewardResPacket.eErrorCode.ALREADY_GET:
                dataCenter.GetDialogController().ShowDialog(titleString, dataCenter.GetGameText(eGameText.ALREADY_RECEIVING), 
                                                            dataCenter.GetGameText(eGameText.CONFIRM),
                                                            string.Empty, string.Empty, string.Empty, string.Empty,
                                                            (int)RenderCenter.eDepth.SYSTEM_MESSAGE,
                                                            false);
                break;
        }

        // Sent for every error code, with the request's serial ID, so listeners can refresh that
        // battle's quest entry.
        ModuleMessage(typeof(DataModule), DataModule.REFRESH_FUYING_QUEST_DATA, (int)resPacket.errorCode, sendPacket.fuYingBattleSerialID);
    }

    /// <summary>
    /// 申請挑戰
    /// </summary>
    private void OnFuYingChallengeApply(GamePacket iSendPacket, GamePacket iResPacket)
    {
        FuYingChallengeApplyResPacket resPacket = iResPacket as FuYingChallengeApplyResPacket;

        string str = string.Empty;
        dataCenter.GetDialogController().CloseLoading();

        switch (resPacket.errorCode)
        {
            case (int)FuYingChallengeApplyResPacket.eErrorCode.SUCCESS:
                // Only success marks the player as applied; each listed outcome shows its own
                // dialog and passes the FuYing_OpenWeb command name along.
                dataCenter.fuYingService.IsApply = true;
                dataCenter.GetDialogController().ShowDialog(string.Empty, dataCenter.GetGameText(eGameText.FUYING_APPLY_SUCCESS), 
                                                            dataCenter.GetGameText(eGameText.CONFIRM),
                                                            typeof(FuYing_OpenWeb).ToString(), string.Empty, string.Empty, string.Empty,
                                                            (int)RenderCenter.eDepth.SYSTEM_MESSAGE,
                                                            false);
                break;

            case (int)FuYingChallengeApplyResPacket.eErrorCode.FORMATION_ERROR:
                dataCenter.GetDialogController().ShowDialog(string.Empty, dataCenter.GetGameText(eGameText.FORMATION_NOT_SUPPORT),
                                                            dataCenter.GetGameText(eGameText.CONFIRM),
                                                            typeof(FuYing_OpenWeb).ToString(), string.Empty, string.Empty, string.Empty,
                                                            (int)RenderCenter.eDepth.SYSTEM_MESSAGE,
                                                            false);
                break;

            case (int)FuYingChallengeApplyResPacket.eErrorCode.DATE_ERROR:
                dataCenter.GetDialogController().ShowDialog(string.Empty, dataCenter.GetGameText(eGameText.NOT_ON_THE_TIME), 
                                                            dataCenter.GetGameText(eGameText.CONFIRM),
                                                            typeof(FuYing_OpenWeb).ToString(), string.Empty, string.Empty, string.Empty,
                                                            (int)RenderCenter.eDepth.SYSTEM_MESSAGE,
                                                            false);
                break;

            case (int)FuYingChallengeApplyResPacket.eErrorCode.COMPLETED:
                dataCenter.GetDialogController().ShowDialog(string.Empty, dataCenter.GetGameText(eGameText.COMPLETE), 
                                                            dataCenter.GetGameText(eGameText.CONFIRM),
                                                            typeof(FuYing_OpenWeb).ToString(), string.Empty, string.Empty, string.Empty,
                                                            (int)RenderCenter.eDepth.SYSTEM_MESSAGE,
                                                            false);
                break;
        }

        // DataModule receives the raw error code for every outcome, including codes not listed
        // above.
        ModuleMessage(typeof(DataModule), DataModule.FUYING_CHANLLENGE_APPLY_RES, (int)resPacket.errorCode);
    }

    /// <summary>
    /// 伏魔下注資料
    /// </summary>
    private void OnFuYingWagerListResponse(GamePacket iResPacket)
    {
        FuYingWagerListResPacket resPacket = iResPacket as FuYingWagerListResPacket;

        // NO_BATTLE empties the stored wager list and notifies DataModule; any other code, error
        // or not, stores the packet's fields and sends no message.
        if (resPacket.errorCode == (int)FuYingWagerListResPacket.eErrorCode.NO_BATTLE)
        {
            dataCenter.ClearFuYingWageList();
            ModuleMessage(typeof(DataModule), DataModule.SET_WAGER_INFO, (int)resPacket.errorCode);
        }
        else
        {
            dataCenter.SetFuYingWagerList(resPacket.fuYingBattleSerialID, 
                                          resPacket.battlePlayerID, 
                                          resPacket.battlePlayerName, 
                                          resPacket.battlePlayerIcon,
                                          resPacket.battlePlayerLevel, 
                                          resPacket.isLeftTeamWin, 
                                          resPacket.wagerSerialID,
                                          resPacket.supportingRate, 
                                          resPacket.isWager,
                                          resPacket.battleFyRgID);
        }
    }

    /// <summary>
    /// 伏魔下注
    /// </summary>
    private void OnWagerActionResponse(GamePacket iSendPacket, GamePacket iResPacket)
    {
        FuYingWagerActionResPacket resPacket = iResPacket as FuYingWagerActionResPacket;

        // Only failures notify DataModule; success updates local state without a message.
        if (resPacket.errorCode == (int)FuYingWagerActionResPacket.eErrorCode.SUCCESS)
        {
            FuYingWagerActionPacket sendPacket = iSendPacket as FuYingWagerActionPacket;

            // Records the chosen side locally before the item or eCoin cost is charged.
            dataCenter.FuYingWagerPlayer(sendPacket.fuYingBattleSerialID, sendPacket.wagerTargerFyRgID);

            FuYingBattleData Battledata = dataCenter.fuYingService.GetWagerDataFromSerialId(sendPacket.fuYingBattleSerialID);
            // Item count to charge for this battle, as reported by fuYingService; it is used only
            // on the item payment path.
            int wagerAmount = dataCenter.fuYingService.GetWagerItemAmount(sendPacket.fuYingBattleSerialID);
            Item wagerItem = dataCenter.GetItem(Battledata.WagerData.itemID.itemID);

            if (sendPacket.payType == (int)FuYingWagerActionPacket.eWagerPayType.PAYTYPE_ECOIN)
            {
                // The amount comes from SafeManager, stored there by an earlier NOT_ENOUGH_ECOIN
                // reply, with 0 passed as the fallback.
                int wagerEcoinAmount = (int)SafeManager.Instance.Get(GameDefine.SAFE_KEY_FUYING_WAGER_ECOIN_AMOUNT, 0);

                // eCoin payment removes the whole held stack of the wager item, deducts and logs
                // the stored eCoin amount, then clears the stored value.
                if (wagerItem != null)
                {
                    dataCenter.RemoveItemByItemID(Battledata.WagerData.itemID.itemID, wagerItem.amount);
                }
                dataCenter.AddECoin(-1 * wagerEcoinAmount, false);
                BISDK.instance.OnECoinBuyGameItem_SendEvent(dataCenter.GetGameText(eGameText.FUYING), 1, wagerEcoinAmount);
                SafeManager.Instance.Remove(GameDefine.SAFE_KEY_FUYING_WAGER_ECOIN_AMOUNT);
            }
            else
            {
                // Item payment removes only the wager amount for this battle.
                dataCenter.RemoveItemByItemID(Battledata.WagerData.itemID.itemID, wagerAmount);
            }
        }
        else
        {
            if (resPacket.errorCode == (int)FuYingWagerActionResPacket.eErrorCode.NOT_ENOUGH_ECOIN)
            {
                // Keeps the shortfall so that a later eCoin payment can charge it.
                SafeManager.Instance.Set(GameDefine.SAFE_KEY_FUYING_WAGER_ECOIN_AMOUNT, resPacket.stillNeedSupplyEcoinCount);
            }
            ModuleMessage(typeof(DataModule), DataModule.FUYING_WAGER_RES, (int)resPacket.errorCode, resPacket.stillNeedSupplyEcoinCount);
        }
    }

    /// <summary>
    /// 伏魔觀摩(戰鬥n秒)
    /// </summary>
    private void OnFuYingReplayResponse(GamePacket iSendPacket, GamePacket iResPacket)
    {
        FuYingReplayPacket sendPacket = iSendPacket as FuYingReplayPacket;
        FuYingReplayResPacket resPacket = iResPacket as FuYingReplayResPacket;

        dataCenter.fuYingReplayResPacket = null;
        // Kept in dataCenter for later readers, replacing any earlier replay response.
        dataCenter.fuYingReplayResPacket = resPacket;

        // A seeReplay of 0 needs only the two team formations, which are loaded at once; any other
        // value waits in the coroutine for the chunked replay data.
        if (sendPacket.seeReplay == 0)//只要回應戰隊
        {
            dataCenter.formationService.ChallengeGetFormationData(resPacket.leftTeamPartnersData, resPacket.leftTeamFormationID);
            dataCenter.formationService.ChallengeGetFormationData(resPacket.rightTeamPartnersData, resPacket.rightTeamFormationID);

            dataCenter.GetDialogController().CloseLoading();

            // Wager mode also stores both teams and both player IDs against the battle serial.
            if (sendPacket.mode == FuYingReplayPacket.MODE_WAGER)
            {
                dataCenter.SetWagerFighterData(sendPacket.fuYingBattleSerialID, resPacket.leftTeamFormationID, resPacket.leftTeamPartnersData, resPacket.rightTeamFormationID, resPacket.rightTeamPartnersData, resPacket.battleNumber, new int[] { resPacket.leftTeamPlayerID, resPacket.rightTeamPlayerID });
            }
        }
        else
        {
            StartCoroutine(SCFightingReplay(iSendPacket, iResPacket));
        }
    }

    private IEnumerator SCFightingReplay(GamePacket iSendPacket, GamePacket iResPacket)
    {
        FuYingReplayResPacket _resPacket = iResPacket as FuYingReplayResPacket;

        // A failed replay request skips the wait and shows a condition dialog.
        if (_resPacket.errorCode == (int)FuYingReplayResPacket.eErrorCode.SUCCESS)
        {
            // now_time is kept across calls, so a second coroutine started during a wait shares
            // the same deadline. For example, a first start at Time.time 50 sets it to 50, and a
            // restart at 55 still times out at 60.
            if (now_time == 0)
                now_time = Time.time;
            float start_time = now_time;

            while (true)
            {
                // On timeout, clears the replay state, cancels chunk handling and tells DataModule
                // to leave the replay.
                if ((Time.time - start_time) >= DelayTime)
                {
                    now_time = 0;
                    _rp = null;
                    messages = null;
                    packetMax = false;

                    TeldatiaNetManager<PacketHeader> mNetManager = new TeldatiaNetManager<PacketHeader>();
                    mNetManager.Disconnect();

                    CancelHandle();

                    dataCenter.GetDialogController().CloseLoading();
                    dataCenter.GetDialogController().ShowDialog(string.Empty, "連線逾時，將帶您離開等待，請按下確認。", dataCenter.GetGameText(eGameText.CONFIRM), string.Empty, string.Empty, string.Empty, string.Empty);

                    ModuleMessage(typeof(DataModule), DataModule.LEAVE_REPLAY);

                    break;
                }
                else if (packetMax == true)
                {
                    FuYingReplayPacket _sendPacket = iSendPacket as FuYingReplayPacket;

                    dataCenter.formationService.ChallengeGetFormationData(_resPacket.leftTeamPartnersData, _resPacket.leftTeamFormationID);
                    dataCenter.formationService.ChallengeGetFormationData(_resPacket.rightTeamPartnersData, _resPacket.rightTeamFormationID);

                    dataCenter.GetDialogController().CloseLoading();

                    if (_sendPacket.mode == FuYingReplayPacket.MODE_WAGER)
                    {
                        dataCenter.fuYingService.messageForPresentations = _rp.messageForPresentations;
                        dataCenter.SetWagerFighterData(_sendPacket.fuYingBattleSerialID, _resPacket.leftTeamFormationID, _resPacket.leftTeamPartnersData, _resPacket.rightTeamFormationID, _resPacket.rightTeamPartnersData, _resPacket.battleNumber, new int[] { _resPacket.leftTeamPlayerID, _resPacket.rightTeamPlayerID });
                    }
                    else if (_sendPacket.mode == FuYingReplayPacket.MODE_WUYING)
                    {
                        dataCenter.wuYingService.ReplayGame(_resPacket, _rp.messageForPresentations);
                    }

                    // Reset so the next replay starts with a fresh deadline and no stale data.
                    now_time = 0;
                    messages = null;
                    _rp = null;
                    packetMax = false;

                    StopCoroutine("SCFightingReplay");

                    break;
                }
                else
                {
                    // Neither condition holds yet, so wait one second and check again.
                    yield return StartCoroutine(getWait());
                }
            }
        }
        else
        {
            dataCenter.GetDialogController().CloseLoading();
            dataCenter.GetDialogController().ShowDialog(string.Empty, dataCenter.GetGameText(eGameText.MSG_C_CONDITION_NONE),
                                                        dataCenter.GetGameText(eGameText.CONFIRM),
                                                        string.Empty, string.Empty, string.Empty, string.Empty);
        }

        yield break;
    }

    /// <summary>
    /// Collects one FightingReplay chunk per call. Chunks must arrive numbered 1 to maxContent in
    /// order, because each offset is built from the previous one. For example, with three chunks of
    /// 100, 80 and 50 bytes, bytecount becomes [0, 100, 180, 230], arraycount is 230, and the
    /// chunks are copied to offsets 0, 100 and 180.
    /// </summary>
    private void OnFightingReplay(GamePacket iSendPacket, GamePacket iResPacket)
    {
        FuYingReplayPacket _sendPacket = iSendPacket as FuYingReplayPacket;
        FightingReplay _fp = iResPacket as FightingReplay;

        // A progress value of 255 stores nothing and only shows a dialog chosen by the request
        // mode.
        if (_fp.progress == 255)
        {
            if (_sendPacket.mode == FuYingReplayPacket.MODE_WAGER)
            {
                dataCenter.GetDialogController().ShowDialog(string.Empty,
                                                            dataCenter.GetGameText(eGameText.MSG_C_BATTLE_DATA_NOT_FOUND),
                                                            dataCenter.GetGameText(eGameText.CONFIRM),
                                                            string.Empty, string.Empty, string.Empty, string.Empty);
            }
            else if (_sendPacket.mode == FuYingReplayPacket.MODE_WUYING)
            {
                dataCenter.GetDialogController().ShowDialog(string.Empty,
                                                            dataCenter.GetGameText(eGameText.WUYING_REPLAY_MESSAGE),
                                                            dataCenter.GetGameText(eGameText.CONFIRM),
                                                            typeof(WuYingReportCommand).ToString(), string.Empty, string.Empty, string.Empty,
                                                            (int)RenderCenter.eDepth.SYSTEM_MESSAGE,
                                                            false);
            }
        }
        else
        {
            // The first chunk sizes the offset table, which stays until CancelHandle clears it.
            if (bytecount == null)
                bytecount = new int[_fp.maxContent + 1];

            _bytearrayList.Add(_fp.messages);
            arraycount = arraycount + _fp.messages.Length;

            bytecount[0] = 0;
            bytecount[_fp.progress] = bytecount[_fp.progress - 1] + _fp.messages.Length;

            // On the last chunk, the buffers are joined, parsed into _rp through PacketUtility,
            // and packetMax is raised for the waiting coroutine; then the buffers are cleared and
            // the handler is dropped.
            if (_fp.maxContent == _fp.progress)
            {
                messages = new byte[arraycount];

                for (int i = 0; i < _bytearrayList.Count; i++)
                {
                    _bytearrayList[i].CopyTo(messages, bytecount[i]);
                }

                MemoryStream ms = new MemoryStream(messages);
                var reader = new BinaryReader(ms);

                _rp = new FightingReplayForWuYingAndFuYing();

                PacketUtility.ReadDataToFields(reader, typeof(System.Object), _rp.GetType(), _rp);

                packetMax = true;

                CancelHandle();
            }
        }
    }

    /// <summary>
    /// Yields for one second; the replay coroutine waits on it between checks.
    /// </summary>
    public IEnumerator getWait()
    {
        TeldatiaDebug.Log("getWait");

        yield return new WaitForSeconds(1);
    }

    /// <summary>
    /// Clears the chunk buffers and removes the FightingReplay handler from the NetworkModule, if
    /// that module is found. It runs after the last chunk and on timeout, so either way the next
    /// replay starts empty.
    /// </summary>
    public void CancelHandle()
    {
        arraycount = 0;
        bytecount = null;
        _bytearrayList.Clear();

        NetworkModule tempNW = TeldatiaModuleManager.Instance.FindModule<NetworkModule>() as NetworkModule;

        if (tempNW != null)
        {
            tempNW.RemoveHandle(PacketType.FightingReplay);
            TeldatiaDebug.Log("tempNW.RemoveHandle");
        }
    }

    /// <summary>
    /// Routes each response by packet type; types not listed are ignored.
    /// </summary>
    protected override void OnMessageHandle(PacketType iPacketType, GamePacket iSendPacket, GamePacket iResPacket)
    {
        switch (iPacketType)
        {
            /*伏魔功能*/
            case PacketType.FuYingWagerActionResPacket:
                OnWagerActionResponse(iSendPacket, iResPacket);
                break;

            case PacketType.FuYingWagerListResPacket:
                OnFuYingWagerListResponse(iResPacket);
                break;

            case PacketType.FuYingSelfListResPacket:
                OnFuYingSelfList(iSendPacket, iResPacket);
                break;
            case PacketType.FuYingRewardResPacket:
                OnFuYingReward(iSendPacket, iResPacket);
                break;

            case PacketType.FuYingChallengeApplyResPacket:
                OnFuYingChallengeApply(iSendPacket, iResPacket);
                break;

            case PacketType.FuYingReplayResPacket:
                OnFuYingReplayResponse(iSendPacket, iResPacket);
                break;

            case PacketType.FightingReplay:
                OnFightingReplay(iSendPacket, iResPacket);
                break;
        }
    }
}
