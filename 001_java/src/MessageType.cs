/// <summary>
/// Kinds of a stored fight message (MessageForPresentation.type), as DirectorForReplay reads them.
/// The fight kinds keep the numbers of Message.type (FightingProcess.MAIN_FLOW_*), since a parsed
/// message goes on to Director.showMsg; the two position markers are replay-only and come after.
/// </summary>
public enum MessageType
{
	Attack = 2,        // MAIN_FLOW_NORMAL_ATK
	DoubleAttack = 3,  // MAIN_FLOW_COMBO_SKILL: the combo skill, several targets like Attack and Skill
	Die = 8,           // MAIN_FLOW_DIE
	Skill = 10,        // MAIN_FLOW_SKILL
	SuperSkill = 11,   // MAIN_FLOW_SUPERSKILL
	BeginPosition = 15,
	FlushPosition = 16,
}
