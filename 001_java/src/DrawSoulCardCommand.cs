/// <summary>
/// Sends a DrawSoulCardPacket with index and useECoin, both unboxed as bytes from the first two
/// arguments, so int-typed arguments throw and are logged instead of sent; the reply and the
/// request go to SoulResponseModule under DrawCard, the same message DrawSoulCardWithItemCommand
/// uses.
/// </summary>
internal class DrawSoulCardCommand : LogicCommandBase {

    public DrawSoulCardCommand(ILogicCommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule) {
    }

    override public void Execute(params object[] iArgs) {
        try {
            DrawSoulCardPacket packet = new DrawSoulCardPacket();
            packet.index = (byte)iArgs[0];
            packet.useECoin = (byte)iArgs[1];
            netManager.SendPacket(packet);
            netManager.AddPacketHandler(PacketType.DrawSoulCardResPacket, delegate(GamePacket iPacket) {
                TeldatiaModuleManager.Instance.SendMessage(typeof(SoulResponseModule).ToString(), GetType().Name.ToString(), (int)eSoulResponseModuleMessage.DrawCard, packet, iPacket);
            });
        }
        catch (System.Exception e) {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
