/*
 * Scripted opening battle built on PVEStageModule. It supplies fixed request and response packets,
 * a fixed three-partner lineup and a constant seed, so the stage needs no server data. During
 * combat, IsCombatContinue watches the fifth opponent actor's health. It switches to two guide
 * views once when that health falls to 55% of maximum, and it ends combat once health drops to
 * 52.3%. FinishStage resets the time scale, adjusts the 3D camera, stops music and calls Report,
 * which removes the stage module. IdleAfterBattle clears story_root_01Script.IsNull, which
 * releases that script's wait and starts its story sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 指向。
/// </summary>
public class GuideStageModule1 : PVEStageModule
{
    /// <summary>
    /// Guard for the one-time guide view switch in IsCombatContinue. It is raised only from zero to
    /// one, so the switch happens at most once per module instance.
    /// </summary>
    private int count;

    public static string Seed = "-1";

    /// <summary>
    /// 初始化数据。
    /// </summary>
    protected override void InitData()
    {
        // Base defaults are applied first, so the assignments below are the values left in effect:
        // one round, no UI, the battle-finished flag off and dialogue not skipped.
        base.InitData();

        roundCount = 1;
        hasUI = false;

        ModuleMessage((int)HandledMsg.StageStoryABattleFinished, false);

        isSkipDialogue = false;
    }

    /// <summary>
    /// 1-1 关卡请求数据实现。
    /// </summary>
    /// <returns>1-1 关卡请求数据。</returns>
    public override StoryRequestPacket GetStoryRequestPacket()
    {
        // Chapter and section IDs are constants, so this stage always requests the same story
        // entry.
        StoryRequestPacket packet = new StoryRequestPacket
        {
            chapterID = 1490001,
            sectionID = 1590001,
        };

        return packet;
    }

    public override Partner[] battleArray()
    {
        // Builds a fixed three-slot lineup. Each partner is level 150 with three equips, three
        // soul cards and one skill, all with hard-coded IDs and stats.
        Partner[] re = new Partner[3];

        Equip[] e1 = new Equip[] { new Equip() { pack_id = 10001, id = 299998, equip_lv = 50, evo_chance = 25 }, new Equip() { pack_id = 10002, id = 399998, equip_lv = 50, evo_chance = 25 }, new Equip() { pack_id = 10003, id = 499998, equip_lv = 50, evo_chance = 25 } };
        SoulCard[] s1 = new SoulCard[] { new SoulCard() { ATK = 1200, DEF = 4050, HP = 500, pack_id = 126, id = 899991 }, new SoulCard() { ATK = 4300, DEF = 850, HP = 650, pack_id = 127, id = 899992 }, new SoulCard() { ATK = 4050, DEF = 750, HP = 700, pack_id = 128, id = 899993 } };
        PartnerSkill[] p1 = new PartnerSkill[] { new PartnerSkill() { skill_id = 1109996 } };
        re[0] = new Partner()
        {
          pack_id = 1,
          partner_id = 109997,
          lv = 150,
          otherPlayerEquips = e1,
          otherPlayerSoulCards = s1,
          partnerSkill = p1,
        };

        Equip[] e2 = new Equip[] { new Equip() { pack_id = 10004, id = 299999, equip_lv = 50, evo_chance = 25 }, new Equip() { pack_id = 10005, id = 399998, equip_lv = 50, evo_chance = 25 }, new Equip() { pack_id = 10006, id = 499997, equip_lv = 50, evo_chance = 25 } };
        SoulCard[] s2 = new SoulCard[] { new SoulCard() { ATK = 600, DEF = 4460, HP = 1450, pack_id = 129, id = 899997 }, new SoulCard() { ATK = 600, DEF = 4450, HP = 1400, pack_id = 130, id = 899998 }, new SoulCard() { ATK = 600, DEF = 4400, HP = 1350, pack_id = 131, id = 899999 } };
        PartnerSkill[] p2 = new PartnerSkill[] { new PartnerSkill() { skill_id = 1109997 } };
        re[1] = new Partner()
        {
          pack_id = 1,
          partner_id = 109999,
          lv = 150,
          otherPlayerEquips = e2,
          otherPlayerSoulCards = s2,
          partnerSkill = p2,
        };

        Equip[] e3 = new Equip[] { new Equip() { pack_id = 10007, id = 299997, equip_lv = 50, evo_chance = 25 }, new Equip() { pack_id = 10008, id = 399997, equip_lv = 50, evo_chance = 25 }, new Equip() { pack_id = 10009, id = 499997, equip_lv = 50, evo_chance = 25 } };
        SoulCard[] s3 = new SoulCard[] { new SoulCard() { ATK = 600, DEF = 800, HP = 4460, pack_id = 132, id = 899994 }, new SoulCard() { ATK = 500, DEF = 750, HP = 4450, pack_id = 133, id = 899995 }, new SoulCard() { ATK = 400, DEF = 700, HP = 4350, pack_id = 134, id = 899996 } };
        PartnerSkill[] p3 = new PartnerSkill[] { new PartnerSkill() { skill_id = 1109998 } };
        re[2] = new Partner()
        {
          pack_id = 1,
          partner_id = 109998,
          lv = 150,
          otherPlayerEquips = e3,
          otherPlayerSoulCards = s3,
          partnerSkill = p3,
        };

        return re;
    }

    public override StoryResponsePacket GetStoryResponsePacket()
    {
        // Only battle1_items carries a reward, one item stack of 30. The other battle lists are
        // empty arrays rather than null.
        StoryResponsePacket response = new StoryResponsePacket()
        {
          battleID = 10021,
        };

        response.battle1_items = new ItemStruct[] { new ItemStruct(){itemid =  500003, itemnumber = 30}};
        response.battle2_items = new ItemStruct[] { };
        response.battle3_items = new ItemStruct[] { };
        response.battle4_items = new ItemStruct[] { };
        return response;

    }

    /// <summary>
    /// 检查战斗中。
    /// </summary>
    /// <returns>是否继续战斗。</returns>
    protected override bool IsCombatContinue()
    {
        // Index 4 of the opponent list is the actor whose health drives this check, so the
        // opponent team must hold at least five actors.
        Actor act = director.FindActors(Team.Opponent)[4];
        bool isMove = false;

        // Fires at most once, because count is raised here and the condition requires it to be
        // zero.
        if (act.hp <= act.memberData.getMaxBlood() * 0.55f && count == 0)
        {
            count++;
            isMove = true;
        }
        if (isMove)
        {
            TeldatiaDebug.Log("++getMaxBlood++");
            // Both layers change together, TAll and T3D, to the guide views.
            TeldatiaGUIManager.Instance.ChangeView("TAll", string.Empty, string.Empty, "Guide", "V_Guide_TAll", false, false);
            TeldatiaGUIManager.Instance.ChangeView("T3D", string.Empty, string.Empty, "Guide", "V_Guide_Fighting_T3D", false, false);
            isMove = false;
        }


        // Worked example with a maximum of 10000: the guide views open when hp first reaches 5500
        // or less, and this returns false once hp is 5230 or less, which ends combat.
        return act.hp > act.memberData.getMaxBlood() * 0.523f;
    }

    /// <summary>
    /// 移除战斗中对手。
    /// </summary>
    protected override void RemoveOpponentsAfterCombat()
    {
    }

    /// <summary>
    /// 关卡结束。
    /// </summary>
    /// <returns></returns>
    protected override IEnumerator FinishStage()
    {
        SetTimeScale(1.0f);
        // roundCount is 1 after InitData, so victory means roundNum has reached 2.
        bool isVictory = roundNum == roundCount + 1;

       // The camera switches to field-of-view type 1 with its offset enabled before the result is
       // reported.
       camera3D.GetComponent<Camera3DScript>().fovType = 1;
       camera3D.GetComponent<Camera3DScript>().SetOffset(true);

        //背景音乐停止播放
        StopBGM();

        // Waits one frame before Report removes the module.
        yield return null;

        // 战报回报。
        Report(isVictory);

    }


    /// <summary>
    /// 战报回报。
    /// </summary>
    /// <param name="isVictory">是否胜利。</param>
    protected override void Report(bool isVictory)
    {
        // Removing the stage module is the whole report here, whatever isVictory is.
        TeldatiaModuleManager.Instance.RemoveModule<StageModule>();
    }

  protected override void SetSeed()
  {
    // A constant seed makes this stage's random source start from the same value on each run.
    director.fp.setRandom(12249);
  }

  protected override IEnumerator IdleAfterBattle()
  {
    // Clearing this static flag ends the wait loop in story_root_01Script.Start, which then turns
    // its light back on and plays the story.
    story_root_01Script.IsNull = false;
    // The battle camera and its directional light are found by scene path and hidden, leaving the
    // story scene's own light in use.
    GameObject.Find("stageRoot/camera3D").SetActive(false);
    GameObject.Find("stageRoot/battle_scenes_01/Directional light").SetActive(false);
    yield return null;
  }

  /// <summary>
  /// Left empty, so no fighting time tip is shown for this stage.
  /// </summary>
  protected override void ShowFightingTimeTip() { }
}
