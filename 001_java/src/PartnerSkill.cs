/// <summary>
/// -1 in both fields marks a skill slot that has not been filled.
/// </summary>
public class PartnerSkill {

	//战灵技能
	public int skill_id = -1;
	//战灵技能经验
	public short skill_exp = -1;

}
