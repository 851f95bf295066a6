/// <summary>
/// An empty reset request with an explicit empty constructor, answered by a signed error byte.
/// </summary>
public class ReSetAccountPacket : GamePacket
{	
	public ReSetAccountPacket()
	{
	}
}

public class ReSetAccountResPacket : GamePacket
{	
	public sbyte errorCode;
}
