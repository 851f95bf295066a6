/*
 * Applies the server's replies for the FuMo boss feature to dataCenter and its fuMoService. These
 * cover encounters, support, friend and server-wide boss lists, kill and reputation rewards,
 * challenges and rankings. Each reply then becomes a numbered message to DataModule.
 * OnMessageHandle sends each PacketType to one private handler. Most handlers store the reply as
 * is for later reads, so many message payloads are empty. A few read the matching request to
 * recover the boss serial id or reward index. The friend-list and global-list handlers both write
 * the SafeManager key FuMo_IsAT, so its value depends on which of those replies arrived last.
 */
using System.Collections.Generic;

/// <summary>
/// 處理來自GameServer的訊息封包
/// </summary>
public class FuMoResponseModule : ResponseBaseModule
{
    public FuMoResponseModule() : base() { }

    /// <summary>
    /// 遭遇妖魔通知包
    /// </summary>
    /// <param name="iPacket"></param>
    /// <param name="iResPacket"></param>
    private void OnFuMoEncounter(GamePacket iPacket, GamePacket iResPacket)
    {
        FuMoEncounterResPacket tEncounterResPacket = iResPacket as FuMoEncounterResPacket;
        // The cached init boss is replaced only when serial ids match; otherwise the encounter is
        // just forwarded. This reads dataCenter.fuMoBossInitPacket, so that packet must already be
        // set.
        if (tEncounterResPacket.fuMoBossStruct.bossSerialID == dataCenter.fuMoBossInitPacket.fuMoBossStruct.bossSerialID)
        {
            dataCenter.fuMoBossInitPacket.fuMoBossStruct = tEncounterResPacket.fuMoBossStruct;
        }
        // Message 106 carries the reply itself, so listeners read the encountered boss from the
        // payload.
        ModuleMessage(typeof(DataModule), 106, new object[] { tEncounterResPacket });
    }

    /// <summary>
    /// 玩家妖魔相關
    /// </summary>
    /// <param name="iPacket"></param>
    /// <param name="iResPacket"></param>
    private void OnFuMoSystemState(GamePacket iPacket, GamePacket iResPacket)
    {
    }

    /// <summary>
    /// 好友妖魔
    /// </summary>
    /// <param name="iPacket"></param>
    /// <param name="iResPacket"></param>
    private void OnFuMoSupportList(GamePacket iPacket, GamePacket iResPacket)
    {
        FuMoSupportListPacket tSendPacket = iPacket as FuMoSupportListPacket;
        FuMoSupportListResPacket tSupportListResPacket = iResPacket as FuMoSupportListResPacket;

        // The support list is saved under the boss serial id taken from the request. That same id
        // is the payload of message 116, so listeners can find the saved entry.
        dataCenter.SaveFuMoSupportListRes(tSendPacket.bossSerialID, tSupportListResPacket);

        ModuleMessage(typeof(DataModule), 116, new object[] { tSendPacket.bossSerialID });
    }

    /// <summary>
    /// 仇人妖魔
    /// </summary>
    /// <param name="iPacket"></param>
    /// <param name="iResPacket"></param>
    private void OnFuMoFriendList(GamePacket iPacket, GamePacket iResPacket)
    {
        // Receiving the friend list clears FuMo_IsAT and removes the FuMo_WaitFriendList key
        // before DataModule is told.
        SafeManager.Instance.Set("FuMo_IsAT", false);

        FuMoFriendListResPacket tFuMoFriendRes = iResPacket as FuMoFriendListResPacket;
        dataCenter.fuMoFriendListResPacket = tFuMoFriendRes;

        SafeManager.Instance.Remove("FuMo_WaitFriendList");
        ModuleMessage(typeof(DataModule), 108, new object[] { });
    }

    /// <summary>
    /// 全服妖魔
    /// </summary>
    /// <param name="iPacket"></param>
    /// <param name="iResPacket"></param>
    private void OnFuMoGlobalList(GamePacket iPacket, GamePacket iResPacket)
    {
        // FuMo_IsAT is set only when no FuMo_Record key exists; otherwise the flag keeps whatever
        // value it had.
        if (!SafeManager.Instance.ContainsKey("FuMo_Record"))
        {
            //發出去要當做是AT
            SafeManager.Instance.Set("FuMo_IsAT", true);
        }

        FuMoGlobalListPacket tSendPacket = iPacket as FuMoGlobalListPacket;
        FuMoGlobalListResPacket tFuMoGlobalRes = iResPacket as FuMoGlobalListResPacket;

        // A request with state 1 deducts the configured global-list refresh cost from the local
        // ecoin balance.
        if (tSendPacket.state == 1)
        {
            //刷新扣除玩家ecoin
            dataCenter.AddECoin(-dataCenter.GetOtherSettings(eOtherSettings.RESET_FUMO_GLOBAL_LIST_USE_ECOIN), false);
        }

        // With nextRefreshTime 0 or less, the reply is not stored and message 123 is sent, so any
        // earlier stored list stays in dataCenter. Message 109 follows in both cases.
        if (tFuMoGlobalRes.nextRefreshTime <= 0)
        {
            //通知client開始倒數
            ModuleMessage(typeof(DataModule), 123, new object[] { });
        }
        else
        {
            dataCenter.fuMoGlobalListResPacket = tFuMoGlobalRes;
        }

        ModuleMessage(typeof(DataModule), 109, new object[] { });
    }

    /// <summary>
    /// 妖魔被擊殺之後 回覆玩家歸屬獎勵
    /// </summary>
    /// <param name="iPacket"></param>
    /// <param name="iResPacket"></param>
    private void OnFuMoKillReward(GamePacket iPacket, GamePacket iResPacket)
    {
        FuMoKillRewardPacket tSendPacket = iPacket as FuMoKillRewardPacket;
        FuMoKillRewardResPacket tKillRewardRes = iResPacket as FuMoKillRewardResPacket;
        // A negative wakeUpBossType is only logged; it is still forwarded in message 110.
        if (tKillRewardRes.wakeUpBossType < 0)
        {
            TeldatiaDebug.LogWarning("FuMoGlobalList ERROR : " + tKillRewardRes.wakeUpBossType);
        }

        // Items are granted only when the array is present, but the payload passes it on even if
        // null.
        if (tKillRewardRes.items_data != null)
        {
            dataCenter.AddItems(tKillRewardRes.items_data);
        }

        ModuleMessage(typeof(DataModule), 110, new object[] { tSendPacket.bossSerialID, tKillRewardRes.wakeUpBossType, tKillRewardRes.items_data });
    }

    /// <summary>
    /// 公開已開啟的妖魔
    /// </summary>
    /// <param name="iPacket"></param>
    /// <param name="iResPacket"></param>
    private void OnFuMoPublicBoss(GamePacket iPacket, GamePacket iResPacket)
    {
        FuMoPublicBossResPacket tPacket = iResPacket as FuMoPublicBossResPacket;
        ModuleMessage(typeof(DataModule), 111, new object[] { tPacket.error_code });
    }

    /// <summary>
    /// 氣魄值排行
    /// </summary>
    /// <param name="iPacket"></param>
    /// <param name="iResPacket"></param>
    private void OnFuMoRepRankingList(GamePacket iPacket, GamePacket iResPacket)
    {
        FuMoRepRankingListResPacket tFuMoRankingRes = iResPacket as FuMoRepRankingListResPacket;
        dataCenter.fuMoRepRankingListResPacket = tFuMoRankingRes;
        ModuleMessage(typeof(DataModule), 112, new object[] { });
    }

    /// <summary>
    /// 氣魄值獎勵領取狀態
    /// </summary>
    /// <param name="iPacket"></param>
    /// <param name="iResPacket"></param>
    private void OnFuMoRepRewardStatus(GamePacket iPacket, GamePacket iResPacket)
    {
        FuMoRepRewardStatusResPacket tREwardStatusRes = iResPacket as FuMoRepRewardStatusResPacket;
        dataCenter.fuMoRepRewardStatusResPacket = tREwardStatusRes;
        ModuleMessage(typeof(DataModule), 113, new object[] { });
    }

    /// <summary>
    /// 氣魄值獎勵請求
    /// </summary>
    /// <param name="iPacket"></param>
    /// <param name="iResPacket"></param>
    private void OnFuMoRepReward(GamePacket iPacket, GamePacket iResPacket)
    {
        FuMoRepRewardPacket tSendPacket = iPacket as FuMoRepRewardPacket;
        FuMoRepRewardResPacket tRepResPacket = iResPacket as FuMoRepRewardResPacket;
        // The reply is stored and message 114 sent before the error check, so listeners also see
        // failed replies. Rewards are added only for error_code 0 and non-empty arrays.
        dataCenter.fuMoRepRewardResPacket = tRepResPacket;
        ModuleMessage(typeof(DataModule), 114, new object[] { tSendPacket.index });

        if (tRepResPacket.error_code != 0)
        {
            return;
        }

        if (tRepResPacket.equips_data != null && tRepResPacket.equips_data.Length > 0)
        {
            dataCenter.AddEquips(tRepResPacket.equips_data);
        }

        if (tRepResPacket.items_data != null && tRepResPacket.items_data.Length > 0)
        {
            dataCenter.AddItems(tRepResPacket.items_data);
        }
    }

    /// <summary>
    /// 挑戰妖魔
    /// </summary>
    /// <param name="iPacket"></param>
    /// <param name="iResPacket"></param>
    private void OnFuMoChallenge(GamePacket iPacket, GamePacket iResPacket)
    {
        FuMoChallengePacket tSendPacket = iPacket as FuMoChallengePacket;
        FuMoChallengeResPacket tChallengeRes = iResPacket as FuMoChallengeResPacket;

        // The challenge result is saved under the request's boss serial id; message 115 carries no
        // payload.
        dataCenter.SaveFuMoChallengeRes(tSendPacket.bossSerialID, tChallengeRes);

        ModuleMessage(typeof(DataModule), 115, new object[] { });
    }

    /// <summary>
    /// 採集的排行
    /// </summary>
    /// <param name="iPacket"></param>
    /// <param name="iResPacket"></param>
    private void OnFuMoSelfRaning(GamePacket iPacket, GamePacket iResPacket)
    {
        FuMoSelfRaningResPacket tSendPacket = iResPacket as FuMoSelfRaningResPacket;
        // Only ranking and range are copied into fuMoService; the reply object itself is not kept.
        dataCenter.fuMoService.fumoCollectRanking = tSendPacket.ranking;
        dataCenter.fuMoService.fumoCollectRange = tSendPacket.range;
        ModuleMessage(typeof(DataModule), 117, new object[] { });
    }

    /// <summary>
    /// 氣魄值top10
    /// </summary>
    /// <param name="iPacket"></param>
    /// <param name="iResPacket"></param>
    private void OnFuMoRepTop10(GamePacket iPacket, GamePacket iResPacket)
    {
        FuMoRepTop10ResPacket tPacket = iResPacket as FuMoRepTop10ResPacket;
        // The array from the reply replaces the service's top-10 list wholesale.
        dataCenter.fuMoService.FuMoRepTop10RankingList = tPacket.GetFuMoRepTop10RankingArray();
        ModuleMessage(typeof(DataModule), 118, new object[] { });
    }

    /// <summary>
    /// 取得全服妖魔的刷新時間
    /// </summary>
    /// <param name="iPacket"></param>
    /// <param name="iResPacket"></param>
    private void FuMoGlobalListNextRefreshTime(GamePacket iPacket, GamePacket iResPacket) 
    {
        FuMoGlobalListNextRefreshTimeResPacket tFuMoGlobalListNextRefreshTimeRes = iResPacket as FuMoGlobalListNextRefreshTimeResPacket;
        TeldatiaDebug.Log(TeldatiaDebug.ToString(tFuMoGlobalListNextRefreshTimeRes));
        // A new FuMoGlobalListResPacket replaces any stored global list, and only its
        // nextRefreshTime is filled in from this reply.
        dataCenter.fuMoGlobalListResPacket = new FuMoGlobalListResPacket();
        dataCenter.fuMoGlobalListResPacket.nextRefreshTime = tFuMoGlobalListNextRefreshTimeRes.nextRefreshTime;
        ModuleMessage(typeof(DataModule), 124, new object[] { });
    }

    /// <summary>
    /// 處理來自GameServer的訊息封包
    /// </summary>
    /// <param name="iPacketType">封包類型</param>
    /// <param name="iSendPacket">所發送的封包</param>
    /// <param name="iResPacket">來自GameServer的封包</param>
    protected override void OnMessageHandle(PacketType iPacketType, GamePacket iSendPacket, GamePacket iResPacket)
    {
        // Each listed type maps to one handler; unlisted types are ignored.
        switch (iPacketType)
        {
            case PacketType.FuMoEncounterResPacket:
                OnFuMoEncounter(iSendPacket, iResPacket);
                break;
            case PacketType.FuMoSystemStateResPacket:
                OnFuMoSystemState(iSendPacket, iResPacket);
                break;
            case PacketType.FuMoSupportListResPacket:
                OnFuMoSupportList(iSendPacket, iResPacket);
                break;
            case PacketType.FuMoFriendListResPacket:
                OnFuMoFriendList(iSendPacket, iResPacket);
                break;
            case PacketType.FuMoGlobalListResPacket:
                OnFuMoGlobalList(iSendPacket, iResPacket);
                break;
            case PacketType.FuMoKillRewardResPacket:
                OnFuMoKillReward(iSendPacket, iResPacket);
                break;
            case PacketType.FuMoPublicBossResPacket:
                OnFuMoPublicBoss(iSendPacket, iResPacket);
                break;
            case PacketType.FuMoRepRankingListResPacket:
                OnFuMoRepRankingList(iSendPacket, iResPacket);
                break;
            case PacketType.FuMoRepRewardStatusResPacket:
                OnFuMoRepRewardStatus(iSendPacket, iResPacket);
                break;
            case PacketType.FuMoRepRewardResPacket:
                OnFuMoRepReward(iSendPacket, iResPacket);
                break;
            case PacketType.FuMoChallengeResPacket:
                OnFuMoChallenge(iSendPacket, iResPacket);
                break;
            case PacketType.FuMoSelfRaningResPacket:
                OnFuMoSelfRaning(iSendPacket, iResPacket);
                break;
            case PacketType.FuMoRepTop10ResPacket:
                OnFuMoRepTop10(iSendPacket, iResPacket);
                break;
            case PacketType.FuMoGlobalListNextRefreshTimeResPacket:
                FuMoGlobalListNextRefreshTime(iSendPacket, iResPacket);
                break;
        }
    }

}
