/// <summary>
/// Player-side member whose equipment, strengthening levels and soul cards feed its stats. setBlood
/// adds the blood jade's baseValue + addBase × level, plus each soul card record's Blood, to the
/// given amount. takeSkill does nothing below 100 energy; at full energy (300) it requests a super
/// skill, and otherwise a normal one.
/// </summary>
public class Player : MemberData {
	public Player(){
		
	}
	
	/// <summary>
	/// Each pair is an energy threshold and the roll bound addEnergy uses there; the last
	/// threshold, 300, is the maximum.
	/// </summary>
	private static int[][] ENERGY_NODES = {new int[]{100, 66}, new int[]{200, 66}, new int[]{300, 100}};
	
	public override void setBlood (int param)
	{
		int ssc_addBlood=0;
		for(int i=0;i<getSoulCardVector().size();i++)
		{
			SoulCardRecordValue scrv = getSoulCardRecordValue(i);
			ssc_addBlood+=scrv.Blood;
		}
		mBlood = param + (mBJ.baseValue + (BJ_strengthen*mBJ.addBase))+ssc_addBlood;	
	}
	
	/// <summary>
	/// A null weapon keeps the current mWeapon but resets the attack gap to 1 and the speed to 1.0.
	/// </summary>
	public override void setWeapon (EquipBaseData _weapon)
	{
		if(_weapon!=null){
			mWeapon = _weapon;			
			setAtt_gap( mWeapon.attGap );
			setAtt_speed( mWeapon.attSpeed );
		}else{
			setAtt_gap( 1 );
			setAtt_speed( 1.0f );
		}
		
	}
	
	public override void setArmor (EquipBaseData _armor)
	{
		if(_armor!=null){
			mArmor = _armor;
		}
	}
	
	public override void setBloodJade (EquipBaseData _bloodJade)
	{
		if(_bloodJade!=null){
			mBJ = _bloodJade;
		}
	}
	
	public override void setWeaponStrengthen (int param)
	{
		weapon_strengthen = param;
	}
	
	public override void setArmorStrengthen (int param)
	{
		armor_strengthen = param;
	}
	
	public override void setBJStrengthen (int param)
	{
		BJ_strengthen = param;
	}
	
	public override void addSoulCard (SoulCardData _sc)
	{
		if(_sc != null){
			mSoulCardVector.add(_sc);
		}
	}
	
	public override void setEnemy (EnemyData _enemy, FuMoBossData _FuMoBossData, int fumoBossLv)
	{
		;
	}
	
	public override bool isEnergyFull ()
	{
		return mAtt_energy == getMaxEnergy();
	}
	
	public override int getMaxEnergy()
	{
		return ENERGY_NODES[ENERGY_NODES.Length-1][0];
	}
	
	public override int[][] getEnergyNodes()
	{
		return ENERGY_NODES;
	}
	
	public override void takeSkill()
	{
		if(getEnergy()<100)
			return;
			
		this.mSkillState = isEnergyFull() ? SkillType.SuperSkill : SkillType.Skill;
	}
	
}
