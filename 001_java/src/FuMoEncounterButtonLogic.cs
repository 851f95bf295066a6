/*
 * Starts a FuMo boss encounter from a button, or goes back when no boss is set. A press subscribes
 * to the data center's messages, writes the boss id into the shared init packet, and then runs
 * FuMoEncounterCommand. The success reply opens the encounter view.
 */
using UnityEngine;

public class FuMoEncounterButtonLogic : ButtonCustomLogic
{
    public int bossSerialID;

    private IDataForGUI dc;
    private ICommandSystem commandSystem;

    public FuMoEncounterButtonLogic() { }

    private void Awake()
    {
        dc = DataModule.GetDataCenterForGUI();
        commandSystem = TeldatiaGUIManager.Instance.GetCommandSys();
    }

    public override void CustomLogic(params object[] iArgs)
    {
        // A bossSerialID of 0 means no boss, so the button acts as a plain back button.
        if (bossSerialID == 0)
        {
            commandSystem.Execute(typeof(UI_Global_Back).ToString());
        }
        else
        {
            // The handler is removed on a success reply and before it is added again.
            dc.OnMessageHandle -= new DataModuleMsgHandle(OnMessageHandler);
            dc.OnMessageHandle += new DataModuleMsgHandle(OnMessageHandler);
            // The id goes into the shared packet before the request is issued.
            dc.fuMoBossInitPacket.fuMoBossStruct.bossSerialID = bossSerialID;
            commandSystem.Execute(typeof(FuMoEncounterCommand).ToString(), bossSerialID);
        }
    }

    private void OnMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
        // Other message codes are ignored and leave the handler attached.
        if (iMsgCode == (int)MsgCode.MSG_FUMO_ENCOUNTER_SUCCESS)
        {
            dc.OnMessageHandle -= new DataModuleMsgHandle(OnMessageHandler);
            commandSystem.Execute(typeof(UI_FuMo_Encounter).ToString());
        }
    }
}
