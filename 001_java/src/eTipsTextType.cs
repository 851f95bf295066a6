/// <summary>
/// The tip-line condition (NpcChatData.condirion of eNPC.TipsText) the cat trader screen shows while
/// it waits; the number is eTips.SpecialStoreTips.
/// </summary>
public enum eTipsTextType
{
    ExceTrade = eTips.SpecialStoreTips,
}
