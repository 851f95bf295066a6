/*
 * Sends a ProductsLeadPacket whose os_version is the store service's business type cast to a byte,
 * read through the DataModule that the module manager finds; the handler is registered before the
 * send and routes the reply to PacketResponseModule as ProductsLead.
 */
using UnityEngine;

public class CheckProductsLeadCommand : LogicCommandBase {
    public CheckProductsLeadCommand(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }
    override public void Execute(params object[] iArgs) {
        IDataForLogic iDataForLogic = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
        // This runs outside the try, so a missing DataModule or store service throws to the
        // caller.
        Debug.Log("版本號：" + (byte)iDataForLogic.storeService.GetBusinesseType());
        try {
            ProductsLeadPacket p = new ProductsLeadPacket();
            p.os_version = (byte)iDataForLogic.storeService.GetBusinesseType();
            netManager.AddPacketHandler(PacketType.ProductsLeadResPacket, delegate(GamePacket iPacket) {
                Debug.Log("產品互導回應封包");
                TeldatiaModuleManager.Instance.SendMessage(typeof(PacketResponseModule).ToString(), GetType().Name.ToString(),
                    (int)ePacketResponseModuleMessage.ProductsLead, p, iPacket);
            });
            netManager.SendPacket(p);
        }
        catch (System.Exception e) {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
