/// <summary>
/// The tip-line condition (NpcChatData.condirion of eNPC.TipsText) the FuMo home page shows while
/// loading; the number is eTips.FuMoTips.
/// </summary>
public enum eNPCCondition
{
    FUMO = eTips.FuMoTips,
}

/// <summary>
/// The tip-line condition (NpcChatData.condirion of eNPC.TipsText) the FuMo boss lists show while
/// loading: the FuMo tips (eTips.FuMoTips), one at random.
/// </summary>
public enum eNpcCondition
{
    RandomCase = eTips.FuMoTips,
}
