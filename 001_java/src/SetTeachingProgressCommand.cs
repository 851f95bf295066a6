/*
 * Sends the guide service's current progress value in a SetTeachingProgressPacket, ignoring any
 * arguments, and routes the reply with the request to GuideResponseModule as
 * CompleteChangeTutorialProgress; the value is read when Execute runs, so a change made after the
 * call is not sent, and failures go to Unity's Debug.LogError.
 */
using UnityEngine;

internal class SetTeachingProgressCommand : LogicCommandBase
{
    public SetTeachingProgressCommand(ILogicCommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule)
    {
    }

    override public void Execute(params object[] iArgs)
    {
        try
        {
            SetTeachingProgressPacket packet = new SetTeachingProgressPacket();
            packet.guide_progress = dataCenter.guideService.progress;
            netManager.SendPacket(packet);
            netManager.AddPacketHandler(PacketType.SetTeachingProgressResPacket, delegate(GamePacket iPacket)
            {
                TeldatiaModuleManager.Instance.SendMessage(typeof(GuideResponseModule).ToString(), GetType().Name.ToString(), (int)eGuideModuleMessage.CompleteChangeTutorialProgress, packet, iPacket);
            });
        }
        catch (System.Exception e)
        {
            Debug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
