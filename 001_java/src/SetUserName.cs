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

	// 1 a first name set, 2 a paid rename (the one that costs ecoins); errors negative.
	public enum eErrorCode
	{
		SUCCESS_NAME_BY_COLUMN_AND_ROW = 2,
	}
}
