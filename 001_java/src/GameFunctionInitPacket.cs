/*
 * Initial feature list: unlocked function IDs and newly opened ones, one byte each.
 */
using TelnoRa.Framework;

//功能初始化包				
public class GameFunctionInitPacket : GamePacket
{
    public byte[] functionIDs; //功能ID列表
    public byte[] newFunctionIDs; // 新开启的功能ID列表
}
