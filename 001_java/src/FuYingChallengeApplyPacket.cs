/// <summary>
/// 申请服内挑战
/// </summary>
public class FuYingChallengeApplyPacket : GamePacket
{

}
