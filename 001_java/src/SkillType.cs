/// <summary>
/// Skill kinds, with None at zero as the default value.
/// </summary>
public enum SkillType
{
	None,
	Skill,
	SuperSkill
}
