/// <summary>
/// The tip-line condition (NpcChatData.condirion of eNPC.TipsText) the bag's use button shows while
/// it waits; none is the plain tip, eTips.none.
/// </summary>
public enum eNpcConditions
{
    none = eTips.none,
}
