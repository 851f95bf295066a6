/*
 * Holds the two battle teams as fixed slot arrays, three slots for team 0 and five for team 1,
 * indexed by team id and weight. It also keeps a flattened array of the occupied slots for readers
 * such as the camera. It owns a FightingProcess, seeds it, gives it member data, and advances it
 * from Update unless it is paused or has ended. As a registered message delegate it handles each
 * message in showMsg: it finds the acting actor by team and weight and calls the matching actor
 * method. isContinue reports whether both sides still have live actors and the end delay has not
 * run out.
 */
using UnityEngine;
using System.Linq;
using System;

public class Director : IShowMsg
{
    /// <summary>
    /// 角色列表
    /// </summary>
    protected Actor[][] teams;

    /// <summary>
    /// Leaves teams, fp and stageModule unset. Only the other constructor builds them and registers
    /// with MsgCenter.
    /// </summary>
    public Director()
    {

    }

    public Director(StageModule stageModule)
    {
        teams = new Actor[2][];
        teams[0] = new Actor[3];
        teams[1] = new Actor[5];
        this.stageModule = stageModule;

        fp = new FightingProcess();

        // Paired with removeDelegate in OnDestroy.
        MsgCenter.addDelegate(this);
    }

    /// <summary>
    /// 战斗进程模块
    /// </summary>
    public FightingProcess fp { get; private set; }

    /// <summary>
    /// Starts empty, not null, so actors can be read before any AddActor. Concat builds it again on
    /// every add and remove.
    /// </summary>
    private Actor[] _actors = new Actor[0];

    public Actor[] actors
    {
        get
        {
            return _actors;
        }
    }

    /// <summary>
    /// 战斗现场
    /// </summary>
    public StageModule stageModule { get; private set; }

    /// <summary>
    /// 开始新进程
    /// </summary>
    /// <param name="seed">随机种子</param>
    /// <param name="players">角色</param>
    /// <param name="opponents">对手</param>
    public void NewFightingProcess(int seed, MemberData[] players, MemberData[] opponents)
    {
        fp.setRandom(seed);
        fp.setPlayers(players);
        fp.setOpponents(opponents);
    }

    public Actor[] this[Team team]
    {
        get
        {
            return teams[(int)team];
        }
    }

    public Actor[] FindActors(Team team)
    {
        Actor[] result = teams[(int)team];
        // The slot arrays keep empty places so weights stay fixed. This copy drops them.
        return result.Where(x => x != null).ToArray();
    }

    /// <summary>
    /// 生成战斗双方角色数组
    /// </summary>
    private void Concat()
    {
        var teams1 = teams[0].Where(x => x != null).ToArray();
        var teams2 = teams[1].Where(x => x != null).ToArray();
        // Team 0 actors come first, then team 1, each in slot order.
        _actors = teams1.Concat(teams2).ToArray();
    }

    public void AddActor(Actor actor)
    {
        actor.director = this;
        // An actor already in the slot is replaced without being destroyed. The weight must be
        // below the team's slot count, 3 or 5, or indexing throws.
        teams[actor.team_id][actor.weights] = actor;
        Concat();
    }

    /// <summary>
    /// 查找memberData对应的Actor 主动方
    /// </summary>
    /// <param name="memberData"></param>
    /// <returns></returns>
    public virtual Actor FindActor(MemberData memberData)
    {

        // Returns whatever is in the slot, which is null if the slot is empty.
        return teams[memberData.getTeam_id()][memberData.getWeight()];

    }

    /// <summary>
    /// 查找memberData对应的Actor
    /// </summary>
    /// <param name="memberData"></param>
    /// <returns></returns>
    public virtual Actor FindActorforReplay(MemberDataForPresentation memberData)
    {
        return teams[(int)memberData.iTeamID][(int)memberData.iWeight];
    }

    public void RemoveActor(Actor actor)
    {
        UnityEngine.Debug.Log(string.Format("RemoveActor:{0}{1}", actor.team_id, actor.weights));
        if (actor != null)
        {
            UnityEngine.Object.Destroy(actor.gameObject);
            // Clearing the slot and then calling Concat keeps actors in step with teams.
            teams[actor.team_id][actor.weights] = null;
            Concat();
        }
    }

    /// <summary>
    /// 清空场上角色
    /// </summary>
    public void ClearActors()
    {
        // Works on a copy, so the loop is not affected when Concat reassigns _actors.
        Actor[] teams1 = _actors.ToArray();
        foreach (var actor in teams1)
        {
            RemoveActor(actor);
        }
    }

    /// <summary>
    /// 暂停
    /// </summary>
    public void Pause()
    {
        fp.pause();
    }

    /// <summary>
    /// 开始
    /// </summary>
    public void Play()
    {
        fp.start();
    }

    private float endSpan = 0;

    /// <summary>
    /// 更新时间
    /// </summary>
    /// <param name="deltaTime"></param>
    public virtual void Update(float deltaTime)
    {
        if (fp.isPause())
        {
            return;
        }

        if (fp.isEnd)
        {
            // After the process ends, the elapsed time collects in endSpan, and isContinue turns
            // false once it passes 3 seconds.
            endSpan += deltaTime;
            return;
        }

        fp.update(deltaTime);
    }

    public void OnDestroy()
    {
        MsgCenter.removeDelegate(this);
        ClearActors();
        TeldatiaDebug.Log("++Director_OnDestory++");
    }

    public MemberData[] GetMemberDataArray(Team team)
    {
        var actors = FindActors(team);
        var result = new MemberData[actors.Length];
        for (int i = 0; i < result.Length; i++)
        {
            // FindActors has already removed empty slots, so indices in the result are positions
            // in slot order, not weights.
            result[i] = actors[i] == null ? null : actors[i].memberData;
        }
        return result;
    }

    /// <summary>
    /// 处理Message
    /// </summary>
    /// <param name="msg"></param>
    public void showMsg(Message msg)
    {
        // Message types map to actor methods: 1 walk, 2 attack, 10 skill, 11 super skill, 12
        // related skill, 3 combo, 4 buff expired, 5 buff cleared, 7 passive buff, 9 buff, 13
        // initial formation skill. Type 8 and unknown types do nothing.
        switch (msg.type)
        {
            case 1:
                FindActor(msg.playing).Walk(msg);
                break;
            case 2:
                FindActor(msg.playing).Attack(msg);
                break;
            case 10:
                var sActor = FindActor(msg.playing);
                // Sends message 66 with the actor's team id, weight and false before the skill
                // starts.
                TeldatiaModuleManager.Instance.SendMessage(this.GetType().Name, 66, sActor.team_id, sActor.weights, false);
                sActor.Skill(msg);
                break;
            case 11:
                var sactor = FindActor(msg.playing);
                TeldatiaModuleManager.Instance.SendMessage(this.GetType().Name, 66, sactor.team_id, sactor.weights, false);
                // In NORMAL, PVP and PVPFuYing fights the process is paused before the super skill
                // plays. Other fight types keep running during it.
                if (this.stageModule.fightingType == FightingType.NORMAL
                        || this.stageModule.fightingType == FightingType.PVP
                        || this.stageModule.fightingType == FightingType.PVPFuYing)
                {
                    Pause();
                }
                sactor.SuperSkill(msg);
                break;
            case 12:
                FindActor(msg.playing).RelatedSkill(msg);
                break;
            case 3:
                if (this.stageModule.fightingType == FightingType.NORMAL
                        || this.stageModule.fightingType == FightingType.PVP
                        || this.stageModule.fightingType == FightingType.PVPFuYing)
                {
                    // The combo skill pauses the process under the same fight-type rule as the
                    // super skill.
                    Pause();
                }
                FindActor(msg.playing).ComboSkill(msg);
                break;
            case 4:
                FindActor(msg.playing).BuffExpired(msg);
                break;
            case 5:
                FindActor(msg.playing).BuffCleared(msg);
                break;
            case 7:
                FindActor(msg.playing).PassiveBuff(msg);
                break;
            case 8:
                break;
            case 9:
                FindActor(msg.playing).Buff(msg);
                break;
            case 13://一开始就有的形状技能
                FindActor(msg.playing).FormationSkillInit(msg);
                break;
            default:
                break;
        }
    }

    private bool isAllDie(Team team)
    {
        // A team with no actors left in its slots also counts as all dead, because the count is 0.
        return FindActors(team).Count(x => !x.IsDie) == 0;
    }

    public bool isContinue()
    {
        bool overed = !isAllDie(Team.Player) && !isAllDie(Team.Opponent);
        // Example: both teams alive with endSpan at 2.5 gives true. Once endSpan passes 3.0, the
        // result is false even with both sides standing.
        bool result = endSpan <= 3.0f;
        return overed && result;
    }

    public void reset()
    {
        this.endSpan = 0f;
        // endSpan is zeroed here as well. Otherwise isContinue would stay false after a reset.
        fp.reset(false);
    }
}
