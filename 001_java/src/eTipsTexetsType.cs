/// <summary>
/// The tip-line condition (NpcChatData.condirion of eNPC.TipsText) the formation room shows while
/// it studies; the number is eTips.FormationTeacherTips.
/// </summary>
public enum eTipsTexetsType
{
    TipsFormationStady = eTips.FormationTeacherTips,
}
