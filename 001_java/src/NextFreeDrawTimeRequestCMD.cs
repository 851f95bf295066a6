/*
 * Sends a NextFreeDrawTimeRequestPacket with no fields set, ignoring any arguments, and registers
 * the handler before sending; the reply goes with the request to BackgroundResponseModule as
 * LuckyBallTime, and exceptions are logged through TeldatiaDebug.
 */
using System;

class NextFreeDrawTimeRequestCMD : LogicCommandBase {

    public NextFreeDrawTimeRequestCMD(ILogicCommandRegisterModule iLogicCommandRegisterModule)
        : base(iLogicCommandRegisterModule) {
    }

    override public void Execute(params object[] iArgs) {
        try {
            NextFreeDrawTimeRequestPacket packet = new NextFreeDrawTimeRequestPacket();
            netManager.AddPacketHandler(PacketType.NextFreeDrawTimeResPacket, delegate(GamePacket iPacket) {
                TeldatiaModuleManager.Instance.SendMessage(typeof(BackgroundResponseModule).ToString(), GetType().Name.ToString(), (int)eBackgroundModueMessage.LuckyBallTime, packet, iPacket);

            });
            netManager.SendPacket(packet);
        }
        catch (Exception e) {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
