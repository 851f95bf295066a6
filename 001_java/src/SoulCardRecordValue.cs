// 用来储存魂魄卡产生的被动技能值
public class SoulCardRecordValue {
	public int SoulCardId;
	public int Atk;
	public int Def;
	/// <summary>
	/// Player.setBlood sums Blood over these records, one per soul card index.
	/// </summary>
	public int Blood;
	
	public SoulCardRecordValue(int SoulCardId, int Atk, int Def, int Blood) {
		this.SoulCardId = SoulCardId;
		this.Atk = Atk;
		this.Def = Def;
		this.Blood = Blood;
	}
}
