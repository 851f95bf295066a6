/*
 * Sends a ChangePlayerIconPacket carrying the first argument as playerIconID and routes the reply
 * with the request to GlobalResponseMoudle as ChangeIcon; failures are logged through Unity's
 * Debug.LogError.
 */
using UnityEngine;

public class ChangePlayerIconCommand : LogicCommandBase {

    public ChangePlayerIconCommand(ILogicCommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule) {

    }

    override public void Execute(params object[] iArgs) {
        try {
            ChangePlayerIconPacket packet = new ChangePlayerIconPacket();
            // The argument must be a boxed int, because a boxed long or short fails the unbox.
            packet.playerIconID = (int)iArgs[0];
            netManager.SendPacket(packet);
            netManager.AddPacketHandler(PacketType.ChangePlayerIconResPacket, delegate(GamePacket iPacket) {
                TeldatiaModuleManager.Instance.SendMessage(typeof(GlobalResponseMoudle).ToString(), GetType().Name.ToString(), (int)eGlobalModuleMessage.ChangeIcon, packet, iPacket);
            });
        }
        catch (System.Exception e) {
            Debug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
