public class SetUserNamePacket : GamePacket
{
	/// <summary>
	/// Result codes come back in SetUserNameResPacket: -1 failed, 1 changed.
	/// </summary>
	public string name;
}


public class SetUserNameResPacket : GamePacket
{
	//错误码  -1失败  1成功修改	
	public sbyte errorCode;
}
