/// <summary>
/// Sends a DrawSoulCardWithItemPacket with index and type unboxed as bytes from the first two
/// arguments, and awaits its reply as DrawSoulCardResPacket routed to SoulResponseModule as
/// DrawCard; this is the same packet type and message that DrawSoulCardCommand uses, and only the
/// request packet and sender name passed along differ.
/// </summary>
internal class DrawSoulCardWithItemCommand : LogicCommandBase {

    public DrawSoulCardWithItemCommand(ILogicCommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule) {
    }

    override public void Execute(params object[] iArgs) {
        try {
            DrawSoulCardWithItemPacket packet = new DrawSoulCardWithItemPacket();
            packet.index = (byte)iArgs[0];
            packet.type = (byte)iArgs[1];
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
