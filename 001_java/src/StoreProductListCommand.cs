/*
 * Requests the store product list for the current channel. The request is filled from the data
 * center's store service instead of from iArgs, and the reply goes with the request to the
 * StoreResponseModule.
 */
using System;

internal class StoreProductListCommand : LogicCommandBase
{
    public StoreProductListCommand(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
    {
    }
    public override void Execute(params object[] iArgs)
    {
        try
        {
            // Both fields come from storeService: iapType takes the channel ID, and
            // channel_platform_type takes the business type narrowed to a byte with an explicit
            // cast. iArgs is not read.
            StoreProductListPacket _Packet = new StoreProductListPacket
            {
                iapType = dataCenter.storeService.GetChennel_id(),
                channel_platform_type = (byte)dataCenter.storeService.GetBusinesseType()
            };
            netManager.AddPacketHandler(PacketType.StoreProductListResPacket, (iPacket) =>
            {
                TeldatiaModuleManager.Instance.SendMessage(typeof(StoreResponseModule).ToString(), GetType().Name.ToString(), TeldatiaModuleManager.Equel, _Packet, iPacket);
            }, TeldatiaNetworkUtility.PersistentReceiveEvent);
            netManager.SendPacket(_Packet);
        }
        catch (Exception exception)
        {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), exception));
        }
    }
}
