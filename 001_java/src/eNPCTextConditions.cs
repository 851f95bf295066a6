/// <summary>
/// The tip-line condition (NpcChatData.condirion of eNPC.TipsText) the FuYing screens show while
/// loading; the number is eTips.FuYingTips, the 5 the other FuYing screens pass.
/// </summary>
public enum eNPCTextConditions
{
    Loading = eTips.FuYingTips,
}
