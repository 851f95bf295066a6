/// <summary>
/// A request naming one card by pack ID to sell, answered by a single error byte.
/// </summary>
public class SellSoulCardPacket : GamePacket
{
	//背包卡片 ID
	public int cardPackID;
}

public class SellSoulCardResPacket : GamePacket
{
	public byte error_code;
}
