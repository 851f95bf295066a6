/* Get Friend Reward Time State */

public class FriendRewordStateResPacket : GamePacket
{
	/// <summary>
	/// Separate daily counters for friend rewards and for share rewards.
	/// </summary>
	public byte friendReceiveTimes;
	public byte friendRewardLeftTimes;
	public byte shareReceiveTimes;
	public byte shareLeftTimes;
}
