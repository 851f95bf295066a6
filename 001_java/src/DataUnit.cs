/*
 * Builds battle members from stored data. getPlayers turns a partner lineup into Player members,
 * getEnemies looks each enemy up by ID in Settings, and getFumoBoss builds one boss from the data
 * module's boss and level tables. Each sets team, position, stats, tags and skills on a new
 * member; DataUnit keeps no state besides its lazily created instance.
 */
using UnityEngine;

public class DataUnit {
	private static DataUnit instance;
	
	public DataUnit() {}
	
	public static DataUnit getInstance() {
		if(instance==null)			instance = new DataUnit();
		return instance;
	}
	
	/// <summary>
	/// One slot per partner entry; null entries and partner_id 0 leave their slot null. idinTeam
	/// counts only filled slots while weight and pos keep the slot index, so lineup [A, null, B]
	/// gives A id 0 pos 0 and B id 1 pos 2.
	/// </summary>
	public MemberData[] getPlayers(Partner[] partners, Team team) {
		MemberData[] players = new Player[partners.Length];	

		int idinTeam = 0;
		
		for(int i=0; i<partners.Length; i++) {
			Partner p = partners[i];
			if(p==null || p.partner_id==0)		continue;
			players[i] = new Player();

			MemberData player = players[i];
			player.setTeam(team);
			player.setIdinTeam(idinTeam++);
			player.setWeight(i);
			player.setPos(i);
			player.setPartnerId(p.partner_id);
			player.setLV(p.lv);
			player.setName(p.detail.name);
			// A missing tag is stored as 0, so three entries are always passed.
			player.setTag(new int[]{
				p.detail.tag1 == null ? 0 : p.detail.tag1.partnerTagID,
				p.detail.tag2 == null ? 0 : p.detail.tag2.partnerTagID,
				p.detail.tag3 == null ? 0 : p.detail.tag3.partnerTagID});
			
			SoulCard[] sc = p.soulCard;
			
			// Null soul card slots are skipped; each card gets its attack, defense and health from
			// the partner.
			foreach(SoulCard s in sc) {
				if(s==null) continue;
				SoulCardRecordValue rv = new SoulCardRecordValue(s.id, p.GetSoulCardATK(s), p.GetSoulCardDEF(s), p.GetSoulCardHP(s));
				player.addSoulCard(s.detail, rv);
			}
			java.Vector<SoulCardData> soulCards = player.getSoulCardVector();
			int[] s_scLV = new int[soulCards.size()];
			for(int j=0; j< soulCards.size(); j++) { s_scLV[j] = 50; }
			
			player.setAtt(p.baseValue.att);
			player.setDef(p.baseValue.def);
			player.setCrit(p.baseValue.crit_lv);
			player.setBlock(p.baseValue.block_lv);
			player.setHit(p.baseValue.hit_lv);
			player.setDodge(p.baseValue.dodge_lv);
			player.setSkill(p.baseSkill[0]);
				
			// The super skill ID comes from the same first base skill.
			player.setSuperSkill(p.baseSkill[0].superSkillID);
			player.setFormationSkill(p.formationSkillData);
			
			// Equip slots 0, 1 and 2 are weapon, armor and blood jade; an empty slot clears the
			// item and sets no strengthen level.
			Equip e_wpn = p.equips[0];
			if(e_wpn==null) {
				player.setWeapon(null);
			} else {
				player.setWeapon(e_wpn.detail);
				player.setWeaponStrengthen(e_wpn.equip_lv);
			}
			
			Equip e_armor = p.equips[1];
			if(e_armor==null) {
				player.setArmor(null);
			} else {
				player.setArmor(e_armor.detail);
				player.setArmorStrengthen(e_armor.equip_lv);
			}
			
			Equip e_bj = p.equips[2]; 
			if(e_bj==null) {
				player.setBloodJade(null);
			} else {
				player.setBloodJade(e_bj.detail);
				player.setBJStrengthen(e_bj.equip_lv);
			}
			player.setBlood(p.baseValue.blood);
            // Max health equals the base blood, so players start at full health.
            player.setMaxBlood(player.getBlood());
			
			player.setComboSkill();

			player.partner = p;
		}

		return players;
	}
	
	public MemberData[] getEnemies(int[] enemyID, Team team) {
		Settings set = Settings.getInstance();
		// Every ID yields an enemy, so idinTeam, weight and pos all equal the array index.
		MemberData[] enemies = new Enemy[enemyID.Length];
		for(int i=0; i<enemyID.Length; i++) {
			enemies[i] = new Enemy();
			EnemyData ed = set.getEnemyData(enemyID[i]);
			
			MemberData enemy = enemies[i];
			enemy.setTeam(team);
			enemy.setIdinTeam(i);
			enemy.setLV(ed.lv);
			enemy.setWeight(i);
			enemy.setPos(i);
			enemy.setName(ed.name);
			enemy.setBlood(ed.hp);
			enemy.setMaxBlood(enemies[i].getBlood());
			enemy.setAtt(ed.atk);
			enemy.setDef(ed.def);
			enemy.setCrit(ed.crit);
			enemy.setBlock(ed.block);
			enemy.setHit(ed.hit);
			enemy.setDodge(ed.dodge);
			// Passes the enemy table entry with no boss data and level 0, the reverse of
			// getFumoBoss.
			enemy.setEnemy(ed, null, 0);
			enemy.setTag(new int[]{
				ed.enemyType.tag1 == null ? 0 : ed.enemyType.tag1.partnerTagID,
				ed.enemyType.tag2 == null ? 0 : ed.enemyType.tag2.partnerTagID,
				ed.enemyType.tag3 == null ? 0 : ed.enemyType.tag3.partnerTagID});
			
			enemy.setSkill(ed.skillID);
			
			enemy.setAtt_gap(ed.enemyType.atkRange);
			enemy.setAtt_speed(ed.enemyType.atkSpeed);
		}
		
		return enemies;
	}
	
	/// <summary>
	/// Returns one boss whose health is bossNowBlood while max health comes from the level table. A
	/// boss can therefore start damaged: 4000 against a table blood of 10000 starts at 40 percent.
	/// </summary>
	public MemberData[] getFumoBoss(int bossID, int bossLV, int bossNowBlood, Team team) {
		IDataForGUI ds = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForGUI;
		MemberData[] enemies = new Enemy[1];		
		for(int i=0; i<enemies.Length; i++) {
			enemies[i] = new Enemy();
			enemies[i].setTeam(team);
			enemies[i].setIdinTeam(0);
			FuMoBossData fm_boss = ds.GetFuMoBossData(bossID);
			
			FuMoBaseValueData fum_basedata = ds.GetFuMoBaseValueData(fm_boss.basedataTable, bossLV);
			enemies[i].setLV(bossLV);
			enemies[i].setWeight(i);
			enemies[i].setPos(i);
			enemies[i].setName(fm_boss.name);
			enemies[i].setBlood(bossNowBlood);
			enemies[i].setMaxBlood(fum_basedata.blood);
			enemies[i].setAtt(fum_basedata.att);
			enemies[i].setDef(fum_basedata.def);
			enemies[i].setCrit(fum_basedata.crit_lv);
			enemies[i].setBlock(fum_basedata.block_lv);
			enemies[i].setHit(fum_basedata.hit_lv);
			enemies[i].setDodge(fum_basedata.dodge_lv);
			enemies[i].setEnemy(null, fm_boss, bossLV);
			enemies[i].setTag(new int[]{
				fm_boss.tag1 == null ? 0 : fm_boss.tag1.partnerTagID,
				fm_boss.tag2 == null ? 0 : fm_boss.tag2.partnerTagID,
				fm_boss.tag3 == null ? 0 : fm_boss.tag3.partnerTagID});
			
			SkillData boss_skill = fm_boss.skillID;
			// setSkill is not called when the boss's skill entry is null.
			if(boss_skill != null)
				enemies[i].setSkill(boss_skill);
			enemies[i].setAtt_gap(fm_boss.atkRange);
			enemies[i].setAtt_speed(fm_boss.atkSpeed);
		}
		
		return enemies;
	}
}
