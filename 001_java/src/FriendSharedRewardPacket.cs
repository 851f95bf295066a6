/* Shared Reward */

public class FriendSharedRewardPacket : GamePacket
{
}
