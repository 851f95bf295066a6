/*
 * Routes fighting-HUD messages from the GUI data center to the battle widgets. Start subscribes
 * OnMessageHandler to dc.OnMessageHandle, and OnDestroy removes it. The handler casts the int code
 * to eMsgCode and reads a positional payload that differs for each case. Status panels and icon
 * buttons share one slot scheme, index = team_id * 3 + weight, so each team has a block of three
 * slots; for example, team 1 with weight 2 lands in slot 5. Some cases toggle objects directly.
 * Others call into L_Fighting_ui, L_Fighting_status, L_Fighting_fastplay and L_Fighting_autoplay.
 */
using UnityEngine;
using AssemblyCSharp;
using System.Collections;
using System.Collections.Generic;

//UI战斗场景主类
public class L_Fighting_3D : MonoBehaviour
{
    public L_Fighting_autoplay autoPlayButton;
    public L_Fighting_fastplay fastPlayButton;
    public L_Fighting_skip skipButton;
    public L_Fighting_ui[] iconButtons;
    public L_Fighting_status[] status;

    public GameObject tutorial_ui_fighting_07;
    public GameObject tutorial_ui_fighting_08;
    public GameObject L_Fighting_TimeTip;
    public GameObject L_Fighting_quit;
    public GameObject L_Fighting_Caveat;

    /// <summary>
    /// Set in Start and read again in OnDestroy to remove the same handler, so Start must have run
    /// first.
    /// </summary>
    private IDataForGUI dc;
    void Awake()
    {
        gameObject.SetActive(true);
    }

    void Start()
    {
        GUIModule guiModule = TeldatiaModuleManager.Instance.FindModule<GUIModule>() as GUIModule;
        dc = guiModule.dataCenter;
        // Removing with a fresh delegate in OnDestroy works because delegate equality compares
        // target and method, not instance.
        dc.OnMessageHandle += new DataModuleMsgHandle(OnMessageHandler);
    }

    void OnDestroy()
    {
        dc.OnMessageHandle -= new DataModuleMsgHandle(OnMessageHandler);
    }

    /// <summary>
    /// Each payload layout depends on msgCode. The direct casts throw InvalidCastException if a
    /// sender passes other types or a different order.
    /// </summary>
    protected void OnMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
        eMsgCode msgCode = (eMsgCode)iMsgCode;
        switch (msgCode)
        {
            case eMsgCode.FightingTimeTip:
                {
                    // The payload is [bool isShow, string content]. The text and its shadow copy
                    // are both rewritten before visibility changes, so the text is also updated
                    // when hiding.
                    bool isShow = (bool)iObject[0];
                    string content = (string)iObject[1];
                    jNode root = new jNode(L_Fighting_TimeTip.transform);
                    jNode timeTip = root.Find("timeTip");
                    timeTip.Find("timeText").ChangeText(content);
                    timeTip.Find("timeTextShadow").ChangeText(content);
                    L_Fighting_TimeTip.SetActive(isShow);
                }
                break;
            case eMsgCode.FightingStatusInit:
                // Every status panel is hidden first, then only the slots named by the payload are
                // reactivated, so slots without a member stay hidden.
                for (int i = 0; i < status.Length; i++)
                {
                    status[i].gameObject.SetActive(false);
                }

                foreach (object i in iObject)
                {
                    // Each payload item must be a MemberData. For anything else, `as` gives null
                    // and the next line throws.
                    MemberData md = i as MemberData;
                    // Example: team 1, weight 0 gives 1 * 3 + 0 = slot 3.
                    int index = md.getTeam_id() * 3 + md.getWeight();
                    status[index].gameObject.SetActive(true);
                    status[index].SetMemberData(md);
                }
                break;
            case eMsgCode.FightingStatusText:
                {
                    // The payload is [int team_id, int weight, string text]. Push only queues the
                    // text, and the panel shows it later from its own Update.
                    int team_id = (int)iObject[0];
                    int weight = (int)iObject[1];
                    string text = (string)iObject[2];
                    int index = team_id * 3 + weight;
                    status[index].Push(text);
                }
                break;
            case eMsgCode.FightingStatusClear:
                {
                    int team_id = (int)iObject[0];
                    int weight = (int)iObject[1];
                    int index = team_id * 3 + weight;
                    // This clears only the texts still queued. A text already playing on the panel
                    // is left alone.
                    status[index].Clear();
                }
                break;
            case eMsgCode.FightingButtonInit:
                // `enabled` becomes the "slot is bound" flag that later cases check. memberData is
                // assigned before enabling because L_Fighting_ui.Start and Update read it once the
                // component runs.
                foreach (object i in iObject)
                {
                    MemberData md = i as MemberData;
                    int index = md.getTeam_id() * 3 + md.getWeight();
                    iconButtons[index].memberData = md;
                    iconButtons[index].enabled = true;
                }
                break;
            case eMsgCode.FightingStageInit:
                // The int payload is cast to eStageType. Only PVE shows the auto-play button; PVP
                // and BOSS leave it as it is.
                eStageType stageType = (eStageType)(int)iObject[0];
                switch (stageType)
                {
                    case eStageType.PVE:
                        autoPlayButton.gameObject.SetActive(true);
                        break;
                    case eStageType.PVP:
                        break;
                    case eStageType.BOSS:
                        break;
                }
                break;
            case eMsgCode.FightingNormalVisible:
                {
                    // The payload is [bool visible, float speed]. setTimeScale only stores the
                    // speed; it takes effect the next time fast play calls setSpeedUp.
                    bool visible = (bool)iObject[0];
                    float value = (float)iObject[1];
                    fastPlayButton.gameObject.SetActive(visible);
                    fastPlayButton.setTimeScale(value);
                }
                break;
            case eMsgCode.FightingManualVisible:
                {
                    bool visible = (bool)iObject[0];
                    autoPlayButton.gameObject.SetActive(visible);
                }
                break;
            case eMsgCode.FightingManualEnabled:
                {
                    bool visible = (bool)iObject[0];
                    // Only the collider is switched, so the button stays visible but stops
                    // receiving clicks.
                    autoPlayButton.gameObject.GetComponent<BoxCollider>().enabled = visible;
                }
                break;
            case eMsgCode.FightingEnableUI:
                {
                    bool flag = (bool)iObject[0];
                    string layerName = "FightingUI";
                    // Builds a one-bit mask from the layer index; for example, layer 8 gives 256.
                    // OR adds that layer to the camera's culling mask, and AND with the complement
                    // removes it.
                    int layer = 1 << LayerMask.NameToLayer(layerName);
                    if (flag)
                    {
                        Camera.main.cullingMask |= layer;
                    }
                    else
                    {
                        Camera.main.cullingMask &= ~layer;
                    }                    
                }
                break;
            case eMsgCode.FightingManual:
                // Unbound slots are skipped. true plays the manual-mode animation and false the
                // auto-mode one.
                for (var i = 0; i < iconButtons.Length; i++)
                {
                    bool flag = (bool)iObject[0];
                    if (iconButtons[i].enabled)
                    {
                        if (flag)
                        {
                            iconButtons[i].PlayManualModeAnimation();
                        }
                        else
                        {
                            iconButtons[i].PlayAutoModeAnimation();
                        }
                    }
                }
                break;
            case eMsgCode.FightingButtonVisible:
                {
                    // pos selects a team block; for example, pos 1 covers slots 3, 4 and 5. Only
                    // bound buttons play the open animation.
                    int pos = (int)iObject[0];
                    for (int i = 0; i < 3; i++)
                    {
                        int index = i + pos * 3;
                        if (iconButtons[index].enabled)
                        {
                            iconButtons[index].PlayOpenAnimation();
                        }
                    }
                }
                break;
            case eMsgCode.FightingButtonEnabled:
                {
                    // Unlike FightingButtonVisible, this case and FightingButtonActive touch all
                    // three slots of the block whether bound or not.
                    int pos = (int)iObject[0];
                    bool enabled = (bool)iObject[1];
                    for (int i = 0; i < 3; i++)
                    {
                        iconButtons[i + pos * 3].GetComponent<BoxCollider>().enabled = enabled;
                    }
                }
                break;
            case eMsgCode.FightingButtonActive:
                {
                    int pos = (int)iObject[0];
                    bool active = (bool)iObject[1];
                    for (int i = 0; i < 3; i++)
                    {
                        iconButtons[i + pos * 3].gameObject.SetActive(active);
                    }
                }
                break;
            case eMsgCode.FightingDie:
                {
                    int team_id = (int)iObject[0];
                    int weight = (int)iObject[1];
                    int index = team_id * 3 + weight;
                    // Checks the slot is inside iconButtons before indexing.
                    if (iconButtons.Length > index)
                    {
                        if (iconButtons[index].enabled)
                        {
                            iconButtons[index].PlayDieAnimation();
                        }
                    }
                }
                break;
            case eMsgCode.FightingRevive:
                {
                    int team_id = (int)iObject[0];
                    int weight = (int)iObject[1];
                    int index = team_id * 3 + weight;
                    if (iconButtons.Length > index)
                    {
                        if (iconButtons[index].enabled)
                        {
                            iconButtons[index].PlayReviveAnimation();
                        }
                    }
                }
                break;
            case eMsgCode.FightingButtonGuideActive:
                {
                    int pos = (int)iObject[0];
                    bool visible = (bool)iObject[1];
                    tutorial_ui_fighting_07.SetActive(visible);
                }
                break;
            case eMsgCode.FightingManualGuideActive:
                {
                    bool visible = (bool)iObject[0];
                    tutorial_ui_fighting_08.SetActive(visible);
                }
                break;
            case eMsgCode.FightingSkillLaunching:
                {
                    int team_id = (int)iObject[0];
                    int weight = (int)iObject[1];
                    bool isLaunching = (bool)iObject[2];
                    int index = team_id * 3 + weight;
                    // The tip is shown only on buttons that have a skilltip_02, are bound (enabled,
                    // as FightingButtonInit leaves them) and are themselves active.
                    if (index < iconButtons.Length)
                    {
                        // Checks that the slot has a skill tip, is bound and is itself active
                        // before showing or hiding the tip.
                        if (iconButtons[index].skilltip_02 != null && iconButtons[index].enabled &&
                            iconButtons[index].gameObject.activeSelf)
                        {
                            iconButtons[index].SetSkilltip_02(isLaunching);
                        }
                    }
                }
                break;
            case eMsgCode.FightingFuMoSkipActive:
                {
                    bool active = (bool)iObject[0];
                    skipButton.gameObject.SetActive(active);
                }
                break;
            case eMsgCode.FightingCloseUI:
                {
                    // GameObject.Find returns only active objects, so these three panels must
                    // still be active when this message arrives.
                    GameObject.Find("L_Fighting_ui1p").SetActive(false);
                    GameObject.Find("L_Fighting_ui2p").SetActive(false);
                    GameObject.Find("L_Fighting_ui3p").SetActive(false);
                }
                break;
            case eMsgCode.FightingCaveat:
                {
                    // The panel is shown first and its barText set from payload [string]. getWait
                    // hides it again after 1.2 seconds.
                    L_Fighting_Caveat.SetActive(true);
                    jNode root = new jNode(L_Fighting_Caveat.transform);
                    jNode notopen_Frame = root.Find("notopen_Frame");
                    notopen_Frame.Find("barText").ChangeText((string)iObject[0]);

                    TeldatiaThread.Start(getWait(1.2f));
                }
                break;
        }
    }

    /// <summary>
    /// WaitForSeconds counts scaled game time, so any change to the time scale changes how long the
    /// caveat stays up.
    /// </summary>
    public IEnumerator getWait(float _values)
    {
        yield return new WaitForSeconds(_values);
        L_Fighting_Caveat.SetActive(false);
    }

}
