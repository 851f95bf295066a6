/*
 * Drives the battle speed-up toggle. Start applies the stored stageModule.isSpeedUp and picks the
 * button texture by the VIP speed value, using fuMospeed in FUMO fights. Presses are allowed only
 * at VIP level 3 or higher, or player level 5 or higher; otherwise a FightingCaveat message with
 * the speed tip text is sent. setSpeedUp writes the flag, applies either the stored timeScale or
 * 1, and broadcasts FightingNormal with the inverse of the flag.
 */
using AssemblyCSharp;
using UnityEngine;

public class L_Fighting_fastplay : MonoBehaviour
{
    public new Animation animation;
    public GameObject on;
    public GameObject off;
    public Texture2D[] button_fastplay_textures;
    public Material button_fastplay_material;
    private StageModule stageModule;
    /// <summary>
    /// Holds the speed passed in by setTimeScale from L_Fighting_3D's FightingNormalVisible case.
    /// </summary>
    private float timeScale;

    public int vip_Level = 0;

    void Start()
    {
        stageModule = TeldatiaModuleManager.Instance.FindModule<StageModule>() as StageModule;
        setSpeedUp(stageModule.isSpeedUp);
        bool isFuMo = stageModule.fightingType == FightingType.FUMO;
        VIPData data = stageModule.dataCenter.vipService.GetVIPData();
        vip_Level = data.vipLevel;
        // The VIP speed value is used directly as a texture index, so it must be within
        // button_fastplay_textures.
        int length = isFuMo ? data.fuMospeed : data.speed;
        button_fastplay_material.mainTexture = button_fastplay_textures[length];
    }

    void ModuleMessage(eMsgCode msgCode, params object[] args)
    {
        TeldatiaModuleManager.Instance.SendMessage(name, (int)msgCode, args);
    }

    #region 通用场景方法
    public void Approach()
    {
        
    }
    public void Continued()
    {
        
    }
    public void Exit()
    {
        
    }
    #endregion

    #region 按钮事件方法

    public void ButtonOver()
    {
    }
    public void ButtonExit()
    {
    }
    public void ButtonDown()
    {
        // Either condition is enough; for example, VIP 0 at player level 5 passes.
        if (vip_Level >= 3 || stageModule.dataCenter.playerLevel >= 5 )
        {
            animation.Play();
        }
        else {
            // ButtonUp repeats this check, so one blocked press sends the caveat twice.
            ModuleMessage(eMsgCode.FightingCaveat, stageModule.dataCenter.GetGameText(eGameText.BATTLESPEED_TIP_INFO));
        }
    }
    public void ButtonUp()
    {
        if (vip_Level >= 3 || stageModule.dataCenter.playerLevel >= 5)
        {
            setSpeedUp(!stageModule.isSpeedUp);
        }
        else
        {
            ModuleMessage(eMsgCode.FightingCaveat, stageModule.dataCenter.GetGameText(eGameText.BATTLESPEED_TIP_INFO));
        }
        
    }

    public void setTimeScale(float value)
    {
        timeScale = value;
    }
    void setSpeedUp(bool isSpeedUp)
    {
        stageModule.isSpeedUp = isSpeedUp;
        // Example: with timeScale 2, turning on applies 2 and turning off applies 1.
        float value = stageModule.isSpeedUp ? timeScale : 1f;
        stageModule.SetTimeScale(value);
        ModuleMessage(eMsgCode.FightingNormal, !stageModule.isSpeedUp);
        off.SetActive(!stageModule.isSpeedUp);
        on.SetActive(stageModule.isSpeedUp);
    }
    #endregion
}
