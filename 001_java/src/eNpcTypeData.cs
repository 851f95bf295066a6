/// <summary>
/// The tip-line condition (NpcChatData.condirion of eNPC.TipsText) the colosseum screens show while
/// loading; the number is eTips.WuYingTips, the one the WuYing report list passes as 4.
/// </summary>
public enum eNpcTypeData
{
    w_TipsAndLoading = eTips.WuYingTips,
}
