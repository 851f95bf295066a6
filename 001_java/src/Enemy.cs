/// <summary>
/// Enemy-side member. Its equipment, strengthening and soul-card setters do nothing, and setBlood
/// stores the value as given. Its single energy node makes 100 both the threshold and the maximum,
/// with chance bound 100. setEnemy stores the enemy or boss data and takes the damage and crit
/// modifiers from the enemy's type, or else from the boss data. takeSkill requests a normal skill
/// every time.
/// </summary>
public class Enemy : MemberData {
	public Enemy(){
		
	}
	
	private static int[][] ENERGY_NODES = {new int[]{100, 100}};
	
	public override void setBlood (int index)
	{
		this.mBlood = index;	
	}
	
	public override void setWeapon (EquipBaseData _weapon)
	{
		;		
	}
	
	public override void setArmor (EquipBaseData _armor)
	{
		;
	}
	
	public override void setBloodJade (EquipBaseData _bloodJade)
	{
		;
	}
	
	public override void setWeaponStrengthen (int param)
	{
		;
	}
	
	public override void setArmorStrengthen (int param)
	{
		;
	}
	
	public override void setBJStrengthen (int param)
	{
		;
	}
	
	public override void addSoulCard (SoulCardData _sc)
	{
		;
	}
	
	public override void setEnemy (EnemyData _enemy, FuMoBossData _FuMoBossData, int fumoBossLv)
	{
		this.mEnemyDataStruct = _enemy;
		this.mFumoBossStruct = _FuMoBossData;
		this.fumoLV = fumoBossLv;
		
		if( _enemy != null ){
			setmdmg( _enemy.enemyType.blkRdc );
			setmcrit( _enemy.enemyType.critDmg );
		}else if(_FuMoBossData != null){
			setmdmg( _FuMoBossData.blkRdc );
			setmcrit( _FuMoBossData.critDmg );
		}
	}
	
	public override bool isEnergyFull ()
	{
		return mAtt_energy == getMaxEnergy();
	}
	
	public override int getMaxEnergy ()
	{
		return ENERGY_NODES[ENERGY_NODES.Length-1][0];
	}	
	
	public override int[][] getEnergyNodes()
	{
		return ENERGY_NODES;
	}
	
	public override void takeSkill()
	{
		this.mSkillState = SkillType.Skill;			
	}
}
