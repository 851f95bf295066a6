/*
 * Requests the FuMo support list for one boss serial and forwards the response, paired with the
 * request, to FuMoResponseModule as Success.
 */
using System;
using UnityEngine;

internal class FuMoSupportListCommand : LogicCommandBase
{
 public FuMoSupportListCommand(ILogicCommandRegisterModule iCommandRegisterModule)
  : base(iCommandRegisterModule)
 {
 }

 public override void Execute(params object[] iArgs)
 {
  try
  {
   FuMoSupportListPacket _Packet = new FuMoSupportListPacket();
   // The boss serial must be a boxed int in iArgs[0]. Otherwise the cast throws and the error is
   // only logged.
   _Packet.bossSerialID = (int)iArgs[0];

   netManager.AddPacketHandler(PacketType.FuMoSupportListResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) =>
   {
    TeldatiaModuleManager.Instance.SendMessage(typeof(FuMoResponseModule).ToString(), this.GetType().Name.ToString(), (int)CommandResponseState.Success, _Packet, iPacket);
   }));

   netManager.SendPacket(_Packet);
  }
  catch (Exception exception)
  {
   TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", this.GetType(), exception));
  }
 }
}
