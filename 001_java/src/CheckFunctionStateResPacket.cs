/// <summary>
/// Game packet holding one signed-byte array named functionStateList.
/// </summary>
public class CheckFunctionStateResPacket : GamePacket
{
	public sbyte[] functionStateList;
}
