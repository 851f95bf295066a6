/*
 * Home-page feature list, one byte per function ID.
 */
using TelnoRa.Framework;

public class HomePageFunctionInitPacket : GamePacket
{
	public byte[] functionIDs;      //功能ID列表
}
