/*
 * Handles server responses for friend features. OnMessageHandle routes each response packet type
 * to a private handler that casts the sent and received packets, writes the results into
 * dataCenter, and notifies DataModule or GUIFacebookModule with an eMsgTable code and payload.
 * AskToJoin and DeleteFriend forward the server's error code, and DeleteFriend also updates local
 * data when that code is 0. The Facebook invite handler turns its code into a reward dialog.
 * GetLineFriend also ranks the local player by fighting force among LINE friends.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FriendsResponseModule : ResponseBaseModule
{
    public FriendsResponseModule()
        : base()
    {

    }

    private void FriendList(GamePacket iSendPacket, GamePacket iResPacket)
    {
        FriendListResPacket friendListResPacket = iResPacket as FriendListResPacket;
        // The cached friend list is replaced as a whole with the packet's array.
        dataCenter.friendList = friendListResPacket.friendStruct;
        ModuleMessage(typeof(DataModule), (int)eMsgTable.eFriend);
    }

    private void FriendRewordStatus(GamePacket iSendPacket, GamePacket iResPacket)
    {
        FriendRewordStateResPacket friendResPacket = iResPacket as FriendRewordStateResPacket;

        // The login-reward and share counters are both refreshed from this one packet, each cast
        // to sbyte.
        dataCenter.friendLoginReceiveTimes = (sbyte)friendResPacket.friendReceiveTimes;
        dataCenter.friendRewardLeftTimes = (sbyte)friendResPacket.friendRewardLeftTimes;

        dataCenter.shareReceiveTimes = (sbyte)friendResPacket.shareReceiveTimes;
        dataCenter.leftTimes = (sbyte)friendResPacket.shareLeftTimes;

        ModuleMessage(typeof(DataModule), (int)eMsgTable.eFriendRewardState);
    }

    private void FindFriend(GamePacket iSendPacket, GamePacket iResPacket)
    {
        FriendFindResPacket friendFindResPacket = iResPacket as FriendFindResPacket;

        //passage through some status from sever we need to get the player icon
        foreach (FriendStruct member in friendFindResPacket.friendStruct)
        {
            // Icons are cached for every found player before DataModule is notified of the search
            // result.
            dataCenter.playerService.CachePlayerIcon(member.playerID, member.partnerID);
        }

        //内容を送信（うまく動けると思ってるため、エラーハンドリングは一旦しない）
        ModuleMessage(typeof(DataModule), (int)eMsgTable.eFriendSearch, friendFindResPacket.friendStruct, 0);
    }

    private void AskToJoin(GamePacket iSendPacket, GamePacket iResPacket)
    {
        FriendAskToJoinPacket askToJoinPacket = iSendPacket as FriendAskToJoinPacket;
        FriendAskToJoinResPacket joninResPacket = iResPacket as FriendAskToJoinResPacket;

        //エラーハンドリングは画面で行う
        ModuleMessage(typeof(DataModule), (int)eMsgTable.eFriendRequest, joninResPacket.error_code, askToJoinPacket.playerID);
    }

    private void DeleteFriend(GamePacket iSendPacket, GamePacket iResPacket)
    {
        FriendDeletePacket friendDeletePacket = iSendPacket as FriendDeletePacket;
        FriendDeleteResPacket friendDeleteResPacket = iResPacket as FriendDeleteResPacket;

        // Local removal happens only on error code 0, but DataModule is notified either way with
        // the code and the target ID.
        if (friendDeleteResPacket.error_code == 0)
        {
            dataCenter.DeleteFriend(((FriendDeletePacket)iSendPacket).playerID);
        }

        ModuleMessage(typeof(DataModule), (int)eMsgTable.eFriendDelete, friendDeleteResPacket.error_code, friendDeletePacket.playerID);
    }

    private void ShareReward(GamePacket iSendPacket, GamePacket iResPacket)
    {
        // A direct cast throws InvalidCastException on a mismatched packet, whereas the as casts
        // used elsewhere yield null.
        FriendSharedRewardResPacket shareResPacket = (FriendSharedRewardResPacket)iResPacket;

        dataCenter.shareReceiveTimes = shareResPacket.receiveTimes;
        dataCenter.leftTimes = shareResPacket.leftTimes;

        ModuleMessage(typeof(DataModule), (int)eMsgTable.eFriendShareReward, shareResPacket.rewardItem);
    }

    private void FriendLoginGift(GamePacket iSendPacket, GamePacket iResPacket)
    {
        FriendLoginRewardResPacket loginRewardResPacket = (FriendLoginRewardResPacket)iResPacket;

        dataCenter.friendLoginReceiveTimes = loginRewardResPacket.receiveTimes;
        dataCenter.friendRewardLeftTimes = loginRewardResPacket.leftTimes;

        // The reward item is added to the inventory through AddItems before the screen is
        // notified.
        dataCenter.AddItems(new Item[] { loginRewardResPacket.rewardItem });

        ModuleMessage(typeof(DataModule), (int)eMsgTable.eFriendLoginReward, loginRewardResPacket.friendName, loginRewardResPacket.rewardItem);
    }

    private void InviteCodeReward(GamePacket iSendPacket, GamePacket iResPacket)
    {
        FriendJoinInviteCodeResPacket inviteResponsePacke = (FriendJoinInviteCodeResPacket)iResPacket;
        // The same name is stored in two dataCenter fields.
        dataCenter.friendInviteCodeReward = inviteResponsePacke.name;
        dataCenter.goodFriendName = inviteResponsePacke.name;

        ModuleMessage(typeof(DataModule), (int)eMsgTable.eFriendEnterInviteCodeReward, inviteResponsePacke.name);
    }

    private void ShareSuccessRes(GamePacket iSendPacket, GamePacket iResPacket)
    {
        bool isCongraturations = false;

        FriendShareSuccessResPacket shareSuccessResPacket = iResPacket as FriendShareSuccessResPacket;
        dataCenter.shareReceiveTimes = shareSuccessResPacket.shareReceiveTimes;
        dataCenter.leftTimes = shareSuccessResPacket.shareLeftTimes;

        // The flag is true only when shares remain, e.g. leftTimes 2 gives true and 0 gives false.
        if (dataCenter.leftTimes > 0)
        {
            isCongraturations = true;   //when success that flag is True. this is used to display in friendsMenu.
        }

        ModuleMessage(typeof(DataModule), (int)eMsgTable.eFriendShareLeftTimes, isCongraturations);
    }

    private void InviteFBFriendsCount(GamePacket iSendPacket, GamePacket iResPacket)
    {
        InviteFBFriendsCountResPacket res = iResPacket as InviteFBFriendsCountResPacket;
        ModuleMessage(typeof(GUIFacebookModule), (int)eMsgTable.eInviteFBFriendsCount, res.InviteCount);
    }

    private void InviteFBFriendsData(GamePacket iSendPacket, GamePacket iResPacket)
    {
        InviteFBFriendsDataResPacket res = iResPacket as InviteFBFriendsDataResPacket;
        ModuleMessage(typeof(GUIFacebookModule), (int)eMsgTable.eInviteFBFriendsData, res.FacebookID, 0);
    }

    private void InviteFBFriends(GamePacket iSendPacket, GamePacket iResPacket)
    {
        InviteFBFriendsResPacket Res = iResPacket as InviteFBFriendsResPacket;
        InviteFBFriendsPacket Send = iSendPacket as InviteFBFriendsPacket;

        var title = dataCenter.GetGameText(eGameText.FUMO_GOT_REWARD);
        var Msg = string.Empty;

        // This adds the rewarded item and sets Msg to the base text. Cases that append to Msg must
        // call it first, because it overwrites Msg.
        System.Action processAfterGetTreasure = () =>
        {
            dataCenter.AddItems(new Item[] { Res.items_data });
            // The got-item sentence is added only when the item amount is positive.
            Msg = dataCenter.GetGameText(eGameText.MSG_C_INVITE_SUCCESSFUL)
                + (Res.items_data.amount <= 0 ? string.Empty : dataCenter.GetGameText(eGameText.MSG_C_GOT_ITEM, Res.items_data.amount, Res.items_data.detail.name));
        };

        // Code 0 grants the reward only. -1 grants no item and notes the share-code limit using
        // the bonus source data. -2 grants the reward and adds the limit note. -3 grants the
        // reward and adds the repeat note. Any other code leaves Msg empty, but the dialog still
        // shows.
        switch (Res.ErrorCode)
        {
            case 0:
                processAfterGetTreasure();
                break;
            case -1:
                //no Item
                var friendBonus = dataCenter.friendsService.GetFriendBounsFormSourceData(eFriendBonus.OneByOneShareCode);
                Msg = dataCenter.GetGameText(eGameText.MSG_C_INVITE_SUCCESSFUL)
                    + dataCenter.GetGameText(eGameText.MSG_C_INVITE_LIMIT_REACH, friendBonus.item.name, friendBonus.count);
                break;
            case -2:
                //limit
                processAfterGetTreasure();
                var friendBonus2nd = dataCenter.friendsService.GetFriendBounsFormSourceData(eFriendBonus.OneByOneShareCode);
                Msg += dataCenter.GetGameText(eGameText.MSG_C_INVITE_LIMIT_REACH, friendBonus2nd.item.name, friendBonus2nd.count);
                break;
            case -3:
                //got treasure already.
                processAfterGetTreasure();
                Msg += dataCenter.GetGameText(eGameText.MSG_C_INVITE_REPEAT);
                break;
        }


        // ShowDialog's default priority 0 is used, so this dialog queues behind others; the
        // confirm text fills the cancel-text slot.
        dataCenter.GetDialogController().ShowDialog(
            title,
            Msg,
            dataCenter.GetGameText(eGameText.CONFIRM),
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty
        );

        // The FacebookID comes from the sent request packet.
        ModuleMessage(typeof(GUIFacebookModule), (int)eMsgTable.eInviteFBFriends, Send.FacebookID, 0);
    }

    /// <summary>
    /// Get the LINE friends list
    /// </summary>
    /// <param name="iSendPacket"></param>
    /// <param name="iResPacket"></param>
    private void GetLineFriend(GamePacket iSendPacket, GamePacket iResPacket)
    {
        LineFriendListPacketRes lineFriendListPacketRes = iResPacket as LineFriendListPacketRes;
        List<LineFriendStruct> lineFriendStructList = new List<LineFriendStruct>();
        // The friends are copied into a list so the local player can be appended and the whole set
        // sorted.
        foreach (LineFriendStruct tmpStruct in lineFriendListPacketRes.LinefriendStruct)
        {
            lineFriendStructList.Add(tmpStruct);
        }

        int power = 0;
        // Power is the sum of GetPower over the non-null entries of the battle array.
        foreach (var x in dataCenter.battleArray().Where(x => x != null))
        {
            power += x.GetPower();
        }

        var mineStruct = new LineFriendStruct();
        mineStruct.fightingForce = power;
        mineStruct.lv = dataCenter.playerLevel;
        mineStruct.playerName = dataCenter.playerName;
        // Without a LINE access token, the player's MID is left empty.
        if (LineSDK_PORPG.instance.AccessToken != string.Empty)
        {
            mineStruct.playerMID = LineSDK_PORPG.instance.myProfile.mid;
        }
        else
        {
            mineStruct.playerMID = string.Empty;
        }

        //add the player for the fighting capability ranking
        lineFriendStructList.Add(mineStruct);
        if (lineFriendStructList.Count != 0)
        {
            // Negating CompareTo sorts by fighting force in descending order; List.Sort is
            // unstable, so equal powers have no fixed order.
            lineFriendStructList.Sort((x, y) => -x.fightingForce.CompareTo(y.fightingForce));
        }

        // The rank is the 1-based index of the first entry whose playerMID equals the player's.
        // For example, powers 900, 750 (player) and 400 give rank 2.
        var rankFightingForcedNum = (short)(lineFriendStructList.FindIndex(lineFriends => lineFriends.playerMID == mineStruct.playerMID) + 1);
        dataCenter.friendsService.SetRankOfFightingCapacity(RankDataFrom.ThisTimeLogin, rankFightingForcedNum);
        // The stored array includes the local player's own entry.
        dataCenter.lineFriendList = lineFriendStructList.ToArray();
        ModuleMessage(typeof(DataModule), (int)eMsgTable.eFriendLineFriend);
    }

    /// <summary>
    /// Packet types not listed here are ignored.
    /// </summary>
    protected override void OnMessageHandle(PacketType iPacketType, GamePacket iSendPacket, GamePacket iResPacket)
    {
        switch (iPacketType)
        {
            case PacketType.FriendAskToJoinResPacket:
                AskToJoin(iSendPacket, iResPacket);
                break;
            case PacketType.FriendDeleteResPacket:
                DeleteFriend(iSendPacket, iResPacket);
                break;
            case PacketType.FriendFindResPacket:
                FindFriend(iSendPacket, iResPacket);
                break;
            case PacketType.FriendJoinInviteCodeResPacket:
                InviteCodeReward(iSendPacket, iResPacket);
                break;
            case PacketType.FriendListResPacket:
                FriendList(iSendPacket, iResPacket);
                break;
            case PacketType.FriendLoginRewardResPacket:
                FriendLoginGift(iSendPacket, iResPacket);
                break;
            case PacketType.FriendSharedRewardResPacket:
                ShareReward(iSendPacket, iResPacket);
                break;
            case PacketType.FriendShareSuccessResPacket:
                ShareSuccessRes(iSendPacket, iResPacket);
                break;
            case PacketType.FriendRewordStateResPacket:
                FriendRewordStatus(iSendPacket, iResPacket);
                break;
            case PacketType.InviteFBFriendsCountResPacket:
                InviteFBFriendsCount(iSendPacket, iResPacket);
                break;
            case PacketType.InviteFBFriendsDataResPacket:
                InviteFBFriendsData(iSendPacket, iResPacket);
                break;
            case PacketType.InviteFBFriendsResPacket:
                InviteFBFriends(iSendPacket, iResPacket);
                break;
            case PacketType.LineFriendListPacketRes:
                GetLineFriend(iSendPacket, iResPacket);
                break;
        }
    }
}
