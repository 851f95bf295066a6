/*
 * Sends a GetEvaluationRewardPacket and logs it, then later logs its reply with Debug.Log and
 * hands the reply with the request to PacketResponseModule as GetEvaluationReward; errors are
 * logged through Unity's Debug.LogError.
 */
using UnityEngine;

class GetEvaluationRewardCommand : LogicCommandBase {

    public GetEvaluationRewardCommand(ILogicCommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule) {
    }

    override public void Execute(params object[] iArgs) {
        try {            
            // iArgs is never read, so callers may pass no arguments at all.
            GetEvaluationRewardPacket packet = new GetEvaluationRewardPacket();
            netManager.SendPacket(packet);
            Debug.Log(packet.ToString());
            netManager.AddPacketHandler(PacketType.GetEvaluationRewardResPacket, delegate(GamePacket iPacket) {
                Debug.Log(iPacket.ToString());
                TeldatiaModuleManager.Instance.SendMessage(typeof(PacketResponseModule).ToString(), GetType().Name.ToString(), (int)ePacketResponseModuleMessage.GetEvaluationReward, packet, iPacket);
            });

        }
        catch (System.Exception ex) {
            Debug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), ex));
        }
    }
}
