/*
 * Asks for the soul card shard reward with an argument-free packet and sends the reply, paired
 * with the request, to the SoulResponseModule.
 */
using System;

public class SoulCardSharedRewardCommand : LogicCommandBase
{
    public SoulCardSharedRewardCommand(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
    {
    }
    public override void Execute(params object[] iArgs)
    {
        try
        {
            SoulCardShardRewardPacket lPacket = new SoulCardShardRewardPacket();
            netManager.SendPacket(lPacket);
            netManager.AddPacketHandler(PacketType.SoulCardShardRewardResPacket, (iPacket) =>
            {
                // The message name is the class name, "SoulCardSharedRewardCommand", not the
                // packet name SoulCardShardRewardPacket, so receivers see the former.
                TeldatiaModuleManager.Instance.SendMessage(typeof(SoulResponseModule).ToString(), GetType().Name.ToString(), TeldatiaModuleManager.Equel, lPacket, iPacket);
            }, TeldatiaNetworkUtility.PersistentReceiveEvent);
        }
        catch (Exception exception)
        {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), exception));
        }
    }
}
