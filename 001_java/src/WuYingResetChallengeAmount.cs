/*
 * Sends a state data request and handles the state reply when it arrives. It copies the challenge
 * count, next challenge time and both costs into the data center, deducts the reported coin cost,
 * and then forwards the reply to the PacketResponseModule.
 */
using System;

public class WuYingResetChallengeAmount : LogicCommandBase
{
    public WuYingResetChallengeAmount(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
    {
    }
    public override void Execute(params object[] iArgs)
    {
        try
        {
            var lPacket = new WuYingStateDataPacket();
            netManager.AddPacketHandler(PacketType.WuYingStatePacket, iPacket =>
            {
                var lPacketWuYing = iPacket as WuYingStatePacket;
                // Unlike the challenge and revenge handlers for this same packet type, this one
                // also copies challengeAmount, so the remaining count is refreshed as well.
                dataCenter.wuYingChallengeAmount = lPacketWuYing.challengeAmount;
                dataCenter.wuYingNextChallngeTime = lPacketWuYing.nextChallngeTime;
                dataCenter.wuYingAddedChallngeCost = lPacketWuYing.addedChallngeCost;
                dataCenter.wuYingCoolDownCost = lPacketWuYing.coolDownCost;
                // Coin is deducted by passing the negated cost; for example, a costeCoin of 50
                // becomes AddECoin(-50, false).
                dataCenter.AddECoin(-lPacketWuYing.costeCoin, false);
                TeldatiaModuleManager.Instance.SendMessage(typeof(PacketResponseModule).ToString(), iPacket.GetType().ToString(), TeldatiaModuleManager.Equel, lPacket, iPacket);
            }, TeldatiaNetworkUtility.PersistentReceiveEvent);
            netManager.SendPacket(lPacket);
        }
        catch (Exception exception)
        {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), exception));
        }
    }
}
