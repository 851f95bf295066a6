/// <summary>
/// Game packet naming a single AchievementID; ToString goes through TeldatiaDebug.
/// </summary>
public class AchievementRewardPacket : GamePacket
{
	public int AchievementID;
	
	public override string ToString()
	{
		return TeldatiaDebug.ToString(this);
	}
}
