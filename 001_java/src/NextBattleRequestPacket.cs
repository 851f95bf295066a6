/*
 * Two messages: an empty next-battle request, and PVE result data with loot items.
 */
using TelnoRa.Framework;

public class NextBattleRequestPacket : GamePacket
{
    /// <summary>
    /// The body is empty, but the base GamePacket constructor still runs and sets packetType.
    /// </summary>
    public NextBattleRequestPacket()
    {

    }
}

public class PVEDataPacket : GamePacket
{
    public int battleNumber;            //原battleRotation变量
    public int enemyGroup;              //原battleRotationIsUsingEnemy
    public byte winLose;                // 原battleSuccess
    public ItemStruct[] itemStructs;    //原battleLoot
}
