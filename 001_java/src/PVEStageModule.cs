/*
 * Runs a story battle stage as a chain of Unity coroutines. InitData reads the section's settings,
 * and InitActors loads the player team into cache[0]. InitActors then starts a background load of
 * four enemy groups into cache[1..4], and Run waits for it through isLoadedEnemies. Run plays the
 * opening dialogue and sets up the team and UI. Each round it walks the team forward and calls
 * Battle, which places that round's enemies, hands out chests, steps the director until combat
 * ends, then revives and heals the team. FinishStage works out victory from roundNum, and Report
 * either sends the result to the server or builds it from cached multi-force data, while UI
 * messages set bits in the shared state flags that WaitForSignal polls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using P31RestKit;

/// <summary>
/// Story stage driver: roundNum counts rounds from 1 and is compared against roundCount both to end
/// the round loop and to decide victory.
/// </summary>
public class PVEStageModule : StageModule
{
    public StoryRequestPacket storyRequestPacket;
    public StoryResponsePacket storyResponsePacket;
    /// <summary>
    /// Set from the IsSkipDialogue message; when true it ends the current dialogue after the
    /// current line and also releases any WaitForSignal wait; Dialogue clears it again.
    /// </summary>
    public bool m_isSkipDialogue = false;
    private SectionData sectionData;
    private bool isFirstLaunch;
    /// <summary>
    /// Overwritten in InitData; when true, Dialogue returns at once for every node.
    /// </summary>
    public bool isSkipDialogue = true;
    /// <summary>
    /// Enemy loading, GetEnemyGroup and DistributeChest handle rounds 1 to 4 only, and Battle's
    /// boss music checks for round 4 directly rather than this field.
    /// </summary>
    protected int roundCount = 4;
    /// <summary>
    /// After Run's loop this equals roundCount + 1 only if every round was won; a lost round leaves
    /// it at that round's number.
    /// </summary>
    protected int roundNum = 1;
    /// <summary>
    /// Starts true and is false only while InitEnemies is loading.
    /// </summary>
    protected bool isLoadedEnemies = true;

    protected override void InitData()
    {
        fightingType = FightingType.PVE;
        UNIT = 2f;
        storyRequestPacket = GetStoryRequestPacket();
        storyResponsePacket = GetStoryResponsePacket();
        sectionData = GetSectionData(storyRequestPacket.sectionID);
        // Section states 0 and 1 count as a first launch.
        isFirstLaunch = sectionData.sectionState == 0 || sectionData.sectionState == 1;
        // Dialogue plays on a first launch or when isDialogueForever is set, e.g. section state 2
        // with isDialogueForever false skips all dialogue.
        isSkipDialogue = !isFirstLaunch && !isDialogueForever;
        sceneData = sectionData.sceneID;
        // Gathers the item IDs of every reward row matching any of the four reward slots; null
        // slots add nothing.
        RewardData[] allReward = dataCenter.LoadSourceData<RewardData>();
        List<int> sectionRewards = new List<int>();
        if (sectionData.rewardID1 != null)
            sectionRewards.AddRange(allReward.Where(x => x.rewardID == sectionData.rewardID1.rewardID).Select(x => x.rewardItemID).ToList());
        if (sectionData.rewardID2 != null)
            sectionRewards.AddRange(allReward.Where(x => x.rewardID == sectionData.rewardID2.rewardID).Select(x => x.rewardItemID).ToList());
        if (sectionData.rewardID3 != null)
            sectionRewards.AddRange(allReward.Where(x => x.rewardID == sectionData.rewardID3.rewardID).Select(x => x.rewardItemID).ToList());
        if (sectionData.rewardID4 != null)
            sectionRewards.AddRange(allReward.Where(x => x.rewardID == sectionData.rewardID4.rewardID).Select(x => x.rewardItemID).ToList());
        // Enables soul stone absorbing only when item 500003 is among the section's reward items.
        isAbsorbSoulStone = sectionRewards.Contains(500003);
    }

    protected override IEnumerator LoadStageRes()
    {
        // Base stage resources load first, then the boss music, which Battle may play in round 4.
        yield return StartCoroutine(base.LoadStageRes());
        yield return StartCoroutine(assetWork.Load(sectionData.sndBossBGM));
    }

    protected override void CreateMap()
    {
        // The map is parented under stageRoot and reset to its origin, the same root the actors
        // are later attached to.
        map = assetWork.Instantiate(sectionData.sceneID.assetScene, stageRoot, false);
        map.transform.localPosition = Vector3.zero;
    }

    protected override void CreateCamera3D()
    {
        base.CreateCamera3D();
        // The stage camera script is given the director.
        camera3D.GetComponent<Camera3DScript>().director = director;
    }

    protected override IEnumerator InitActors()
    {
        Partner[] partners = battleArray();

        // cache[0] holds the player actors indexed by formation slot; a slot may stay null.
        cache[0] = new Actor[partners.Length];
        yield return StartCoroutine(GetActors(partners, cache[0], Team.Player));

        // Started without yield, so InitActors finishes before the enemies are loaded; Run later
        // polls isLoadedEnemies before the first round.
        StartCoroutine(InitEnemies());
    }

    private IEnumerator InitEnemies()
    {
        isLoadedEnemies = false;

        // Loads round i's enemy group into cache[i], one group after another.
        for (int i = 1; i <= 4; ++i)
        {
            int[] enemyIDs = GetEnemyIDs(GetEnemyGroup(i));
            cache[i] = new Actor[enemyIDs.Length];
            yield return StartCoroutine(GetActors(enemyIDs, cache[i]));
        }

        isLoadedEnemies = true;
    }

    protected override IEnumerator Run()
    {
        camera3D.GetComponent<Camera3DScript>().SetOffset(true);
        SetLoading(false);

        // This local is always false, so only a multi-force game takes the early exit.
        bool isUseDefine_Fighting_OFF = false;// 默认方式不关闭战斗;
        //是否是多人模式
        IDataForLogic _dcForLogic = ((TeldatiaModuleManager.Instance.FindModule<GUIModule>() as GUIModule).dataCenter as IDataForLogic);
        bool isMultiForceGame = _dcForLogic.CurrentPVEType == PVEType.MultiForce;

        if (isUseDefine_Fighting_OFF || isMultiForceGame)
        {
            // One frame passes, then the stage is reported as won with no battle played.
            yield return null;
            Report(true);
            yield break;
        }
        // Node 0 is the opening dialogue; round r uses node 2r-1 before its battle and 2r after a
        // win, e.g. round 3 uses nodes 5 and 6.
        yield return StartCoroutine(Dialogue(storyRequestPacket.chapterID, storyRequestPacket.sectionID, 0));

        for (int i = 0; i < cache[0].Length; i++)
        {
            // Skipping a null slot keeps i, so each actor's position still comes from its own
            // slot's POS entry.
            if (cache[0][i] == null) continue; // Empty Slot
            Actor actor = cache[0][i];
            actor.transform.parent = stageRoot;
            actor.gameObject.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
            // The z offset is scaled by 1.5, the same lane spacing Battle uses for enemies.
            actor.gameObject.transform.localPosition = new Vector3(POS[i][0], 0f, POS[i][1] * 1.5f);
            director.AddActor(actor);
        }

        foreach (Actor actor in director.FindActors(Team.Player))
            actor.PlayAnimation(actor.data.animAlive);

        ShowTitle();
        yield return StartCoroutine(Idle(1f));

        Actor[] tempActors = director.FindActors(Team.Player);
        yield return StartCoroutine(ShowSoulCardEffect(tempActors));
        // Kept parallel to tempActors with nulls in place: setPlayers receives the full array,
        // while the team view gets only the non-null entries.
        MemberData[] tempMemberData = new MemberData[tempActors.Length];
        for (int i = 0; i < tempActors.Length; i++)
        {
            tempMemberData[i] = tempActors[i] == null ? null : tempActors[i].memberData;
        }
        // 刷新左下角的队伍视图
        ModuleMessage((int)eMsgCode.FightingTeamInit
                        , (object[])tempMemberData.Where(x => x != null).ToArray());
        // 显示跳过按钮
        ModuleMessage((int)eMsgCode.ShowSkipBtn, new object[] { Team.Player });
        // 刷新转生卡效果
        ModuleMessage((int)eMsgCode.SoulCardEffectInit
                        , (object[])director.actors.Where(x => x != null)
                                                .Select(x => x.memberData)
                                                .ToArray());
        // Seeds the fight logic's random generator before the passive skills are initialised
        // below.
        SetSeed();

        director.fp.setPlayers(tempMemberData);
        // No opponents exist until Battle sets each round's group.
        director.fp.setOpponents(new MemberData[0]);
        bool hasPassiveSkill = director.fp.initPassiveSkill();
        bool hasFormation = HasFormation();
        // Waits 2.5 s with passive skills and no formation, 1.5 s with both, and 0.5 s without
        // passive skills.
        yield return new WaitForSeconds(hasPassiveSkill ? (hasFormation ? 1.5f : 2.5f) : 0.5f);
        // 阵图出现效果
        yield return StartCoroutine(InitFormationCoroutine());

        ModuleMessage((int)eMsgCode.FightingRoundInit, (object)eStageType.PVE);
        // hasUI && true is just hasUI.
        ModuleMessage((int)eMsgCode.FightingState, hasUI && true);
        ModuleMessage((int)eMsgCode.FightingSkillState, Team.Player, true);
        ModuleMessage((int)eMsgCode.FightingManual, (object)isManual);
        float timeScale = GetTimeScale();
        // The speed indicator is shown only when the time scale is above 1.
        ModuleMessage((int)eMsgCode.FightingTimeState, hasUI && timeScale > 1f, timeScale);
        OnAfterUI();

        while (!isLoadedEnemies) yield return null;

        // Runs rounds 1 to roundCount and stops early when the opponent team wins.
        while (roundNum < roundCount + 1)
        {
            Actor actor1 = director.FindActors(Team.Player).First();

            if (roundNum > 1)
            {
                // Regroups the team: the target starts 8 past the first actor's X and drops by one
                // per actor, and each actor gets the offset from its own X. For example, actors at
                // X=10 and X=7 get offsets 8 and 10.
                int dest = (int)(actor1.X + 8f);
                foreach (Actor actor in director.FindActors(Team.Player))
                {
                    actor.Run(dest - (int)actor.X, 1f);
                    --dest;
                }

                yield return new WaitForSeconds(1f);
            }
            ShowFightingTimeTip();
            // Started by name so the StopCoroutine call by name below can end it after the
            // one-second walk.
            StartCoroutine("PlayWalkSound");

            foreach (Actor actor in director.FindActors(Team.Player))
                actor.Run(8f, 1f);

            yield return new WaitForSeconds(1f);
            StopCoroutine("PlayWalkSound");

            // Hides the round banner shown by ShowFightingTimeTip.
            ModuleMessage((int)eMsgCode.ScreenBlock, false, string.Empty);
            yield return StartCoroutine(Dialogue(storyRequestPacket.chapterID, storyRequestPacket.sectionID, roundNum * 2 - 1));
            // The battle camera view is set once, on entering the first round.
            if (roundNum == 1)
            {
                camera3D.GetComponent<Camera3DScript>().fovType = (int)Camera3DScript.FOV.battle;
                camera3D.GetComponent<Camera3DScript>().SetOffset(false);
            }

            yield return StartCoroutine(Battle());
            // Only an opponent win ends the loop; any other result moves on to the next round.
            if (director.fp.getWinTeam() == Team.Opponent) break;

            roundNum++;
        }

        yield return StartCoroutine(FinishStage());
    }

    protected virtual IEnumerator FinishStage()
    {
        SetTimeScale(1f);
        // Victory means the loop ran past the last round, e.g. roundNum 5 with roundCount 4; a
        // loss in round 2 leaves roundNum at 2.
        bool isVictory = roundNum == roundCount + 1;

        ModuleMessage((int)eMsgCode.FightingState, false);
        if (!isVictory)
        {
            // Grayscale
            GrayscaleEffect ge = camera3D.GetComponent<GrayscaleEffect>();
            // The grayscale effect is optional on the camera and is only turned on for a loss.
            if (ge != null) ge.enabled = true;
        }

        camera3D.GetComponent<Camera3DScript>().fovType = (int)Camera3DScript.FOV.partner;
        camera3D.GetComponent<Camera3DScript>().SetOffset(true);
        StopBGM();

        CameraShake cs = (CameraShake)Camera.main.GetComponent<CameraShake>();
        cs.StopShakingTheCamera();

        PlaySE(isVictory ? "se_ui_win" : "se_ui_lost");

        if (isVictory)
        {
            foreach (Actor actor in director.FindActors(Team.Player))
            {
                actor.isToward = false;
                // Turns each actor 150 degrees from its current facing for the victory pose.
                actor.transform.Rotate(new Vector3(0f, 150f, 0f));
                actor.PlayAnimation(actor.data.animVictory);
                ((Actor)actor).animation.Stop(actor.data.animRun);
                PlaySE(actor.data.sndVictory);
            }
        }

        // Waits 3 s after a win or 2.5 s after a loss, then another 1.5 s after the result message
        // before reporting.
        yield return new WaitForSeconds(isVictory ? 3f : 2.5f);
        ModuleMessage((int)eMsgCode.FightingState, false);
        ModuleMessage((int)(isVictory ? eMsgCode.StageMainVictory : eMsgCode.StageMainDie));

        yield return new WaitForSeconds(1.5f);

        Report(isVictory);
    }

    protected virtual void Report(bool isVictory)
    {
        // The data center's PVE type chooses between a local result and a server round trip.
        if (dataCenter.CurrentPVEType == PVEType.MultiForce)
            PVE_MultiForce(isVictory);
        else
            PVE_Normal(isVictory);
    }

    private void PVE_MultiForce(bool isVictory)
    {
        // Multi-force results come from the cached multi request packet, so no packet is sent
        // here.
        IDataForGUI _cache = (TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForGUI);
        SetLoading(false);
        StoryResultRequestResPacket packet =
            new StoryResultRequestResPacket()
            {
                equips_data = _cache.storyMulitRequestResPacket.equips_data,
                items_data = _cache.storyMulitRequestResPacket.items_data,
                sectionID = _cache.storyRequestPacket.sectionID,
                soulCards_data = _cache.storyMulitRequestResPacket.soulCards_data,
                newEvent = _cache.storyMulitRequestResPacket.newEvent,
            };
        // input
        SetStoryResultRequestResPacket(packet);
        SetBattleResultData(
            packet.sectionID
            , packet.equips_data
            , packet.items_data
            , packet.soulCards_data
            , isVictory
            , 0
            , packet.newEvent);

        newFunctionEvent = packet.newEvent;
        // Opens the result screen, then removes this stage module.
        commandSystem.Execute(typeof(UI_TianMing_Result).ToString());
        TeldatiaModuleManager.Instance.RemoveModule<StageModule>();

        //开启黑屏
        ICameraEffectModule cameraEffect = (TeldatiaModuleManager.Instance.FindModule<CameraEffectModule>() as ICameraEffectModule);
        // Turns on the screen fade after the stage is removed.
        cameraEffect.SetFadActive(true);
    }

    private void PVE_Normal(bool isVictory)
    {
        // Loading stays shown until the result response arrives.
        SetLoading(true);

        StoryResultRequestPacket requestPacket =
            new StoryResultRequestPacket()
            {
                battleID = storyResponsePacket.battleID,
                winlose = (byte)(isVictory ? 0 : 1),
            };

        // The handler is registered before the request is sent, so the response cannot arrive
        // unhandled.
        networkModule.AddPacketHandler(
            PacketType.StoryResultRequestResPacket,
            iPacket =>
            {
                // Any exception while applying the result is logged and drops the network
                // connection.
                try
                {
                    SetLoading(false);
                    StoryResultRequestResPacket packet = (StoryResultRequestResPacket)iPacket;
                    SetStoryResultRequestResPacket(packet);
                    SetBattleResultData(
                        packet.sectionID
                    , packet.equips_data
                    , packet.items_data
                    , packet.soulCards_data
                    , isVictory
                    , 0
                    , packet.newEvent);
                    newFunctionEvent = packet.newEvent;
                    commandSystem.Execute(typeof(UI_TianMing_Result).ToString());
                    TeldatiaModuleManager.Instance.RemoveModule<StageModule>();
                }
                catch (Exception error)
                {
                    TeldatiaDebug.LogError(error.ToString());
                    networkModule.Disconnect();
                }
            }, 1);
        networkModule.SendPacket(requestPacket);
    }

    /// <summary>
    /// Returns true if any player actor was dead. Every player actor, dead or not, gets its float
    /// text cleared, its death flag reset, its facing set to +X and its idle animation played.
    /// </summary>
    private bool Revive()
    {
        bool isRevive = false;

        // 遍历角色
        foreach (Actor actor in director.FindActors(Team.Player))
        {
            if (actor.IsDie)
            {
                actor.Alive();
                PlaySE(actor.data.sndRevive);
                isRevive = true;
                //　看破技能
                ModuleMessage(
                    (int)eMsgCode.Attack_SeeThroughSkill
                    , actor.memberData.getTeam_id()
                    , actor.memberData.getWeight());
            }
            actor.ClearFloatTextQueue();
            actor.IsDie = false;
            actor.gameObject.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
            actor.PlayAnimation(actor.data.animIdle);
        }
        return isRevive;
    }

    private void LeaveChest()
    {
        // Takes every ChestScript in the scene and plays the pickup sound only if there is at
        // least one.
        ChestScript[] chests = FindObjectsOfType(typeof(ChestScript)) as ChestScript[];
        foreach (var chest in chests)
            chest.Out();

        if (chests.Length > 0)
            PlaySE("se_ui_pickup");
    }

    /// <summary>
    /// Maps round 1 to 4 to the section's enemy group slot; any other value gives 0.
    /// </summary>
    private int GetEnemyGroup(int i)
    {
        switch (i)
        {
            case 1:
                return sectionData.enemyGroupID1.enemyGroupID;
            case 2:
                return sectionData.enemyGroupID2.enemyGroupID;
            case 3:
                return sectionData.enemyGroupID3.enemyGroupID;
            case 4:
                return sectionData.enemyGroupID4.enemyGroupID;
            default:
                return 0;
        }
    }

    protected IEnumerator Battle()
    {
        // The boss music replaces the stage music only in round 4, and only when its asset is
        // valid.
        if (AssetWork.IsValid(sectionData.sndBossBGM) && roundNum == 4)
        {
            StopBGM();
            PlayBGM(sectionData.sndBossBGM, false);
        }

        // Round groups were loaded into cache[roundNum] by InitEnemies; opponents are given to the
        // fight logic in slot order with nulls kept.
        Actor[] enemyActors = cache[roundNum];
        MemberData[] enemies = new MemberData[enemyActors.Length];
        for (int i = 0; i < enemies.Length; i++)
        {
            enemies[i] = enemyActors[i] == null ? null : enemyActors[i].memberData;
        }
        director.fp.setOpponents(enemies);

        // 创建新的actors数组, 并创建actors
        director.reset(); // 因为角色替换了，所有前一轮的战斗角色信息都需要重置,并清场
        director.fp.initTargeting();// 初始化目标选择器，用于普通攻击的目标选择

        // Enemy x is the first player's X plus their logic position gap times UNIT, rounded down,
        // plus 3. For example, with X 20, player position 0, enemy position 3 and UNIT 2, this
        // gives 20 + 6 + 3 = 29.
        int x0 = (int)director.FindActors(Team.Player).First().X;
        int xr0 = director.fp.players[0].getPos();
        for (int i = 0; i < director.fp.opponents.Length; i++)
        {
            if (enemyActors[i] == null) continue; // Empty Slot
            int x = x0 + Mathf.FloorToInt((director.fp.opponents[i].getPos() - xr0) * UNIT) + 3;
            // Slot 0 takes the centre lane, odd slots lane -1 and even slots lane 1, e.g. slots 1,
            // 2, 3 go to -1, 1, -1.
            int y = i == 0 ? 0 : i % 2 == 0 ? 1 : -1;

            Actor actor = cache[roundNum][i];
            actor.transform.parent = stageRoot;
            // Team 0 faces +X and any other team faces -X.
            actor.transform.rotation = Quaternion.Euler(0f, actor.team_id == 0 ? 90 : -90, 0f);
            actor.transform.localPosition = new Vector3(x, 0f, y * 1.5f);
            director.AddActor(actor);
        }

        // Runs after the enemies are added, because chests are attached by finding each opponent's
        // actor in the director.
        DistributeChest();
        ModuleMessage((int)eMsgCode.FightingTeamInit,
                      (object[])director.fp.players.Where(x =>  x != null).ToArray());
        // 刷新转生卡效果
        ModuleMessage((int)eMsgCode.SoulCardEffectInit
                        , (object[])director.actors.Where(x => x != null)
                                                   .Select(x => x.memberData)
                                                   .ToArray());
        // Battle Start!
        director.Play();

        // Subclass hook called with the round number before combat starts.
        BeforeBattleHandler(roundNum);

        // The director is stepped once per frame with the frame's delta time until the combat
        // check says to stop.
        while (IsCombatContinue())
        {
            director.Update(Time.deltaTime);

            yield return null;
        }

        yield return StartCoroutine(IdleAfterBattle());

        // Exit combat
        foreach (Actor actor in director.actors)
        {
            // Stops the dizzy animation and clears queued darts on every actor, and sends a
            // message with each actor's team and weight.
            actor.animation.Stop(actor.data.animGiddy);
            actor.ClearDartQueue();
            TeldatiaModuleManager.Instance.SendMessage(this.GetType().Name
                                    , (int)eMsgCode.SoulCardEffectFooledInit
                                    , actor.memberData.getTeam_id()
                                    , actor.memberData.getWeight());
        }

        // Victory
        if ((int)director.fp.getWinTeam() == (int)Team.Player)
        {
            yield return StartCoroutine(Dialogue(storyRequestPacket.chapterID
                                                    , storyRequestPacket.sectionID
                                                    , roundNum * 2));

            // 并将已死亡的敌人移除
            RemoveOpponentsAfterCombat();
            // Revival happens after the victory dialogue and after the opponents are removed.
            if (Revive())
            {
                PlaySE("se_revive");
                yield return new WaitForSeconds(2.5f);
            }

            // Healing happens only between rounds, not after the last one. The heal is the smaller
            // of the missing HP and the halfTimeHealing percent of max HP. For example, max 1000,
            // current 400 and 30 percent gives min(600, 300) = 300.
            if (roundNum < roundCount)
            {
                foreach (Actor actor in director.FindActors(Team.Player))
                {
                    int dhp = actor.memberData.getMaxBlood() - actor.memberData.getBlood();
                    int max = actor.memberData.getMaxBlood() * actor.memberData.partner.mDetail.halfTimeHealing / 100;
                    int hp = Mathf.Min(dhp, max);
                    actor.memberData.addBlood(hp);
                    actor.ShowFloatText(FloatText.eType.WeHeal, hp, max);
                }
            }

            // Chests dropped by the beaten enemies are collected.
            LeaveChest();
        }
    }

    // 战斗后 「敌人」离开战场
    protected virtual void RemoveOpponentsAfterCombat()
    {
        Actor[] ops = director.FindActors(Team.Opponent);
        foreach (var actor in ops)
        {
            director.RemoveActor(actor);
        }
    }

    protected virtual bool IsCombatContinue()
    {
        // Subclasses may override when combat ends; the default asks the director.
        return director.isContinue();
    }

    private void DistributeChest()
    {
        // A round outside 1 to 4 keeps the empty array, so no chests are handed out.
        ItemStruct[] chests = new ItemStruct[0];
        switch (roundNum)
        {
            case 1:
                chests = storyResponsePacket.battle1_items;
                break;
            case 2:
                chests = storyResponsePacket.battle2_items;
                break;
            case 3:
                chests = storyResponsePacket.battle3_items;
                break;
            case 4:
                chests = storyResponsePacket.battle4_items;
                break;
        }

        MemberData[] opponents = director.fp.opponents.Where(x => x != null).ToArray();

        // Five random pairwise swaps shuffle the opponent order so chests land on different
        // enemies each run. Empty slots are left out, and a round with no opponents gets no
        // chests.
        for (int i = 0; opponents.Length > 0 && i < 5; i++)
        {
            int rnd1 = UnityEngine.Random.Range(0, opponents.Length);
            int rnd2 = UnityEngine.Random.Range(0, opponents.Length);
            MemberData tmp = opponents[rnd1];
            opponents[rnd1] = opponents[rnd2];
            opponents[rnd2] = tmp;
        }

        // Chests wrap around the shuffled opponents: 7 chests over 3 opponents gives 3, 2 and 2
        // chests.
        for (int i = 0; opponents.Length > 0 && i < chests.Length; i++)
            director.FindActor(opponents[i % opponents.Length]).itemStructs.Add(chests[i]);
    }

    public IEnumerator Dialogue(int chapterID, int sectionID, int nodeID)
    {
        // With dialogue skipped for the stage, no UI or time scale changes happen.
        if (isSkipDialogue) yield break;

        int chat_id = GetSectionData(sectionID).chatID;

        // This is a deferred query, so each Count and ElementAt call below runs it again.
        IEnumerable<Chat> chats = LoadSourceData<Chat>().Where(x => x.chat_id == chat_id && x.node_id == nodeID);
        if (chats.Count() == 0) yield break;

        yield return StartCoroutine(Idle(0f));

        // Dialogue plays at normal speed, and the previous time scale is restored at the end.
        float timeScale = Time.timeScale;
        SetTimeScale(1f);
        ModuleMessage((int)eMsgCode.FightingState, false);
        commandSystem.Execute(UI_CommandEnum.UI_Fighting_StoryApporach.ToString());
        // Waits until the chat UI reports ready with a FightingChatReady message.
        yield return StartCoroutine(WaitForSignal(eState.ChatReady));

        for (int i = 0; i < chats.Count(); i++)
        {
            ModuleMessage((int)eMsgCode.StageMainTellStoty, chats.ElementAt(i));
            yield return StartCoroutine(WaitForSignal(eState.StageStoryNext));

            // The skip flag is used up here: the remaining lines are dropped and the default stage
            // music is restored.
            if (m_isSkipDialogue)
            {
                m_isSkipDialogue = false;
                PlaySceneDefaultBGM();
                break;
            }
        }
        commandSystem.Execute(UI_CommandEnum.UI_Fighting_StoryExit.ToString());
        // Node 8 is round 4's after-battle dialogue under four rounds, so the fighting UI is not
        // brought back after it.
        if (nodeID < 8)
        {
            ModuleMessage((int)eMsgCode.FightingState, hasUI && true);
        }
        SetTimeScale(timeScale);
        yield return null;
    }

    /// <summary>
    /// Chat and init messages OR their bits into state, which WaitForSignal and RequestInitStage
    /// poll.
    /// </summary>
    public override void MessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        switch ((eMsgCode)iMsgCode)
        {
            case eMsgCode.StagePlayerInitEnd:
                state |= eState.StagePlayerInit;
                break;
            case eMsgCode.StageOpponentInitEnd:
                state |= eState.StageOpponentInit;
                break;
            case eMsgCode.FightingChatNext:
                state |= eState.StageStoryNext;
                break;
            case eMsgCode.FightingChatReady:
                state |= eState.ChatReady;
                break;
            case eMsgCode.FightingManual:
                isManual = (bool)iObject[0];
                // The fight logic runs on auto exactly when manual control is off.
                director.fp.isAuto = !isManual;
                OnManualCallback();
                break;
            case eMsgCode.FightingEnergyFull:
                break;
            case eMsgCode.CollectNewCard:
                dataCenter.GetDialogController().ShowAnimaEffect(AnimationEffectType.NewCardTake);
                break;
            case eMsgCode.CollectNewComboSkill:
                dataCenter.GetDialogController().ShowAnimaEffect(AnimationEffectType.NewComboSkillTake);
                break;
            case eMsgCode.IsSkipDialogue:
                m_isSkipDialogue = (bool)iObject[0];
                break;
            default:
                break;
        }
    }

    protected IEnumerator RequestInitStage()
    {
        // Clears StagePlayerInit before sending the team, so that a later StagePlayerInitEnd
        // message sets it again.
        state &= ~eState.StagePlayerInit;
        Actor[] team = director[Team.Player];

        ModuleMessage((int)eMsgCode.FightingTeamInit, team, 0);

        while ((state & eState.StagePlayerInit) == eState.StagePlayerInit)
            yield return null;
    }

    private IEnumerator WaitForSignal(eState bit)
    {
		// Clears the bit, then waits until MessageHandle sets it again or dialogue skipping is
		// requested. The bit is set again on exit, even when the wait ended by skipping.
		state &= ~bit;

        while ((state & bit) != bit && !m_isSkipDialogue)
            yield return null;

        state |= bit;
    }

    protected void ShowTitle()
    {
        ModuleMessage((int)eMsgCode.FightingTitle, sectionData.chapterID.name, sectionData.sectionName);
        ModuleMessage((int)eMsgCode.FightingLocation, sectionData.dynasty, sectionData.region);
    }

    public override void SlowMotion(Team team)
    {
        // Slow motion applies only in the final round and only for the player team.
        if (roundNum == roundCount && team == Team.Player)
        {
            SetTimeScale(0.4f);
        }
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    /// <summary>
    /// Empty hook that subclasses can override for work before each round's combat loop.
    /// </summary>
    protected virtual void BeforeBattleHandler(int roundNum)
    {
    }

    protected virtual void OnManualCallback()
    {
        // Nothing to do...
    }

    protected virtual void OnAfterUI()
    {
        // Nothing to do...
    }

    protected override void SetSeed()
    {
        Int32 seedValue;

        // PVE_TUTORIAL
        if (sectionData.sectionID == 1500001)
        {
            seedValue = 14250;
        }
        // PVE_MONKEY
        else if (sectionData.sectionID == 1500002)
        {
            seedValue = 2347;
        }
        // PVE_AMULET
        else if (sectionData.sectionID == 1500003)
        {
            seedValue = 17540;
        }
        else
        {
		    seedValue = UnityEngine.Random.Range(0, 32765);
        }
        director.fp.setRandom(seedValue);
    }

    /// <summary>
    /// By default there is no pause after combat before the exit steps.
    /// </summary>
    protected virtual IEnumerator IdleAfterBattle()
    {
        yield break;
    }

    protected virtual void ShowFightingTimeTip()
    {
        // Shows a screen banner with the round number and round count, which Run hides after the
        // team's walk.
        ModuleMessage((int)eMsgCode.ScreenBlock, true,
            String.Format(dataCenter.GetGameText(eGameText.ROUND_ONE_FOUR, roundNum, roundCount)));
    }
}
