/// <summary>
/// A sell request with arrays of item IDs, types and counts; the reply carries an error code, a
/// sell price and items.
/// </summary>
public class SellItemPacket : GamePacket
{
	//道具单元ID  0表示空  
	public int[] packitem_id;
	//道具类型	
	public byte[] type;
	//道具数量
	public short[] count;
    
}

public class SellItemResPacket : GamePacket
{
    public byte error_code;
    public int sellPrice;
    public Item[] item;
}
