/* Share Success*/

public class FriendShareSuccessResPacket : GamePacket
{
	/// <summary>
	/// Two signed-byte counters: times received and times left for sharing.
	/// </summary>
	public sbyte shareReceiveTimes;
	public sbyte shareLeftTimes;
}
