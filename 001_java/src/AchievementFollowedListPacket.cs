/// <summary>
/// Game packet with no fields; only ToString is overridden, delegating to TeldatiaDebug.
/// </summary>
public class AchievementFollowedListPacket : GamePacket
{
	
	public override string ToString()
	{
		return TeldatiaDebug.ToString(this);
	}
}
