/// <summary>
/// An empty request and its reply, which carries an error byte and new HP, attack and defense
/// values.
/// </summary>
public class ActivateNumericalValueSavePacket : GamePacket
{
}

public class ActivateNumericalValueSaveResPacket : GamePacket
{
	//0成功，1没有刷新数，2钱不够
	public byte errorCode;

	public int newHP;

	public int newATK;

	public int newDEF;
}
