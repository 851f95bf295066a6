/*
 * Plays back a recorded battle by walking an array of presentation messages against a clock built
 * from frame times. Update resumes at arraycount, handles every message already due and stops at
 * the first one still ahead, so the array must be in time order. Position messages are skipped.
 * Death messages kill the matching actor and count deaths per team. All other messages go through
 * Parse to showMsg. Parse reuses the acting unit's live member but builds fresh Player snapshots
 * for targets and for the before and after states.
 */
using UnityEngine;
using System;
using System.Linq;

public class DirectorForReplay : Director {
	
	public MessageForPresentation[] messageForPresentations;
	/// <summary>
	/// Index of the next unhandled message; each handled or skipped message bumps it, so the next
	/// frame resumes there.
	/// </summary>
	private int arraycount;
	/// <summary>
	/// Replay clock, advanced by deltaTime once per Update while fp.state is 0.
	/// </summary>
	private float time;
	/// <summary>
	/// Deaths per team; when a count reaches that team's actor count, fp.isEnd is set.
	/// </summary>
	private int team0count = 0;
	private int team1count = 0;

	public DirectorForReplay(StageModule stageModule):base(stageModule)
	{
	}

	public override void Update(float deltaTime)
	{
		// messageForPresentations must be assigned before the first Update.
		if(messageForPresentations == null )
		{
			Debug.LogWarning("messageForPresentations is null");
			throw new Exception("messageForPresentations is null.");
		}

		if(fp.state ==0){
			for(int i = arraycount;i<messageForPresentations.Length && fp.state == 0;i++){
				
				// Recorded times are in hundredths: a message stamped 250 is due once the clock
				// reaches 2.5.
				float msgTime = messageForPresentations[i].time/100f;

				// The clock advances before returning, so the remaining messages wait for a later
				// frame.
				if(msgTime>time){
					TeldatiaDebug.Log("return");
					time += deltaTime;
					return;
				}

				if (messageForPresentations[i].type == ((int)MessageType.BeginPosition) || messageForPresentations[i].type == ((int)MessageType.FlushPosition)) { 
					
					arraycount++;
					continue;
				}
				
				if (time >= msgTime&& fp.state == 0) {
					if (messageForPresentations [i].type == ((int)MessageType.Die)) {
						// The dying actor is found by its recorded team id and weight.
						Actor actor = teams [messageForPresentations [i].playing.iTeamID] [messageForPresentations [i].playing.iWeight];

						if (actor.team_id == 0) {
							team0count++;
							TeldatiaDebug.Log("Team.Player.Count() : "+FindActors (Team.Player).Count ());
							if (team0count == FindActors (Team.Player).Count ()) {
								fp.isEnd = true;
							}

						} else if (actor.team_id == 1) {
							team1count++;
							TeldatiaDebug.Log("Team.Opponent.Count() : "+FindActors (Team.Opponent).Count ());
							if (team1count == FindActors (Team.Opponent).Count ()) {
								fp.isEnd = true;
							}
						}

						Actor.FloatTextEvent e = new Actor.FloatTextEvent ();
						e.actor = actor;
						e.isDie = true;		
						actor.Die (e);
						
						arraycount++;
					} else {
						
						Message msg = Parse(messageForPresentations[i]);
						TeldatiaDebug.Log(string.Format("type : {0} ,time : {1} ",msg.type,msg.time));
						showMsg(msg);
						arraycount++;
					}
				}
			}
			time += deltaTime;
		}
	}

	public void OnDestroy()
	{
		base.OnDestroy();
	}

	private Message Parse (MessageForPresentation m)
	{
		TeldatiaDebug.Log(string.Format("m.type : {0} ,iTeamID : {1} ,iWeight : {2}",m.type,m.playing.iTeamID,m.playing.iWeight));
		MemberData player = ParseForPlayer(m.playing);
		
		Message msg ;
		// The four attack kinds size the Message by the recorded beforeV count and all others by
		// 1; the copy loops below index these arrays by the recorded lengths.
		if (m.type == (int)MessageType.Attack || m.type == (int)MessageType.Skill || m.type == (int)MessageType.SuperSkill || m.type == (int)MessageType.DoubleAttack) { 
			msg = new Message(m.type, m.time / 100f, player, m.beforeV.Length);
		} else {
			msg = new Message(m.type, m.time / 100f, player, 1);
		}
		

		msg.target = ParseForTarget(m.target);
		
		TeldatiaDebug.Log("m.beforeV.Length : "+m.beforeV.Length);
		TeldatiaDebug.Log("msg.beforeV : "+msg.beforeV);

		for(int i = 0;i<m.beforeV.Length;i++){
			msg.beforeV[i] = ParseForBeforeV(m.beforeV[i]);
		}
		
		for(int i = 0;i<m.afterV.Length;i++){
			msg.afterV[i] = ParseForAfterV(m.afterV[i]);			
			// Death snapshots are forced to zero blood and dead, whatever was recorded.
			if (m.type == (int)MessageType.Die) { 
				msg.afterV[i].setBlood(0);
				msg.afterV[i].setIsDead(true);
			}
		}
		
		for(int i = 0; i < m.damage.Length; i++){
			msg.damage[i] = m.damage[i];
		}
		for(int i = 0; i < m.isHit.Length; i++){
			msg.isHit[i] = m.isHit[i];
		}
		for(int i = 0; i  < m.isBlock.Length; i++){
			msg.isBlock[i] = m.isBlock[i];
		}
		for(int i = 0; i < m.isCrit.Length; i++){
			msg.isCrit[i] = m.isCrit[i];
		}
		for(int i = 0; i < m.isDie.Length; i++){
			msg.isDie[i] = m.isDie[i];
		}
		msg.skillData = getskillData(m.skillData);
		msg.comboSkillData = getComboSkillData(m.playing.comboSkillData);
		return msg;
	}
	
	private MemberData ParseForPlayer (MemberDataForPresentation m)
	 {
		// Reuses and changes the live member rather than a copy. setPos ignores its argument and
		// recomputes the position from team and from the weight set just before it.
		MemberData player = teams[m.iTeamID][m.iWeight].memberData;
		player.setWeight(Convert.ToInt32(m.iWeight));
		player.setPos(Convert.ToInt32(m.iPos));
		// setBlood is virtual: on a Player it adds blood-jade and soul-card blood to iBlood.
		player.setBlood(m.iBlood);
		player.setActiveComboSkill(getComboSkillData(m.comboSkillData));
		return player;
	}
	private MemberData ParseForTarget (MemberDataForPresentation m)
	{
		// A fresh Player starts at position 0, so goForward places it exactly at the recorded
		// iPos; team id 0 maps to Player and any other id to Opponent.
		MemberData player = new Player();
		player.setTeam(m.iTeamID==0?Team.Player:Team.Opponent);
		
		player.setWeight(m.iWeight);
		player.goForward(m.iPos);
		player.setBlood(m.iBlood);
		player.setActiveComboSkill(getComboSkillData(m.comboSkillData));
		return player;
	}
	
	private MemberData ParseForBeforeV (MemberDataForPresentation m)
	{
	
		MemberData player = new Player();
		player.setTeam(m.iTeamID==0?Team.Player:Team.Opponent);
		player.setWeight(m.iWeight);
		player.goForward(m.iPos);
		player.setBlood(m.iBlood);
		player.setActiveComboSkill(getComboSkillData(m.comboSkillData));
		return player;
	}
	
	private MemberData ParseForAfterV (MemberDataForPresentation m)
	{
		MemberData player = new Player();
		player.setTeam(m.iTeamID==0?Team.Player:Team.Opponent);
		
		player.setWeight(m.iWeight);
		player.goForward(m.iPos);
		player.setBlood(m.iBlood);		
		player.setActiveComboSkill(getComboSkillData(m.comboSkillData));
		return player;
	}
	
	/// <summary>
	/// Scans every combo skill without stopping, so the last matching id wins; returns null when
	/// none matches.
	/// </summary>
	private ComboSkillData getComboSkillData(int ID)
	{
		IDataForLogic dataModule = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
		ComboSkillData _comboSkillData = null;
		ComboSkillData[] _comboSkillDatas =  dataModule.LoadSourceData<ComboSkillData>();
		foreach (ComboSkillData _comboSkill in _comboSkillDatas)
		{
			if(_comboSkill.comboSkillID == ID)
			{
				_comboSkillData = _comboSkill;
			}
			
		}
		return _comboSkillData;
	}
	
	private SkillData getskillData(int skill_ID)
	{		
		IDataForLogic dataModule = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
		SkillData[] _sKillDatas = dataModule.LoadSourceData<SkillData>();
		
		// Returns the first skill with this id, or null.
		SkillData skillData = _sKillDatas.Where( _Skill =>_Skill.skillID==skill_ID).FirstOrDefault();
		
		return skillData;
		
	}
}
