/*
 * Runs a simulated fight between two teams of MemberData and returns the winning team. Battle()
 * first fires passive combo skills, then aims every member at its nearest enemy, then fires
 * formation skills, and then calls update in fixed steps until doDie finds one side with no living
 * member. Each step advances a shared clock and ticks every buff centre. It then queues all
 * members in comparer order and lets each living member whose cue time has come walk, cast a
 * skill, cast a combo skill or attack. Every outcome is sent to MsgCenter as a Message, and every
 * random roll goes through the one RandomTool built from the seed, so setRandom must run before
 * any fighting.
 */
using System;
using System.Collections.Generic;

public class FightingProcess : IFightingProcess
{
	/// <summary>
	/// Values of state that drive update: CONTINUE drains the actor queue, NEXT advances the clock
	/// and refills the queue, PAUSED makes update return at once.
	/// </summary>
	public const int STATE_CONTINUE = 0;
	public const int STATE_NEXT = 1;
	public const int STATE_PAUSED = 2;
	
	/// <summary>
	/// Message type codes, passed both to the Message constructor and as the type argument of
	/// launchSkill, where they decide how targets are chosen.
	/// </summary>
	public const byte MAIN_FLOW_WALK = 1;
	public const byte MAIN_FLOW_NORMAL_ATK = 2;
	public const byte MAIN_FLOW_COMBO_SKILL = 3;
	public const byte MAIN_FLOW_BUFF_EXPIRE = 4;
	public const byte MAIN_FLOW_BUFF_CLEAR = 5;
	public const byte MAIN_FLOW_PASSIVE_BUFF = 7;
	// 技能
	public const byte MAIN_FLOW_DIE = 8;
	public const byte MAIN_FLOW_BUFF = 9;
	public const byte MAIN_FLOW_SKILL = 10;
	public const byte MAIN_FLOW_SUPERSKILL = 11;
	public const byte MAIN_FLOW_RELATEDSKILL = 12;
	// 陣法
	public const byte MAIN_FLOW_FORMATIONSKILL_INIT = 13;
	public const byte MAIN_FLOW_FORMATIONSKILL = 14;
	//
	private const byte MAX_PERCENT_VALUE = 100;
	/// <summary>
	/// Scale of combo-skill chances and of the effect-24 buff values that multiply them, so a
	/// chance of 2500 means roughly a quarter.
	/// </summary>
	private const int MAX_COMBOSKILL_VALUE = 10000;
	//
	public MemberData[] players = null;
	public MemberData[] opponents = null;
	// 
	public bool isAuto = true;
	public bool isEnd = false;
	public RandomTool randomTool;
	/// <summary>
	/// Set only by doDie when one side has no living member; Battle returns it.
	/// </summary>
	private Team winTeam;
	/// <summary>
	/// Battle clock in seconds, advanced 0.01 per NEXT step and compared with each member's next
	/// cue time.
	/// </summary>
	private float time;
	public int state = STATE_CONTINUE;
	//
	private int vsNum;
	/// <summary>
	/// Holds the members of both teams; setPlayers and setOpponents each replace only their own
	/// team's entries.
	/// </summary>
	private SequenceList sequence = new SequenceList();
	//
	private java.Vector<MemberData> actors = new java.Vector<MemberData>();
	//
	
	//
	public FightingProcess(){}
	//
	public FightingProcess(int vsNum, MemberData[] players, MemberData[] opponents)
	{
		// The generator is created first, so the logging and any later rolls all use the seeded
		// RandomTool.
		setRandom(vsNum);
		setPlayers(players);
		setOpponents(opponents);
	}
	//
	public float getTime()
	{
		return time;
	}
	//
	public void setPlayers(MemberData[] players)
	{
		this.players = players;
		// Earlier player entries are dropped first so a second call does not leave two copies of
		// the team in the sequence.
		sequence.RemoveTeam(Team.Player);
		sequence.add(players);
		System.Collections.Generic.List<MemberData> list = sequence.getList();
		// Re-points fp on every member in the sequence, opponents included, to this process.
		foreach (MemberData item in list)
		{
			item.fp = this;
		}
		//
		for(int i=0; i<players.Length; i++)
		{
			MemberData m = players[i];
			// The L/R tag comes from each member's team field, not from which array it was passed
			// in.
			TeldatiaDebug.Log(string.Format("[T{0}-{1}]{2},{3},{4},{5:0.00},{6:0.00},{7:0.00},{8},skill:{9},formationSkill:{10}",
			                        (m.team==Team.Player?"L":"R"), m.getWeight(), m.getBlood(), m.getAtk(), m.getDef(), m.getDodge(), m.getBlock(), m.getHit(), m.getAttGap(),(m.getSkill() == null ? "null":m.getSkill().name), m.getFormationSkill() == null ? "null":m.getFormationSkill().skillID.name));
		}

	}
	//
	public void setOpponents(MemberData[] opponents)
	{
		this.opponents = opponents;
		sequence.RemoveTeam(Team.Opponent);
		sequence.add(opponents);
		System.Collections.Generic.List<MemberData> list = sequence.getList();
		foreach (MemberData item in list)
		{
			item.fp = this;
		}
		//
		for(int i=0; i<opponents.Length; i++)
		{
			MemberData m = opponents[i];
			TeldatiaDebug.Log(string.Format("[T{0}-{1}]{2},{3},{4},{5:0.00},{6:0.00},{7:0.00},{8},skill:{9},formationSkill:{10}",
			                        (m.team==Team.Player?"L":"R"), m.getWeight(), m.getBlood(), m.getAtk(),m.getDef(), m.getDodge(), m.getBlock(), m.getHit(), m.getAttGap(), (m.getSkill() == null ? "null":m.getSkill().name), m.getFormationSkill() == null ? "null":m.getFormationSkill().skillID.name));
		}
	}
	//
	public void setRandom(int seed)
	{
		vsNum = seed;
		// Replacing the generator restarts the draw sequence from the seed, even mid-battle.
		randomTool = new RandomTool(seed);
        TeldatiaDebug.Log("seed:" + vsNum);
	}
	//
	public void reset(bool isResetBloodAndEnergy)
	{
		// Only the clock, end flag and members are reset; winTeam, state, dt and the actor queue
		// keep their values.
		time = 0;
		isEnd = false;
		List<MemberData> list = sequence.getList();
		foreach (MemberData m in list)
		{
			m.reset();
			if (isResetBloodAndEnergy)
			{
				// With the flag set, each member is refilled to full blood and its energy is
				// cleared to 0.
				m.setBlood(m.getMaxBlood());
				m.setEnergy(0);
			}
		}
		
	}
	//
	public Team Battle()
	{
		// Passive skills run before targeting, so a passive buff has no target yet and takes
		// none. Formation skills run after targeting and do get a target.
		initPassiveSkill();
		//
		initTargeting();
		//
		initFormationSkill();
		//
		while (isEnd == false)
		{
			// Each call adds 0.05 to dt; update then takes 0.01 steps while dt is at least 0.05,
			// so the first call takes one step (dt 0.05 to 0.04) and later calls take about five
			// (0.09 down to 0.04).
			update(0.05f);
		}
		return winTeam;
	}
	/// <summary>
	/// 取亂戰時傷害值
	/// </summary>
	/// <returns>亂戰傷害值</returns>
	public int getHarm()
	{
		//亂戰傷害值目前只會判斷第一個敵人的數值
		return opponents[0].getHarm();
    }
	//
	public int getOppoenetNowBloodForFumo()
	{
		// Reads only the first opponent, like getHarm.
		return opponents[0].getBlood();
    }
    //
    public float getOppoenetBloodProportion()
    {
        return opponents[0].getDmgBloodProportion();
    }
	/// <summary>
	/// 取得勝利的隊伍
	/// </summary>
	/// <returns></returns>
	public Team getWinTeam()
	{
		return winTeam;
	}
	/// <summary>
	/// 瞄準對手
	/// </summary>
	public void initTargeting()
	{
		List<MemberData> list = sequence.getList();
		foreach (MemberData m in list)
		{
			// Every member gets its nearest living enemy and is locked, so doAction keeps that
			// target until doDie unlocks it.
			m.setTarget(searchTarget(m));
			m.isLock = true;
		}
	}
	/// <summary>
	/// 被動技能
	/// </summary>
	/// <returns></returns>
	public bool initPassiveSkill()
	{
		// True when at least one member had a passive combo skill.
		bool result = false;
		List<MemberData> list = sequence.getList();
		foreach (MemberData m in list)
		{
			ComboSkillData csd = m.getPassiveComboSkill();
			if (csd != null)
			{
				SkillData s = csd.skillID;
				//发动被动技能时只记录一个目标
				java.Vector<MemberData> targets = new java.Vector<MemberData>();
				// Run before initTargeting inside Battle, so the list is usually empty here.
				if (m.getTarget() != null)
				{
					targets.add(m.getTarget());
				}
				// Passive skills with targetType 0 use this list as is; other target types are
				// searched again by launchSkill.
				this.launchSkill(m, s, MAIN_FLOW_PASSIVE_BUFF, csd, targets);
				result = true;
			}
		}
		return result;
	}
	/// <summary>
	/// 陣法技能
	/// </summary>
	public bool initFormationSkill()
	{
		bool result = false;
	    List<MemberData> list = sequence.getList();
		foreach (MemberData m in list)
		{
			FormationSkillData fsd = m.getFormationSkill();
			if (fsd != null)
			{
				SkillData s = fsd.skillID;
				java.Vector<MemberData> targets = new java.Vector<MemberData>();
				// The current target is added even when null; launchSkill uses this list only for
				// skills with targetType 0, the FORMATIONSKILL_INIT type otherwise searching
				// targets itself.
				targets.add(m.getTarget());
				if ( s != null )
				{
					launchSkill(m, s, MAIN_FLOW_FORMATIONSKILL_INIT, null, targets);
					result = true;
				}
			}
		}
		return result;
	}
	/// <summary>
	/// 找出所有動作中的角色
	/// </summary>
	public void findActors()
	{
		// Dead members are queued too; update skips them when they reach the front.
		List<MemberData> list = sequence.getList();
		foreach (MemberData m in list)
		{
			actors.add(m);
		}
		// 動作時間 > 武器攻速 > 戰力 > 出手次序
		actors.Sort(new MemberDataComparer());
	}
	/// <summary>
	/// 開始戰鬥
	/// </summary>
	public void start()
	{
		// Resumes through the CONTINUE branch, which moves to NEXT on its own once the queue is
		// empty.
		state = STATE_CONTINUE;
	}
	/// <summary>
	/// 暫停戰鬥
	/// </summary>
	public void pause()
	{
		state = STATE_PAUSED;
	}
	/// <summary>
	/// 是否暫停戰鬥中
	/// </summary>
	/// <returns></returns>
	public bool isPause()
	{
		return state == STATE_PAUSED;
	}
	
	private float dt = 0;
	private bool _player1 = false;
	private bool _player2 = false;
	private bool _player3 = false;
	//戰鬥
	public void update(float deltaTime)
	{
		// Fixed step of the battle clock, independent of deltaTime.
		float unit = 0.01f;

		dt += deltaTime;

		while (true)
		{
			switch(state)
			{
			case STATE_CONTINUE:
				if (actors.size() == 0)
				{
					// All actors for this tick are done, so the clock may advance.
					state = STATE_NEXT;
				}
				else
				{
					MemberData m = actors.elementAt(0);
					// Members not yet due are dropped for this tick and reconsidered after the
					// next findActors.
					if ( m.getIsDead() == false && m.getNextCueTime() <= time)
					{
						doAction(m);
					}

					// Removed whether or not it acted, so each queued member is handled once per
					// tick.
					actors.removeElementAt(0);
				}
				break;
			case STATE_NEXT:
				// Advances only while at least one full deltaTime is banked, leaving the remainder
				// in dt for the next call.
				if (dt >= deltaTime)
				{
					dt -= unit;
					time += unit;
					//
					List<MemberData> list = sequence.getList();
					foreach (MemberData m in list)
					{
						// Buffs tick before the new queue is built, so an expiry at this time
						// applies before anyone acts.
						m.getBuffCenter().update(unit);
					}
					findActors();
					state = STATE_CONTINUE;
				}
				else
				{
					return;
				}
				break;
			case STATE_PAUSED:
				return;
			}
		}
	}
	/// <summary>
	/// 判斷技能目標
	/// 根據敵人活著取所有隊友
	/// </summary>
	/// <returns></returns>
	private MemberData[] getAllMemberData()
	{
		// Living members of both teams, in sequence order.
		java.Vector<MemberData> v = new java.Vector<MemberData>();
		List<MemberData> list = sequence.getList();
		foreach (MemberData m in list)
		{
			if (m.getIsDead() == false)
			{
				v.add(m);
			}
		}
		MemberData[] result = v.ToArray();
		return result;
	}
	/// <summary>
	/// 取出隊友所有成員
	/// </summary>
	/// <param name="memberData"></param>
	/// <returns></returns>
	public MemberData[] getFriends(MemberData memberData)
	{
		return this.getTeam(memberData.team);
	}
	/// <summary>
	/// 取出對手所有成員
	/// </summary>
	/// <param name="memberData"></param>
	/// <returns></returns>
	public MemberData[] getEnemies(MemberData memberData)
	{
		Team team = (memberData.team == Team.Player ? Team.Opponent : Team.Player);
		return this.getTeam(team);
	}
	/// <summary>
	/// 找出防禦最小值且位置最後方者
	/// </summary>
	/// <param name="team"></param>
	/// <returns></returns>
	public MemberData getMemberWhereDefLowest(MemberData[] team)
	{
		// Needs a non-empty team, as team[0] is read unconditionally.
		MemberData result = team[0];
		double value = Formula.getTotalDef(result);
		for(int i=1; i<team.Length; i++)
		{	
			MemberData m = team[i];	
			double v = Formula.getTotalDef(m);
			//相同時選較後位置者
			if (v == value)
			{
				if (m.getWeight() > result.getWeight())
				{
					result = m;
					value = v;
				}
			}
			else
			{
				if (v < value)
				{
					result = m;
					value = v;
				}
			}
		}
		return result;
	}
	/// <summary>
	/// 找出攻擊最大值且位置最後方者
	/// </summary>
	/// <param name="team"></param>
	/// <returns></returns>
	public MemberData getMemberWhereAtkHighest(MemberData[] team)
	{
		// Same scan as the lowest-defence search but keeps the highest total attack; ties again go
		// to the higher weight.
		MemberData result = team[0];
		double value = Formula.getTotalAtk(result);
		for(int i=1; i<team.Length; i++)
		{	
			MemberData m = team[i];
			double v = Formula.getTotalAtk(m);
			//相同時選較後位置者
			if (v == value)
			{
				if (m.getWeight() > result.getWeight())
				{
					result = m;
					value = v;
				}
			}
			else
			{
				if (v > value)
				{
					result = m;
					value = v;
				}
			}
		}
		return result;
	}
	/// <summary>
	/// 找出血量百分比最小值且位置最後方者
	/// </summary>
	/// <param name="team"></param>
	/// <returns></returns>
	public MemberData getMemberWhereBloodPercentLowest(MemberData[] team)
	{
		MemberData result = team[0];
		// Ratio of current to maximum blood, so 30 of 100 (0.3) beats 50 of 100.
		double value = Arith.div(result.getBlood(), result.getMaxBlood());
		for(int i=1; i<team.Length; i++)
		{	
			MemberData m = team[i];
			double v = Arith.div(m.getBlood(), m.getMaxBlood());
			//相同時選較後位置者
			if (v == value)
			{
				if (m.getWeight() > result.getWeight())
				{
					result = m;
					value = v;
				}
			}
			else
			{
				if (v < value)
				{
					result = m;
					value = v;
				}
			}
		}
		return result;
	}
	/// <summary>
	/// 取出隊伍中存活的角色
	/// </summary>
	/// <param name="team"></param>
	/// <returns></returns>
	private MemberData[] getTeam(Team team)
	{
		// Reads the array fields, not the sequence, and returns only living members; the result
		// can be empty.
		MemberData[] mems = (team == Team.Player ? this.players : this.opponents);
		java.Vector<MemberData> v = new java.Vector<MemberData>();
		for (int i =0; i < mems.Length; i++)
		{
			if (mems[i].getIsDead() == false)
			{
				v.add(mems[i]);
			}
		}
		MemberData[] result = v.ToArray();
		return result;
	}
	/// <summary>
	/// 尋找技能影響傷害的目標
	/// 0:被動技能目標
	/// 1:自己
	/// 2:全體隊友
	/// 3:瞄準對象
	/// 4:全體敵人
	/// 5:其他隊友
	/// 6:自身血量百分比最低的隊友
	/// 7:防禦力最低
	/// 8:攻擊力最高
	/// 9:血量%最低
	/// 10:隨機對象
	/// </summary>
	/// <param name="m"></param>
	/// <param name="s"></param>
	/// <returns></returns>
	private java.Vector<MemberData> findSkillTargets(MemberData m, SkillData s)
	{
		// Target types 0 and any value not listed fall through and give an empty list.
		java.Vector<MemberData> v = new java.Vector<MemberData>();
		switch (s.targetType)
		{
			case 1: 
				v.add(m);
				break;
			case 2:
				MemberData[] friend = this.getFriends(m);
				for(int i=0; i<friend.Length; i++)
				{
					v.add(friend[i]);
				}
				break;
			case 3:
				if (m.getTarget() != null)
				{
					v.add(m.getTarget());
				}
				break;
			case 4:
				MemberData[] enemy = this.getEnemies(m);
				for(int i=0; i<enemy.Length; i++)
				{
					v.add(enemy[i]);
				}
				break;
			case 5:
				// 與自己不同者
				MemberData[] mems = this.getFriends(m);
				for(int i=0; i<mems.Length; i++)
				{
					if (mems[i] != m)
					{
						v.add(mems[i]);
					}
				}
				break;
			case 6:
				MemberData[] m2s = this.getFriends(m);
				
				MemberData blood_percent_lowest = m2s[0];
				// Chooses the living friend missing the most blood in absolute terms, first one on
				// ties: 1000 max with 700 left (300 missing) wins over 400 max with 200 left (200
				// missing).
				int blood_percent_value = blood_percent_lowest.getMaxBlood() - blood_percent_lowest.getBlood();
				for(int i=1; i<m2s.Length; i++)
				{	
					int v2 = m2s[i].getMaxBlood() - m2s[i].getBlood();
					
					if (v2 > blood_percent_value)
					{
						blood_percent_lowest = m2s[i];
						blood_percent_value = v2;
					}
				}
				v.add(blood_percent_lowest);
				break;
			case 7:
				// Cases 7 to 10 read the first element or index the enemy array, so they need at
				// least one living enemy.
				MemberData[] m3s = this.getEnemies(m);
				MemberData value = getMemberWhereDefLowest(m3s);
				v.add(value);
				break;
			case 8:
				MemberData[] m4s = this.getEnemies(m);
				MemberData value2 = getMemberWhereAtkHighest(m4s);
				v.add(value2);
				break;
			case 9:
				MemberData[] m5s = this.getEnemies(m);
				MemberData value3 = getMemberWhereBloodPercentLowest(m5s);
				v.add(value3);
				break;
			case 10:
				MemberData[] m6s = this.getEnemies(m);
				// The random index is one more draw from the shared generator, shifting every
				// later roll.
				v.add(m6s[(int)randomTool.getRandomLimit(m6s.Length)]);
				break;

		}
		return v;
	}
	private bool getCheckSkillTarget(int _targetType)
	{
		// True for target types aimed at the caster's own side, which launchSkill can still use
		// when no enemy is alive.
		bool result = false;
		switch (_targetType)
		{
			case 1: 
			case 2: 
			case 5: 
			case 6:
				result = true;
				break;
			case 3: 
			case 4: 
			case 7: 
			case 8: 
			case 9:
			case 10:
				break;
		}
		return result;
	}
	/// <summary>
	/// 戰鬥流程
	/// 
	/// 1.判斷主角是哪一方的隊友
	/// 2.判斷攻擊對象是哪一方
	/// 3.判斷該對象的位置並相對應進行攻防
	/// 1)瞄準對象，判斷落於活著者
	/// 2)判斷攻擊發動落於誰
	/// 3)計算命中率
	/// 4)計算爆擊
	/// 5)發動爆擊武器之後的附帶技能
	/// 6)計算阻擋
	/// 7)造成傷害
	/// 8)發生死亡
	/// 4.若對戰一方死亡，則戰鬥結束
	/// 5.若進入下個回合則恢復玩家MaxStep
	/// 6.出現在BattleLog中
	/// </summary>
	/// <param name="m">回合開始的角色</param>
	private void doAction(MemberData m)
	{
		// 戰鬥結束則跳出
		if (this.isEnd == false)
		{
			// 沒活著或暈眩中則跳出
			if (m.getIsDead() == false)
			{
				// Stunned members do nothing but still reach endRound.
				if (m.getBuffCenter().isStun() == false)
				{
					// An unlocked member searches for the nearest enemy on every action and locks
					// only once it is in range, so while walking it may switch to a closer enemy.
					if (!m.isLock)
					{
						m.setTarget(searchTarget(m));
						if (findGap(m, m.getTarget()) <= m.getAttGap())
						{
							m.isLock = true;
						}
					}
					
					// In range means the position gap is at most getAttGap; otherwise the member
					// steps toward its target.
					if (findGap(m, m.getTarget()) <= m.getAttGap())
					{
						doAttackState(m);							
					}
					else
					{
						// 若距離太遠則先往前移動
						doWalkAction(m);
					}
				}


			}
		}
		// Runs on every call, even for dead, stunned or finished cases, so deaths are processed
		// and the cue time always moves on.
		endRound(m);
	}
	/// <summary>
	/// 執行戰鬥回合
	/// 1.有任一被技能阻止
	/// 2.技能(增益、創傷、治療)
	/// 3.爆擊技
	/// 4.一般攻擊
	/// </summary>
	/// <param name="m">角色</param>
	private void doAttackState(MemberData m)
	{
		// Priority is skill, then combo skill, then normal attack; triggerComboSkill is only
		// reached when no skill is ready, and it consumes a roll each time.
		if (m.getSkillState(true) != SkillType.None)
		{
			//可使用技能
			doSkillAction(m);
		} 
		else if (triggerComboSkill(m))
		{
			//可使用武器
			doComboSkillAction(m); 
		} 
		else
		{
			doAttackAction(m);
		}
	}
	/// <summary>
	/// 回合結束
	/// </summary>
	/// <param name="m"></param>
	private void endRound(MemberData m)
	{
		// Every dead member goes through doDie, which ignores those already destroyed, with the
		// acting member passed as the cause.
		List<MemberData> list = sequence.getList();
		foreach (MemberData m1 in list)
		{
			if (m1.getIsDead())
			{
				doDie(m1, m);
			}
		}
		// Schedules the actor's next turn after all deaths are handled.
		m.setNextCueTime();
	}
	/// <summary>
	/// 若m的生命值小於0則判定為死亡 m1:引發死亡事件的人
	/// </summary>
	/// <param name="m"></param>
	public void doDie(MemberData m, MemberData m1)
	{
		// isDestroyed ensures each death is processed and reported once.
		if ((m.getIsDead() == true) && (m.isDestroyed == false))
		{
			MemberData[] mems = this.getAllMemberData();
			foreach(MemberData m2 in mems)
			{
				// Attackers aimed at the dead member are unlocked and cleared, so their next
				// doAction searches anew.
				if (m2.getTarget() == m)
				{
					m2.isLock = false;
					m2.setTarget(null);
				}
			}
			//
			m.ClearSkillState();
			//
			this.removeBuffOnDeadMember(m);
			//
			Message msg = new Message(MAIN_FLOW_DIE, time, m.clone(), 1);
			MsgCenter.getInstance().showMsg(msg);
			m.isDestroyed = true;
			
			//死亡判斷
			if (this.getTeam(Team.Player).Length == 0)
			{
				this.winTeam = Team.Opponent;
				this.isEnd = true;
			}
			else if (this.getTeam(Team.Opponent).Length == 0)
			{
				this.winTeam = Team.Player;
				this.isEnd = true;
			}
			
		}
	}
	/// <summary>
	/// 移動中
	/// 計算需向前移動的步數
	/// 移動所花費的時間，僅向前或向後
	/// </summary>
	/// <param name="m"></param>
	private void doWalkAction(MemberData m)
	{
		MemberData target = m.getTarget();
		// Reduced to a single step of -1, 0 or +1: target at 5 and walker at 2 gives 3, then 1.
		int distance = target.getPos() - m.getPos();
		distance = (distance == 0 ? 0 : distance / Math.Abs(distance));
		Message msg = new Message(MAIN_FLOW_WALK, time, m.clone(), 1);
		msg.beforeV[0] = m.clone();
		m.goForward(distance);
		msg.afterV[0] = m.clone();
		msg.target = target;
		MsgCenter.getInstance().showMsg(msg);
		// Walking sets the delay with type 1; attacks and skills use type 2.
		m.setDeltaTimeByType(1);
	}
	/// <summary>
	/// 執行技能攻擊
	/// </summary>
	/// <param name="m"></param>
	private void doSkillAction(MemberData m)
	{
		// Called with false here after doAttackState checked with true; SuperSkill selects the
		// super skill, any other state the normal one.
		SkillType st = m.getSkillState(false);
		bool isSuperSkill = (st == SkillType.SuperSkill ? true : false);
		SkillData s = (isSuperSkill ? m.getSuperSkill() : m.getSkill());
		java.Vector<MemberData> targets = findSkillTargets(m, s);
		//
		if (s.targetType == 3)
		{
			// Effect-23 buffs may turn a single-target skill onto the enemy with the lowest
			// defence.
			java.Vector<BuffData> bvs = m.getBuffCenter().getEffectProperty(23);
			if (bvs.size() > 0)
			{
				MemberData defTarget = getMemberWhereDefLowest(getEnemies(m));
				MemberData[] ms = getEnemies(m);
				if (ms.Length > 1)
				{
					// Buff chances combine as independent misses: values 20 and 50 give 0.8 × 0.5
					// = 0.4, so a 60 chance of redirect.
					double missRate = 1.0;
					for (int i=0; i<bvs.size(); i++)
					{
						double value1 = Arith.div(bvs.elementAt(i).getSkillData().effectValue, 100);
						double value2 = Arith.sub(1.0, value1);
						missRate = Arith.mul(missRate, value2);
					}
					//
					double valueRateInvert = Arith.sub(1.0, missRate);
					int valueRate = (int)Arith.round(Arith.mul(valueRateInvert, 100));
					long v = randomTool.getRandomLimit(100);
					// Only when there are two or more living enemies; the whole target list is
					// replaced by the lowest-defence enemy.
					if (v <= valueRate)
					{
						// Miss
						targets = new java.Vector<MemberData>();
						targets.add(defTarget);
					}
				}
				
			}
		}
		launchSkill(m, s, (isSuperSkill ? MAIN_FLOW_SUPERSKILL : MAIN_FLOW_SKILL), null, targets);
		// 進入下一回合要消耗的能量 = 待消耗的能量 - 已消耗的能量 (>= 0)
		m.setEnergy((isSuperSkill ? 0 : m.getEnergy() - 100));
		m.setDeltaTimeByType(2);
	}
	/// <summary>
	/// 執行武器技能攻擊
	/// </summary>
	/// <param name="m"></param>
	private void doComboSkillAction(MemberData m)
	{
		ComboSkillData csd = m.getActiveComboSkill();
		SkillData s = csd.skillID;
		// The combo-skill type makes launchSkill use these targets directly.
		java.Vector<MemberData> targets = findSkillTargets(m, s);
		launchSkill(m, s, MAIN_FLOW_COMBO_SKILL, csd, targets);
		// 武器技能爆發後能量增加量 = 待增加的能量 + 已發生的能量
		m.addEnergyByType(2);
		m.setDeltaTimeByType(2);
	}
	/// <summary>
	/// 執行一般攻擊
	/// </summary>
	/// <param name="m"></param>
	private void doAttackAction(MemberData m)
	{
		double value = Formula.getSpProperty(m, m.getTarget(), 7);
		if (value != 0)
		{
			// A non-zero effect-7 value scales weapon speed: 0.2 with 1.5 gives 1.8, set before
			// the delay is computed below.
			float adj_spd = (float)(value + 1) * m.getWeapon().attSpeed;
			m.setAtt_speed(adj_spd);
		}
		checkFightingFlow(m, m.getTarget());
		m.setDeltaTimeByType(2);
		// The defender gains energy only if it survived the hit.
		if (m.getTarget() != null && m.getTarget().getIsDead() == false) 
		{
			m.getTarget().addEnergyByType(1);
		}
		m.addEnergyByType(2);
	}
	
	private bool triggerComboSkill(MemberData m)
	{
		ComboSkillData csd = m.getActiveComboSkill();
		bool result = false;
		if (csd != null)
		{	
			// Effect-24 buffs multiply the base chance: 2000 with one buff of 5000 becomes 2000 ×
			// 1.5 = 3000.
			double rate = csd.chance;
			java.Vector<BuffData> bvs = m.getBuffCenter().getEffectProperty(24);
			int size = bvs.size();
			for (int i=0; i<size; i++)
			{
				BuffData bd = bvs.elementAt(i);
				double value = Arith.div(bd.getSkillData().effectValue, MAX_COMBOSKILL_VALUE);
				double multi = Arith.add(1, value);
				rate = Arith.mul(rate, multi);
			}
			long chance = Arith.round(rate);
			
			// The chance accumulates on the member across turns until a roll at or below the
			// running total triggers.
			m._chancedouble += chance;

			long v = randomTool.getRandomLimit(MAX_COMBOSKILL_VALUE);
			if (v <= m._chancedouble)
			{
				// 瞄準落點
				result = true;
				// After a trigger the total restarts at -1000, so with 3000 per turn the next call
				// holds only 2000.
				m._chancedouble = -1000;
			}
		}
		return result;
	}
	/// <summary>
	/// 尋找瞄準對象
	/// 1.判斷主角是哪一方的隊友
	/// 2.判斷攻擊對象是哪一方
	/// 3.判斷該對象的位置
	/// </summary>
	/// <param name="m"></param>
	/// <returns></returns>
	private MemberData searchTarget(MemberData m)
	{
		// Nearest living enemy by position gap, earlier one on ties; needs at least one living
		// enemy.
		MemberData[] enemies = getEnemies(m);
		MemberData closestTarget = enemies[0];
		int closestDist = findGap(m, closestTarget);
		for (int i=1; i<enemies.Length; i++)
		{
			MemberData me = enemies[i];
			int gap = findGap(m, me);
			if (closestDist > gap)
			{
				closestTarget = me;
				closestDist = gap;
			}
		}
		return closestTarget;
	}
	private int findGap(MemberData m1, MemberData m2)
	{
		return System.Math.Abs(m1.getPos() - m2.getPos());
	}

	/// <summary>
	/// 普通攻擊過程
	/// * 命中率
	/// * 爆擊率 -> 爆擊武器
	/// * 阻擋率
	/// </summary>
	/// <param name="atkPlayer"></param>
	/// <param name="defPlayer"></param>
	public void checkFightingFlow(MemberData atkPlayer, MemberData defPlayer)
	{
		// Stamped with the attacker's next cue time, not the battle clock; the target must not be
		// null as it is cloned.
		Message msg = new Message(MAIN_FLOW_NORMAL_ATK, atkPlayer.getNextCueTime(), atkPlayer.clone(), 1);
		msg.target = defPlayer.clone();
		msg.isHit[0] = isHit(atkPlayer, defPlayer, false);
		// A miss deals 0 but still goes through the crit and block rolls in launchAttack.
		double damage = msg.isHit[0] ? Formula.getFinalAtkDamage(atkPlayer, defPlayer) : 0;
		// 每條Message只會記錄一次被攻擊後的傷害值
		double damage2 = damage * -1;
		msg.beforeV[0] = defPlayer.clone();
		launchAttack(atkPlayer, defPlayer, msg, 0, damage2, true, true);
		msg.afterV[0] = defPlayer.clone();
		MsgCenter.getInstance().showMsg(msg);
		
	}
	/// <summary>
	/// 啟動攻擊流程
	/// 1.是否爆擊
	/// 2.爆擊的附加技能
	/// 3.是否阻擋
	/// 4.扣血
	/// 5.是否死亡
	/// </summary>
	/// <param name="atkPlayer"></param>
	/// <param name="defPlayer"></param>
	/// <param name="msg"></param>
	/// <param name="index"></param>
	/// <param name="damage">扣血值為0，則代表技能或武器可以扣血，若不為0，恢復值為此值，但是不能數值不能為正</param>
	/// <param name="isCheckCrit"></param>
	/// <param name="isCheckBlock"></param>
	public void launchAttack(MemberData atkPlayer, MemberData defPlayer, Message msg,
	                         int index, double damage, bool isCheckCrit, bool isCheckBlock)
	{
		// Crit is applied before block, so a block reduces the crit-boosted amount.
		msg.isCrit[index] = isCrit(atkPlayer, defPlayer, isCheckCrit);
		if (msg.isCrit[index])
		{
			damage = Formula.getCritDamage(atkPlayer, damage);
		}

		msg.isBlock[index] = isBlock(atkPlayer, defPlayer, isCheckBlock);
		if (msg.isBlock[index])
		{
			damage = Formula.getBlockDamage(atkPlayer, defPlayer, damage);
		}

		// The rounded value is both recorded and applied, keeping the message and the blood change
		// equal.
		msg.damage[index] = (int)java.Math.round(damage);
		defPlayer.addBlood(msg.damage[index]);
		msg.isDie[index] = defPlayer.getIsDead();
	}

	/// <summary>
	/// 命中率
	/// </summary>
	/// <param name="atkPlayer"></param>
	/// <param name="defPlayer"></param>
	/// <param name="isNeverMiss">是否不會miss</param>
	/// <returns></returns>
	public bool isHit(MemberData atkPlayer, MemberData defPlayer, bool isNeverMiss)
	{
		if (isNeverMiss)
		{
			// Early returns skip the roll, so whether a draw is consumed depends on these cases.
			return true;
		}
		// A stunned defender is always hit.
		if (defPlayer.getBuffCenter().isStun())
		{
			return true;
		}
		// Real hit rate scaled to 0 to 100, e.g. 0.85 becomes 85, then compared with a roll.
		int m = (int)java.Math.round(Formula.getRealHit(atkPlayer, defPlayer) * MAX_PERCENT_VALUE);
		long i = randomTool.getRandomLimit(MAX_PERCENT_VALUE);
		return (i <= m);
	}
	
	/// <summary>
	/// 爆擊率
	/// </summary>
	/// <param name="atkPlayer"></param>
	/// <param name="defPlayer"></param>
	/// <param name="isCheck"></param>
	/// <returns></returns>
	public bool isCrit(MemberData atkPlayer, MemberData defPlayer, bool isCheck)
	{
		if (!isCheck)
		{
			return false;
		}
		// Same scaling as isHit; a disabled check returns false without drawing.
		int i = (int)java.Math.round(Formula.getTotalCrit(atkPlayer, defPlayer) * MAX_PERCENT_VALUE);
		long v = randomTool.getRandomLimit(MAX_PERCENT_VALUE);
		return (v <= i);
	}
	/// <summary>
	/// 阻擋率
	/// </summary>
	/// <param name="atkPlayer"></param>
	/// <param name="defPlayer"></param>
	/// <returns></returns>
	public bool isBlock(MemberData atkPlayer, MemberData defPlayer, bool isCheck)
	{
		if (!isCheck)
		{
			return false;
		}
		// A stunned defender never blocks.
		if (defPlayer.getBuffCenter().isStun())
		{
			return false;
		}
		int i = (int)java.Math.round(Formula.getTotalBlock(atkPlayer, defPlayer) * MAX_PERCENT_VALUE);
		long v = randomTool.getRandomLimit(MAX_PERCENT_VALUE);
		return (v <= i);
	}
	/// <summary>
	/// 移除角色身上Buff
	/// </summary>
	/// <param name="m"></param>
	/// <returns></returns>
	public bool removeBuffOnDeadMember(MemberData m)
	{
		java.Vector<BuffData> list = m.getBuffCenter().getBuffVector();
		// Iterates a copy so entries can be removed from the live vector during the loop.
		BuffData[] bufList = list.ToArray();
		foreach (BuffData bd in bufList)
		{
			// Buffs with time -1 stay on the dead member.
			if (bd.getTime() == -1)
			{
				continue;
			}
			list.remove(bd);
			Message msg = new Message(MAIN_FLOW_BUFF_CLEAR, m.getNextCueTime(), m.clone(), 1);
			msg.skillData = bd.getSkillData();
			MsgCenter.getInstance().showMsg(msg);
		}
		// True when no buffs remain after removal.
		return (list.size() == 0);
	}
	/// <summary>
	/// 啟動技能或武器
	/// </summary>
	/// <param name="m"></param>
	/// <param name="skillData"></param>
	/// <param name="type"></param>
	/// <param name="cs"></param>
	/// <param name="mainSkillTargets">技能或武器所指定目標</param>
	private void launchSkill(MemberData m, SkillData skillData, int type, ComboSkillData cs, java.Vector<MemberData> mainSkillTargets)
	{	
		java.Vector<MemberData> targets = null;
		// Skills with targetType 0 always reuse the list they were given, whatever the flow type.
		if (skillData.targetType == 0)
		{
			// 被動技能使用用原本結果
			targets = mainSkillTargets;
		}
		else
		{
			switch (type)
			{
			// Skill, super skill and combo skill callers have already chosen targets; passive,
			// formation and related skills are searched here.
			case MAIN_FLOW_SKILL:
			case MAIN_FLOW_SUPERSKILL:
			case MAIN_FLOW_COMBO_SKILL:
				targets = mainSkillTargets;
				break;
			default:
				targets = findSkillTargets(m, skillData);
				break;
			}
		}
		//
		Message msg = new Message(type, m.getNextCueTime(), m.clone(), targets.size());
		msg.skillData = skillData;
		// Records the caster's current target separately from the list of affected members.
		msg.target = m.getTarget() == null ? null : m.getTarget().clone();
		msg.comboSkillData = cs;
		
		for (int i = 0; i < targets.size(); i++)
		{
			MemberData mem = targets.elementAt(i);
			msg.beforeV[i] = mem.clone();
			// 需判斷miss，除了陣法技能
			msg.isHit[i] = this.isHit(m, mem, (skillData.hitType == 1 ? true : false));
			if (msg.isHit[i])
			{
				// The buff is only applied on a hit, and addBuff receives the message and index to
				// fill in its effect.
				mem.getBuffCenter().addBuff(skillData, m, false, msg, i);
			}
			msg.isDie[i] = mem.getIsDead();
			msg.afterV[i] = mem.clone();
		}
		MsgCenter.getInstance().showMsg(msg);
		if (skillData.relatedSkill != null)
		{
			// 額外技能可能無目標 
			bool isHappen = ( getCheckSkillTarget(skillData.relatedSkill.targetType) || this.getEnemies(m).Length > 0);
			if (isHappen)
			{
				// Rolls against relatedSkillChance on the 100 scale; the recursion can chain
				// further through the related skill's own relatedSkill.
				if (randomTool.getRandomLimit(MAX_PERCENT_VALUE) <= skillData.relatedSkillChance)
				{
					launchSkill(m, skillData.relatedSkill, MAIN_FLOW_RELATEDSKILL, null, mainSkillTargets);
				}
			}
		}
	}
	
}

public class FightingProcessFactory {
	public FightingProcessFactory(){}
	/// <summary>
	/// Returns the interface while constructing with the seed first, then players, then opponents.
	/// </summary>
	public static IFightingProcess Create(int vsNum, MemberData[] players, MemberData[] opponents)
	{
		return new FightingProcess(vsNum, players, opponents);
	}
}
