/* Friend Login Reward */

public class FriendLoginRewardResPacket : GamePacket
{
	/// <summary>
	/// Receive and remaining counts are signed bytes, followed by a friend name and one Item.
	/// </summary>
	public sbyte receiveTimes;
	public sbyte leftTimes;
	public string friendName;
    public Item rewardItem;
}
