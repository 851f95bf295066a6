using UnityEngine;

/// <summary>
/// Claims the login bonus; no reply handler is registered here, so the reply is processed
/// elsewhere.
/// </summary>
public class ReciveLoginBonusCommand : LogicCommandBase {

    public ReciveLoginBonusCommand(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }

    override public void Execute(params object[] iArgs) {
        try {
            ReceiveLoginBounsPacket packet = new ReceiveLoginBounsPacket();
            netManager.SendPacket(packet);
        }
        catch (System.Exception ex) {
            Debug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), ex));
        }
    }
}
