/* 封魔戰 - 負責人決定 */
public class FuMoPublicBossPacket : GamePacket
{
    /// <summary>
    /// Signed code for how the boss is made public.
    /// </summary>
    public sbyte publicType;
}
