using UnityEngine;

/// <summary>
/// Buys more equip bag space. The confirm dialog runs it with no arguments, so the new size is worked
/// out as the dialog showed it: up to 5 more slots, never beyond the bag's maximum.
/// </summary>
class ExtendPackSpaceCommand : LogicCommandBase {

    public ExtendPackSpaceCommand(ILogicCommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule) {
    }

    override public void Execute(params object[] iArgs) {
        try {
            ExtendPackSpacePacket packet = new ExtendPackSpacePacket();
            packet.packIndex = (short)Mathf.Min(dataCenter.bagService.packCount + 5, dataCenter.bagService.GetEquipBagMaxSpace());
            netManager.SendPacket(packet);
            netManager.AddPacketHandler(PacketType.ExtendPackSpaceResPacket, delegate(GamePacket iPacket) {
                TeldatiaModuleManager.Instance.SendMessage(typeof(BagResponseModule).ToString(), GetType().Name.ToString(), (int)CommandResponseState.Success, packet, iPacket);
            });
        }
        catch (System.Exception e) {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
