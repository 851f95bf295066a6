/// <summary>
/// Game packet whose only field is a signed-byte error_code.
/// </summary>
public class BundleAccountResPacket : GamePacket 
{
	public sbyte error_code;
}
