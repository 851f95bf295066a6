/*
 * Asks the server for the store product list version. No arguments are read, and the reply goes
 * with the request to the StoreResponseModule.
 */
using System;

internal class StoreProductListVersionCommand : LogicCommandBase
{
    public StoreProductListVersionCommand(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
    {
    }
    public override void Execute(params object[] iArgs)
    {
        try
        {
            StoreProductListVersionPacket _Packet = new StoreProductListVersionPacket();
            // This handler listens for StoreProductListVersionResPacket, which is separate from
            // the StoreProductListResPacket that the product list command waits for.
            netManager.AddPacketHandler(PacketType.StoreProductListVersionResPacket, (iPacket) =>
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
