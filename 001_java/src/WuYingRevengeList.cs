/*
 * Requests the revenge list while a data center loading flag blocks overlapping requests. The flag
 * is raised after sending and lowered in the reply handler once the reply is forwarded to the
 * PacketResponseModule.
 */
using System;

internal class WuYingRevengeList : LogicCommandBase
{
    public WuYingRevengeList(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
    {
    }
    public override void Execute(params object[] iArgs)
    {
        try
        {
            // A true flag makes the call return at once, with no handler added and no packet sent.
            if (dataCenter.isLoadingWuYingRevengeList == true)
            {
                return;
            }
            var lPacket = new WuYingRevengeListPacket();
            netManager.AddPacketHandler(PacketType.WuYingRevengeListResPacket, (iPacket) =>
            {
                TeldatiaModuleManager.Instance.SendMessage(typeof(PacketResponseModule).ToString(), GetType().Name.ToString(), TeldatiaModuleManager.Equel, lPacket, iPacket);
                dataCenter.isLoadingWuYingRevengeList = false;
            }, TeldatiaNetworkUtility.PersistentReceiveEvent);
            netManager.SendPacket(lPacket);
            // The flag is raised only after SendPacket completes. If sending throws, the flag
            // stays false and the list can be requested again.
            dataCenter.isLoadingWuYingRevengeList = true;
        }
        catch (Exception exception)
        {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), exception));
        }
    }
}
