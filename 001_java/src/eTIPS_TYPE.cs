/// <summary>
/// The tip-line condition (NpcChatData.condirion of eNPC.TipsText) the formation review list shows
/// while it waits; the number is eTips.FormationTeacherTips.
/// </summary>
public enum eTIPS_TYPE
{
    LOADING_FORMATION = eTips.FormationTeacherTips,
}
