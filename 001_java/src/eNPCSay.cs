/// <summary>
/// The chat condition (NpcChatData.condirion) of an NPC's own lines on its page: -1, as the other
/// pages' NPCs (FuMo lists, achievement page, ...) read them.
/// </summary>
public enum eNPCSay
{
    npcMyChat = -1,
}
