/* 封魔戰 */
public class FuMoBossInitPacket : GamePacket
{
    /// <summary>
    /// Wraps a single FuMoBossStruct.
    /// </summary>
    public FuMoBossStruct fuMoBossStruct;
}
