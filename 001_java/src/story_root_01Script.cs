/*
 * Plays the opening story sequence and then hands off to GuideStageModule2. Start subscribes to
 * the data module's messages, hides a scene light and waits frame by frame until
 * GuideStageModule1.IdleAfterBattle clears the static IsNull flag. It then alternates legacy
 * animation clips with dialogue nodes. Each dialogue opens the chat view, waits for a ready signal
 * and sends one chat line per next signal. OnMessageHandler turns incoming messages into bits of
 * the state field, which WaitForSignal polls, and a skip message ends the current dialogue early.
 * When all steps finish, Start adds GuideStageModule2 and destroys this object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
/// <summary>
/// 剧情故事剧本控制脚本。
/// </summary>
public class story_root_01Script : MonoBehaviour
{
  /// <summary>
  /// Static so another module can release this script's wait; it stays true until
  /// GuideStageModule1.IdleAfterBattle sets it false.
  /// </summary>
  public static bool IsNull = true;
    //动画名字
    private const string take_00_01 = "take_anime_00_01";
    private const string take_00_02 = "take_anime_00_02";
    private const string take_00_03 = "take_anime_00_03";
    private const string take01 = "take_anime_01";
    private const string take02 = "take_anime_02";
    private const string take03 = "take_anime_03";
    //对白开始
    private const int chatID = 1015;

    private GameObject MyNewlight;

    private IDataForGUI dc;

    /// <summary>
    /// Dialogue node IDs in play order; DialogueRoutine(index) reads nodeIDs[index], so index 0
    /// uses chatID.
    /// </summary>
    private int[] nodeIDs = { chatID, 1018, 1019, 1020, 1021 };

    private List<Chat> chats = new List<Chat>();
    /// <summary>
    /// Set of signal bits: OnMessageHandler sets them, and WaitForSignal clears and waits on them.
    /// </summary>
    private StageModule.eState state;
    /// <summary>
    /// Set by the IsSkipDialogue message. It also ends WaitForSignal early, and DialogueRoutine
    /// resets it after breaking out.
    /// </summary>
    public bool m_isSkipDialogue;

    IEnumerator Start()
    {
      dc = (IDataForGUI)TeldatiaModuleManager.Instance.FindModule<DataModule>();
      dc.OnMessageHandle += OnMessageHandler;

      // The light is found by scene path and kept off until the scene is released.
      MyNewlight = GameObject.Find(@"story_root_01/battle_scenes_01/Directional light").gameObject;
      MyNewlight.SetActive(false);

      // Polls once per frame while IsNull is true.
      while (IsNull)
      {
        yield return StartCoroutine(waitForScenesNull());
      }

      MyNewlight.SetActive(true);

      // Five dialogues are interleaved with six clips in a fixed order, and each step finishes
      // before the next starts.
      yield return StartCoroutine(AnimationRoutine(take_00_01));
      yield return StartCoroutine(DialogueRoutine(0));
      yield return StartCoroutine(AnimationRoutine(take_00_02));
      yield return StartCoroutine(DialogueRoutine(1));
      yield return StartCoroutine(AnimationRoutine(take_00_03));
      yield return StartCoroutine(AnimationRoutine(take01));
      yield return StartCoroutine(DialogueRoutine(2));
      yield return StartCoroutine(AnimationRoutine(take02));
      yield return StartCoroutine(DialogueRoutine(3));
      yield return StartCoroutine(AnimationRoutine(take03));
      yield return StartCoroutine(DialogueRoutine(4));

      TeldatiaGUIManager.Instance.ChangeView("TAll", string.Empty, string.Empty, "Fighting", "V_Fighting_TAll", false, false);
      //切换战斗场景
      StageModule guideModule = TeldatiaModuleManager.Instance.AddModule<GuideStageModule2>();
      UnityEngine.Object.Destroy(gameObject);
    }
    private IEnumerator waitForScenesNull()
    {
      // Yields one frame only while IsNull is still set, so the caller's loop rechecks it each
      // frame.
      if (IsNull)
      {
        yield return null;
      }

    }
    /// <summary>
    /// 3D动画控制。
    /// </summary>
    /// <param name="name">动画名字</param>
    /// <returns></returns>
    private IEnumerator AnimationRoutine(string name)
    {
      animation.Play(name);
      // Waits the clip's full length, so each story step runs to its end.
      yield return new WaitForSeconds(animation[name].length);
    }

    private IEnumerator DialogueRoutine(int index)
    {
      int nodeID = nodeIDs[index];

      // A row matches only when both chat_id and node_id equal the node ID; the result replaces
      // the chats list.
      chats = dc.LoadSourceData<Chat>().Where(x => (x.chat_id == nodeID) && (x.node_id == nodeID)).ToList();

      // With no matching rows, the dialogue is skipped entirely and no view changes.
      if (chats.Count() == 0)
      {
        yield break;
      }

      TeldatiaGUIManager.Instance.ChangeView("TGUI", string.Empty, string.Empty, "Fighting", "V_Fighting_Chat_TGUI", false, false);

      yield return StartCoroutine(WaitForSignal(StageModule.eState.ChatReady));

      int i = 0;

      while (i < chats.Count())
      {
        TeldatiaModuleManager.Instance.SendMessage(string.Empty, (int)HandledMsg.TianMingChatOpen, chats.ElementAt(i));
        yield return StartCoroutine(WaitForSignal(StageModule.eState.StageStoryNext));
        if (m_isSkipDialogue == true)
        {
          m_isSkipDialogue = false;
          break;
        }
        i++;
      }

      // Switches the TGUI layer back to the guide view once the dialogue ends, whether by
      // completion or by skip.
      TeldatiaGUIManager.Instance.ChangeView("TGUI", String.Empty, String.Empty, "Guide", "V_Guide__TGUI", false, false);
    }

    void Destroy()
    {
    }

    void OnMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
      eMsgCode code = (eMsgCode)iMsgCode;
      switch (code)
      {
        case eMsgCode.TianMingChatReady:
          break;
        case eMsgCode.FightingChatNext:
          // Bits are only added here; WaitForSignal clears the bit it waits for when it begins.
          state |= StageModule.eState.StageStoryNext;
          break;
        case eMsgCode.FightingChatReady:
          state |= StageModule.eState.ChatReady;
          break;
        case eMsgCode.IsSkipDialogue:
          //跳过对话
          m_isSkipDialogue = (bool)iObject[0];
          break;
      }
    }

    IEnumerator WaitForSignal(StageModule.eState bit)
    {
      // Clearing first drops any earlier signal for this bit, so only a signal arriving during
      // this wait counts.
      state &= ~bit;
      while ((state & bit) != bit && !m_isSkipDialogue)
      {
        yield return null;
      }
      // The bit is left set on exit; the next wait for the same bit clears it again.
      state |= bit;
    }
}
