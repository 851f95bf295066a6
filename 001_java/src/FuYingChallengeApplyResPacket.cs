/// <summary>
/// 附英--申请服内挑战--Res
/// </summary>
public class FuYingChallengeApplyResPacket : GamePacket
{
    /// <summary>
    /// Compared against eErrorCode, where zero is success and failures are negative.
    /// </summary>
    public sbyte errorCode; //错误码

    public enum eErrorCode
    {
        SUCCESS = 0,
        FORMATION_ERROR = -1,
        DATE_ERROR = -2,
        COMPLETED = -3,
    }
}
