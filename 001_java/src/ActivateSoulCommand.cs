/// <summary>
/// Fills an ActivateSoulCardPacket from five positional arguments, unboxed in order as the int
/// cardPackID and then the bytes useECoin, lockHP, lockATK and lockDEF, and sends it; a boxed value
/// of any other type throws before sending and is only logged, and the reply goes with the request
/// to SoulResponseModule as SoulCardActivate.
/// </summary>
class ActivateSoulCommand : LogicCommandBase {

    public ActivateSoulCommand(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) {
    }

    override public void Execute(params object[] iArgs) {
        try {
            ActivateSoulCardPacket packet = new ActivateSoulCardPacket();
            packet.cardPackID = (int)iArgs[0];
            packet.useECoin = (byte)iArgs[1];
            packet.lockHP = (byte)iArgs[2];
            packet.lockATK = (byte)iArgs[3];
            packet.lockDEF = (byte)iArgs[4];
            netManager.SendPacket(packet);
            netManager.AddPacketHandler(PacketType.ActivateSoulCardResPacket, delegate(GamePacket iPacket) {
                TeldatiaModuleManager.Instance.SendMessage(typeof(SoulResponseModule).ToString(), GetType().Name.ToString(), (int)eSoulResponseModuleMessage.SoulCardActivate, packet, iPacket);
            });
        }
        catch (System.Exception e) {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
