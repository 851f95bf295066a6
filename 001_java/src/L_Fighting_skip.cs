/*
 * Skip button for the FuMo boss fight. ButtonUp looks up the stage module as a FuMoBossStageModule
 * and calls SkipBattle; the other handlers do nothing.
 */
using UnityEngine;
using AssemblyCSharp;

public class L_Fighting_skip : MonoBehaviour
{
    void Start()
    {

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
    }
    public void ButtonUp()
    {
        // The `as` cast gives null unless the current stage module is a FuMoBossStageModule.
        // L_Fighting_3D shows this button only on FightingFuMoSkipActive.
        FuMoBossStageModule module = TeldatiaModuleManager.Instance.FindModule<StageModule>() as FuMoBossStageModule;
        module.SkipBattle();

    }
    #endregion
}
