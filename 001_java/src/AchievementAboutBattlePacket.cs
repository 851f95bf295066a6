/// <summary>
/// Game packet with one action ID; ToString delegates to TeldatiaDebug.ToString.
/// </summary>
public class AchievementAboutBattlePacket : GamePacket
{
	public int actionID;
	
	public override string ToString()
	{
		return TeldatiaDebug.ToString (this);
	}
}
