/*
 * Sends a FuYing challenge application with no arguments and relays the response, with its
 * request, to FuYingResponseModule as Success.
 */
using System;
using UnityEngine;

internal class FuYingChallengeApplyCommand : LogicCommandBase
{
 public FuYingChallengeApplyCommand(ILogicCommandRegisterModule iCommandRegisterModule)
  : base(iCommandRegisterModule)
 {
 }

 public override void Execute(params object[] iArgs)
 {
  try
  {
   FuYingChallengeApplyPacket _Packet = new FuYingChallengeApplyPacket();

   // The handler is registered before SendPacket, and it forwards every
   // FuYingChallengeApplyResPacket it receives with this same request.
   netManager.AddPacketHandler(PacketType.FuYingChallengeApplyResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) =>
   {
    TeldatiaModuleManager.Instance.SendMessage(typeof(FuYingResponseModule).ToString(), this.GetType().Name.ToString(), (int)CommandResponseState.Success, _Packet, iPacket);
   }));

   netManager.SendPacket(_Packet);
  }
  catch (Exception exception)
  {
   TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", this.GetType(), exception));
  }
 }
}
