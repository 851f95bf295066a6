/*
 * Member icon button in the fighting HUD. Start copies hero and skill materials onto the button.
 * Update smooths the energy ring and compares this frame's and last frame's energy against the
 * thresholds from getEnergyNodes. Crossing a threshold calls OpenEffect, which sets particles,
 * animator state and sound, and swaps to super-skill icons at the top level. ButtonUp fires the
 * skill and reports FightingSkillLaunching. L_Fighting_3D calls the Play* methods for mode, death
 * and revive, and calls SetSkilltip_02.
 */
using UnityEngine;
using AssemblyCSharp;

//头像控制
public class L_Fighting_ui : MonoBehaviour,IEffect
{
    public Transform battle_ui;
    public Transform button_bar;
    public Transform button_hero;
    public Transform button_skill;
    public Transform button_skill_little;

    public Transform[] level_particle;
    public ParticleSystem barTip;
    public Transform skilltip_02;

    /// <summary>
    /// Assigned by L_Fighting_3D before the component is enabled; Start and Update dereference it.
    /// </summary>
    public MemberData memberData;
    public Animator animator;

    private IAudioModule audioModule;
    private AssetWork assetWork;
    IDataForGUI dc;
    /// <summary>
    /// energyValue is the smoothed value shown on the ring; energyyVelocity is the running velocity
    /// state Mathf.SmoothDamp needs between frames.
    /// </summary>
    float energyValue = 0;//显示的能量
    float energyyVelocity = 0;
    bool isAuto = false;//是否是自动模式

    /// <summary>
    /// The previous frame's raw energy, used to detect threshold crossings.
    /// </summary>
    float oldEnergy = 0;
    /// <summary>
    /// Set when level 2 swaps in the super-skill icons; cleared when energy drops below the first
    /// threshold and the normal icons are restored.
    /// </summary>
    bool isEnergyMax = false;
    private StageModule stageModule;
    void Awake()
    {
        animator = battle_ui.GetComponent<Animator>();
    }
    
    void Start()
    {
        audioModule = (IAudioModule)TeldatiaModuleManager.Instance.FindModule<AudioModule>();
        stageModule = TeldatiaModuleManager.Instance.FindModule<StageModule>() as StageModule;
        assetWork = stageModule.assetWork;

        GUIModule guiModule = TeldatiaModuleManager.Instance.FindModule<GUIModule>() as GUIModule;
        dc = guiModule.dataCenter;
        PartnerData pd = dc.GetPartnerData(memberData.getPartnerId());

        ChangeIcon(ref button_hero, assetWork[pd.assetFightIcon]);
        ChangeIcon(ref button_skill, assetWork[memberData.getSkill().assetFightIcon]);
        ChangeIcon(ref button_skill_little, assetWork[memberData.getSkill().assetFightLittleIcon]);

        oldEnergy = memberData.getEnergy();

    }

    void Update()
    {
        float energy = memberData.getEnergy();
        // Eases the displayed value toward the real energy over about 0.3 seconds.
        energyValue = Mathf.SmoothDamp(energyValue, energy, ref energyyVelocity, 0.3f);

        // Snaps near-zero leftovers to 0 so the ring empties fully.
        if (energyValue <= 0.00001f)
            energyValue = 0;

        // node[i][0] is the threshold for level i. Only as many entries as level_particle has are
        // read, so node needs at least that many.
        int[][] node = memberData.getEnergyNodes();

        bool isXiaoJian = energy < oldEnergy;


        // lv ends as the last level whose threshold is met. Example: thresholds 30, 60, 100 and
        // energy 70 give lv 1.
        int lv = -1;
        for (int i = 0; i < level_particle.Length; i++)
        {
            if (energy >= node[i][0])
                lv = i;
        }

        // Below every threshold: the reset effect plays only if last frame was at or above the
        // first one.
        if (lv == -1)
        {
            if (oldEnergy >= node[0][0])
                OpenEffect(lv, false);
        }
        else
        {
            // When energy falls, the effect replays for the current level if last frame was at or
            // above its threshold. Example: 100 to 70 with thresholds 60 and 100 gives
            // OpenEffect(1, false).
            if (isXiaoJian)
            {
                if (oldEnergy >= node[lv][0])
                    OpenEffect(lv, false);
            }
            else
            {
                // When energy rises, the level effect and bar tip fire only on the frame the
                // threshold is crossed. Example: 55 to 62 over 60 gives OpenEffect(1, true). A
                // jump past several levels triggers only the highest.
                if (oldEnergy < node[lv][0])
                    OpenEffect(lv, true);
            }
        }

        // Ring progress is the smoothed fraction rounded to two decimals; for example, 45 of 100
        // gives 0.45.
        button_bar.GetComponent<TeldatiaCustomRing>().progress = (float)System.Math.Round(energyValue / (memberData.getMaxEnergy() * 1f), 2);

        oldEnergy = energy;


    }

    #region 通用场景方法
    public void Approach() { }
    public void Continued() { }
    public void Exit() { }
    #endregion

    #region 按钮事件方法
    public void ButtonOver() { }
    public void ButtonExit() { }

    public void ButtonUp()
    {
        // An active "skilltip" child blocks the skill, and a TEAMUNFILLED_TIP caveat goes to
        // L_Fighting_3D instead.
        if (!battle_ui.FindChild("skilltip").active)
        {
            // Spends the skill, notifies the stage with OnTakeSkill, then reports
            // FightingSkillLaunching for this slot so L_Fighting_3D can show skilltip_02.
            memberData.takeSkill();
            //向场景发送放技能的消息
            StageModule stageModule = TeldatiaModuleManager.Instance.FindModule<StageModule>() as StageModule;
            stageModule.SendMessage("OnTakeSkill", memberData, SendMessageOptions.DontRequireReceiver);
            TeldatiaModuleManager.Instance.SendMessage(GetType().Name, (int)eMsgCode.FightingSkillLaunching, memberData.getTeam_id(), memberData.getWeight(), true);
        }
        else
        {
            var dc = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
            TeldatiaModuleManager.Instance.SendMessage("L_Fighting_3D", (int)eMsgCode.FightingCaveat, dc.GetGameText(eGameText.TEAMUNFILLED_TIP));
        }
    }

    public void ButtonDown()
    {
        if (!battle_ui.FindChild("skilltip").active)
        {
            // Restarts "on" from time 0 on any layer, so repeated presses replay it from the
            // start.
            animator.Play("on", -1, 0);
        }
    }
    #endregion

    /// <summary>
    /// Instantiates original only to borrow its renderer's shared material, copies that onto t's
    /// renderer, then destroys the temporary copy.
    /// </summary>
    protected void ChangeIcon(ref Transform t, Object original)
    {
        GameObject go = Instantiate(original, t.position, t.rotation) as GameObject;
        t.renderer.sharedMaterial = go.renderer.sharedMaterial;
        Object.Destroy(go);
    }

    private void OpenEffect(int lv, bool isBarTip)
    {
        // Only the particle for lv stays on; lv -1 turns them all off.
        for (int i = 0; i < level_particle.Length; i++)
        {
            EnableParticle(i == lv, level_particle[i].gameObject);
        }
        switch (lv)
        {
            case -1:
                animator.Play("lv_default");
                // Both branches restore the normal skill icons whenever isEnergyMax is set, in
                // either mode.
                if (isEnergyMax && !isAuto)//是处于满怒气状态
                {
                    //将技能图标换原来的
                    ChangeIcon(ref button_skill, assetWork[memberData.getSkill().assetFightIcon]);
                    ChangeIcon(ref button_skill_little, assetWork[memberData.getSkill().assetFightLittleIcon]);
                    isEnergyMax = false;
                }
                else if (isEnergyMax && isAuto)
                {
                    //将技能图标换原来的
                    ChangeIcon(ref button_skill, assetWork[memberData.getSkill().assetFightIcon]);
                    ChangeIcon(ref button_skill_little, assetWork[memberData.getSkill().assetFightLittleIcon]);
                    isEnergyMax = false;
                }
                break;
            case 0:
                animator.Play("lv_1");
                audioModule.PlaySE(assetWork["se_ui_spfull"] as AudioClip);
                break;
            case 1:
                animator.Play("lv_2");
                audioModule.PlaySE(assetWork["se_ui_spfull"] as AudioClip);
                break;
            case 2:
                animator.Play("lv_3");
                audioModule.PlaySE(assetWork["se_ui_spskill"] as AudioClip);

                // The super-skill icons are swapped in for both auto and manual mode.
                if (!isAuto)//不是自动的，图标替换为大招图标
                {
                    ChangeIcon(ref button_skill, assetWork[memberData.getSuperSkill().assetFightIcon]);
                    ChangeIcon(ref button_skill_little, assetWork[memberData.getSuperSkill().assetFightLittleIcon]);
                    isEnergyMax = true;
                }
                else//是自动的，图片还要替换，但是不能点击
                {
                    ChangeIcon(ref button_skill, assetWork[memberData.getSuperSkill().assetFightIcon]);
                    ChangeIcon(ref button_skill_little, assetWork[memberData.getSuperSkill().assetFightLittleIcon]);
                    isEnergyMax = true;
                }
                break;
        }

        if (isBarTip)
        {
            barTip.Play();
        }
    }

    void EnableParticle(bool b, GameObject go)
    {
        go.SetActive(b);
        foreach (Renderer render in go.GetComponentsInChildren<Renderer>())
        {
            render.enabled = b;
        }
    }

    /// <summary>
    /// Does nothing for a dead member, so isAuto keeps its last value.
    /// </summary>
    public void PlayAutoModeAnimation()
    {
        //如果人物已经死亡，则此时不能播放动画
        if (memberData.getIsDead())
        {
            return;
        }

        animator.Play("auto");
        isAuto = true;
    }

    public void PlayManualModeAnimation()
    {
        if (memberData.getIsDead())
        {
            return;
        }

        animator.Play("manual");
        isAuto = false;
    }

    public void PlayOpenAnimation()
    {
        GetComponent<BoxCollider>().enabled = true;
        animator.Play("open");
    }

    public void PlayCloseAnimation()
    {
        GetComponent<BoxCollider>().enabled = false;
        animator.Play("close");
    }

    public void PlayDieAnimation()
    {
        // If the member fights in auto mode and the button shows auto, it is switched to manual
        // before closing. PlayReviveAnimation reverses this.
        if (memberData.fp.isAuto && isAuto)
        {
            animator.Play("manual");
            isAuto = false;
        }
        PlayCloseAnimation();
    }

    public void PlayReviveAnimation()
    {
        if (memberData.fp.isAuto && !isAuto)
        {
            animator.Play("auto");
            isAuto = true;
        }
        PlayOpenAnimation();
    }

    /// <summary>
    /// true shows the tip and disables clicks only when energy has reached the first threshold.
    /// false always hides the tip but re-enables the collider only in BOSS fights.
    /// </summary>
    public void SetSkilltip_02(bool b)
    {
        float energy = memberData.getEnergy();
        int[][] node = memberData.getEnergyNodes();
        if (b)
        {
            if (energy >= node[0][0])//满怒气
            {
                skilltip_02.gameObject.SetActive(b);
                gameObject.GetComponent<Collider>().enabled = false;
            }
        }
        else
        {
            skilltip_02.gameObject.SetActive(b);
            switch (stageModule.fightingType)
            {
                case FightingType.BOSS:
                    gameObject.GetComponent<Collider>().enabled = true;
                    break;
                default:
                    break;
            }
        }
    }
}
