/*
 * Holds one buff: its skill, its caster and the time left. A passive buff gets -1, which subTime
 * never changes; a timed buff counts down and stops at 0.
 */
using System;

public class BuffData
{
	private SkillData skillData;
	private float time;
	private MemberData caster;

	public BuffData(SkillData skillData, bool isPassive, MemberData caster)
	{
		this.skillData = skillData;
		this.time = isPassive ? -1 : skillData.effectTime;
		this.caster = caster;
	}

	public SkillData getSkillData()
	{
		return skillData;
	}

	public float getTime()
	{
		return time;
	}

	public void subTime(float dt)
	{
		if(time > 0)
		{
			time = System.Math.Max(0, time-dt);
		}
	}

	public MemberData getCaster()
	{
		return caster;
	}
}
