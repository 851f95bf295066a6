/* Shared Reward */

public class FriendSharedRewardResPacket : GamePacket
{
	/// <summary>
	/// Receive and remaining counts plus one reward Item, with no friend name here.
	/// </summary>
	public sbyte receiveTimes;
	public sbyte leftTimes;
    public Item rewardItem;
}
