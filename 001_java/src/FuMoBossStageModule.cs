using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FuMoBossStageModule : StageModule {
	/// <summary>
	/// When isTest is set, InitData replaces this with a fixed packet. bossID, bossLv, battleNumber
	/// and winLose all come from it, and winLose 0 is treated as a victory.
	/// </summary>
	public FuMoChallengeResPacket packet = null;
	public bool isTest = false;
	protected FuMoBossData bossData;
	protected FuMoBaseValueData fuMoBaseValueData;
	protected Transform camera_root;

	private bool isVictory = false;
	private VIPData vipData;
	/// <summary>
	/// Set by SkipBattle. Run then leaves its frame loop and takes the result from packet.winLose
	/// instead of from the fight.
	/// </summary>
	private bool isSkipBattle = false;

	// The fighting UI messages this stage sends, under the eMsgCode numbers the fighting screens
	// (Evnenia_Fighting_StageControl, L_Fighting_3D) handle, with the payloads they read.
	private const int UPDATE_OPPONENT_BLOOD = (int)eMsgCode.FightingStageInit;          // (eStageType)
	private const int UPDATE_PLAYER_MEMBER_DATA = (int)eMsgCode.FightingButtonInit;     // the player's MemberData
	private const int INIT_SKILL_SWITCH = (int)eMsgCode.FightingStatusInit;             // every fighter's MemberData
	private const int POPUP_BATTLEUI_IS_PLAYING = (int)eMsgCode.FightingEnableUI;       // (bool)
	private const int POPUP_BATTLEUI_TOGGLE_SKILL = (int)eMsgCode.FightingManual;       // (bool)
	private const int POPUP_BATTLEUI_REELING = (int)eMsgCode.FightingManualVisible;     // (bool)
	private const int ENABLE_SKILL_BUTTON = (int)eMsgCode.FightingButtonEnabled;        // (team, bool)
	private const int ENABLE_PLAYER_BLOOD_BAR = (int)eMsgCode.FightingButtonGuideActive; // (team, bool)
	private const int ENABLE_BATTLE_SPEED_UP = (int)eMsgCode.FightingNormalVisible;     // (bool, float time scale)
	private const int UPDATE_OPPONENT_BQOSS_BLOOD = (int)eMsgCode.FightingFuMoHPBar;    // (float 0..1)
	private const int FUMO_SKIP = (int)eMsgCode.FightingFuMoSkipActive;                 // (bool)
	private const int DESTROY_WIN = (int)eMsgCode.FightingDestroy;
	private const int DESTROY_LOSE = (int)eMsgCode.FightingFail;
	/// <summary>
	/// Seconds counted down in Update, but only when vipData.fuMoSkip is 1. FUMO_SKIP is sent once,
	/// on the frame it crosses zero, because later frames fail the skipCountdown &gt; 0 check.
	/// </summary>
	private float skipCountdown = 15f;

	/// <summary>
	/// Loads the packet and then looks up the boss data, the base values for the boss's table at
	/// the packet level, the scene and the VIP data, in that order.
	/// </summary>
	protected override void InitData() {
		try
		{
			if (isTest)
			{
				packet = new FuMoChallengeResPacket() {
					winLose = 1,
					battleNumber = 11,
					items = new[] {
						new Item() {id = 500001, amount = 100},
						new Item() {id = 500003, amount = 200}
					},
					exp = 1100,
					damage = 4903,
					bossID = 990003,
					bossLv = 20,
					bossPreBlood = 50000,
				};
			}
			else
			{
				packet = GetFuMoChallengeResPacket();
			}

			fightingType = FightingType.FUMO;
			UNIT = 2f;
			int bossID = packet.bossID;
			bossData = GetFuMoBossData(bossID);
			// The base values row is selected by the boss's basedataTable together with the
			// packet's boss level.
			fuMoBaseValueData = GetFuMoBaseValueData(bossData.basedataTable, packet.bossLv);
			sceneData = bossData.sceneID2;
			vipData = dataCenter.vipService.GetVIPData();
		}
		catch(Exception)
		{
            // Logs each looked-up value along with null flags for whatever was assigned before the
            // failure. It does not rethrow.
            TeldatiaDebug.LogError("Is FuMoBoss InitData Error bossID : " + packet.bossID);
			TeldatiaDebug.LogError("Is FuMoBoss InitData Error basedataTable : " + bossData.basedataTable);
			TeldatiaDebug.LogError("Is FuMoBoss InitData Error bossLv : " + packet.bossLv);
			TeldatiaDebug.LogError("Is FuMoBoss InitData Error bossData is Null : " + (bossData == null));
			TeldatiaDebug.LogError("Is FuMoBoss InitData Error fuMoBaseValueData is Null : " + (fuMoBaseValueData == null));
			TeldatiaDebug.LogError("Is FuMoBoss InitData Error sceneData is Null : " + (sceneData == null));
			TeldatiaDebug.LogError("Is FuMoBoss InitData Error vipData is Null : " + (vipData == null));
		}
	}
	
	/// <summary>
	/// Waits for the base resources first and then for the boss model named in bossData.
	/// </summary>
	protected override IEnumerator LoadStageRes() {
		yield return StartCoroutine(base.LoadStageRes());
		yield return StartCoroutine(assetWork.Load(bossData.assetModel));
	}
	
	protected override void CreateMap() {
		map = assetWork.Instantiate(sceneData.assetScene, stageRoot, false);
	}
	
	/// <summary>
	/// Parents the camera to the map's camera_root with a zero local pose, so the clips that the
	/// PlayCamera methods play on camera_root move the camera. This needs map from CreateMap.
	/// </summary>
	protected override void CreateCamera3D() {
		base.CreateCamera3D();
		camera_root = map.transform.FindChild("camera_root");
		camera3D.transform.parent = camera_root;
		camera3D.transform.localPosition = Vector3.zero;
		camera3D.transform.localRotation = Quaternion.Euler(Vector3.zero);
	}
	
	/// <summary>
	/// cache[0] holds the player actors, one slot per battleArray entry. cache[1] holds the single
	/// boss actor built from the packet.
	/// </summary>
	protected override IEnumerator InitActors() {
		cache[0] = new Actor[battleArray().Length];
		yield return StartCoroutine(GetActors(battleArray(), cache[0], Team.Player));
		cache[1] = new Actor[1];
		yield return StartCoroutine(GetActor(packet, cache[1]));
		
		float minSize = bossData.minSize;
		float maxSize = bossData.maxSize;
		// Interpolates linearly between minSize and maxSize using a percent. Example: min 1, max 2
		// and scaleSize 50 give 0.5 * 1 + 1 = 1.5.
		float scaleSize = fuMoBaseValueData.scaleSize / 100f * (maxSize - minSize) + minSize;
		cache[1][0].transform.localScale = new Vector3(scaleSize, scaleSize, scaleSize);
	}
	
	protected override IEnumerator Run() {
		SetLoading(false);
		
		// Empty formation slots are null and are skipped.
		for (int i = 0; i < cache[0].Length; i++) {
			if (cache[0][i] == null) continue;
			Actor actor = cache[0][i];
			director.AddActor(actor);
		}

		director.AddActor(cache[1][0]);
		
		Transform boss_root = map.transform.FindChild("boss_root");
		// The boss is the first opponent actor. It is moved onto the map's boss_root and takes
		// that position and rotation.
		Actor boss = director.FindActors(Team.Opponent).FirstOrDefault();
		boss.transform.parent = boss_root;
		boss.transform.position = boss_root.position;
		boss.transform.rotation = boss_root.rotation;

		ModuleMessage(48);
		ModuleMessage(UPDATE_OPPONENT_BLOOD, new object[]{eStageType.BOSS});
		// The UI receives only the non-null member data.
		ModuleMessage(UPDATE_PLAYER_MEMBER_DATA, director.GetMemberDataArray(Team.Player).Where(x => x != null).ToArray());
		ModuleMessage(57, fuMoBaseValueData.level);
		ModuleMessage(POPUP_BATTLEUI_IS_PLAYING, true);
		ModuleMessage(ENABLE_SKILL_BUTTON, Team.Player, true);
		ModuleMessage(ENABLE_PLAYER_BLOOD_BAR, Team.Player, false);
		ModuleMessage(POPUP_BATTLEUI_REELING, false);
		
		float timeScale = GetFuMoTimeScale();
		// The speed-up control is enabled only when the time scale is above 1, and the scale
		// itself is sent with it.
		ModuleMessage(ENABLE_BATTLE_SPEED_UP, timeScale > 1f, timeScale);

		Actor monster = director.FindActors(Team.Opponent).First();

		// The intro camera clip, animation, sound and effect play only when the boss is at full
		// blood. The wait before the fight is 6 s in that case and 1 s otherwise.
		if (monster.memberData.getBlood() == monster.memberData.getMaxBlood()) {
		
			camera_root.animation.Play(sceneData.animCameraInto);

			monster.animation.Play(monster.data.animInto);
			PlaySE(monster.data.sndInto);
			
			if (monster.assetInto != null) {
				monster.assetInto.Play();
			}

			
		}


		yield return new WaitForSeconds(1f);

		// Each player is placed by its weight, at x = POS[weight][0] and z = POS[weight][1] * 1.5,
		// turned 90 degrees about y.
		foreach (Actor actor in director.FindActors(Team.Player)) {
			int weight = actor.memberData.getWeight();
			actor.transform.parent = stageRoot;
			actor.gameObject.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			actor.gameObject.transform.localPosition = new Vector3(POS[weight][0], 0, POS[weight][1] * 1.5f);
			actor.PlayAnimation(actor.data.animAlive);
		}

		yield return StartCoroutine(ShowSoulCardEffect(director.FindActors(Team.Player)));
		
		// director.fp gets packet.battleNumber through setRandom before the member arrays are set
		// and before passive skills and targeting are initialised.
		director.fp.setRandom(packet.battleNumber);
		director.fp.setPlayers(director.GetMemberDataArray(Team.Player));
		director.fp.setOpponents(director.GetMemberDataArray(Team.Opponent));
		director.fp.initPassiveSkill();
		director.fp.initTargeting();

		if (monster.memberData.getBlood() == monster.memberData.getMaxBlood()) {
			yield return new WaitForSeconds(6f);
		} else {
			yield return new WaitForSeconds(1f);
		}

		yield return StartCoroutine(InitFormationCoroutine());

		// Started by name so that StopCoroutine with the same string can stop it 2 s later. Unity
		// stops only coroutines that were started by name this way.
		StartCoroutine("PlayWalkSound");

		foreach (Actor actor in director.FindActors(Team.Player)) {
			actor.Run(12f, 2f);
		}

		yield return new WaitForSeconds(2f);
		StopCoroutine("PlayWalkSound");
		
		foreach (Actor actor in director.actors) {
			actor.isToward = false;
		}
		
		ModuleMessage(POPUP_BATTLEUI_TOGGLE_SKILL, true);
		
		ModuleMessage(UPDATE_PLAYER_MEMBER_DATA, director.fp.players.Where(x => x != null).ToArray());
		
		ModuleMessage(INIT_SKILL_SWITCH, director.actors.Where(x => x != null).Select(x => x.memberData).ToArray());
		
		director.Play();
		
		// Advances the director by the frame delta until isContinue returns false. The skip flag
		// is checked first, so a skip stops stepping on the next frame.
		while (director.isContinue()) {
			if (isSkipBattle) break;
			director.Update(Time.deltaTime);
			yield return null;
		}
		
		// If the local winner differs from packet.winLose, the mismatch is only logged. The local
		// result still drives the sound, animations and grayscale that follow.
		if (isSkipBattle) {
			isVictory = (packet.winLose == 0);
		} else {
			isVictory = (director.fp.getWinTeam() == Team.Player);
		}
		
		if (isVictory != (packet.winLose == 0)) {
			TeldatiaDebug.LogError("[戰鬥結果不相符]" + TeldatiaDebug.ToString(packet));
		}
		
		ModuleMessage(POPUP_BATTLEUI_IS_PLAYING, false);
		StopBGM();
		PlaySE(isVictory ? "se_ui_win" : "se_ui_lost");
		
		// On a skipped win, the boss death animation is played here because the loop stopped
		// early. Dead players get no victory animation.
		if (isVictory) {
			if (isSkipBattle) {
				Actor opponent = director.FindActors(Team.Opponent).FirstOrDefault();
				opponent.PlayAnimation(opponent.data.animDie);
			}

			foreach (Actor player in director.FindActors(Team.Player)) {
				if (player.memberData.getIsDead()) continue;
				player.PlayAnimation(player.data.animVictory);
				player.animation.Stop(player.data.animRun);
				PlaySE(player.data.sndVictory);
			}
		} else if (isSkipBattle) {
			// On a skipped loss, every player plays its death animation, whether or not it died in
			// the fight.
			foreach (Actor player in director.FindActors(Team.Player)) {
				player.animation.Stop(player.data.animIdle);
				player.PlayAnimation(player.data.animDie);
			}
		}

		// The grayscale effect is turned on only for a loss, and only if the camera has the
		// component.
		if (isVictory == false) {
			GrayscaleEffect ge = camera3D.GetComponent<GrayscaleEffect>();
			if (ge != null) {
				ge.enabled = true;
			}
		}
		
		yield return new WaitForSeconds((isVictory ? 1.5f : 1.5f));
		
		ModuleMessage(isVictory ? DESTROY_WIN : DESTROY_LOSE);

		// The reply arrives as ENCOUNTER_FUMO_RESPONSE in MessageHandler. That handler closes the
		// loading dialog shown below and then calls Report.
		commandSystem.Execute(typeof(FuMoEncounterCommand).ToString(), fuMoBossChallenged);

		NpcChatData tipsData = dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 2);
		string tipsText = tipsData == null ? string.Empty : tipsData.context;
		GetDialogController().ShowLoading(tipsText);

	}
	
	
	/// <summary>
	/// Opens the result UI and removes the stage module, which ends this stage.
	/// </summary>
	private void Report(bool isVictory) {
		TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_FuMo_Result).ToString());
		TeldatiaModuleManager.Instance.RemoveModule<StageModule>();
	}
	
	/// <summary>
	/// Any exception thrown here is logged and also disconnects the network module.
	/// </summary>
	private void Update() {
		try
		{
			base.Update();
			
			if(director.fp.opponents != null && director.fp.opponents[0] != null)
			{
				// Sends the first opponent's blood as a ratio every frame. Example: 2500 / 10000
				// gives 0.25.
				float nowPercent = (float)director.fp.opponents[0].getBlood() / ((float)director.fp.opponents[0].getMaxBlood() * 1f);
				ModuleMessage(UPDATE_OPPONENT_BQOSS_BLOOD,nowPercent);
			}

			if (vipData.fuMoSkip == 1 && skipCountdown > 0) {
				skipCountdown -= Time.deltaTime;
				if (skipCountdown <= 0) {
					ModuleMessage(FUMO_SKIP, true);
				}
			}
		}
		catch (Exception ex)
		{
			TeldatiaDebug.LogError("FuMoBossStageModule_ERROR:" + ex.ToString());
			networkModule.Disconnect();
		}
	}

	/// <summary>
	/// Rewinds the named clip and sets its speed to length / time so that it finishes in time
	/// seconds. Example: a 2 s clip with time 0.5 plays at speed 4.
	/// </summary>
	public override void PlayCameraAttackAnimation(int n, float time) {
		string name = sceneData.animCameraAttack[n];
		float speed = camera_root.animation[name].length / time;
		camera_root.animation[name].time = 0f;
		camera_root.animation[name].speed = speed;
		camera_root.animation.Play(name);
	}
	
	public override void PlayCameraSPAttackAnimation (float time)
	{
		string name = sceneData.animCameraSPAttack;
		float speed = camera_root.animation[name].length / time;
		camera_root.animation[name].time = 0f;
		camera_root.animation[name].speed = speed;
		camera_root.animation.Play(name);
	}
	
	/// <summary>
	/// Rewinds the die clip but leaves its speed unchanged.
	/// </summary>
	public override void PlayCameraDieAnimation () {
		string name = sceneData.animCameraDie;
		camera_root.animation[name].time = 0f;
		camera_root.animation.Play(name);
	}
	
	/// <summary>
	/// The base handler runs first, and then this stage's own message is handled.
	/// </summary>
	public override void MessageHandler(int iMsgCode, string iSender, params object[] iObject)
	{
		base.MessageHandler(iMsgCode, iSender, iObject);
		
		switch(iMsgCode)
		{
		// Stores the returned boss struct and then reports, using the isVictory value that Run
		// set.
		case PlayModule.IO_MessageCore.ENCOUNTER_FUMO_RESPONSE:
			FuMoEncounterResPacket result = (FuMoEncounterResPacket) iObject[0];
			theBattleTempBossStruct = result.fuMoBossStruct;
			GetDialogController().CloseLoading();
			Report(isVictory);
			break;
		}
	}

	/// <summary>
	/// Shows loading, detaches the director from MsgCenter and raises the flag that the Run loop
	/// checks.
	/// </summary>
	public void SkipBattle () {
		SetLoading(true);
		MsgCenter.removeDelegate(director);
		isSkipBattle = true;
	}
}
