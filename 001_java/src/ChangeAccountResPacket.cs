/// <summary>
/// Game packet whose only field is a signed-byte error_code.
/// </summary>
public class ChangeAccountResPacket : GamePacket 
{
	public sbyte error_code;
}
