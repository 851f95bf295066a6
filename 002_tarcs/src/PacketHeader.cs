/*
 * A packet header with size and type, and two packets built on it: text as type 0 and a screenshot
 * as type 1.
 */
using System;

public class PacketHeader 
{
	public Int32 size;
	public Int16 type;

	public PacketHeader()
	{
	}
}

public class StringPacket : PacketHeader
{
	public string message;
	public StringPacket()
	{
		type = 0;
	}
}

public class ScreenShotPacket : PacketHeader 
{
	public string name;
	[NetArrayLength( NetArrayLength.SizeType.Int )]
	public byte[] screenShot;
	public ScreenShotPacket()
	{
		type = 1;
	}
}
