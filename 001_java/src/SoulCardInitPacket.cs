/// <summary>
/// A soul card list sent with a short count; the array is tagged with the name of that count field.
/// </summary>
public class SoulCardInitPacket : GamePacket
{
	//总共多少张灵魂卡
	public short count;
	//灵魂卡信息
	[NetArrayLength("count")]
	public SoulCard[] soul_card_data;
}
