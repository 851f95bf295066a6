/// <summary>
/// Sends a LineShowOffPacket whose typeOfShowOff is the first argument unboxed as a byte and whose
/// LineID, LineAccessToken and ShowOffObjectName come from arguments two to four via as string, so
/// a non-string there becomes null instead of throwing; the reply goes to PacketResponseModule as
/// LineShowOff, tagged with GetType().ToString().
/// </summary>
class LineShowOffCommand : LogicCommandBase {
    public LineShowOffCommand(ILogicCommandRegisterModule iLogicCommandRegisterModule) : base(iLogicCommandRegisterModule) {
    }

    override public void Execute(params object[] iArgs) {
        try {
            LineShowOffPacket showOffPacket = new LineShowOffPacket();
            showOffPacket.typeOfShowOff = (byte)iArgs[0];
            showOffPacket.LineID = iArgs[1] as string;
            showOffPacket.LineAccessToken = iArgs[2] as string;
            showOffPacket.ShowOffObjectName = iArgs[3] as string;
            netManager.AddPacketHandler(PacketType.LineShowOffResPacket, delegate(GamePacket iPacket) {
                TeldatiaModuleManager.Instance.SendMessage(typeof(PacketResponseModule).ToString(), GetType().ToString(), (int)ePacketResponseModuleMessage.LineShowOff, showOffPacket, iPacket);
            });
            netManager.SendPacket(showOffPacket);
        }
        catch (System.Exception e) {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
