/*
 * Sends the value dataCenter.playerTmpName holds when Execute runs as the name in a
 * SetUserNamePacket, ignoring any arguments, so the name must be stored there first; the reply is
 * routed with the request to GuideResponseModule as CompleteSetName, and failures are logged
 * through Unity's Debug.LogError.
 */
using UnityEngine;

internal class SetUserNameCommand : LogicCommandBase
{
    public SetUserNameCommand(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }

    override public void Execute(params object[] iArgs)
    {
        try
        {
            SetUserNamePacket setNameReq = new SetUserNamePacket();
            setNameReq.name = dataCenter.playerTmpName;
            netManager.SendPacket(setNameReq);

            netManager.AddPacketHandler(PacketType.SetUserNameResPacket, delegate(GamePacket iPacket)
            {
                TeldatiaModuleManager.Instance.SendMessage(typeof(GuideResponseModule).ToString(), GetType().Name.ToString(), (int)eGuideModuleMessage.CompleteSetName, setNameReq, iPacket);
            });
        }
        catch (System.Exception e)
        {
            Debug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
