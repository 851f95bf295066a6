/*
 * Keeps the timed and permanent buffs on one member and applies their effects. addBuff stores
 * buffs that have a duration and ticks the owner's heal and damage over time once. It then applies
 * the skill's one-shot effect by property code. update counts each buff down per frame, ticks
 * over-time effects on whole-second boundaries, and removes expired buffs after undoing their stat
 * changes; the results are announced through MsgCenter.
 */
using UnityEngine;

public class BuffCenter {
	private MemberData		owner;
	private	java.Vector<BuffData> mBuffDataVector = new java.Vector<BuffData>();

	public BuffCenter(MemberData player) {
        this.owner = player;
    }
	
	/// <summary>
	/// Only buffs with a positive effectTime or effectTime -1 are stored, and enableBuffEffect then
	/// ticks every stored over-time buff, not just the new one. The switch runs whether or not the
	/// buff was stored.
	/// </summary>
	public void addBuff(SkillData ss, MemberData caster, bool isPassive, Message msg, int index) {
		if(ss.effectTime>0 || ss.effectTime==-1) {
			mBuffDataVector.add(new BuffData(ss, isPassive, caster));
			enableBuffEffect(owner);
		}

		switch(ss.effectProperty) {
		case 7:  	owner.setSkillEffectSpeed(((float)ss.effectValue)/100f); break;
        // Max health rises by a percent of the defined max, and the same amount is healed: with a
        // define of 1000 and a value of 20, 1000*20/100 = 200, so max becomes 1200 and health
        // gains 200.
        case 8:		double damage_8 = Arith.mul(owner.getMaxBloodDefine(), ss.effectValue);
					int value_8 = (int)Arith.div(damage_8, 100);
					owner.setMaxBlood(owner.getMaxBloodDefine() + value_8);
					owner.addBlood(value_8); break;
        case 9: 	owner.addEnergy(ss.effectValue); break;
		case 10:
					double value_10 = Arith.mul(owner.getMaxBlood(), ss.effectValue);
					owner.addBlood((int)Arith.div(value_10, 100)); break;
        case 12:	break;
		case 13:
					// Damage is effectValue percent of the caster's base attack, run through the
					// skill formula and negated so launchAttack receives a health loss.
					double atkPlus13 =  Arith.div((double)ss.effectValue, 100);
					//1.取得基礎攻擊力damage
					double myAtk13 = Formula.getBaseAtk(caster);

					double finalAtk13 = Formula.getFinalAtkDmgForSkill(Arith.mul(myAtk13, atkPlus13), caster, owner);
					//4.最終扣血設定

					//5.isMulti=true,combo的拋物線特效
					finalAtk13 *= -1;
					this.owner.fp.launchAttack(caster, owner, msg, index, finalAtk13, true, true);
					break;
		case 14:
					// Flat bonus written into the message slot, added to the defined max and
					// healed; update calls resetMaxBlood when a code 14 buff expires.
					msg.damage[index] = ss.effectValue;

					owner.setMaxBlood(owner.getMaxBloodDefine() + msg.damage[index]);
					owner.addBlood(msg.damage[index]);
					break;
        case 17:    
                    double add_17 = (double)ss.effectValue;
			        this.owner.fp.launchAttack(caster, owner, msg, index, add_17, true, false);
					break;
		case 20:
					double value_20 = Arith.mul(owner.getMaxBlood(), ss.effectValue);
					// The cast truncates before negating: with max 1000 and value 15, 15000/100 =
					// 150, which is applied as -150.
					int real_20 = (int)Arith.div(value_20, 100)*-1;
					owner.addBlood(real_20); break;                     
		case 21:
					//3.傷害公式計算
					double finalAtk21 = Formula.getFinalAtkDmgForSkill(ss.effectValue, caster, owner);
					//4.最終扣血設定

					//5.isMulti=true,combo的拋物線特效
					finalAtk21 *= -1;
					this.owner.fp.launchAttack(caster, owner, msg, index, finalAtk21, true, true);
					break;
		}
	}

	/// <summary>
	/// Code 22 heals and code 11 damages by effectValue/effectTime percent of max health per tick,
	/// so value 30 over time 3 with max 1000 gives 100 health. Other codes are skipped without a
	/// message, and a dead player is sent to doDie after the loop.
	/// </summary>
	public static void enableBuffEffect(MemberData player) {
		java.Vector<BuffData> buffVector = player.getBuffCenter().getBuffVector();
		for(int i=0; i<buffVector.size(); i++) {
			BuffData b = buffVector.get(i);

			Message msg = new Message(9, player.fp.getTime(), player.clone(), 1);

			msg.skillData = b.getSkillData();
			msg.beforeV[0] = player.clone();
			msg.caster = b.getCaster();

			switch(b.getSkillData().effectProperty) {
                case 22:
                    double value_22 = Arith.mul(player.getMaxBlood(), b.getSkillData().effectValue/b.getSkillData().effectTime);
                    int damage_22 = (int)Arith.div(value_22, 100);
                    msg.damage[0] = damage_22;
                    player.addBlood(damage_22);
                    break;
                case 11:
                    double value_11 = Arith.mul(player.getMaxBlood(), b.getSkillData().effectValue/b.getSkillData().effectTime);
					int damage_11 = (int)Arith.div(value_11, 100);
					int address = damage_11 * -1;
					msg.damage[0] = address;
					player.addBlood(address);
					break;
			default: 	continue;
			}

			msg.afterV[0] = player.clone();
			MsgCenter.getInstance().showMsg(msg);
		}

		if(player.getIsDead()) {
			player.fp.doDie(player, player);
		}
	}
	
	public void update(float deltaTime) {
        // Iterates a copy because expired buffs are removed from the vector inside the loop.
        BuffData[] buffs = mBuffDataVector.ToArray();

		foreach(BuffData b in buffs) {
			int integerA = (int)b.getTime();
			b.subTime(deltaTime);

			if(owner.getIsDead()) 	continue;

			// integerA is the whole seconds left before this frame. This skips the first crossing,
			// such as effectTime 3 going from 3.0 to 2.98, because addBuff already ticked. Later
			// ticks need the whole part to drop by exactly one.
			if(integerA==b.getSkillData().effectTime) 	continue;

			// Expiry needs getTime() to read exactly 0. Codes 14 and 7 undo their stat changes
			// before removal, and a type 4 message follows.
			if(b.getTime()==0) {
				if(b.getSkillData().effectProperty==14) {
					owner.resetMaxBlood();
				}

				if(b.getSkillData().effectProperty==7) {
					owner.setSkillEffectSpeed(0);
				}

				mBuffDataVector.remove(b);

				Message msg = new Message(4, owner.fp.getTime(), owner.clone(), 1);
				msg.skillData = b.getSkillData();
				MsgCenter.getInstance().showMsg(msg);
			}
			else if(b.getSkillData().isOverTime() && integerA-(int)b.getTime()==1) {
				enableBuffEffect(owner);
			}
		}
	}
	
	public int getBuffVectorSize() {
		return mBuffDataVector.size();
	}
	
	public java.Vector<BuffData> getBuffVector() {
		return mBuffDataVector;
	}
	
	public void reset() {
        // Removes every buff except those whose time is -1.
        var buffs = mBuffDataVector.ToArray();
		for(int i = 0; i<buffs.Length; i++) {
			if(buffs[i].getTime()==-1) 	continue;
			
			mBuffDataVector.remove(buffs[i]);
		}
	}

	public bool isStun() {
		return containsEffectProperty(12);
	}

    /// <summary>
    /// Returns a new vector, which is empty when nothing matches; containsEffectProperty and isStun
    /// (code 12) build it only to test its size.
    /// </summary>
    public java.Vector<BuffData> getEffectProperty(int att) {
        var buffs = new java.Vector<BuffData>();
        foreach (var buff in mBuffDataVector) {
            if (buff.getSkillData().effectProperty == att) {
                buffs.add(buff);
            }
        }

        return buffs;
    }
	
	public bool containsEffectProperty(int att) {
		var eps = getEffectProperty(att);
        return eps.size() > 0;
	}
}
