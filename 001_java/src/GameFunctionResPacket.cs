/*
 * Carries the ID of one opened function as an int, while GameFunctionInitPacket uses byte IDs.
 */
using TelnoRa.Framework;

//功能开启包
public class GameFunctionResPacket : GamePacket
{
    public int functionID;
}
