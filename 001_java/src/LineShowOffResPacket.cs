/*
 * Reply to a Line share request, holding only an error code.
 */
using TelnoRa.Framework;
using TelnoRa.Framework.Utility;

public class LineShowOffResPacket : GamePacket
{
    /// <summary>
    /// 错误码
    /// </summary>
    public byte errorCode;
}
