/// <summary>
/// Game packet of three arrays: achievement IDs, condition values and isDone bytes.
/// </summary>
public class AchievementFollowedListResPacket : GamePacket
{
	public int[] AchievementID;
	public int[] condition;
	public byte[] isDone;
	
	public override string ToString()
	{
		return TeldatiaDebug.ToString(this);
	}
}
