using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays a recorded fight (a FuYing or WuYing battle report) through DirectorForReplay: the left
/// team of the FuYingReplayResPacket stands as Team.Player, the right team as Team.Opponent, and
/// the stored messages are applied on the replay clock instead of a FightingProcess being run.
/// Made by StageFactory.CreateReplayStageModule; onEnd runs once the replay is over.
/// </summary>
public class ReplayStageModule : StageModule
{
    public FuYingReplayResPacket packet;
    public MessageForPresentation[] messages;
    public Action onEnd;

    /// <summary>
    /// The team whose opponents all died in the replay; Team.Opponent when the left team fell or
    /// the messages ran out first.
    /// </summary>
    public Team winTeam { get; private set; }

    protected override void InitData()
    {
        fightingType = FightingType.PVPFuYing;
        UNIT = 2f;
        sceneData = GetFuYingNewSceneData();
    }

    protected override void getmessageForPresentations()
    {
        director_replay.messageForPresentations = messages;
    }

    protected override void CreateCamera3D()
    {
        base.CreateCamera3D();
        camera3D.GetComponent<Camera3DScript>().director = director_replay;
    }

    protected override IEnumerator InitActors()
    {
        cache[0] = new Actor[packet.leftTeamPartnersData.Length];
        yield return StartCoroutine(GetActors(packet.leftTeamPartnersData, cache[0], Team.Player));
        cache[1] = new Actor[packet.rightTeamPartnersData.Length];
        yield return StartCoroutine(GetActors(packet.rightTeamPartnersData, cache[1], Team.Opponent));
    }

    protected override IEnumerator Run()
    {
        SetLoading(false);

        for (int team = 0; team < 2; team++)
        {
            foreach (Actor actor in cache[team])
            {
                if (actor == null) continue; // Empty Slot
                int weight = actor.memberData.getWeight();
                actor.transform.parent = stageRoot;
                actor.SetFront(team);
                if (team == 0)
                {
                    actor.transform.localPosition = new Vector3(POS[weight][0], 0f, POS[weight][1] * 1.5f);
                }
                else
                {
                    // Logical positions 2 - weight and 7 + weight, in scene units, 3 further on.
                    int x = Mathf.FloorToInt((actor.memberData.getPos() - 2) * UNIT) + 3;
                    actor.SetPosition(x, weight == 0 ? 0 : weight % 2 == 0 ? 1 : -1);
                }
                director_replay.AddActor(actor);
                actor.PlayAnimation(actor.data.animAlive);
            }
        }

        ModuleMessage((int)eMsgCode.FightingStageInit, (int)eStageType.PVP);
        ModuleMessage((int)eMsgCode.FightingStatusInit, (object[])director_replay.actors.Select(x => x.memberData).ToArray());

        yield return new WaitForSeconds(1f);

        // The replay clock stops with the fight while a skill cut-in pauses it. Play goes on until
        // one team has died (DirectorForReplay sets fp.isEnd on the last death), or, should the
        // stored messages never kill a team, until 3 s after the last message.
        float lastTime = messages.Length == 0 ? 0f : messages.Max(x => x.time) / 100f;
        float playTime = 0f;
        director_replay.Play();
        while (director_replay.isContinue() && !director_replay.fp.isEnd && playTime <= lastTime + 3f)
        {
            director_replay.Update(Time.deltaTime);
            if (!director_replay.fp.isPause())
            {
                playTime += Time.deltaTime;
            }
            yield return null;
        }

        winTeam = director_replay.FindActors(Team.Opponent).All(x => x.IsDie) ? Team.Player : Team.Opponent;

        // Time for the last deaths to play out.
        yield return new WaitForSeconds(3f);

        StopBGM();
        PlaySE(winTeam == Team.Player ? "se_ui_win" : "se_ui_lost");
        foreach (Actor actor in director_replay.FindActors(winTeam))
        {
            if (actor.IsDie) continue;
            actor.isToward = false;
            actor.PlayAnimation(actor.data.animVictory);
        }
        yield return new WaitForSeconds(2.5f);

        TeldatiaModuleManager.Instance.RemoveModule<StageModule>();
        if (onEnd != null)
        {
            onEnd();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // StageModule only ends the live director; the replay director leaves MsgCenter here.
        if (director_replay != null)
        {
            director_replay.OnDestroy();
        }
    }
}
