/* 封魔戰 - 負責人決定 */
public class FuMoPublicBossResPacket : GamePacket
{
    /// <summary>
    /// Reply to the publish choice, carrying only an error code.
    /// </summary>
    public sbyte error_code;
}
