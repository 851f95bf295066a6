using UnityEngine;

public class FuMoHuntButtonLogic : ButtonCustomLogic
{
    public int bossSerialID;
    public int spiritPower;
    public int entry;

    private IDataForGUI dc;
    private ICommandSystem commandSystem;

    public FuMoHuntButtonLogic() { }

    private void Awake()
    {
        dc = DataModule.GetDataCenterForGUI();
        commandSystem = TeldatiaGUIManager.Instance.GetCommandSys();
    }

    public override void CustomLogic(params object[] iArgs)
    {
        // The boss and spirit cost are stored before UI_FuMo_Challenge runs because it reads them
        // straight away.
        dc.fuMoService.fuMoBossChallenged = bossSerialID;
        dc.fuMoService.fuMoBossSpiritPower = spiritPower;
        commandSystem.Execute(typeof(UI_FuMo_Challenge).ToString());

        // 0 or below keeps the previous entry, so the OK button still knows where to return.
        if (entry > 0){
            dc.fuMoChallengeEntry = entry;
        }
    }
}
