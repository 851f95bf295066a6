/// <summary>
/// Game packet with a byte error code plus Equip and Item arrays.
/// </summary>
public class AchievementRewardResPacket : GamePacket
{
	public byte error_code;
	public Equip[] equips_data;
	public Item[] items_data;
	
	public override string ToString()
	{
		return TeldatiaDebug.ToString(this);
	}
}
