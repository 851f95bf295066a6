/// <summary>
/// Initial bag item list; count gives the length of items_data.
/// </summary>
public class ItemInitPacket : GamePacket
{
    public short count;
    [NetArrayLength("count")] public Item[] items_data;
}
