/*
 * Sends a purchase request for a special-store product and forwards the server's reply, together
 * with the request, to the PacketResponseModule under this command's class name.
 */
using System;

internal class CatTradeBuyCommand : LogicCommandBase
{
    public CatTradeBuyCommand(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
    {
    }
    public override void Execute(params object[] iArgs)
    {
        try
        {
            // iArgs[0] must be a boxed int and iArgs[1] a boxed byte. Passing 1 instead of (byte)1
            // fails the unboxing, and the catch below logs it, so nothing is sent.
            BuySpecialStoreProductPacket _Packet = new BuySpecialStoreProductPacket
            {
                productID = (int)iArgs[0],
                payType = (byte)iArgs[1]
            };
            netManager.AddPacketHandler(PacketType.BuySpecialStoreProductResPacket, (iPacket) =>
            {
                TeldatiaModuleManager.Instance.SendMessage(typeof(PacketResponseModule).ToString(), GetType().Name.ToString(), TeldatiaModuleManager.Equel, _Packet, iPacket);
            }, TeldatiaNetworkUtility.PersistentReceiveEvent);
            netManager.SendPacket(_Packet);
        }
        catch (Exception exception)
        {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), exception));
        }
    }
}
