/*
 * Toggles the battle between manual and auto mode. Start shows `off` when
 * dc.battleService.isManual is true and `on` otherwise. ButtonUp flips the flag, broadcasts
 * FightingManual with the new value (L_Fighting_3D then plays manual or auto animations on the
 * bound icons) and refreshes on/off.
 */
using UnityEngine;
using AssemblyCSharp;

public class L_Fighting_autoplay : MonoBehaviour,IEffect
{
    public Animation animation;
    public GameObject on;
    public GameObject off;

    IDataForGUI dc;

    void Start()
    {
        GUIModule guiModule = TeldatiaModuleManager.Instance.FindModule<GUIModule>() as GUIModule;
        dc = guiModule.dataCenter;
        off.SetActive(dc.battleService.isManual);
        on.SetActive(!dc.battleService.isManual);
    }
    void ModuleMessage(eMsgCode msgCode, params object[] args)
    {
        // The GameObject's name is passed as the sender.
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
        animation.Play();
    }
    public void ButtonUp()
    {
        SetManual(!dc.battleService.isManual);
    }

    void SetManual(bool isManual)
    {
        dc.battleService.isManual = isManual;
        ModuleMessage(eMsgCode.FightingManual, dc.battleService.isManual);
        off.SetActive(dc.battleService.isManual);
        on.SetActive(!dc.battleService.isManual);
    }
    #endregion

}
