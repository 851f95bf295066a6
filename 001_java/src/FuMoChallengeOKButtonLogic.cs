/*
 * On press, routes the player back to the screen the FuMo challenge was entered from, as recorded
 * in the data center's fuMoChallengeEntry. CustomLogic uses the data center and command system
 * that Awake caches, so Awake must have run first.
 */
using UnityEngine;

public class FuMoChallengeOKButtonLogic : ButtonCustomLogic
{
    private IDataForGUI dc;
    private ICommandSystem commandSystem;

    public FuMoChallengeOKButtonLogic()
    {
    }

    private void Awake()
    {
        dc = DataModule.GetDataCenterForGUI();
        commandSystem = TeldatiaGUIManager.Instance.GetCommandSys();
    }

    public override void CustomLogic(params object[] iArgs)
    {
        switch (dc.fuMoChallengeEntry)
        {
            case (int)eFuMoChallengeEntry._FUMO_LIN:
                commandSystem.Execute(typeof(UI_FuMo_FuMoLin).ToString());
                break;
            case (int)eFuMoChallengeEntry._TD_FUMO_LIN:
                commandSystem.Execute(typeof(UI_FuMo_TDFuMoLin).ToString(), (byte)0);
                break;
            // Any value other than the two FuMoLin entries opens UI_Global_FuMo.
            default:
                commandSystem.Execute(typeof(UI_Global_FuMo).ToString());
                break;
        }
    }
}
