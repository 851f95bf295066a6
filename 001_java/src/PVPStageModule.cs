using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Colosseum (WuYing) challenge stage, added by UI_Global_Fighting_PVP. The player's lineup fights
/// the challenged player's partners from the WuYingPvPDataPacket; like the FuMo boss stage it seeds
/// the fight with the server's battleNumber, so the local fight gives the server's result, and a
/// mismatch with winLose is only logged. At the end the loot is added and the PVP result opens.
/// </summary>
public class PVPStageModule : StageModule
{
    public WuYingPvPDataPacket packet = null;
    private bool isVictory = false;

    protected override void InitData()
    {
        fightingType = FightingType.PVP;
        UNIT = 2f;
        packet = GetWuYingPvPDataPacket();
        sceneData = GetWuYingSceneData();
    }

    protected override void CreateCamera3D()
    {
        base.CreateCamera3D();
        camera3D.GetComponent<Camera3DScript>().director = director;
    }

    protected override IEnumerator InitActors()
    {
        Partner[] partners = battleArray();
        cache[0] = new Actor[partners.Length];
        yield return StartCoroutine(GetActors(partners, cache[0], Team.Player));
        // The challenged player's partners, with their formation skills already set by
        // PacketResponseModule (ChallengeGetFormationData).
        cache[1] = new Actor[packet.partners_data.Length];
        yield return StartCoroutine(GetActors(packet.partners_data, cache[1], Team.Opponent));
    }

    protected override IEnumerator Run()
    {
        camera3D.GetComponent<Camera3DScript>().SetOffset(true);
        SetLoading(false);

        for (int i = 0; i < cache[0].Length; i++)
        {
            if (cache[0][i] == null) continue; // Empty Slot
            Actor actor = cache[0][i];
            int weight = actor.memberData.getWeight();
            actor.transform.parent = stageRoot;
            actor.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
            actor.transform.localPosition = new Vector3(POS[weight][0], 0f, POS[weight][1] * 1.5f);
            director.AddActor(actor);
        }
        foreach (Actor actor in director.FindActors(Team.Player))
            actor.PlayAnimation(actor.data.animAlive);

        yield return StartCoroutine(ShowSoulCardEffect(director.FindActors(Team.Player)));

        SetSeed();
        director.fp.setPlayers(director.GetMemberDataArray(Team.Player));

        // Opponents stand as in a PVE round: their logical distance from the first player, in
        // scene units, 3 further on, in alternating lanes.
        int x0 = (int)director.FindActors(Team.Player).First().X;
        int xr0 = director.fp.players[0].getPos();
        for (int i = 0; i < cache[1].Length; i++)
        {
            if (cache[1][i] == null) continue; // Empty Slot
            Actor actor = cache[1][i];
            int weight = actor.memberData.getWeight();
            int x = x0 + Mathf.FloorToInt((actor.memberData.getPos() - xr0) * UNIT) + 3;
            int y = weight == 0 ? 0 : weight % 2 == 0 ? 1 : -1;
            actor.transform.parent = stageRoot;
            actor.transform.rotation = Quaternion.Euler(0f, -90f, 0f);
            actor.transform.localPosition = new Vector3(x, 0f, y * 1.5f);
            director.AddActor(actor);
        }
        director.fp.setOpponents(director.GetMemberDataArray(Team.Opponent));

        ModuleMessage((int)eMsgCode.FightingStageInit, (int)eStageType.PVP);
        ModuleMessage((int)eMsgCode.FightingStatusInit, (object[])director.actors.Select(x => x.memberData).ToArray());
        ModuleMessage((int)eMsgCode.FightingButtonInit, (object[])director.GetMemberDataArray(Team.Player));

        // Same order as FightingProcess.Battle, which the server runs with the same seed.
        director.fp.initPassiveSkill();
        director.fp.initTargeting();
        if (HasFormation())
        {
            yield return StartCoroutine(InitFormationCoroutine());
        }
        else
        {
            director.fp.initFormationSkill();
            yield return new WaitForSeconds(1f);
        }

        camera3D.GetComponent<Camera3DScript>().SetOffset(false);
        director.Play();

        while (director.isContinue())
        {
            director.Update(Time.deltaTime);
            yield return null;
        }

        yield return StartCoroutine(FinishStage());
    }

    /// <summary>
    /// The fight is seeded by the server's battleNumber.
    /// </summary>
    protected override void SetSeed()
    {
        director.fp.setRandom(packet.battleNumber);
    }

    protected virtual IEnumerator FinishStage()
    {
        SetTimeScale(1f);
        isVictory = director.fp.getWinTeam() == Team.Player;
        // winLose 0 is the player's win, as in the FuMo challenge.
        if (isVictory != (packet.winLose == 0))
        {
            TeldatiaDebug.LogError("[戰鬥結果不相符]" + TeldatiaDebug.ToString(packet));
        }

        StopBGM();
        PlaySE(isVictory ? "se_ui_win" : "se_ui_lost");
        foreach (Actor actor in director.FindActors(isVictory ? Team.Player : Team.Opponent))
        {
            if (actor.IsDie) continue;
            actor.isToward = false;
            actor.PlayAnimation(actor.data.animVictory);
            actor.animation.Stop(actor.data.animRun);
        }
        if (!isVictory)
        {
            GrayscaleEffect ge = camera3D.GetComponent<GrayscaleEffect>();
            if (ge != null) ge.enabled = true;
        }

        yield return new WaitForSeconds(2.5f);

        Report();
    }

    protected virtual void Report()
    {
        dataCenter.wuYingService.SetWuYingResultData();
        commandSystem.Execute(typeof(UI_WuYing_Result).ToString());
        TeldatiaModuleManager.Instance.RemoveModule<StageModule>();
    }
}
