/// <summary>
/// An empty request whose reply is an int array of collected soul card IDs.
/// </summary>
public class CollectSoulCardListPacket : GamePacket
{
}

public class CollectSoulCardListResPacket : GamePacket
{
	public int[] collectSoulCardList;
}
