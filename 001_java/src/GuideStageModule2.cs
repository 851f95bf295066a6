/*
 * Second guide stage, added by story_root_01Script after its story sequence, in which a single
 * level-1 partner fights. OnAfterUI sets which guide cores and round modes are on. At rounds 3 and
 * 4, BeforeBattleHandler shows the guide mask and pauses the director, and OnTakeSkill or
 * OnManualCallback resumes it. When the stage ends, Report shows a loading prompt and runs
 * SetTeachingProgressCommand. MessageHandler then handles the OnSetTeachingProgressRes reply: it
 * removes the stage and notifies the GUI module on code 0, or shows an error dialog otherwise.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 第二次初始提示。
/// </summary>
public class GuideStageModule2 : PVEStageModule
{
    /// <summary>
    /// 初始化数据。
    /// </summary>
    protected override void InitData()
    {
        base.InitData();
        // Dialogue starts unskipped; unlike GuideStageModule1, this stage keeps the base
        // roundCount and hasUI.
        isSkipDialogue = false;
    }

    /// <summary>
    /// 1-2 关卡请求数据实现。
    /// </summary>
    /// <returns>1-2 关卡请求数据。</returns>
    public override StoryRequestPacket GetStoryRequestPacket()
    {
        // Same chapter ID as GuideStageModule1, with the next section ID.
        StoryRequestPacket packet = new StoryRequestPacket
        {
            chapterID = 1490001,
            sectionID = 1590002,
        };
        return packet;
    }

    /// <summary>
    /// 1-2 关卡响应数据实现。
    /// </summary>
    /// <returns>1-2 关卡响应数据。</returns>
    public override StoryResponsePacket GetStoryResponsePacket()
    {
        // Same battle ID and single 30-item reward as GuideStageModule1, with empty arrays rather
        // than null for the other battles.
        return new StoryResponsePacket
        {
            battleID = 10021,
            battle1_items = new ItemStruct[] { new ItemStruct() { itemid = 500003, itemnumber = 30 } },
            battle2_items = new ItemStruct[] {},
            battle3_items = new ItemStruct[] {},
            battle4_items = new ItemStruct[] {},
        };
    }

    public override Partner[] battleArray()
    {
        // Only slot 0 is filled; slots 1 and 2 stay null, so the lineup has a single partner.
        Partner[] re = new Partner[3];

        // The third equip slot is null, and new SoulCard[3] holds three null entries, so this
        // partner has two equips and no soul cards.
        Equip[] e2 = new Equip[] { new Equip() { pack_id = 10001, id = 201001, equip_lv = 1, evo_chance = 25 }, new Equip() { pack_id = 10002, id = 301001, equip_lv = 1, evo_chance = 25 }, null };
        SoulCard[] s2 = new SoulCard[3];
        PartnerSkill[] p2 = new PartnerSkill[1] { new PartnerSkill() { skill_id = 1100101 } };

        re[0] = new Partner()
        {
            pack_id = 1,
            partner_id = 100001,
            lv = 1,
            otherPlayerEquips = e2,
            otherPlayerSoulCards = s2,
            partnerSkill = p2
        };

        re[1] = null;
        re[2] = null;

        return re;
    }

    protected override void OnAfterUI()
    {
        ModuleMessage((int)HandledMsg.EnablePackageGuideCore, true);
        ModuleMessage((int)HandledMsg.EnableSkillGuideCore, false);
        ModuleMessage((int)HandledMsg.EnablePosGuideCore, false);
        // Player rounds start with attack mode on and protect mode off; round 3 later turns
        // protect mode on.
        ModuleMessage((int)HandledMsg.RoundAttackMode, Team.Player, true);
        ModuleMessage((int)HandledMsg.RoundProtectMode, Team.Player, false);
    }

    public override float GetTimeScale()
    {
        return -1;
    }

    protected override void BeforeBattleHandler(int roundNum)
    {
      // Only rounds 3 and 4 are scripted. In both, the director stays paused until OnTakeSkill or
      // OnManualCallback calls Play.
      switch (roundNum)
      {
      case 3:
        ModuleMessage((int)HandledMsg.RoundProtectMode, Team.Player, true);
        ModuleMessage((int)HandledMsg.EnableGuideMask, Team.Player, true);
        MemberData memberdata = director.FindActors(Team.Player)[0].memberData;
        director.Pause();
        break;
      case 4:
        ModuleMessage((int)HandledMsg.EnableGuideMask, Team.Player, true);
        MemberData memberdata2 = director.FindActors(Team.Player)[0].memberData;
        // Round 4 also sets the first player actor's energy to 300 before pausing, which round 3
        // does not.
        memberdata2.setEnergy(300);
        director.Pause();
        break;
      default:
        break;
      }
    }

    public override void OnTakeSkill(MemberData memberData)
    {
      // Hides the mask raised in BeforeBattleHandler and resumes the director paused there.
      ModuleMessage((int)HandledMsg.EnableGuideMask, Team.Player, false);
      director.Play();
    }

    protected override void OnManualCallback()
    {
      // Turns off the particle guide and resumes the director; this is the other path by which a
      // paused round continues.
      ModuleMessage((int)HandledMsg.EnableParticaleGuide, false);
      director.Play();
    }

    protected override IEnumerator FinishStage()
    {
      SetTimeScale(1.0f);
        bool isVictory = roundNum == roundCount + 1;

        camera3D.GetComponent<Camera3DScript>().fovType = 1;
        camera3D.GetComponent<Camera3DScript>().SetOffset(true);

        //背景音乐停止播放
        StopBGM();

        // Waits one second, rather than GuideStageModule1's single frame, before reporting.
        yield return new WaitForSeconds(1.0f);

        // 战报回报。
        Report(isVictory);
    }

    protected override void Report(bool isVictory)
    {
        NpcChatData prompt = dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 0);
        // Falls back to an empty string when no tip chat is found.
        dataCenter.GetDialogController().ShowLoading(prompt == null ? string.Empty : prompt.context);

        // The command's result arrives later as OnSetTeachingProgressRes in MessageHandler, which
        // closes this loading prompt on success.
        commandSystem.Execute(typeof(SetTeachingProgressCommand).ToString(), new object[] { });

    }


  protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void MessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
      // Base handling runs first; this override only adds the teaching-progress reply case.
      base.MessageHandler(iMsgCode, iSender, iObject);
      eMsgCode code = (eMsgCode)iMsgCode;
      switch (code)
      { 
          case eMsgCode.OnSetTeachingProgressRes:
              {
                  SetTeachingProgressResPacket response = iObject[0] as SetTeachingProgressResPacket;

                  // Code 0 means success. Code -1 gets a dialog whose third argument is the
                  // command's type name, and every other code gets one with the confirm text.
                  switch (response.errorCode)
                  {
                      case 0:
                          {
                              dataCenter.GetDialogController().CloseLoading();
                              TeldatiaModuleManager.Instance.RemoveModule<StageModule>();

                              TeldatiaModuleManager.Instance.SendMessage(typeof(GUIModule).ToString(), (int)eMsgOperate.OnRecordInstanceProgress);
                          }
                          break;
                      case -1:
                          {
                              // The type name passed here is the same command that Report
                              // executes.
                              dataCenter.GetDialogController().ShowDialog(
                                  dataCenter.GetGameText(eGameText.MSG_C_ERROR_CODE),
                                  dataCenter.GetGameText(eGameText.MSG_C_ERROR_CODE, response.errorCode),
                                  typeof(SetTeachingProgressCommand).ToString());
                          }
                          break;
                      default:
                          {
                              dataCenter.GetDialogController().ShowDialog(
                                  dataCenter.GetGameText(eGameText.MSG_C_ERROR_CODE),
                                  dataCenter.GetGameText(eGameText.MSG_C_ERROR_CODE, response.errorCode),
                                  dataCenter.GetGameText(eGameText.CONFIRM));
                          }
                          break;
                  }
              }
              break;
      }
    }

  protected override void SetSeed()
  {
    director.fp.setRandom(25500);
  }
}
