/*
 * Sends a MailGetListPacket for the mail type in the first argument, a boxed byte, and routes the
 * reply with the request to MailResponseModule as GetList; each send first records DateTime.Now
 * under that type.
 */
using System.Collections.Generic;

internal class MailGetListCommand : LogicCommandBase {
    const float SEND_GAP = 3f;
    Dictionary<byte, System.DateTime> mSendTime = new Dictionary<byte, System.DateTime>();

    public MailGetListCommand(ILogicCommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule) {
    }

    /// <summary>
    /// There is no try block, so a wrong argument type throws to the caller.
    /// </summary>
    override public void Execute(params object[] iArgs) {
        byte mailType = (byte)iArgs[0];
        MailGetListPacket packet = new MailGetListPacket();
        packet.mailType = mailType;
        SendPacket(mailType, packet);
    }

    void SendPacket(byte iMailType, GamePacket iSendPacket) {
        mSendTime[iMailType] = System.DateTime.Now;
        netManager.AddPacketHandler(PacketType.MailGetListResPacket, delegate(GamePacket iPacket) {
            TeldatiaModuleManager.Instance.SendMessage(typeof(MailResponseModule).ToString(), GetType().Name.ToString(), (int)eMailModuleMessage.GetList, iSendPacket, iPacket);
        });
        netManager.SendPacket(iSendPacket);
    }
}
