/// <summary>
/// Sells the equips chosen on the sell page. The confirm dialog runs it with no arguments, so the
/// three parallel lists (pack ids, types, counts) are read from SafeManager, where the page stored them.
/// </summary>
class BagSellEquipCommand : LogicCommandBase {

    public BagSellEquipCommand(ILogicCommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule) {
    }

    override public void Execute(params object[] iArgs) {
        try {
            SellItemPacket packet = new SellItemPacket();
            packet.packitem_id = (int[])SafeManager.Instance.Get("Bag_Sell_Equip_ID_List");
            packet.type = (byte[])SafeManager.Instance.Get("Bag_Sell_Equip_Type_List");
            packet.count = (short[])SafeManager.Instance.Get("Bag_Sell_Equip_Count_List");
            netManager.SendPacket(packet);
            netManager.AddPacketHandler(PacketType.SellItemResPacket, delegate(GamePacket iPacket) {
                TeldatiaModuleManager.Instance.SendMessage(typeof(BagResponseModule).ToString(), GetType().Name.ToString(), (int)CommandResponseState.Success, packet, iPacket);
            });
        }
        catch (System.Exception e) {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
