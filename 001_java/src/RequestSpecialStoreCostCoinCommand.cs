/// <summary>
/// Asks for the coin cost of refreshing the special store and routes the reply as
/// SpecialStoreRefreshCoin.
/// </summary>
class RequestSpecialStoreCostCoinCommand : LogicCommandBase {
    public RequestSpecialStoreCostCoinCommand(ILogicCommandRegisterModule iLogicCommandRegisterModule) : base(iLogicCommandRegisterModule) {

    }

    override public void Execute(params object[] iArgs) {
        try {
            RequestSpecialStoreCostCoinPacket packet = new RequestSpecialStoreCostCoinPacket();
            netManager.AddPacketHandler(PacketType.RequestSpecialStoreCostCoinResPacket, delegate(GamePacket iPacket) {
                TeldatiaModuleManager.Instance.SendMessage(typeof(PacketResponseModule).ToString(), GetType().Name.ToString(), (int)ePacketResponseModuleMessage.SpecialStoreRefreshCoin, packet, iPacket);
            });
            netManager.SendPacket(packet);
        }
        catch (System.Exception e) {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
