using UnityEngine;

public class FuMoHuntButtonLogic : ButtonCustomLogic
{
    /// <summary>
    /// Entries from the boss info of a forest: the OK button goes back to that forest.
    /// </summary>
    public enum eEntry
    {
        FRIENDS = eFuMoChallengeEntry._FUMO_LIN,
        GLOBAL = eFuMoChallengeEntry._TD_FUMO_LIN,
    }

    /// <summary>
    /// Entries from the FuMo page's kill list: the OK button goes back to the FuMo page.
    /// </summary>
    public enum Entry
    {
        Kill = 3,
        HelpKill,
        ReKill,
    }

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
