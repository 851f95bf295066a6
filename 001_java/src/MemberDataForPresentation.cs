/// <summary>
/// Compact snapshot of one member that DirectorForReplay rebuilds into MemberData.
/// </summary>
public class MemberDataForPresentation {
	public byte iPos;
	public byte iWeight;
	public byte iTeamID;
	public short fAttTime; //攻击时间(to short)
	public int iBlood; //当前血量
	public int comboSkillData; //activeComboSKill
	public bool isStun;
}
