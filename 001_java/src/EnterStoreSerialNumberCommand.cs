/*
 * Submits a serial number entered by the player and forwards the reply, with the submitted packet,
 * to the StoreResponseModule rather than to the general packet response module.
 */
using System;

internal class EnterStoreSerialNumberCommand : LogicCommandBase
{
    public EnterStoreSerialNumberCommand(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
    {
    }
    public override void Execute(params object[] iArgs)
    {
        try
        {
            // iArgs[0] must be a string. A null reference passes the cast, while any other type
            // throws here and is caught and logged below, so no packet is built.
            EnterStoreSerialNumberPacket _Packet = new EnterStoreSerialNumberPacket
            {
                serialNumber = (string)iArgs[0]
            };
            netManager.SendPacket(_Packet);
            netManager.AddPacketHandler(PacketType.EnterStoreSerialNumberResPacket, (iPacket) =>
            {
                TeldatiaModuleManager.Instance.SendMessage(typeof(StoreResponseModule).ToString(), GetType().Name.ToString(), TeldatiaModuleManager.Equel, _Packet, iPacket);
            }, TeldatiaNetworkUtility.PersistentReceiveEvent);
        }
        catch (Exception exception)
        {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), exception));
        }
    }
}
