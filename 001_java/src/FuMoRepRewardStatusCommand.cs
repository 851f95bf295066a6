/*
 * Asks for the FuMo rep reward status without arguments and relays the response with its request
 * to FuMoResponseModule as Success.
 */
using System;
using UnityEngine;

internal class FuMoRepRewardStatusCommand : LogicCommandBase
{
 public FuMoRepRewardStatusCommand(ILogicCommandRegisterModule iCommandRegisterModule)
  : base(iCommandRegisterModule)
 {
 }

 public override void Execute(params object[] iArgs)
 {
  try
  {
   FuMoRepRewardStatusPacket _Packet = new FuMoRepRewardStatusPacket();

   // The handler is registered before the request goes out, and it always reports Success,
   // whatever the response contains.
   netManager.AddPacketHandler(PacketType.FuMoRepRewardStatusResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) =>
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
